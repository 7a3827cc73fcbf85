/*
 * Loads localized string tables and user macros from XML files: LanguageDefCfg reads the
 * culture-specific default file under the installation's home directory, and LanguageUserCfg reads
 * the user's file from the application-data folder, then fills in any string missing there from a
 * LanguageDefCfg passed to it, so that one has to be built first. Macros are kept as MacroEntry
 * objects, each either a single keystroke or a sequence of key presses and releases, with usage
 * IDs stored as hexadecimal text. LanguageUserCfg.Save writes the macro table back into the user's
 * file for the current UI culture.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using System.Collections;
using Microsoft.Win32;

namespace _tortaNor
{
    /// <summary>
    /// Default string table, read once in the constructor; load problems are shown in a message box
    /// instead of being thrown, leaving the table with whatever entries were added before the
    /// failure.
    /// </summary>
    public class LanguageDefCfg : LanguageCfg
    {
        public LanguageDefCfg()
        {
            try
            {
                // Registry.GetValue returns the "" default when the value is absent and null when
                // the key is absent; null makes ToString throw, which the NullReferenceException
                // handler reports. The directory text is joined directly to "Cfg\\", so it has to
                // end with a backslash.
                string configFile = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\dravaNo\\obviRoWare", "Home Directory", "").ToString();
                configFile += "Cfg\\" + Thread.CurrentThread.CurrentUICulture.ToString() + "_Def.xml";

                // When no file exists for the current UI culture, e.g. de-DE_Def.xml, the en-US
                // default file is used; that file is not checked first, so its absence surfaces as
                // an exception from Load.
                if (!File.Exists(configFile))
                {
                    configFile = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\dravaNo\\obviRoWare", "Home Directory", "").ToString();
                    configFile += "Cfg\\" + "en-US_Def.xml";
                }

                // With no resolver, Load does not fetch external DTDs or entities referenced by
                // the file.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(configFile);

                XmlNodeList stringTableList;
                XmlNode nKey, nValue;
                // The leading // searches the whole document, so StringEntry elements are found
                // under any StringTable element.
                stringTableList = xmlDocument.DocumentElement.SelectNodes("//StringTable/StringEntry", namespaceManager);
                foreach (XmlNode stringEntry in stringTableList)
                {
                    // An entry without a Key or Value child yields null here, and reading
                    // InnerText then raises the NullReferenceException handled below.
                    nKey = stringEntry.SelectSingleNode("Key", namespaceManager);
                    nValue = stringEntry.SelectSingleNode("Value", namespaceManager);
                    stringTable.Add(nKey.InnerText, nValue.InnerText);
                }
            }
            catch (FileNotFoundException e)
            {
                MessageBox.Show("LanguageDefCfg:  Missing required LocalizationTables file: " + e.Message, "tortaNor");
            }
            catch (FormatException e)
            {
                MessageBox.Show("LanguageDefCfg: Invalid xxxx format: " + e.Message, "tortaNor");
            }
            catch (IOException e)
            {
                MessageBox.Show("LanguageDefCfg:  Missing required LocalizationTables file: " + e.Message, "tortaNor");
            }
            catch (NullReferenceException e)
            {
                MessageBox.Show("LanguageDefCfg: Missing xxxx element: " + e.Message, "tortaNor");
            }
        }
    }

    /// <summary>
    /// User string and macro tables; the user's entries take precedence, and any default string the
    /// user file lacks is copied in.
    /// </summary>
    public class LanguageUserCfg : LanguageCfg
    {
        public LanguageUserCfg(LanguageDefCfg languageDefCfg)
        {
            try
            {
                // Override the default strings and macros with some user custom strings/macros
                string configFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                configFile += "\\dravaNo\\obviRoWare\\Cfg\\" + Thread.CurrentThread.CurrentUICulture.ToString() + "_User.xml";

                // Without a user file for the current culture, an en-US file in the
                // application-data folder is tried; if that is absent too, nothing is loaded and
                // only the defaults are copied in.
                if (!File.Exists(configFile))
                {
                    configFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    configFile += "\\dravaNo\\obviRoWare\\Cfg\\" + "en-US_Def.xml";
                }

                if (File.Exists(configFile))
                {
                    xmlDocument.XmlResolver = null;
                    xmlDocument.Load(configFile);

                    XmlNodeList stringTableList;
                    XmlNode nKey, nValue;
                    stringTableList = xmlDocument.DocumentElement.SelectNodes("//StringTable/StringEntry", namespaceManager);
                    foreach (XmlNode stringEntry in stringTableList)
                    {
                        nKey = stringEntry.SelectSingleNode("Key", namespaceManager);
                        nValue = stringEntry.SelectSingleNode("Value", namespaceManager);
                        stringTable.Add(nKey.InnerText, nValue.InnerText);
                    }

                    XmlNodeList macroTableList;
                    XmlNode nID, nKeyStroke, nSequence, nElement;
                    macroTableList = xmlDocument.DocumentElement.SelectNodes("//MacroTable/MacroEntry", namespaceManager);
                    foreach (XmlNode macroEntry in macroTableList)
                    {
                        nID = macroEntry.SelectSingleNode("ID", namespaceManager);
                        nKeyStroke = macroEntry.SelectSingleNode("KeyStroke", namespaceManager);
                        nSequence = macroEntry.SelectSingleNode("Sequence", namespaceManager);
                        // When both KeyStroke and Sequence are present, KeyStroke wins; each child
                        // of Sequence becomes a MacroElement whose element name gives the press or
                        // release type.
                        MacroEntry macroTableEntry = new MacroEntry(nID.InnerText);
                        if (nKeyStroke != null)
                        {
                            macroTableEntry.Type = MacroType.KeyStroke;
                            macroTableEntry.KeyStroke = new MacroKeyStroke(nKeyStroke.InnerText);
                        }
                        else if (nSequence != null)
                        {
                            macroTableEntry.Type = MacroType.Sequence;
                            macroTableEntry.SequenceList = new MacroSequenceList();
                            XmlNodeList sequenceList = nSequence.ChildNodes;
                            foreach (XmlNode sequenceElement in sequenceList)
                            {
                                macroTableEntry.SequenceList.Add(new MacroElement(sequenceElement.Name, sequenceElement.InnerText));
                            }
                        }
                        macroTable.Add(nID.InnerText, macroTableEntry);
                    }
                }

                // Now add default string table entries not in the user's file to the user file
                foreach (DictionaryEntry entry in languageDefCfg.StringTable)
                {
                    // A key the user table lacks reads as null here, so only defaults the user
                    // file did not define are added and user values are kept; this also runs when
                    // no user file was loaded.
                    if (stringTable[entry.Key] == null)
                        stringTable.Add(entry.Key, entry.Value);
                }
            }
            catch (FileNotFoundException e)
            {
                MessageBox.Show("LanguageUserCfg:  " + e.Message, "tortaNor");
            }
            catch (FormatException e)
            {
                MessageBox.Show("LanguageUserCfg: Invalid xxxx format: " + e.Message, "tortaNor");
            }
            catch (IOException)
            {
                //Don't need to notify user if user file doesn't exist, this is expected
            }
            catch (NullReferenceException e)
            {
                MessageBox.Show("LanguageUserCfg: Missing xxxx element: " + e.Message, "tortaNor");
            }
            catch (Exception e)
            {
                MessageBox.Show("LanguageUserCfg: Exception: " + e.Message, "tortaNor");
            }
        }

        /// <summary>
        /// The macros are written into the loaded user document, so its string table and other
        /// content are kept, and the result is saved as the current culture's _User.xml even when
        /// the en-US fallback file was the one loaded.
        /// </summary>
        internal void Save()
        {
            // With no macros and no user file loaded, nothing is written. A loaded file is written
            // even with no macros left, so deleted macros stay deleted.
            if (macroTable.Count == 0 && xmlDocument.DocumentElement == null)
                return;

            // A new document gets only a root LocalizationTables element with a Locale child;
            // WriteToXml then appends the MacroTable.
            if (xmlDocument.DocumentElement == null)
                xmlDocument.LoadXml("<?xml version='1.0' encoding='UTF-8' standalone='no'?>" +
         "<LocalizationTables Default='false' xmlns='' CfgFormatVersion='1.0' ThisFileVersion='1.0'>" +
         "<Locale>1033</Locale></LocalizationTables>");

            WriteToXml(xmlDocument, namespaceManager, macroTable);

            string configFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            configFile += "\\dravaNo\\obviRoWare\\Cfg\\" + Thread.CurrentThread.CurrentUICulture.ToString() + "_User.xml";
            xmlDocument.Save(configFile);
        }

        /// <summary>
        /// Rebuilds the MacroTable element from this object's macro table: the first MacroTable
        /// anywhere in the document is reused or a new one is appended to the root, and RemoveAll
        /// clears its old children and attributes so deleted macros disappear.
        /// </summary>
        public void WriteToXml(XmlDocument xmlDocument, XmlNamespaceManager namespaceManager, Hashtable macroTable)
        {
            XmlNode macroTableNode = xmlDocument.DocumentElement.SelectSingleNode("//MacroTable", namespaceManager);
            if (macroTableNode == null)
            {
                macroTableNode = xmlDocument.DocumentElement.AppendChild(xmlDocument.CreateElement("MacroTable", ""));
            }
            macroTableNode.RemoveAll();
            foreach (DictionaryEntry entry in this.macroTable)
            {
                MacroEntry macroEntry = (MacroEntry)entry.Value;
                XmlNode node = macroTableNode.AppendChild(macroTableNode.OwnerDocument.CreateElement("MacroEntry", ""));
                XmlNode ID = node.AppendChild(node.OwnerDocument.CreateElement("ID", ""));
                ID.InnerText = macroEntry.ID;

                if (macroEntry.Type == MacroType.KeyStroke)
                {
                    XmlNode keystroke = node.AppendChild(node.OwnerDocument.CreateElement("KeyStroke", ""));
                    // Usage IDs are written as uppercase hexadecimal, e.g. 26 becomes "1A", the
                    // form the HexNumber parse in MacroKeyStroke and MacroElement reads back.
                    keystroke.InnerText = macroEntry.KeyStroke.UsageID.ToString("X");
                }
                else if (macroEntry.Type == MacroType.Sequence)
                {
                    XmlNode sequence = node.AppendChild(node.OwnerDocument.CreateElement("Sequence", ""));
                    foreach (MacroElement element in macroEntry.SequenceList.List)
                    {
                        XmlNode macroElement;
                        // Element names match the MacroElementType names, so the Enum.Parse in
                        // MacroElement's string constructor turns them back into the same type.
                        switch (element.Type)
                        {
                            case MacroElementType.KeyPress:
                                macroElement = sequence.AppendChild(sequence.OwnerDocument.CreateElement("KeyPress", ""));
                                macroElement.InnerText = element.UsageID.ToString("X");
                                break;
                            case MacroElementType.KeyRelease:
                                macroElement = sequence.AppendChild(sequence.OwnerDocument.CreateElement("KeyRelease", ""));
                                macroElement.InnerText = element.UsageID.ToString("X");
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// One step of a macro sequence: pressing or releasing the key with the given usage ID.
    /// </summary>
    public class MacroElement
    {
        private MacroElementType type;
        private int usageID;

        public MacroElement(MacroElementType elementType, int usageID)
        {
            Type = elementType;
            UsageID = usageID;
        }

        public MacroElement(string typeString, string usageIDString)
        {
            // Enum.Parse is case-sensitive here, so the name must be exactly KeyPress or
            // KeyRelease; any other name throws ArgumentException. The usage ID is hex without a
            // 0x prefix: "1A" gives 26.
            Type = (MacroElementType) Enum.Parse(typeof (MacroElementType), typeString);
            UsageID = int.Parse(usageIDString,
                                System.Globalization.NumberStyles.HexNumber);
        }

        public MacroElementType Type
        {
            get { return type; }
            set { type = value; }
        }

        public int UsageID
        {
            get { return usageID; }
            set { usageID = value; }
        }
    }

    public class MacroSequenceList
    {
        public System.Collections.Generic.List<MacroElement> List;

        public MacroSequenceList()
        {
            List = new System.Collections.Generic.List<MacroElement>();
        }
        public void Add(MacroElement macroElement)
        {
            List.Add(macroElement);
        }

        public int Count()
        {
            return List.Count;
        }
    }

    public class MacroKeyStroke
    {
        private int usageID;

        public MacroKeyStroke()
        {
            UsageID = 0;
        }

        public MacroKeyStroke(string usageIDString)
        {
            UsageID = int.Parse(usageIDString,
                                System.Globalization.NumberStyles.HexNumber);
        }

        /// <summary>
        /// Stores the parsed hex value and also returns it; a FormatException leaves the previous
        /// UsageID in place.
        /// </summary>
        public int Parse(string usageIDString)
        {
            return UsageID = int.Parse(usageIDString,
                                       System.Globalization.NumberStyles.HexNumber);
        }

        public int UsageID
        {
            get { return usageID; }
            set { usageID = value; }
        }
    }

    /// <summary>
    /// A named macro; Type says whether KeyStroke or SequenceList holds its keys, and loading fills
    /// only the matching one, leaving the other null.
    /// </summary>
    public class MacroEntry
    {
        private string id;
        private MacroType type;
        private MacroSequenceList sequenceList;
        private MacroKeyStroke keyStroke;

        public MacroEntry(string id)
        {
            ID = id;
        }

        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        public MacroType Type
        {
            get { return type; }
            set { type = value; }
        }

        public MacroSequenceList SequenceList
        {
            get { return sequenceList; }
            set { sequenceList = value; }
        }

        public MacroKeyStroke KeyStroke
        {
            get { return keyStroke; }
            set { keyStroke = value; }
        }
    }
}
