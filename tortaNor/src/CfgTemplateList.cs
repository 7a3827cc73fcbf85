using System;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

namespace _tortaNor
{
    /// <summary>
    /// The list of Cfgs that have templates available for the current driver.  
    /// This list the items being displayed in the Welcome Wizard.
    /// </summary>
    public class CfgTemplateList : BindingList<CfgInfo>
    {
        public CfgTemplateList(Cfg CurrentCfg)
        {
            // -1 means no template is selected. Nothing in this class keeps it in range when the
            // list changes.
            SelectedIndex = -1;

            RefillList(CurrentCfg);
        }

        /*
         * Read the template list from the Cfg folders into this list.
         */
        public void RefillList(Cfg CurrentCfg)
        {
            // Clear, and return when there is no obviRoWare home.
            EmptyList();
            String home;
            
            try {
                // GetValue returns null when the key is missing, and ToString on null throws; the
                // catch turns that into an empty list, the same as an empty value.
                home = Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\dravaNo\\obviRoWare", "Home Directory", "").ToString();
            } catch (System.Exception) {
                return;
            }
            if ( home.Length == 0 )
                return;

            #region Load installed Cfg templates in %home%\Cfg.

            // Go through all the CFG templates in the obviRoWare\Cfg subdirectory
            // and load the template's name. A missing subdirectory gives no templates, as
            // for the user's folder below.
            String[] homePaths = System.IO.Directory.Exists(home + "Cfg")
                ? System.IO.Directory.GetFiles(home + "Cfg", "*.xml") : new String[0];

            // First go through the templates in the user's Application Data
            // Cfg dir, which may hold extra templates.
            String userCfgDir = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) 
                + @"\dravaNo\obviRoWare\Cfg";
            // Only used to name the file in the error messages below. The per-file catches swallow
            // every exception, so these messages only appear for failures outside a single file's
            // load, such as enumerating the user folder.
            string debugLastProcessedFileName = "unknown";
            try {
                if (System.IO.Directory.Exists(userCfgDir)) {
                    String[] userPaths = System.IO.Directory.GetFiles(userCfgDir, "*.xml");

                    foreach (String userPath in userPaths) {
                        debugLastProcessedFileName = userPath;

                        XmlDocument xmlDocument = new XmlDocument();
                        // This namespace manager lets this code omit namespaces for reading elements.
                        // Else, these elements won't ever be found and data will never be read
                        // from these parts of the document.  Just bad, and makes having a
                        // default namespace useless (should be attributed instead).
                        XmlNamespaceManager namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
                        // Binding the "cfg" prefix to the empty namespace is what lets the
                        // unprefixed element names used in SelectSingleNode and SelectNodes across
                        // this file match.
                        namespaceManager.AddNamespace("cfg", "");
                        // Don't do validation -- skip that part.

                        try {
                            xmlDocument.Load(userPath);

                            // Only process templates of Cfgs -- that's all we want
                            // from this folder.
                            if (xmlDocument.DocumentElement.Name == "AppCfgTemplate") {
                                CfgInfo cfgInfo = new CfgInfo();
                                cfgInfo.ReadFromXml(xmlDocument, namespaceManager, userPath);
                                cfgInfo.DisplayName = CurrentCfg.LocalizeString(cfgInfo.DisplayNameID);

                                AddSorted(cfgInfo);
                            }
                        } catch(System.Exception) {
                            // Ignore, it's probably wasn't a CFG file in the folder.
                        }
                    }
                }

                // Next, load the template file info from the obviRoWare Home area.
                foreach (String path in homePaths) {
                    debugLastProcessedFileName = path;

                    XmlDocument xmlDocument = new XmlDocument();
                    // This namespace manager lets this code omit namespaces for reading elements.
                    // Else, these elements won't ever be found and data will never be read
                    // from these parts of the document.  Just bad, and makes having a
                    // default namespace useless (should be attributed instead).
                    XmlNamespaceManager namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
                    namespaceManager.AddNamespace("cfg", "");
                    // Don't do validation -- skip that part.

                    try {
                        xmlDocument.Load(path);

                        // Only process templates of Cfgs -- that's all we want
                        // from this folder.
                        if (xmlDocument.DocumentElement.Name == "AppCfgTemplate") {
                            CfgInfo cfgInfo = new CfgInfo();
                            cfgInfo.ReadFromXml(xmlDocument, namespaceManager, path);
                            cfgInfo.DisplayName = CurrentCfg.LocalizeString(cfgInfo.DisplayNameID);

                            // Don't add templates twice, in case they're also
                            // sitting in the user's Application Data Cfg dir.
                            bool bAlreadyInList = false;
                            // The match compares DisplayNameID exactly, while AddSorted orders
                            // case-insensitively, so two IDs that differ only in case are both
                            // kept. The user's Application Data copy wins because that folder is
                            // read first.
                            foreach (CfgInfo eachCfgInfo in this) {
                                if (eachCfgInfo.DisplayNameID == cfgInfo.DisplayNameID) {
                                    bAlreadyInList = true;
                                }
                            }

                            if (!bAlreadyInList) {
                                AddSorted(cfgInfo);
                            }
                        }
                    } catch(System.Exception) {
                        // Ignore, it's probably wasn't a CFG file in the folder.
                    }
                }
            } catch(System.IO.FileNotFoundException e) {
                MessageBox.Show("CfgTemplateList:  File " + debugLastProcessedFileName + ": " + e.Message, "tortaNor");
            } catch(System.Xml.XmlException e) {
                MessageBox.Show("CfgTemplateList: File " + debugLastProcessedFileName + ": Badly formed Xml Exception: " + e.Message, "tortaNor");
            } catch(System.FormatException e) {
                MessageBox.Show("CfgTemplateList: File " + debugLastProcessedFileName + ": Invalid number format: " + e.Message, "tortaNor");
            } catch(System.NullReferenceException e) {
                MessageBox.Show("CfgTemplateList: File " + debugLastProcessedFileName + ": Missing required element: " + e.Message, "tortaNor");
            } catch(System.Exception e) {
                MessageBox.Show("CfgTemplateList: RefillList: Exception: " + e.Message, "tortaNor");
            } finally {
                // The finally runs on every path through the try, so bound controls are refreshed
                // even after an error message. The early returns above skip it, leaving only the
                // Clear notification.
                this.ResetBindings();
            }
            #endregion
        }

