/*
 * Dialog that lets the user pick an XML configuration file and copies it, under its own file name,
 * into a Cfg folder beneath the current user's ApplicationData folder.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace _tortaNor
{
	public partial class Import : Form
	{

        #region ctor

        public Import()
		{
			InitializeComponent();
		}

        #endregion

        #region event handlers
        
        private void Browse_Button_Click(object sender, EventArgs e)
        {
            OpenFileDialog openfile = new OpenFileDialog();
            openfile.DefaultExt = "xml";
            openfile.Filter = "obviRo XML files (*.xml)|*.xml";
            openfile.Title = "Choose the Cfg File to Import";
            openfile.RestoreDirectory = false;
            openfile.ValidateNames = true;
            // The dialog result is not tested. A cancelled dialog leaves FileName empty, which the
            // check below treats as no file chosen.
            openfile.ShowDialog();
            if (openfile.FileName.Length > 0)
            {
                // a file was chosen...
                string filename = Path.GetFileName(openfile.FileName);
                // Only the file's name is kept, so a file with the same name already in the Cfg
                // folder is overwritten. The path ends in a backslash so the name can be appended
                // directly.
                string CfgPath = Environment.GetFolderPath
                    (Environment.SpecialFolder.ApplicationData) + "\\dravaNo\\obviRoWare\\Cfg\\";
         
                // save the file into the Cfg Path
                try
                {
                    File.Copy(openfile.FileName, CfgPath + filename, true);
                }
                catch (Exception ee)
                {
                    MessageBox.Show("Exception " + ee.ToString() + " copying file", "tortaNor");
                }

            }
        }

        #endregion
	}
}
