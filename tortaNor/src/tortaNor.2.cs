using System;
using System.Collections.Generic;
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
            String signaturesDir = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) 
                + @"\dravaNo\obviRoWare\Cfg";
            // Only used to name the file in the error messages below. The per-file catches swallow
            // every exception, so these messages only appear for failures outside a single file's
            // load, such as enumerating the user folder.
            string debugLastProcessedFileName = "unknown";
            try {
                if (System.IO.Directory.Exists(signaturesDir)) {
                    String[] sigPaths = System.IO.Directory.GetFiles(signaturesDir, "*.xml");

                    foreach (String sPath in sigPaths) {
                        debugLastProcessedFileName = sPath;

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
                            xmlDocument.Load(sPath);

                            // Only process templates of Cfgs -- that's all we want
                            // from this folder.
                            if (xmlDocument.DocumentElement.Name == "AppCfgTemplate") {
                                CfgInfo cfgInfo = new CfgInfo();
                                cfgInfo.ReadFromXml(xmlDocument, namespaceManager, sPath);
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

    /// <summary>
    /// Wrapper object for handling Int values.  Deals with the required and
    /// optional stuff.
    /// </summary>
    public class IntWithState : System.ICloneable
    {
        private int value;
        private CfgPropertyState state;

        public IntWithState(int value, CfgPropertyState state)
        {
            this.Value = value;
            this.State = state;
        }

        public IntWithState(IntWithState src)
        {
            this.Value = src.Value;
            this.State = src.State;
        }

        public IntWithState()
        {
            this.State = CfgPropertyState.Missing;
        }

        public IntWithState Parse(string text, CfgPropertyState state)
        {
            this.Value = int.Parse(text);
            this.State = state;
            return this;
        }

        // This is the "to string" method for UI view.  WriteToXml() performs
        // the write to xml.
        public override string ToString()
        {
            return this.Value.ToString("d", System.Globalization.CultureInfo.InvariantCulture);
        }

        public void WriteToXml(System.Xml.XmlNode parentNode, string elementName, System.Xml.XmlNamespaceManager namespaceManager)
        {
            // A Missing value leaves any existing element untouched rather than removing it.
            if (this.State == CfgPropertyState.Missing)
                return;

            System.Xml.XmlNode setPathNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            if (setPathNode == null)
                setPathNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));

            // Uses the current culture, while ToString uses the invariant culture.
            setPathNode.InnerText = this.Value.ToString();
        }

        public void WriteToXml(System.Xml.XmlNode parentNode, string elementName, string format, System.Xml.XmlNamespaceManager namespaceManager)
        {
            if (this.State == CfgPropertyState.Missing)
                return;

            System.Xml.XmlNode setPathNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            if (setPathNode == null)
                setPathNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));

            setPathNode.InnerText = this.Value.ToString(format);
        }

        // ----------------------------------
        #region Accessors

        public int Value {
            get { return value; }
            set { this.value = value; }
        }

        public CfgPropertyState State {
            get { return state; }
            set { state = value; }
        }

        #endregion

        // ----------------------------------
        //ICloneable

        public virtual object Clone()
        {
            return new IntWithState(this);
        }

        // ----------------------------------
    }

    /// <summary>
    /// Wrapper object for handling UInt values.  Deals with the required and
    /// optional stuff.
    /// </summary>
    public class UIntWithState
    {
        private uint value;
        private CfgPropertyState state;

        public UIntWithState(uint value, CfgPropertyState state)
        {
            this.Value = value;
            this.State = state;
        }

        public UIntWithState(UIntWithState src)
        {
            this.Value = src.Value;
            this.State = src.State;
        }

        public UIntWithState()
        {
            this.State = CfgPropertyState.Missing;
        }

        public UIntWithState Parse(string text, CfgPropertyState state)
        {
            // The text is read as hexadecimal with no "0x" prefix, for example "1F" gives 31.
            // ToString below writes it back with "X", so it round-trips in the UI.
            this.Value = uint.Parse(text, System.Globalization.NumberStyles.HexNumber);
            this.State = state;
            return this;
        }

        // This is the "to string" method for UI view.  WriteToXml() performs
        // the write to xml.
        public override string ToString()
        {
            return this.Value.ToString("X", System.Globalization.CultureInfo.InvariantCulture);
        }

        public void WriteToXml(System.Xml.XmlNode parentNode, string elementName, System.Xml.XmlNamespaceManager namespaceManager)
        {
            if (this.State == CfgPropertyState.Missing)
                return;

            System.Xml.XmlNode setPathNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            if (setPathNode == null)
                setPathNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));

            // Written in hex like ToString, so Parse reads the same value back.
            setPathNode.InnerText = this.Value.ToString("X", System.Globalization.CultureInfo.InvariantCulture);
        }

        public void WriteToXml(System.Xml.XmlNode parentNode, string elementName, string format, System.Xml.XmlNamespaceManager namespaceManager)
        {
            if (this.State == CfgPropertyState.Missing)
                return;

            System.Xml.XmlNode setPathNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            if (setPathNode == null)
                setPathNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));

            setPathNode.InnerText = this.Value.ToString(format);
        }

        // ----------------------------------
        #region Accessors

        public bool SetToSomeValue {
            get { return this.Value != 0; }
            // True stores all bits set (0xFFFFFFFF) and false stores 0. Any nonzero value reads
            // back as true.
            set { this.value = (uint)((value)?(~0):(0)); }
        }

        public uint Value {
            get { return value; }
            set { this.value = value; }
        }

        public CfgPropertyState State {
            get { return state; }
            set { state = value; }
        }

        #endregion

        // ----------------------------------
    }

    /// <summary>
    /// Wrapper object for handling List of Strings values.
    /// Deals with the required and optional stuff.
    /// </summary>
    public class StringListWithState
    {
        private String elementName;

        public List<String> List;

        // ------
        private CfgPropertyState state;

        public StringListWithState()
        {
            this.ElementName = "Missing";
            this.List = new List<String>();
            this.State = CfgPropertyState.Missing;
        }

        public StringListWithState(String elementName)
        {
            this.ElementName = elementName;
            this.List = new List<String>();
            this.State = CfgPropertyState.Missing;
        }

        public StringListWithState(StringListWithState src)
        {
            this.ElementName = src.ElementName;
            this.State = src.State;

            this.List = new List<String>();
            foreach (String eString in src.List) {
                this.List.Add(eString);
            }
        }

        public StringListWithState(String elementName, String value, CfgPropertyState state)
        {
            this.ElementName = elementName;
            this.State = state;

            this.List = new List<String>();
            this.List.Add(value);
        }

        public StringListWithState Add(String text, CfgPropertyState state)
        {
            this.List.Add(text);
            this.State = state;
            return this;
        }

        public void WriteToXml(System.Xml.XmlNode parentNode, string elementName, System.Xml.XmlNamespaceManager namespaceManager)
        {
            // Don't actually write to memory if state is Missing, thus
            // erasing what was there.
            if (this.State == CfgPropertyState.Missing)
                return;

            // The container element is the element name plus "s", for example "Action" gives
            // "Actions".
            String elementListName = this.ElementName + "s";

            System.Xml.XmlNode listNode = parentNode.SelectSingleNode(elementListName, namespaceManager);
            if (listNode == null) {
                listNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementListName, ""));
            }

            // Entries are appended to whatever children the container already has, so writing
            // twice into the same document duplicates them.
            foreach (String listEntry in this.List) {
                System.Xml.XmlNode childNode = listNode.AppendChild(listNode.OwnerDocument.CreateElement(this.ElementName));
                childNode.InnerText = listEntry;
            }
        }

        // ----------------------------------
        #region Accessors

        public String ElementName {
            get { return elementName; }
            set { elementName = value; }
        }

        public CfgPropertyState State {
            get { return state; }
            set { state = value; }
        }

        #endregion

        // ----------------------------------
    }

    /// <summary>
    /// Wrapper object for handling HIDAxisIDs.  Provides object state on complicated
    /// object.  Deals with the required and optional stuff.
    /// </summary>
    public class HIDAxisIDWithState : System.ICloneable
    {
        private HIDAxisID value;
        private CfgPropertyState state;

        public HIDAxisIDWithState(HIDAxisID value, CfgPropertyState state)
        {
            this.value = value;
            this.state = state;
        }

        public HIDAxisIDWithState(String text, CfgPropertyState state)
        {
            Parse(text, state);
        }

        public HIDAxisIDWithState(HIDAxisIDWithState src)
        {
            this.value = (HIDAxisID)src.value.Clone();
            this.state = src.state;
        }

        public HIDAxisIDWithState()
        {
            value = new HIDAxisID();
            state = CfgPropertyState.Missing;
        }

        public HIDAxisIDWithState Parse(string text, CfgPropertyState state)
        {
            this.value = new HIDAxisID(text);
            this.state = state;
            return this;
        }

        // This is the "to string" method for UI view.  WriteToXml() performs
        // the write to xml.
        public override string ToString()
        {
            return this.value.ToString();
        }

        public void WriteToXml(System.Xml.XmlNode parentNode, string elementName, System.Xml.XmlNamespaceManager namespaceManager)
        {
            // Don't actually write to memory if state is Missing, thus
            // erasing what was there.
            if (this.state == CfgPropertyState.Missing)
                return;

            System.Xml.XmlNode hidAxisIDNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            if (hidAxisIDNode == null)
                hidAxisIDNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));

            hidAxisIDNode.InnerText = this.value.ToString();
        }

        public void WriteToXmlWithAttribute(System.Xml.XmlNode parentNode, string elementName, 
            String attributeName, String attributeValue, System.Xml.XmlNamespaceManager namespaceManager)
        {
            // Don't actually write to memory if state is Missing, thus
            // erasing what was there.
            if (this.state == CfgPropertyState.Missing)
                return;

            System.Xml.XmlNode hidAxisIDNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            if (hidAxisIDNode == null)
                hidAxisIDNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));

            hidAxisIDNode.InnerText = this.value.ToString();

            // Attribute
            XmlNode attribute = parentNode.OwnerDocument.CreateAttribute(attributeName, "");
            attribute.InnerText = attributeValue;
            // SetNamedItem replaces an attribute of the same name, so repeated writes keep a
            // single attribute.
            hidAxisIDNode.Attributes.SetNamedItem(attribute);
        }

        // ----------------------------------
        #region Accessors

        public HIDAxisID Value {
            get { return value; }
            set { this.value = value; }
        }

        public CfgPropertyState State {
            get { return state; }
            set { state = value; }
        }

        #endregion

        // ----------------------------------
        //ICloneable

        public virtual object Clone()
        {
            return new HIDAxisIDWithState(this);
        }

        // ----------------------------------
    }

    /// <summary>
    /// Wrapper object for handling AxisFilter.  Provides object state on complicated
    /// object.  Deals with the required and optional stuff.
    /// </summary>
    public class AxisFilterWithState : System.ICloneable
    {
        private AxisFilter value;
        private CfgPropertyState state;

        public AxisFilterWithState(AxisFilter value, CfgPropertyState state)
        {
            this.Value = value;
            this.State = state;
        }

        public AxisFilterWithState(String text, CfgPropertyState state)
        {
            this.Parse(text, state);
        }

        public AxisFilterWithState(AxisFilterWithState src)
        {
            // Copies the enum value. AxisFilter is parsed by Enum.Parse, so this is a value copy.
            this.Value = src.Value;
            this.State = src.State;
        }

        public AxisFilterWithState()
        {
            this.State = CfgPropertyState.Missing;
        }

        public AxisFilterWithState Parse(string text, CfgPropertyState state)
        {
            // Throws ArgumentException for text that is not an AxisFilter member name or number,
            // and the match is case-sensitive.
            this.Value = (AxisFilter)Enum.Parse(typeof(AxisFilter), text);
            this.State = state;
            return this;
        }

        // This is the "to string" method for UI view.  WriteToXml() performs
        // the write to xml.
        public override string ToString()
        {
            return this.Value.ToString();
        }

        public void WriteToXml(System.Xml.XmlNode parentNode, string elementName, System.Xml.XmlNamespaceManager namespaceManager)
        {
            // Don't actually write to memory if state is Missing, thus
            // erasing what was there.
            if (this.State == CfgPropertyState.Missing)
                return;

            System.Xml.XmlNode axisFilterNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            if (axisFilterNode == null)
                axisFilterNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));

            axisFilterNode.InnerText = this.Value.ToString();
        }

        // ----------------------------------
        #region Accessors

        public AxisFilter Value {
            get { return value; }
            set { this.value = value; }
        }

        public Boolean IsDominant {
            get { return this.Value == AxisFilter.Dominant; }
            set
            {
                // Clearing dominance always sets None, discarding any other filter value that was
                // held.
                if (value)
                    this.Value = AxisFilter.Dominant;
                else
                    this.Value = AxisFilter.None;
            }
        }

        public CfgPropertyState State {
            get { return state; }
            set { state = value; }
        }

        #endregion

        // ----------------------------------
        //ICloneable

        public virtual object Clone()
        {
            return new AxisFilterWithState(this);
        }

        // ----------------------------------
    }

    /// <summary>
    /// Wrapper object for handling HIDButtonIDs.  Provides object state on complicated
    /// object.  Deals with the required and optional stuff.
    /// </summary>
    public class HIDButtonIDWithState : System.ICloneable
    {
        private HIDButtonID value;
        private CfgPropertyState state;

        public HIDButtonIDWithState(HIDButtonID value, CfgPropertyState state)
        {
            this.Value = value;
            this.State = state;
        }

        public HIDButtonIDWithState(HIDButtonIDWithState src)
        {
            this.Value = (HIDButtonID)src.value.Clone();
            this.State = src.state;
        }

        public HIDButtonIDWithState(String text, CfgPropertyState state)
        {
            this.Parse(text, state);
        }

        public HIDButtonIDWithState()
        {
            this.Value = new HIDButtonID();
            this.State = CfgPropertyState.Missing;
        }

        public HIDButtonIDWithState Parse(string text, CfgPropertyState state)
        {
            this.Value = new HIDButtonID(text);
            this.State = state;
            return this;
        }

        // This is the "to string" method for UI view.  WriteToXml() performs
        // the write to xml.
        public override string ToString()
        {
            return this.Value.ToString();
        }

        public void WriteToXml(System.Xml.XmlNode parentNode, string elementName, System.Xml.XmlNamespaceManager namespaceManager)
        {
            // Don't actually write to memory if state is Missing, thus
            // erasing what was there.
            if (this.State == CfgPropertyState.Missing)
                return;

            System.Xml.XmlNode hidButtonIDNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            if (hidButtonIDNode == null)
                hidButtonIDNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));

            hidButtonIDNode.InnerText = this.Value.ToString();
        }

        // ----------------------------------
        #region Accessors

        public HIDButtonID Value {
            get { return value; }
            set { this.value = value; }
        }

        public CfgPropertyState State {
            get { return state; }
            set { state = value; }
        }

        #endregion

        // ----------------------------------
        //ICloneable

        public virtual object Clone()
        {
            return new HIDButtonIDWithState(this);
        }

        // ----------------------------------
    }

    /// <summary>
    /// Wrapper object for handling ButtonActionIDs.  Provides object state on complicated
    /// object.  Deals with the required and optional stuff.
    /// </summary>
    public class ButtonActionIDWithState : System.ICloneable
    {
        private ButtonActionID value;
        private CfgPropertyState state;

        public ButtonActionIDWithState(ButtonActionID value, CfgPropertyState state)
        {
            this.Value = value;
            this.State = state;
        }

        public ButtonActionIDWithState(String text, CfgPropertyState state)
        {
            Parse(text, state);
        }

        public ButtonActionIDWithState(ButtonActionIDWithState src)
        {
            this.Value = (ButtonActionID)src.value.Clone();
            this.State = src.state;
        }

        public ButtonActionIDWithState()
        {
            this.Value = new ButtonActionID();
            this.State = CfgPropertyState.Missing;
        }

        public ButtonActionIDWithState Parse(string text, CfgPropertyState state)
        {
            this.Value = new ButtonActionID(text);
            this.State = state;
            return this;
        }

        // This is the "to string" method for UI view.  WriteToXml() performs
        // the write to xml.
        public override string ToString()
        {
            return this.Value.ToString();
        }

        public void WriteToXml(System.Xml.XmlNode parentNode, string elementName, System.Xml.XmlNamespaceManager namespaceManager)
        {
            // Don't actually write to memory if state is Missing, thus
            // erasing what was there.
            if (this.State == CfgPropertyState.Missing)
                return;

            System.Xml.XmlNode buttonActionIDNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            if (buttonActionIDNode == null)
                buttonActionIDNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));

            buttonActionIDNode.InnerText = this.Value.ToString();
        }

        // ----------------------------------
        #region Accessors

        public ButtonActionID Value {
            get { return value; }
            set { this.value = value; }
        }

        public CfgPropertyState State {
            get { return state; }
            set { state = value; }
        }

        #endregion

        // ----------------------------------
        //ICloneable

        public virtual object Clone()
        {
            return new ButtonActionIDWithState(this);
        }

        // ----------------------------------
    }

    /// <summary>
    /// Packages up the new cfg and the new device that was just
    /// selected from the UI.
    /// </summary>
    public class CurrentDataEventArgs : EventArgs
    {
        private Cfg m_cfg;
        private DeviceInfo m_deviceInfo;

        public CurrentDataEventArgs(Cfg cfg, DeviceInfo deviceInfo)
        {
            this.m_cfg = cfg;
            this.m_deviceInfo = deviceInfo;
        }

        public Cfg Cfg
        {
            get { return m_cfg; }
        }

        public DeviceInfo DeviceInfo
        {
            get { return m_deviceInfo; }
        }
    }

    /// <summary>
    /// Maintains a list of the current Cfg (currently edited Cfg instance),
    /// the current device info, and the currently selected axis.
    /// </summary>
    class CurrentData {

        public event EventHandler<CurrentDataEventArgs> CfgChanged;
        protected virtual void OnCfgChanged(CurrentDataEventArgs e)
        {
            // While RaiseCurrentDataChangedEvents is false, changes are applied silently and are
            // not queued for later.
            if (!m_bRaiseCurrentDataChangedEvents)
                return;

            // Copying to a local keeps a handler that unsubscribes concurrently from causing a
            // null call.
            EventHandler<CurrentDataEventArgs> handler = CfgChanged;
            if (handler != null)
                handler(this, e);
        }
        public event EventHandler<CurrentDataEventArgs> DeviceInfoChanged;
        protected virtual void OnDeviceInfoChanged(CurrentDataEventArgs e)
        {
            if (!m_bRaiseCurrentDataChangedEvents)
                return;

            EventHandler<CurrentDataEventArgs> handler = DeviceInfoChanged;
            if (handler != null)
                handler(this, e);
        }

        private bool m_bRaiseCurrentDataChangedEvents = true;

        /// <summary>
        /// The currently open Cfg
        /// </summary>
        private Cfg m_cfg;
        public Cfg Cfg {
            get { return m_cfg;  }
            set
            {
                m_cfg = value;
                if (m_cfg != null) {
                    // The device selection is pushed into the new Cfg before the axis is chosen,
                    // so UpdateAxis and the handlers see a consistent pair.
                    m_cfg.CurrentDevice = m_deviceInfo;
                }
                UpdateAxis();

                // Notify.
                CurrentDataEventArgs args = new CurrentDataEventArgs(m_cfg, m_deviceInfo);
                // Unlike DeviceInfo, this raises the event even when the same Cfg is assigned
                // again.
                OnCfgChanged(args);
            }
        }
        /// <summary>
        /// The info of the currently selected device
        /// </summary>
        private DeviceInfo m_deviceInfo;
        public DeviceInfo DeviceInfo
        {
            get { return m_deviceInfo;  }
            set
            {
                DeviceInfo tempDeviceInfo = m_deviceInfo;
                m_deviceInfo = value;

                if (m_cfg != null) {
                    m_cfg.CurrentDevice = m_deviceInfo;
                }

                // If changed, update the axis and notify.
                if (tempDeviceInfo != m_deviceInfo) {
                    UpdateAxis();

                    // Notify.
                    CurrentDataEventArgs args = new CurrentDataEventArgs(m_cfg, m_deviceInfo);
                    OnDeviceInfoChanged(args);
                }
            }
        }

        /// <summary>
        /// The currently selected axis
        /// </summary>
        private Axis m_axis;
        public Axis Axis{
            get { return m_axis; }
            set { m_axis = value; }
        }

        // Select the last-used axis data object (as per the user's last
        // selection in the Axis dropdown box).
        private void UpdateAxis()
        {
            if (m_cfg == null) {
                m_axis = null;
            } else {
                if (m_deviceInfo == null) {
                    // No current device selection, use the xml settings.
                    Device settingsDevice = m_cfg.FullDeviceList.SettingsDevice;
                    if (settingsDevice != null) {
                        String deviceName = settingsDevice.Name;
                        // The indexer returns null for an unknown name, and the result is
                        // dereferenced without a check.
                        m_axis = m_cfg.FullDeviceList[deviceName].AxisList.Select(new InputActionID(Properties.Settings.Default.LastAxisActionID, CfgPropertyState.Missing));
                    } else {
                        // Falls back to the first device and assumes the list is not empty; an
                        // empty list throws ArgumentOutOfRangeException.
                        m_axis = m_cfg.FullDeviceList[0].AxisList.Select(new InputActionID(Properties.Settings.Default.LastAxisActionID, CfgPropertyState.Missing));
                    }
                } else {
                    String deviceName = m_deviceInfo.Name;
                    m_axis = m_cfg.FullDeviceList[deviceName].AxisList.Select(new InputActionID(Properties.Settings.Default.LastAxisActionID, CfgPropertyState.Missing));
                }
            }
        }

        public Boolean RaiseCurrentDataChangedEvents {
            get { return m_bRaiseCurrentDataChangedEvents; }
            set { m_bRaiseCurrentDataChangedEvents = value; }
        }
    }

    /// <summary>
    /// List of Devices in a Cfg instance.
    /// </summary>
    public class DeviceList : List<Device> {
        #region Constructors

        public DeviceList()
        {
        }

        #endregion

        /// <summary>
        /// Alternative to number-based indexing, by which one may use
        /// the "name" of a device (as per its "Name" element in the
        /// xml).  This is set/get by name[nameEntry] for some DeviceList 
        /// instance named "name".
        /// </summary>
        /// <param name="deviceName"></param>
        /// <returns></returns>
        public Device this[string deviceName] {
            get {
                foreach (Device device in this) {
                    // The name match is exact and case-sensitive, and the first match wins.
                    if (device.Name == deviceName) {
                        return device;
                    }
                }
                return null;
            }
            set {
                for (int index = 0; index < this.Count; index++) {
                    if (this[index].Name == deviceName) {
                        this[index] = value;
                        return;
                    }
                }

                // Setting an unknown name appends the value, so setting by name both adds and
                // replaces.
                this.Add(value);
            }
        }

        /// <summary>
        /// The Settings Device corresponds to Properties.Settings.Default.LastDevice_1 
        /// value.  Returns null if none such is found.
        /// </summary>
        internal Device SettingsDevice {
            get {
                return this[Properties.Settings.Default.LastDevice_1];
            }
            set {
                // Throws when given null. Only the name is stored; the Settings object is not
                // saved here.
                Properties.Settings.Default.LastDevice_1 = value.Name;
            }
        }

        // -----------------------------------------
        #region Xml writing

        public void WriteToXml(XmlDocument xmlDocument, XmlNamespaceManager namespaceManager)
        {
            // "//Devices" searches the whole document, not just the root's children, and takes the
            // first match.
            XmlNode devicesNode = xmlDocument.DocumentElement.SelectSingleNode("//Devices", namespaceManager);
            if (devicesNode == null && this.Count > 0) {
                devicesNode = xmlDocument.DocumentElement.AppendChild(xmlDocument.CreateElement("Devices"));
            }
            if (devicesNode != null) {
                // Every device node is removed first, so the per-device lookup in
                // Device.WriteToXml always starts from an empty container and creates each one
                // anew. Old content that this model does not carry is lost.
                devicesNode.RemoveAll();
            }
            foreach (Device eachDevice in this) {
                // When the list is empty and no Devices element exists, devicesNode stays null,
                // but the loop has nothing to run, so nothing dereferences it.
                eachDevice.WriteToXml(devicesNode, namespaceManager);
            }
        }

        #endregion
    }

    /// <summary>
    /// Represents a device's info for a Cfg instance -- corresponds to
    /// the data in the "Devices" element of a Cfg xml doc.
    /// </summary>
    public class Device
    {
        // -----------------------------------------
        #region Constructors

        public Device(Device device)
        {
            Name = device.Name;
            VendorID = device.VendorID;
            ProductID = device.ProductID;
            // The AxisFilterWithState reference is shared with the source device, not copied. The
            // axis, button and bank lists start empty instead of being copied, and Grab keeps its
            // default.
            AxisFilter = device.AxisFilter;
            AxisList = new AxisList();
            ButtonInfoList = new ButtonInfoButtonList();
            ButtonBankList = new ButtonBankList();
            UseAppUIText = new StringWithState("", CfgPropertyState.Missing);
            CurrentButtonBank = new ButtonBankName("", CfgPropertyState.Missing);
        }

        public Device(String name, String vendorID, String productID, String axisFilter,
            String grab, String currentButtonBank, CfgPropertyState state)
        {
            Name = name;
            VendorID = vendorID;
            ProductID = productID;
            // An empty filter string means None, but it is still marked with the given state, so
            // it is written unless the state is Missing.
            if (axisFilter.Length == 0) {
                AxisFilter = new AxisFilterWithState(_tortaNor.AxisFilter.None.ToString(), state);
            } else {
                AxisFilter = new AxisFilterWithState(axisFilter, state);
            }
            if (grab.Length == 0) {
                this.Grab = _tortaNor.Grab.None;
            } else {
                // Enum.Parse throws for names that are not Grab members.
                this.Grab = (Grab)Enum.Parse(typeof(Grab), grab);
            }
            CurrentButtonBank = new ButtonBankName(currentButtonBank, state);
            AxisList = new AxisList();
            ButtonInfoList = new ButtonInfoButtonList();
            ButtonBankList = new ButtonBankList();
            UseAppUIText = new StringWithState("", CfgPropertyState.Missing);
        }

        public Device(String name, String vendorID, String productID, AxisFilterWithState axisFilter,
            Grab grab, ButtonBankName currentButtonBank, CfgPropertyState state)
        {
            Name = name;
            VendorID = vendorID;
            ProductID = productID;
            AxisFilter = axisFilter;
            Grab = grab;
            CurrentButtonBank = currentButtonBank;
            AxisList = new AxisList();
            ButtonInfoList = new ButtonInfoButtonList();
            ButtonBankList = new ButtonBankList();
            UseAppUIText = new StringWithState("", CfgPropertyState.Missing);
        }

        #endregion

        // -----------------------------------------
        #region Xml writing

        public void WriteToXml(XmlNode devicesNode, XmlNamespaceManager namespaceManager)
        {
            // Find the device in the document, else create it.
            XmlNodeList deviceNodes = devicesNode.SelectNodes("Device", namespaceManager);
            XmlNode deviceNode = null;
            XmlNode nameNode;
            foreach (XmlNode eachDeviceNode in deviceNodes) {
                nameNode = eachDeviceNode.SelectSingleNode("Name", namespaceManager);
                if (nameNode == null) {
                    // A device node with no Name gets this device's name, which makes it match at
                    // once below.
                    nameNode = eachDeviceNode.AppendChild(devicesNode.OwnerDocument.CreateElement("Name"));
                    nameNode.InnerText = this.Name;
                }
                if (nameNode.InnerText == this.Name) {
                    deviceNode = eachDeviceNode;
                    break;
                }
            }
            if (deviceNode == null) {
                deviceNode = devicesNode.AppendChild(devicesNode.OwnerDocument.CreateElement("Device"));
                nameNode = deviceNode.AppendChild(devicesNode.OwnerDocument.CreateElement("Name"));
                nameNode.InnerText = this.Name;
            }
            XmlNode vendorIDNode = deviceNode.SelectSingleNode("VendorID", namespaceManager);
            if (vendorIDNode == null) {
                vendorIDNode = deviceNode.AppendChild(devicesNode.OwnerDocument.CreateElement("VendorID"));
            }
            vendorIDNode.InnerText = this.VendorID;
            XmlNode productIDNode = deviceNode.SelectSingleNode("ProductID", namespaceManager);
            if (productIDNode == null) {
                productIDNode = deviceNode.AppendChild(devicesNode.OwnerDocument.CreateElement("ProductID"));
            }
            productIDNode.InnerText = this.ProductID;
            if (this.AxisFilter.State == CfgPropertyState.Missing) {
                XmlNode nodeToDelete = deviceNode.SelectSingleNode("AxisFilter", namespaceManager);
                if (nodeToDelete != null) {
                    deviceNode.RemoveChild(nodeToDelete);
                }
            } else {
                XmlNode axisFilterNode = deviceNode.SelectSingleNode("AxisFilter", namespaceManager);
                if (axisFilterNode == null) {
                    axisFilterNode = deviceNode.AppendChild(devicesNode.OwnerDocument.CreateElement("AxisFilter"));
                }
                axisFilterNode.InnerText = this.AxisFilter.ToString();
            }
            // None is encoded by leaving out the element, so writing None removes any Grab element
            // that is there.
            if (this.Grab == _tortaNor.Grab.None) {
                XmlNode nodeToDelete = deviceNode.SelectSingleNode("Grab", namespaceManager);
                if (nodeToDelete != null) {
                    deviceNode.RemoveChild(nodeToDelete);
                }
            } else {
                XmlNode grabNode = deviceNode.SelectSingleNode("Grab", namespaceManager);
                if (grabNode == null) {
                    grabNode = deviceNode.AppendChild(devicesNode.OwnerDocument.CreateElement("Grab"));
                }
                grabNode.InnerText = this.Grab.ToString();
            }

            if (this.CurrentButtonBank.State == CfgPropertyState.Missing) {
                XmlNode nodeToDelete = deviceNode.SelectSingleNode("CurrentButtonBank", namespaceManager);
                if (nodeToDelete != null) {
                    deviceNode.RemoveChild(nodeToDelete);
                }
            } else {
                XmlNode currentButtonBankNode = deviceNode.SelectSingleNode("CurrentButtonBank", namespaceManager);
                if (currentButtonBankNode == null) {
                    currentButtonBankNode = deviceNode.AppendChild(devicesNode.OwnerDocument.CreateElement("CurrentButtonBank"));
                }
                currentButtonBankNode.InnerText = this.CurrentButtonBank.ToString();
            }

            XmlNodeList axisDevices = deviceNode.SelectNodes("Axis", namespaceManager);
            // The old Axis and ButtonBank children are removed before rewriting, so the lists
            // replace rather than merge. An empty list leaves none at all.
            foreach (XmlNode nodeToDelete in axisDevices) {
                deviceNode.RemoveChild(nodeToDelete);
            }
            if (this.AxisList.Count > 0) {
                this.AxisList.WriteToXml(deviceNode, namespaceManager);
            }
            XmlNodeList buttonBankDevices = deviceNode.SelectNodes("ButtonBank", namespaceManager);
            foreach (XmlNode nodeToDelete in buttonBankDevices) {
                deviceNode.RemoveChild(nodeToDelete);
            }
            if (this.ButtonBankList.Count > 0) {
                this.ButtonBankList.WriteToXml(deviceNode, namespaceManager);
            }
        }

        #endregion

        // -----------------------------------------
        #region Variables

        /// <summary>
        /// A list of the details about a device's axes.
        /// </summary>
        public AxisList AxisList;

        /// <summary>
        /// A list of button info and which content goes with them.
        /// </summary>
        public ButtonList ButtonList;

        public ButtonInfoButtonList ButtonInfoList;

        public ButtonBankList ButtonBankList;
        
        /// <summary>
        /// Accessor variables
        /// </summary>
        private String name;
        private String vendorID;
        private String productID;
        private AxisFilterWithState axisFilter;
        private Grab grab;
        private StringWithState useAppUIText;
        private ButtonBankName currentButtonBank;

        #endregion

        // -----------------------------------------
        #region Accessors

        public String Name {
            get { return name; }
            set { name = value; }
        }

        public String VendorID {
            get { return vendorID; }
            set { vendorID = value; }
        }

        public String ProductID {
            get { return productID; }
            set { productID = value; }
        }

        public AxisFilterWithState AxisFilter {
            get { return axisFilter; }
            set { axisFilter = value; }
        }

        public Grab Grab {
            get { return grab; }
            set { grab = value; }
        }

        public StringWithState UseAppUIText {
            get { return useAppUIText; }
            set { useAppUIText = value; }
        }

        public ButtonBankName CurrentButtonBank {
            get { return currentButtonBank; }
            set { currentButtonBank = value; }
        }
        #endregion
    }
}
