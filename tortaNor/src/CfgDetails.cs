/*
 * Shows and edits a profile's display name and executable module name, either as editable text
 * boxes or as read-only labels. The constructor binds each text box and its label once to two
 * BindingSources, one over CfgInfo and one over its CfgSignature. BindDetails then swaps the
 * objects behind those sources. Because updates run on each property change, typing in a text box
 * writes straight into the bound profile. ReadOnly picks which pair of controls is shown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace _tortaNor
{
    public partial class CfgDetails : UserControl
    {
        int m_bIsTyping = 0;
        // The profile and its signature shown; the controls stay bound to these sources.
        private BindingSource cfgInfoSource = new BindingSource();
        private BindingSource cfgSignatureSource = new BindingSource();

        public CfgDetails()
        {
            InitializeComponent();
            // Typing each source with its class before any profile is bound lets the bindings
            // below resolve the DisplayName and ModuleName properties at construction.
            cfgInfoSource.DataSource = typeof(CfgInfo);
            cfgSignatureSource.DataSource = typeof(CfgSignature);
            Name_TextBox.DataBindings.Add("Text", cfgInfoSource, "DisplayName", false, DataSourceUpdateMode.OnPropertyChanged);
            Name_ReadOnlyLabel.DataBindings.Add("Text", cfgInfoSource, "DisplayName", false, DataSourceUpdateMode.OnPropertyChanged);
            Executable_TextBox.DataBindings.Add("Text", cfgSignatureSource, "ModuleName", false, DataSourceUpdateMode.OnPropertyChanged);
            Executable_ReadOnlyLabel.DataBindings.Add("Text", cfgSignatureSource, "ModuleName", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// The controls are bound once, to sources that then follow the profile: Mono leaves a
        /// cleared binding hooked to its control, where it would write the next profile's text
        /// into the previous one. With null, the four controls are blanked instead.
        /// </summary>
        public void BindDetails(CfgInfo cfgInfo)
        {
            cfgInfoSource.DataSource = cfgInfo;
            // The signature source holds the profile's signature object as it is now; if
            // CfgSignature is later replaced on the profile, the controls keep the old one until
            // BindDetails runs again.
            cfgSignatureSource.DataSource = cfgInfo == null ? null : cfgInfo.CfgSignature;

            if (cfgInfo == null)
            {
                Name_TextBox.Text = "";
                Name_ReadOnlyLabel.Text = "";
                Executable_TextBox.Text = "";
                Executable_ReadOnlyLabel.Text = "";
            }
        }

        public string CfgName
        {
            get { return Name_TextBox.Text; }
            // While a profile is bound, the text box change is also pushed into the bound
            // DisplayName.
            set { Name_TextBox.Text = Name_ReadOnlyLabel.Text = value; }
        }
        public string ModuleName
        {
            get { return Executable_TextBox.Text; }
            // Bound edits reach only CfgSignature.ModuleName, whose setter leaves ExecutableName
            // alone; CfgInfo.WriteToXml saves ModuleName, so the edit still reaches the file.
            set { Executable_TextBox.Text = Executable_ReadOnlyLabel.Text = value; }
        }

        /// <summary>
        /// Write-only: true shows the labels and hides the text boxes, and false does the reverse.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                if (value)
                {
                Name_TextBox.Visible = Executable_TextBox.Visible = !value;
                Name_ReadOnlyLabel.Visible = Executable_ReadOnlyLabel.Visible = value;
            }
                else
                {
                    Name_TextBox.Visible = Executable_TextBox.Visible = !value;
                    Name_ReadOnlyLabel.Visible = Executable_ReadOnlyLabel.Visible = value;
                }
            }
        }

        private void Executable_TextBox_TextChanged(object sender, EventArgs e)
        {
        }

        private void Executable_TextBox_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void Executable_TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
        }
    }
 
}
