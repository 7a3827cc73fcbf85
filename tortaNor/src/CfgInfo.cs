/*
 * Holds one application profile: its file, display name and key, inheritance link, transport, grab
 * mode, icon and the CfgSignature that identifies the target window, and moves these to and from
 * an AppCfg XML document. ReadFromXml fills a blank instance from a loaded document; it requires
 * the Name, ExecutableName and Transport elements, and when the other elements are absent it
 * leaves most fields as they were. WriteToXml updates or creates the matching elements under
 * AppInfo. DefaultCfg is not read from XML; CfgList fills it with the default profile this one
 * inherits from. ChangeToUserCfg turns a default profile into a user copy by redirecting its file
 * path.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;

namespace _tortaNor
{
    public class CfgInfo
    {
        /// <summary>
        /// Starts with an empty signature so ReadFromXml can assign its fields directly.
        /// </summary>
        public CfgInfo()
        {
            this.CfgSignature = new CfgSignature();
        }

        public CfgInfo(bool defaultFlag, string fileName, string displayNameID, string inheritsFrom, 
            string displayName, string executableName, string applicationIcon, TransportMechanism transport, 
            string className, string caption, WindowCaptionSearch captionSearch)
        {
            // The signature constructor derives ModuleName from the file-name part of
            // executableName.
            this.CfgSignature = new CfgSignature(executableName, className, caption, captionSearch);
            DefaultFlag = defaultFlag;
            FileName = fileName;
            ApplicationIcon = applicationIcon;
            DisplayNameID = displayNameID;
            InheritsFromID = inheritsFrom;
            this.displayName = displayName;
            Transport = transport;
            DefaultCfg = null;
            Grab = Grab.None;
        }

        /// <summary>
        /// Takes the signature object as given, so later edits through either reference show in
        /// both.
        /// </summary>
        public CfgInfo(bool defaultFlag, string fileName, string displayNameID, string displayName, string applicationIcon, TransportMechanism transport, CfgSignature signature)
        {
            this.CfgSignature = signature;
            DefaultFlag = defaultFlag;
            FileName = fileName;
            ApplicationIcon = applicationIcon;
            DisplayNameID = displayNameID;
            this.displayName = displayName;
            Transport = transport;
            DefaultCfg = null;
            Grab = Grab.None;
        }

        /// <summary>
        /// Each value comes from the first match of its path anywhere in the document. A missing
        /// Name, ExecutableName or Transport makes the InnerText access throw
        /// NullReferenceException, and an unknown Transport, Grab or SubStringLocation name makes
        /// Enum.Parse throw; either leaves this instance partly filled.
        /// </summary>
        public void ReadFromXml(XmlDocument xmlDocument, XmlNamespaceManager namespaceManager, string fileName)
        {
            // Gather all values we need to set
            XmlNode displayNameIDNode = xmlDocument.DocumentElement.SelectSingleNode("//AppInfo/Name", namespaceManager);
            XmlNode inheritsFromIDNode = xmlDocument.DocumentElement.SelectSingleNode("//AppInfo/InheritsFrom", namespaceManager);
            XmlNode transportNode = xmlDocument.DocumentElement.SelectSingleNode("//AppInfo/Transport", namespaceManager);
            XmlNode grabNode = xmlDocument.DocumentElement.SelectSingleNode("//AppInfo/Grab", namespaceManager);
            // GetAttribute returns an empty string when Default is absent, which reads as false
            // below.
            string defaultString = xmlDocument.DocumentElement.GetAttribute("Default");
            XmlNode executableNode = xmlDocument.DocumentElement.SelectSingleNode("//AppInfo/ExecutableName", namespaceManager);
            XmlNode windowClassNameNode = xmlDocument.DocumentElement.SelectSingleNode("//AppInfo/WindowClassName", namespaceManager);
            XmlNode windowCaptionNode = xmlDocument.DocumentElement.SelectSingleNode("//AppInfo/WindowCaption", namespaceManager);
            XmlNode applicationIconNode = xmlDocument.DocumentElement.SelectSingleNode("//AppInfo/ApplicationIcon", namespaceManager);

            // Assign values - start with often required
            DefaultFlag = defaultString.Equals("true", StringComparison.InvariantCultureIgnoreCase);
            FileName = fileName;
            DisplayNameID = displayNameIDNode.InnerText;
            // Setting ExecutableName also sets the signature's ModuleName to its file-name part,
            // e.g. C:\Tools\edit.exe gives edit.exe.
            CfgSignature.ExecutableName = executableNode.InnerText;
            Transport = (TransportMechanism)Enum.Parse(typeof(TransportMechanism), transportNode.InnerText);

            if (applicationIconNode != null)
            {
                ApplicationIcon = applicationIconNode.InnerText;
            }
            if (inheritsFromIDNode != null)
            {
                InheritsFromID = inheritsFromIDNode.InnerText;
            }
            else
            {
                // With no InheritsFrom element the profile names itself as parent, so a user copy
                // of a default profile, which shares its Name, is linked to that default when the
                // list hooks up inheritance.
                InheritsFromID = DisplayNameID;
            }

            // Optional
            if (grabNode != null)
            {
                Grab = (Grab)Enum.Parse(typeof(Grab), grabNode.InnerText);
            }
            if (windowClassNameNode != null)
            {
                CfgSignature.WindowClassName = windowClassNameNode.InnerText;
            }
            if (windowCaptionNode != null)
            {
                CfgSignature.WindowCaption = windowCaptionNode.InnerText;
                // Without a SubStringLocation attribute the search mode stays at the value the
                // signature already had, which is Anywhere for a new signature.
                if (windowCaptionNode.Attributes.Count > 0)
                {
                    XmlNode subStringLocationAttribute = windowCaptionNode.Attributes.GetNamedItem("SubStringLocation");
                    if (subStringLocationAttribute != null)
                    {
                        CfgSignature.WindowCaptionSearch = (WindowCaptionSearch)Enum.Parse(typeof(WindowCaptionSearch), subStringLocationAttribute.InnerText);
                    }
                }
            }
            XmlNode readOnlyNode = xmlDocument.DocumentElement.SelectSingleNode("//AppInfo/ReadOnly", namespaceManager);
            if (readOnlyNode != null)
            {
                // bool.Parse accepts only true or false, ignoring case and surrounding white
                // space; other text throws FormatException.
                ReadOnly = bool.Parse(readOnlyNode.InnerText);
            }
        }

        /// <summary>
        /// Only the AppInfo children this method names are touched, and others in the document are
        /// kept. The Default attribute and ReadOnly are not written here, so they keep whatever the
        /// document already holds.
        /// </summary>
        public void WriteToXml(XmlDocument xmlDocument, XmlNamespaceManager namespaceManager)
        {
            // Get the parent xml node, and create if not existing
            XmlNode parentNode = xmlDocument.DocumentElement.SelectSingleNode("//AppInfo", namespaceManager);
            // A new AppInfo is appended directly under the root element, while the search above
            // can also find one nested deeper.
            if (parentNode == null)
                parentNode = xmlDocument.DocumentElement.AppendChild(xmlDocument.CreateElement("AppInfo"));

            // Parent node was found or added so we can use it
            XmlNode xNode;
            xNode = parentNode.SelectSingleNode("Name", namespaceManager);
            if (xNode == null)
                xNode = parentNode.AppendChild(xmlDocument.CreateElement("Name"));
            xNode.InnerText = DisplayNameID;    // needs to be updated by owner at the save point from the current UI selection
            xNode = parentNode.SelectSingleNode("InheritsFrom", namespaceManager);
            if (xNode == null)
                xNode = parentNode.AppendChild(xmlDocument.CreateElement("InheritsFrom"));
            xNode.InnerText = InheritsFromID;   // needs to be updated by owner at the save point from the current UI selection
            xNode = parentNode.SelectSingleNode("ExecutableName", namespaceManager);
            if (xNode == null)
                xNode = parentNode.AppendChild(xmlDocument.CreateElement("ExecutableName"));
            // The module name, not the full ExecutableName, is written, so a stored path is
            // reduced to its file name on save; reading it back then gives equal ExecutableName
            // and ModuleName.
            xNode.InnerText = CfgSignature.ModuleName.ToString();
            // An empty class name or caption removes the element instead of writing it empty, so
            // reading the file back leaves those fields empty too.
            if (CfgSignature.WindowClassName.Length > 0)
            {
                xNode = parentNode.SelectSingleNode("WindowClassName", namespaceManager);
                if (xNode == null)
                    xNode = parentNode.AppendChild(xmlDocument.CreateElement("WindowClassName"));
                xNode.InnerText = CfgSignature.WindowClassName;
            }
            else
            {
                xNode = parentNode.SelectSingleNode("WindowClassName", namespaceManager);
                if (xNode != null)
                    parentNode.RemoveChild(xNode);
            }
            if (CfgSignature.WindowCaption.Length > 0)
            {
                xNode = parentNode.SelectSingleNode("WindowCaption", namespaceManager);
                if (xNode == null)
                    xNode = parentNode.AppendChild(xmlDocument.CreateElement("WindowCaption"));
                xNode.InnerText = CfgSignature.WindowCaption;
                // save the extra substring attribute, PerfectMatch too, since reading without it
                // yields Anywhere
                XmlAttribute substringLocationAttribute = xNode.OwnerDocument.CreateAttribute("SubStringLocation");
                substringLocationAttribute.InnerText = CfgSignature.WindowCaptionSearch.ToString();
                // SetNamedItem replaces an existing SubStringLocation attribute rather than adding
                // a second one.
                xNode.Attributes.SetNamedItem(substringLocationAttribute);
            }
            else
            {
                xNode = parentNode.SelectSingleNode("WindowCaption", namespaceManager);
                if (xNode != null)
                    parentNode.RemoveChild(xNode);
            }
            xNode = parentNode.SelectSingleNode("ApplicationIcon", namespaceManager);
            if (xNode == null)
                xNode = parentNode.AppendChild(xmlDocument.CreateElement("ApplicationIcon"));
            xNode.InnerText = ApplicationIcon;
            xNode = parentNode.SelectSingleNode("Transport", namespaceManager);
            if (xNode == null)
                xNode = parentNode.AppendChild(xmlDocument.CreateElement("Transport"));
            // Enum names are written with ToString so that Enum.Parse in ReadFromXml reads them
            // back unchanged.
            xNode.InnerText = Transport.ToString();
            xNode = parentNode.SelectSingleNode("Grab", namespaceManager);
            if (xNode == null)
                xNode = parentNode.AppendChild(xmlDocument.CreateElement("Grab"));
            xNode.InnerText = Grab.ToString();
        }

        public bool DefaultFlag
        {
            get { return defaultFlag; }
            set { defaultFlag = value; }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public string ApplicationIcon
        {
            get { return applicationIcon; }
            set { applicationIcon = value; }
        }

        public string DisplayNameID
        {
            get { return displayNameID; }
            set { displayNameID = value; }
        }

        public string InheritsFromID
        {
            get { return inheritsFromID; }
            set { inheritsFromID = value; }
        }

        public CfgSignature CfgSignature
        {
            get { return cfgSignature; }
            set { cfgSignature = value; }
        }

        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        public TransportMechanism Transport
        {
            get { return transport; }
            set { transport = value; }
        }

        public Grab Grab
        {
            get { return grab; }
            set { grab = value; }
        }

        /// <summary>
        /// Read-only profiles are still loaded but are left out of the list's FilteredList.
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        public CfgInfo DefaultCfg
        {
            get { return defaultCfg; }
            set { defaultCfg = value; }
        }

        /// <summary>
        /// Only the flag and path change; the profile keeps its DisplayNameID, which is how the
        /// list later matches this user copy to the default it replaces.
        /// </summary>
        internal void ChangeToUserCfg()
        {
            // change flag to false and FileName to point to user Cfg path
            defaultFlag = false;
            String userCfgPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\dravaNo\\obviRoWare\\Cfg";
            // Keeps just the file name of the old path and places it in the per-user Cfg folder
            // under the roaming application-data folder, the same folder CfgList reads as its
            // second source.
            FileName = userCfgPath + "\\" + Path.GetFileName(FileName);
        }

        private CfgSignature cfgSignature;
        private Boolean defaultFlag;
        private String fileName;
        private String applicationIcon;
        private String displayNameID;
        private String inheritsFromID;
        private String displayName;
        private TransportMechanism transport;
        private Grab grab;
        /// <summary>
        /// Set by the list after loading to the default profile matched by InheritsFromID; it stays
        /// null when none matches and for default profiles.
        /// </summary>
        private CfgInfo defaultCfg;
        private bool readOnly;
    }
}
