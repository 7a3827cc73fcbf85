/*
 * Collects an outgoing mail in a fixed dialog: the constructor pre-fills subject, attachment and
 * body, and after the dialog closes the caller reads To, Subject and Body back.
 */
using System;
using System.Windows.Forms;

namespace _tortaNor
{
    public partial class MailDialog : Form
    {
        public MailDialog(string subject, string attachment, string body)
        {
            // Must run first, because it creates the text boxes filled below.
            InitializeComponent();

            MailDialog_SubjectTextBox.Text = subject;
            // The attachment box is read-only, and no property reads it back.
            MailDialog_AttachmentTextBox.Text = attachment;
            MailDialog_BodyTextBox.Text = body;
        }

        private void MailDialog_To3DxSupportButton_Click(object sender, EventArgs e)
        {
            // Fills a fixed support address, which the user can still edit.
            MailDialog_ToTextBox.Text = "support@devicevendor.example";
        }

        private void MailDialog_SendButton_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is OK, so ShowDialog reports OK.
            Close();
        }

        public String To
        {
            get { return MailDialog_ToTextBox.Text; }
            set { MailDialog_ToTextBox.Text = value; }
        }

        public String Subject
        {
            get { return MailDialog_SubjectTextBox.Text; }
            set { MailDialog_SubjectTextBox.Text = value; }
        }

        public String Body
        {
            get { return MailDialog_BodyTextBox.Text; }
            set { MailDialog_BodyTextBox.Text = value; }
        }
    }
}
