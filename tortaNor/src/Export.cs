/*
 * Dialog that lists the user (non-default) configurations from the main form and copies the
 * selected one's file to a location the user picks. The list is filled once in the constructor.
 * SaveToFile_Button_Click checks that something is selected, asks for a destination, then copies
 * the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace _tortaNor
{
	public partial class Export : Form
	{
        /// <summary>
        /// Holds only the entries whose DefaultFlag is false. It is the list box's data source, so
        /// its order is the display order.
        /// </summary>
        List<CfgInfo> UserCfgList;
        
        #region ctor

        public Export(_tortaNorForm theForm)
		{
            InitializeComponent();   
            InitUserCfgList(theForm);
		}

        private void InitUserCfgList(_tortaNorForm theForm)
        {
            this.UserCfgList = new List<CfgInfo>();
            // Entries keep the order of theForm.cfgList.
            foreach (CfgInfo info in theForm.cfgList)
            {
                if (!info.DefaultFlag)
                {
                    this.UserCfgList.Add(info);
                }
            }
            // Each row shows DisplayName and has DisplayNameID as its value; SelectedItem is still
            // the CfgInfo itself, which the click handler casts back.
            this.UserCfgs_ListBox.ValueMember = "DisplayNameID";
            this.UserCfgs_ListBox.DisplayMember = "DisplayName";
            this.UserCfgs_ListBox.DataSource = this.UserCfgList;
        }
        #endregion

        private void SaveToFile_Button_Click(object sender, EventArgs e)
        {
            // Make sure there are user configurations
            if (UserCfgs_ListBox.Items.Count == 0)
            {
                MessageBox.Show("No user configurations to export.", "tortaNor");
                return;
            }
            // Make sure a file is selected
            if (UserCfgs_ListBox.SelectedItem == null)
            {
                MessageBox.Show("No User Cfg selected.  Please select a user configuration first.", "tortaNor");
                return;
            }

            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.Title = "Choose location and filename to save the file";
            saveFile.DefaultExt = "xml";
            saveFile.RestoreDirectory = false;
            // The suggested name is the selected file's name without its folder, and the dialog's
            // default extension is xml.
            saveFile.FileName = Path.GetFileName(((CfgInfo)(UserCfgs_ListBox.SelectedItem)).FileName);
            // Cancelling the save dialog returns without copying.
            if (saveFile.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // find the selected cfg file
            string cfgFile = "";
            // Looks up by file name, so the selected entry is found even when several entries share
            // a display name.
            foreach (CfgInfo info in UserCfgList)
            {
                // If several entries share the file name, the last one is kept, but every one of
                // them yields the same path.
                if (info.FileName == ((CfgInfo)(UserCfgs_ListBox.SelectedItem)).FileName)
                {
                    cfgFile = info.FileName;
                }
            }
            // Stays empty only when the selected item's file name matches no entry in UserCfgList,
            // and the handler then returns without a message.
            if (cfgFile.Length == 0)
            {
                return;
            }
            if (saveFile.FileName.Length > 0)
            {
                // Overwrites an existing destination file. A failed copy is reported, as in Import.
                try
                {
                    File.Copy(cfgFile, saveFile.FileName, true);
                }
                catch (Exception ee)
                {
                    MessageBox.Show("Exception " + ee.ToString() + " copying file", "tortaNor");
                }
            }
        }


 
     }
}
