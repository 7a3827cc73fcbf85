/*
 * Loads every AppCfg profile file into a list kept sorted by display name and offers lookups over
 * it. RefillList first reads the installation's Cfg folder, found through a registry value, and
 * then the per-user Cfg folder. It localizes each display name and links user profiles to the
 * defaults they inherit from. It then builds FilteredList, which leaves out shadowed defaults and
 * read-only profiles. The index finders search the whole list, while FindCfgSignature,
 * FindDisplayNameIDCfgInfo and GetFirstCfgInfo search FilteredList, which stays null until a
 * refill reaches that step. Change notifications are held back during a refill and sent as one
 * reset at the end.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Microsoft.Win32; // For Registry access
using System.Threading;

namespace _tortaNor
{
    public class CfgInfoDisplayNameComparer : IComparer<CfgInfo>
    {
        /// <summary>
        /// Compares display names case-sensitively with the current culture, unlike AddSorted,
        /// which ignores case.
        /// </summary>
        int IComparer<CfgInfo>.Compare(CfgInfo cfg1, CfgInfo cfg2)
        {
            return string.Compare(cfg1.DisplayName, cfg2.DisplayName);
        }
    }

    public class CfgList : BindingList<CfgInfo>
    {
        public CfgList(Cfg language_cfg)
        {
            // No entry is selected at first; nothing in this class changes the index afterwards,
            // including RefillList.
            SelectedIndex = -1;
            RefillList(language_cfg);
        }

        public void RefillList(Cfg language_cfg)
        {
            // Without a language source the list is left as it is, which is empty on construction.
            if (language_cfg == null)
                return;

            string strPath;
            try
            {
                // GetValue returns null when the key is missing, so ToString throws and the catch
                // ends the refill; a missing value yields the empty default, which ends it just
                // below.
                strPath = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\dravaNo\obviRoWare", "Home Directory", "").ToString();
            }
            catch (Exception)
            {
                return;
            }
            if (strPath.Length == 0)
            {
                return;
            }

            String userCfgPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\dravaNo\\obviRoWare\\Cfg";
            string fileNameAtException = "unknown";
            // The folder name is appended with no separator, so the registry value must end with
            // one: C:\App\ gives C:\App\Cfg, while C:\App would give C:\AppCfg.
            try
            {
                // A missing or unreadable Cfg folder is reported below and keeps the list as it was.
                string[] fullEntries = Directory.GetFiles(strPath + "Cfg", "*.xml");
                // Clear the internal list and fill it from file
                RaiseListChangedEvents = false;
                // With notifications off, neither the clear nor each sorted insert reaches bound
                // controls until the reset below.
                this.Clear();
                foreach (string fileName in fullEntries)
                {
                    // Kept for the error messages at the end, which report the last file started.
                    fileNameAtException = fileName;
                    XmlDocument xmlDocument = new XmlDocument();
                    XmlNamespaceManager nameSpaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
                    nameSpaceManager.AddNamespace("cfg", "");
                    bool retrying = true;
                    // Each file gets at most two attempts. Every exception, including bad XML or a
                    // missing required element, is swallowed here, so a file failing both times is
                    // skipped without notice and the outer handlers are not reached for it.
                    for (int i = 0; retrying && i < 2; i++)
                    {
                        try
                        {
                            xmlDocument.Load(fileName);
                            // Files whose root is not AppCfg load without error and are skipped
                            // without a retry.
                            if (xmlDocument.DocumentElement.Name == "AppCfg")
                            {
                                CfgInfo newCfg = new CfgInfo();
                                newCfg.ReadFromXml(xmlDocument, nameSpaceManager, fileName);
                                // The localized name is set before AddSorted because the insert
                                // position depends on it.
                                newCfg.DisplayName = language_cfg.LocalizeString(newCfg.DisplayNameID);
                                // Add the new configuration in display name order
                                AddSorted(newCfg);
                            }
                            retrying = false;
                        }
                        catch (Exception) { }
                    }
                }

                // some apps use AppData files that need reading too - the files are otherwise identical in format
                if (Directory.Exists(userCfgPath))
                {
                    fullEntries = Directory.GetFiles(userCfgPath, "*.xml");
                    foreach (string fileName in fullEntries)
                    {
                        fileNameAtException = fileName;
                        XmlDocument xmlDocument = new XmlDocument();
                        XmlNamespaceManager nameSpaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
                        nameSpaceManager.AddNamespace("cfg", "");
                        bool retrying = true;
                        // Unlike the installation folder, each failed attempt here waits 200 ms
                        // and writes unexpected errors to the console; two failures still skip the
                        // file.
                        for (int i = 0; retrying && i < 2; i++)
                        {
                            try
                            {
                                xmlDocument.Load(fileName);
                                if (xmlDocument.DocumentElement.Name == "AppCfg")
                                {
                                    CfgInfo newCfg = new CfgInfo();
                                    newCfg.ReadFromXml(xmlDocument, nameSpaceManager, fileName);
                                    newCfg.DisplayName = language_cfg.LocalizeString(newCfg.DisplayNameID);
                                    // Add the new configuration in display name order
                                    AddSorted(newCfg);
                                }
                                retrying = false;
                            }
                            catch (System.IO.FileNotFoundException)
                            {
                                Thread.Sleep(200);
                            }
                            catch (System.IO.IOException)
                            {
                                Thread.Sleep(200);
                            }
                            catch (System.Exception exception) // anything else: just try again till counter exceeded
                            {
                                Thread.Sleep(200);
                                System.Console.WriteLine("CfgList.RefillList: Exception (" + exception.ToString() + ") accessing appData file: " + fileNameAtException);
                            }
                        }
                    }
                }
                // Runs after both folders are loaded so that a user profile can be linked to a
                // default from the other folder.
                HookupInheritsFromEntries();
                RaiseListChangedEvents = true;
                // One reset event tells bound views to reread the whole list.
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));

                // now check for all user configs (created by the UI) to remove
                // user config entries for default config entries
                FilteredList = new List<CfgInfo>();
                // Example: a default profile with DisplayNameID word and a user profile with the
                // same ID both stay in the list, but only the user one goes into FilteredList; a
                // user profile is dropped only when ReadOnly.
                foreach (CfgInfo cfgInfo in this)
                {
                    bool keep = true;
                    if (cfgInfo.DefaultFlag == true)
                    {
                        foreach (CfgInfo userCfgInfo in this) // nested loop to look for user configs which point to this default
                        {
                            if (userCfgInfo.DefaultFlag == false &&
                                userCfgInfo.DisplayNameID == cfgInfo.DisplayNameID)
                            {
                                keep = false;
                            }
                        }
                    }
                    if (keep && false == cfgInfo.ReadOnly)
                    {
                        FilteredList.Add(cfgInfo);
                    }
                }
            }
            catch (FileNotFoundException e)
            {
                MessageBox.Show("CfgList:  File " + fileNameAtException + ": " + e.Message, "tortaNor");
            }
            catch (XmlException e)
            {
                MessageBox.Show("CfgList: File " + fileNameAtException + ": Badly formed Xml Exception: " + e.Message, "tortaNor");
            }
            catch (FormatException e)
            {
                MessageBox.Show("CfgList: File " + fileNameAtException + ": Invalid number format: " + e.Message, "tortaNor");
            }
            catch (NullReferenceException e)
            {
                MessageBox.Show("CfgList: File " + fileNameAtException + ": Missing required element: " + e.Message, "tortaNor");
            }
            catch (Exception e)
            {
                MessageBox.Show("CfgList: RefillList: Exception: " + e.Message, "tortaNor");
            }
            finally
            {
                // Runs on every path through the try, including errors, so bound controls are not
                // left with notifications switched off.
                RaiseListChangedEvents = true;
                ResetBindings();
            }
        }

        /// <summary>
        /// Change CfgInfo entries which refer to a default config inheritance to
        /// point to the actual CfgInfo instance which represents that config instead
        /// of just a string representation as found end list read in.
        /// </summary>
        private void HookupInheritsFromEntries()
        {
            foreach (CfgInfo cfgInfo in this)
            {
                if (cfgInfo.DefaultFlag == true)
                {
                    // skip - we're only interested in those that are a non-default config that inherits from the defaults
                    continue;
                }
                if (cfgInfo.InheritsFromID.Length > 0)
                {
                    // FindDefaultCfgInfo matches the ID exactly, including case, and returns the
                    // first default in sorted order or null.
                    cfgInfo.DefaultCfg = FindDefaultCfgInfo(cfgInfo.InheritsFromID);
                }
            }
        }

        private CfgInfo FindDefaultCfgInfo(string displayNameID)
        {
            foreach (CfgInfo cfgInfo in this)
            {
                if (cfgInfo.DefaultFlag == true && cfgInfo.DisplayNameID == displayNameID)
                {
                    return cfgInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Linear scan comparing display names case-insensitively: the new entry goes before the
        /// first larger one, so it lands after any equal names. Example: with alpha and Gamma
        /// listed, beta passes alpha at index 0 and is inserted at index 1, before Gamma.
        /// </summary>
        public void AddSorted(CfgInfo newNode)
        {
            int index = 0;
            foreach (CfgInfo cfgInfo in this)
            {
                if (string.Compare(cfgInfo.DisplayName, newNode.DisplayName, true) > 0)
                {
                    InsertItem(index, newNode);
                    return;
                }
                ++index;
            }
            Add(newNode);
        }

        /// <summary>
        /// Compares paths ignoring case but with separators as given, unlike FindFileNameCfgInfo;
        /// the index is a position in the full list, not in FilteredList.
        /// </summary>
        public int FindFileNameIndex(string fileName)
        {
            int index = 0;
            foreach (CfgInfo cfgInfo in this)
            {
                if (string.Compare(cfgInfo.FileName, fileName, true) == 0)
                {
                    return index;
                }
                ++index;
            }
            return -1;	// not found
        }

        public CfgInfo FindFileNameCfgInfo(string fileName)
        {
            foreach (CfgInfo cfgInfo in this)
            {
                // Either separator may stand in a path (Mono lists a folder's files with '/').
                if (string.Compare(cfgInfo.FileName.Replace('\\', '/'), fileName.Replace('\\', '/'), true) == 0)
                {
                    return cfgInfo;
                }
            }
            return null;	// not found
        }

        public int FindExecutableNameIndex(string exeName)
        {
            int index = 0;
            foreach (CfgInfo cfgInfo in this)
            {
                // Matches on the signature's module name, which is the file-name part, ignoring
                // case; the first match in display-name order wins.
                if (string.Compare(cfgInfo.CfgSignature.ModuleName, exeName, true) == 0)
                {
                    return index;
                }
                ++index;
            }
            return -1;	// not found
        }

        /// <summary>
        /// Calls CfgSignature.Equals on sig, so the search mode is checked whenever sig has a
        /// caption.
        /// </summary>
        public int FindCfgSignatureIndex(CfgSignature sig)
        {
            int index = 0;
            foreach (CfgInfo cfgInfo in this)
            {
                if (sig.Equals(cfgInfo.CfgSignature))
                {
                    return index;
                }
                ++index;
            }
            return -1;	// not found
        }

        public CfgInfo FindCfgSignature(CfgSignature sig)
        {
            // Must only be called after a refill has built FilteredList; shadowed defaults and
            // read-only profiles are never returned.
            foreach (CfgInfo cfgInfo in FilteredList)
            {
                if (sig.Equals(cfgInfo.CfgSignature))
                {
                    return cfgInfo;
                }
            }
            return null;
        }

        public int FindDisplayNameIDIndex(string displayNameID)
        {
            int index = 0;
            foreach (CfgInfo cfgInfo in this)
            {
                // Case-insensitive here, while the inheritance lookup compares IDs exactly.
                if (string.Compare(displayNameID, cfgInfo.DisplayNameID, true) == 0)
                {
                    return index;
                }
                ++index;
            }
            return -1;	// not found
        }

        public CfgInfo FindDisplayNameIDCfgInfo(string displayNameID)
        {
            // Like FindCfgSignature, returns only entries from FilteredList, so an ID whose
            // default is overridden by a user copy yields the user copy.
            foreach (CfgInfo cfgInfo in FilteredList)
            {
                if (string.Compare(displayNameID, cfgInfo.DisplayNameID, true) == 0)
                {
                    return cfgInfo;
                }
            }
            return null;    // not found
        }

        public CfgInfo FindExactMatch(CfgInfo cfgInfoToLookFor)
        {
            foreach (CfgInfo cfgInfo in this)
            {
                // Here Equals is called on the list entry's signature, the reverse of
                // FindCfgSignature.
                if (cfgInfo.CfgSignature.Equals(cfgInfoToLookFor.CfgSignature))
                {
                    return cfgInfo;
                }
            }
            return null;
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { selectedIndex = value; }
        }

        private int selectedIndex;
        public List<CfgInfo> FilteredList;

        internal CfgInfo GetFirstCfgInfo()
        {
            // Returns null before any refill has built FilteredList, or when it is empty.
            if (FilteredList != null && FilteredList.Count > 0 && FilteredList[0] != null)
                return FilteredList[0];
            return null;
        }
    }
}