        /*
         * Empty list.
         */
        public void EmptyList()
        {
            Clear();
        }

        /*
         * Inserts the item sorted by its DisplayNameID (case insensitive).
         */
        public void AddSorted(CfgInfo newNode)
        {
            int index = 0;
            foreach (CfgInfo cfgInfo in this) {
                // Inserts before the first entry whose ID sorts after the new one, so equal IDs
                // stay in arrival order. For existing "A","C" and new "B", index 1 is used. This
                // costs O(n) per insert, O(n²) for the whole refill.
                if (String.Compare(cfgInfo.DisplayNameID, newNode.DisplayNameID, true) > 0) {
                    InsertItem(index, newNode);
                    return;
                }
                ++index;
            }
            Add(newNode);
        }

        /*
         * Returns the index of the first cfginfo item in the list 
         * containing the given filename (case insensitive) or
         * -1 if none is found.
         */
        public int FindFileNameIndex(String fileName)
        {
            int index=0;

            foreach( CfgInfo cfgInfo in this ) {
                if (String.Compare(cfgInfo.FileName, fileName, true) == 0)
                    return index;

                index++;
            }

            return -1;
        }

        /*
         * Returns the index of the first cfginfo item in the list 
         * containing the given executable file name (case insensitive) or
         * -1 if none is found.
         */
        public int FindExecutableNameIndex(String exeName)
        {
            int index=0;

            foreach( CfgInfo cfgInfo in this ) {
                if (String.Compare(cfgInfo.CfgSignature.ModuleName, exeName, true) == 0)
                    return index;

                index++;
            }

            return -1;
        }

        /*
         * Returns the index of the first cfginfo item in the list 
         * containing the given displayNameID (case insensitive) or
         * -1 if none is found.
         */
        public int FindDisplayNameIDIndex(String displayNameID)
        {
            int index=0;

            foreach( CfgInfo cfgInfo in this ) {
                if (String.Compare(displayNameID, cfgInfo.DisplayNameID, true) == 0)
                    return index;

                index++;
            }

            return -1;
        }

        private int selectedIndex;
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { selectedIndex = value; }
        }
    }
}
