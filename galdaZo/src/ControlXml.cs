/*
 * Holds the launcher's settings and applet list. They are read from a per-user copy of the control
 * file when one exists, and from the install directory otherwise. The constructor parses the
 * startup flag, its localized text and each applet entry, building an Applet from that applet's
 * own XML file. AddApplet and DeleteApplet flip an applet's Enabled flag by label and call Save,
 * which rebuilds the document and writes the per-user copy, so later runs read that copy instead
 * of the installed file. GetNextApplet walks the enabled applets by position.
 */
using System;
using System.Collections.Generic ;
using System.Xml ;
using System.IO;
using System.Threading;
using Microsoft.Win32;

namespace _galdaZo
{
    public class ControlXml : BaseXml
    {
        private bool showAtStartup;
        private string showAtStartupText;

        /// <summary>
        /// AddAppletForm reads this list directly. It keeps file order, which GetNextApplet relies
        /// on.
        /// </summary>
        public List<Applet> AppletList = new List<Applet>();

        public ControlXml()
        {
            try
            {
                string appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                    "\\dravaNo\\obviRoWare\\galdaZo\\";
                // The registry value is expected to end with a backslash, because the subfolder is
                // appended directly. For example, "C:\Base\" becomes "C:\Base\galdaZo\". A missing
                // key makes GetValue return null, and ToString then throws NullReferenceException,
                // which is reported below as a missing element.
                string _galdaZoDir = Registry.GetValue(
                    "HKEY_LOCAL_MACHINE\\SOFTWARE\\dravaNo\\obviRoWare",
                        "Home Directory", "").ToString() + "galdaZo\\";

                string appDataFile = appDataDir + "galdaZo.xml" ;
                string installFile = _galdaZoDir + "galdaZo.xml" ;
                string controlFile;

                // The per-user file wins whenever it exists, and the installed file is only a
                // default until the first Save.
                if (File.Exists(appDataFile))
                    controlFile = appDataFile;
                else
                    controlFile = installFile ;

                this.xmlDocument.Load(controlFile);

                XmlNode showAtStartupNode = xmlDocument.DocumentElement.SelectSingleNode("//ShowAtStartup", namespaceManager);
                // bool.Parse accepts True or False in any letter case, ignoring surrounding
                // whitespace, and throws FormatException for anything else.
                this.ShowAtStartup = bool.Parse(showAtStartupNode.InnerText);

                XmlNode showAtStartupTextNode = xmlDocument.DocumentElement.SelectSingleNode("//ShowAtStartupText", namespaceManager);
                // The text is looked up as a direct child of ShowAtStartupText named after the UI
                // culture, with en-US as the fallback. If neither exists, the
                // NullReferenceException stops loading before any applet is read.
                XmlNode localeShowAtStartupTextNode = showAtStartupTextNode.SelectSingleNode(Thread.CurrentThread.CurrentUICulture.ToString(), namespaceManager);
                if (localeShowAtStartupTextNode == null)
                    localeShowAtStartupTextNode = showAtStartupTextNode.SelectSingleNode("en-US", namespaceManager);
                this.ShowAtStartupText = localeShowAtStartupTextNode.InnerText;

                this.AppletList = new List<Applet>();

                XmlNodeList appletNodeList = xmlDocument.DocumentElement.SelectNodes("//Applets/Applet", namespaceManager);
                foreach(XmlNode appletNode in appletNodeList)
                {
                    XmlNode appletFileNode = appletNode.SelectSingleNode("Name" ,namespaceManager);
                    XmlNode positionNode = appletNode.SelectSingleNode("Position" ,namespaceManager);
                    XmlNode enableNode = appletNode.SelectSingleNode("Enabled" ,namespaceManager);
                    
                    // Name is a file name relative to the install directory, and Save writes the
                    // same string back.
                    string fileName = appletFileNode.InnerText;
                    // A bad number or boolean throws FormatException. Any exception ends loading:
                    // applets read before it stay in the list, and an error before this point
                    // leaves the list empty.
                    int position = Int32.Parse(positionNode.InnerText);
                    bool enabled = Boolean.Parse(enableNode.InnerText);

                    // AppletXml reports its own errors and never throws. The Applet constructor
                    // can still throw from GetLocaleDir, which ends the loop.
                    AppletList.Add(new Applet(new AppletXml(_galdaZoDir + fileName),
                        fileName, position, _galdaZoDir, enabled));
                } 
            }
            catch (FileNotFoundException exception)
            {
                // A missing control file leaves ShowAtStartup false, the text null and the list
                // empty.
                System.Windows.Forms.MessageBox.Show("galdaZo:  Missing XML file: " + exception.Message, "galdaZo");
            }
            catch (FormatException exception)
            {
                System.Windows.Forms.MessageBox.Show("galdaZo: Invalid format: " + exception.Message);
            }
            catch (NullReferenceException exception)
            {
                System.Windows.Forms.MessageBox.Show("galdaZo: Missing element: " + exception.Message);
            }
            catch (Exception exception)
            {
                System.Windows.Forms.MessageBox.Show("galdaZo: " + exception.Message, "galdaZo");
            }
       }

