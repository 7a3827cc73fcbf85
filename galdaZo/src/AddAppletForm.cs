/*
 * Dialog for re-enabling a disabled applet. It lists the labels of disabled applets from the
 * shared ControlXml. OK enables the chosen label through AddApplet, which also saves the control
 * file, then calls ReLoadForm on the main form. Both buttons close the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace _galdaZo
{
    public class AddAppletForm : Form
    {
        private _galdaZoForm theForm;
        private ControlXml theControlFile;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ListBox AppletListBox;
        private Button OKButton;
        private Button MyCancelButton;

        public AddAppletForm(_galdaZoForm form, ControlXml control)
        {
            this.theForm = form;
            this.theControlFile = control;

            this.InitializeComponent();

            // Only disabled applets are listed, in AppletList order, and the label text is the key
            // that AddApplet later matches on.
            foreach(Applet applet in control.AppletList)
            {
                if (applet.Enabled == false)
                    AppletListBox.Items.Add(applet.Label);
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // With nothing selected, OK just closes the dialog, without saving or reloading.
            if(AppletListBox.SelectedItem != null)
            {
                theControlFile.AddApplet(AppletListBox.SelectedItem.ToString());
                theForm.ReLoadForm();
            }
            this.Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.AppletListBox = new ListBox();
            this.OKButton = new Button();
            this.MyCancelButton = new Button();
            this.SuspendLayout();

            // appletListBox
            this.AppletListBox.FormattingEnabled = true;
            this.AppletListBox.Location = new Point(16, 54);
            this.AppletListBox.Name = "AppletListBox";
            this.AppletListBox.Size = new Size(256, 147);
            this.AppletListBox.TabIndex = 0;
            
            // OKButton
            this.OKButton.Location = new Point(134, 230);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(57, 25);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            
            // MyCancelButton
            this.MyCancelButton.DialogResult = DialogResult.Cancel;
            this.MyCancelButton.Location = new Point(206, 231);
            this.MyCancelButton.Name = "CancelButton";
            this.MyCancelButton.Size = new Size(53, 23);
            this.MyCancelButton.TabIndex = 2;
            this.MyCancelButton.Text = "Cancel";
            this.MyCancelButton.UseVisualStyleBackColor = true;
            this.MyCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            
            // Form
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 262);
            this.ControlBox = false;
            this.Controls.Add(this.MyCancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.AppletListBox);
            this.Name = "AddAppletForm";
            this.Text = "Add Applet";
            this.ResumeLayout(false);
        }
    }
}