        public int NumberOfEnabledApplets()
        {
            int number = 0;

            foreach (Applet applet in AppletList)
            {
                if (applet.Enabled == true)
                    number++;
            }
            return number;
        }

        /// <summary>
        /// Matches by Label, not by reference, so with duplicate labels only the first one in the
        /// list is disabled. The applet stays in the list and in the saved file, marked disabled.
        /// Nothing is saved when no label matches.
        /// </summary>
        public void DeleteApplet(Applet applet)
        {
            foreach (Applet listedApplet in AppletList)
            {
                if(listedApplet.Label == applet.Label)
                {
                    listedApplet.Enabled = false ;
                    Save();
                    return;
                }
            }
        }
        /// <summary>
        /// Enables the first applet whose label equals the given text and saves at once. An unknown
        /// label changes and saves nothing.
        /// </summary>
        public void AddApplet(string appletLabel)
        {
            foreach (Applet listedApplet in AppletList)
            {
                if (listedApplet.Label == appletLabel)
                {
                    listedApplet.Enabled = true;
                    Save();
                    return;
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole document from memory instead of editing it. The saved file holds only
        /// what this class keeps: ShowAtStartup, the text under the current UI culture alone, and
        /// each applet's Name, Position and Enabled.
        /// </summary>
        internal void Save()
        {
            string appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                "\\dravaNo\\obviRoWare\\galdaZo\\";
            string appDataFile = appDataDir + "galdaZo.xml";

            if (xmlDocument.DocumentElement != null)
                xmlDocument.DocumentElement.RemoveAll();

            xmlDocument.LoadXml("<?xml version='1.0' encoding='UTF-8' standalone='no'?>" +
                "<Control xmlns=''" +
                " FileFormatVersion='1.0'" +
                " ThisFileVersion='1.0'></Control>");

            XmlNode xmlShowAtStartup = xmlDocument.DocumentElement.AppendChild
                (xmlDocument.CreateElement("ShowAtStartup", ""));
            xmlShowAtStartup.InnerText = ShowAtStartup.ToString();

            XmlNode xmlShowAtStartupText = xmlDocument.DocumentElement.AppendChild
                (xmlDocument.CreateElement("ShowAtStartupText", ""));
            XmlNode showAtStartupCurrentLocale = xmlShowAtStartupText.AppendChild
                (xmlDocument.CreateElement(Thread.CurrentThread.CurrentUICulture.ToString(), ""));
            showAtStartupCurrentLocale.InnerText = ShowAtStartupText;

            XmlNode xmlAppletList = xmlDocument.DocumentElement.AppendChild
                (xmlDocument.CreateElement("Applets", ""));

            foreach (Applet applet in AppletList)
            {
                XmlNode xmlApplet = xmlAppletList.AppendChild
                    (xmlDocument.CreateElement("Applet", ""));
                        
                XmlNode xmlAppletName = xmlApplet.AppendChild
                    (xmlDocument.CreateElement("Name", ""));
                xmlAppletName.InnerText = applet.AppletFileName;

                XmlNode xmlAppletPosition = xmlApplet.AppendChild
                     (xmlDocument.CreateElement("Position", ""));
                xmlAppletPosition.InnerText = applet.Position.ToString();

                XmlNode xmlAppletEnabled = xmlApplet.AppendChild
                    (xmlDocument.CreateElement("Enabled", ""));
                xmlAppletEnabled.InnerText = applet.Enabled.ToString();
            }

            // The per-user folder is created on the first save, and CreateDirectory also makes any
            // missing parent folders.
            if (!Directory.Exists(appDataDir)) 
                Directory.CreateDirectory(appDataDir);
            xmlDocument.Save(appDataFile);
        }
        
        public bool ShowAtStartup
        {
            get { return showAtStartup; }
            set { this.showAtStartup = value; }
        }
        public string ShowAtStartupText
        {
            get { return showAtStartupText; }
            set { this.showAtStartupText = value; }
        }

        /// <summary>
        /// Returns the first enabled applet, in list order, whose Position is greater than
        /// lastAppletPos, and moves lastAppletPos to that position. Returns null when none is left.
        /// For example, with enabled positions 1, 2 and 5 in that list order, a start of 0 gives 1,
        /// then 2, then 5, then null.
        /// </summary>
        public Applet GetNextApplet(ref int lastAppletPos)
        {
            foreach (Applet applet in AppletList)
            {
                if (applet.Enabled == true && applet.Position > lastAppletPos)
                {
                    lastAppletPos = applet.Position;
                    return applet;
                }
            }
            return null;
        }
    }
}
