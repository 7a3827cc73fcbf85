/*
 * Reads an XML configuration file into device records keyed by numeric product id, and builds the
 * folder path where such files are kept. Reader loads the document and hands each root-level
 * device element to XmlDeviceNode. That class passes its infoline, filters and button children to
 * their own node classes, each of which fills a plain data object from its constructor. Once a
 * device's children are all read, each button's number is turned into a brasatra.V3DK key through
 * Devicekeys.GetKey together with the device's product id. Callers then ask Reader for a
 * DeviceData and query labels, pressed states and filters by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace briteza
{
    public static class Lcdcfg
    {
        // creates folder if it doesn't exist.
        public static bool GetDir(ref string lcdcfgpath, bool create = true)
        {
            // Builds the path AppData\dravano\3dxware\cfg one level at a time, creating each
            // level when create is true.
            lcdcfgpath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Each level is appended with a literal backslash, so the result is a Windows-style
            // path three folders below the roaming application data folder.
            lcdcfgpath = lcdcfgpath + @"\3dconnexion";
            // With create false, a missing level is not made, so every deeper level is missing too
            // and the method returns false.
            if (!System.IO.Directory.Exists(lcdcfgpath))
                if (create)
                    System.IO.Directory.CreateDirectory(lcdcfgpath);

            lcdcfgpath = lcdcfgpath + @"\3dxware";
            if (!System.IO.Directory.Exists(lcdcfgpath))
                if (create)
                    System.IO.Directory.CreateDirectory(lcdcfgpath);

            lcdcfgpath = lcdcfgpath + @"\cfg";
            if (!System.IO.Directory.Exists(lcdcfgpath))
                if (create)
                    System.IO.Directory.CreateDirectory(lcdcfgpath);

            // The ref argument receives the path either way. With create false, the result only
            // reports whether the folder exists.
            return System.IO.Directory.Exists(lcdcfgpath);
        }

        /// <summary>
        /// Has no members; it only serves as the base of XmlLayoutNode.
        /// </summary>
        private class LayoutData
        {
        }

        /// <summary>
        /// Reads a layout element's children but keeps nothing from them, so constructing it has no
        /// effect beyond walking the child list.
        /// </summary>
        private class XmlLayoutNode : LayoutData
        {
            private XmlNode m_node;
            private XmlNamespaceManager m_namespaceManager;

            public XmlLayoutNode(XmlNode layoutNode, XmlNamespaceManager namespaceManager)
            {
                m_node = layoutNode;
                m_namespaceManager = namespaceManager;
                read();
            }

            private void read()
            {
                // Child tags are lowercased but nothing is stored, so layout content has no
                // effect.
                XmlNodeList layoutChildren = m_node.ChildNodes;
                foreach (XmlNode child in layoutChildren)
                {
                    string strXmlTag = child.LocalName.ToLower();
                }
            }
        }

        #region Infoline
        /// <summary>
        /// Holds one device's infoline element: its text, a slider value that stays 0 unless set,
        /// and the button named as pressed.
        /// </summary>
        public class InfoLineData
        {
            private string m_text;
            private double m_slider;
            private ButtonData m_buttonPressed;

            public InfoLineData()
            {
                // ButtonPressed starts non-null so XmlInfoLineNode can set its ID directly.
                m_buttonPressed = new ButtonData();
            }

            public string Text
            {
                get { return m_text; }
                set { m_text = value; }
            }

            public ButtonData ButtonPressed
            {
                get { return m_buttonPressed; }
                set { m_buttonPressed = value; }
            }

            public double Slider
            {
                get { return m_slider; }
                set { m_slider = value; }
            }
        }

        /// <summary>
        /// Parses an infoline element as soon as it is constructed; callers take the result from
        /// InfoLine.
        /// </summary>
        private class XmlInfoLineNode
        {
            private XmlNode m_node;
            private XmlNamespaceManager m_namespaceManager;
            private InfoLineData m_infoLineData;

            public XmlInfoLineNode(XmlNode infolineNode, XmlNamespaceManager namespaceManager)
            {
                m_node = infolineNode;
                m_namespaceManager = namespaceManager;
                m_infoLineData = new InfoLineData();

                read();
            }

            public InfoLineData InfoLine
            {
                get { return m_infoLineData; }
            }

            private void read()
            {
                XmlNodeList infolineChildren = m_node.ChildNodes;
                foreach (XmlNode child in infolineChildren)
                {
                    string strXmlTag = child.LocalName.ToLower();
                    // Tags are matched on the lowercased local name, so case and namespace
                    // prefixes are ignored. A repeated tag overwrites the earlier value.
                    if (strXmlTag == "text")
                    {
                        m_infoLineData.Text = child.InnerText;
                    }
                    else if (strXmlTag == "buttonpressed")
                    {
                        m_infoLineData.ButtonPressed.ID = child.InnerText;
                    }
                    else if (strXmlTag == "slider")
                    {
                        try
                        {
                            // The invariant culture makes "0.5" parse as 0.5 whatever the system
                            // locale; empty or non-numeric text throws and is caught below.
                            m_infoLineData.Slider = Convert.ToDouble(child.InnerText, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            // A slider that fails to parse is stored as 0, the same as when the
                            // element is absent.
                            m_infoLineData.Slider = 0;
                        }
                    }
                }
            }
        }
        #endregion

        #region Filters
        /// <summary>
        /// Holds the three filter switches of a device; a value changes only when the file states
        /// it explicitly.
        /// </summary>
        public class FiltersData
        {
            private bool m_rotation;
            private bool m_panzoom;
            private bool m_dominant;

            public FiltersData()
            {
                // Filters default to on when the file omits them.
                m_rotation = true;
                m_panzoom = true;
                m_dominant = true;
            }

            public bool Rotation
            {
                get { return m_rotation; }
                set { m_rotation = value; }
            }

            public bool PanZoom
            {
                get { return m_panzoom; }
                set { m_panzoom = value; }
            }

            public bool Dominant
            {
                get { return m_dominant; }
                set { m_dominant = value; }
            }
        }

        /// <summary>
        /// Parses a filters element during construction. Results go into a separate FiltersData
        /// returned by Filters, so the node's own inherited properties keep their defaults.
        /// </summary>
        private class XmlFiltersNode : FiltersData
        {
            private XmlNode m_node;
            private XmlNamespaceManager m_namespaceManager;
            private FiltersData m_filtersData;

            public XmlFiltersNode(XmlNode filtersNode, XmlNamespaceManager namespaceManager)
            {
                m_node = filtersNode;
                m_namespaceManager = namespaceManager;
                m_filtersData = new FiltersData();

                read();
            }

            public FiltersData Filters
            {
                get { return m_filtersData; }
            }

            private void read()
            {
                XmlNodeList filtersChildren = m_node.ChildNodes;
                foreach (XmlNode child in filtersChildren)
                {
                    string strXmlTag = child.LocalName.ToLower();
                    // Unknown tags are skipped, so a missing switch keeps its true default.
                    if (strXmlTag == "rotation")
                    {
                        // Any text other than "false" in any case, including empty text, counts as
                        // true.
                        m_filtersData.Rotation = (child.InnerText.ToLower() == "false" ? false : true);
                    }
                    if (strXmlTag == "panzoom")
                    {
                        m_filtersData.PanZoom = (child.InnerText.ToLower() == "false" ? false : true);
                    }
                    if (strXmlTag == "dominant")
                    {
                        m_filtersData.Dominant = (child.InnerText.ToLower() == "false" ? false : true);
                    }
                }
            }
        }
        #endregion

        #region Buttons
        /// <summary>
        /// One button entry: its id text, its label and whether it is pressed. Key derives the
        /// button number from the id.
        /// </summary>
        public class ButtonData
        {
            private string m_id;
            private string m_text;
            private bool m_pressed;

            public ButtonData()
            {
                m_pressed = false;
            }

            public string ID
            {
                get { return m_id; }
                set { m_id = value; }
            }

            public string Text
            {
                get { return m_text; }
                set { m_text = value; }
            }

            public bool Pressed
            {
                get { return m_pressed; }
                set { m_pressed = value; }
            }

            /// <summary>
            /// "hidbutton_16" gives 16. The longpressbutton_ form is checked second, so it wins if
            /// both appear. A non-numeric suffix or one outside the Int16 range throws. An id
            /// matching neither form gives 0.
            /// </summary>
            public int Key
            {
                get
                {
                    int buttonkey = 0;
                    if (false == string.IsNullOrEmpty(m_id))
                    {
                        // if id is hidbutton_16
                        string strHidButton = "hidbutton_";
                        string strId = m_id.ToLower();

                        // IndexOf finds the prefix anywhere in the id, so "x_hidbutton_3" also
                        // gives 3; everything after the prefix must be the number.
                        int offset = strId.IndexOf(strHidButton);
                        if (offset >= 0)
                        {
                            // The remainder goes to Convert.ToInt16, so "hidbutton_" with nothing
                            // after it throws a FormatException to the caller.
                            buttonkey = Convert.ToInt16(strId.Substring(offset + strHidButton.Length));
                        }

                        // if id is LongPressbutton_16
                        string strLongPressButton = "longpressbutton_";
                        offset = strId.IndexOf(strLongPressButton);
                        if (offset >= 0)
                        {
                            buttonkey = Convert.ToInt16(strId.Substring(offset + strLongPressButton.Length));
                        }
                    }
                    return buttonkey;
                }
            }
        }

        /// <summary>
        /// Parses a button element during construction; the filled record comes back through
        /// Button, not through the node's inherited members.
        /// </summary>
        private class XmlButtonNode : ButtonData
        {
            private XmlNode m_node;
            private XmlNamespaceManager m_namespaceManager;
            private ButtonData m_buttonData;

            public XmlButtonNode(XmlNode buttonNode, XmlNamespaceManager namespaceManager)
            {
                m_node = buttonNode;
                m_namespaceManager = namespaceManager;
                m_buttonData = new ButtonData();

                read();
            }

            public ButtonData Button
            {
                get { return m_buttonData; }
            }

            private void read()
            {
                XmlNodeList buttonChildren = m_node.ChildNodes;
                foreach (XmlNode child in buttonChildren)
                {
                    string strXmlTag = child.LocalName.ToLower();
                    if (strXmlTag == "id")
                    {
                        // A button with no id element keeps a null ID, and its Key is 0.
                        m_buttonData.ID = child.InnerText;
                    }
                    else if (strXmlTag == "text")
                    {
                        m_buttonData.Text = child.InnerText;
                    }
                    else if (strXmlTag == "pressed")
                    {
                        // Only "true", in any case, marks a button as pressed; anything else stays
                        // false.
                        m_buttonData.Pressed = (child.InnerText.ToLower() == "true" ? true : false);
                    }
                }
            }
        }
        #endregion

        #region DEVICE ~ 1..* found in cfg
        /// <summary>
        /// A device record. The protected fields are filled by XmlDeviceNode; a plain instance has
        /// null name and ids, an empty button map, and default infoline and filters.
        /// </summary>
        public class DeviceData
        {
            protected string m_name;
            protected string m_vendorId;
            protected string m_productId;
            /// <summary>
            /// Holds only buttons whose number mapped to a key other than None.
            /// </summary>
            protected Dictionary<brasatra.V3DK, ButtonData> m_buttons;
            protected InfoLineData m_infoline;
            protected FiltersData m_filters;

            public DeviceData()
            {  
                // The defaults let a device without infoline or filters elements still answer
                // every property.
                m_buttons = new Dictionary<brasatra.V3DK, ButtonData>();
                m_infoline = new InfoLineData();
                m_filters = new FiltersData();
            }

            public string Name
            {
                get { return m_name; }
            }

            public string VendorID
            {
                get { return m_vendorId; }
            }

            public string ProductID
            {
                get { return m_productId; }
            }

            /// <summary>
            /// Looks the key up in the button map; a mapped button with no text element returns
            /// null, not an empty string.
            /// </summary>
            public string Text(brasatra.V3DK vkey)
            {
                ButtonData buttonData;
                if (m_buttons.TryGetValue(vkey, out buttonData))
                {
                    return buttonData.Text;
                }
                // An unmapped key yields an empty label, not null.
                return "";
            }

            /// <summary>
            /// Null when the file has no infoline text.
            /// </summary>
            public string Infoline
            {
                get
                {
                    return m_infoline.Text;
                }
            }


            #region Filters
            public bool Rotation
            {
                get
                {
                    return m_filters.Rotation;
                }
            }

            public bool PanZoom
            {
                get
                {
                    return m_filters.PanZoom;
                }
            }

            public bool Dominant
            {
                get
                {
                    return m_filters.Dominant;
                }
            }
            #endregion

            /// <summary>
            /// Combines the product id with the number in the infoline's buttonpressed id. For
            /// productid "c62b" and "HIDButton_3" this calls GetKey(50731, 3). Non-hex product id
            /// text or a bad button suffix throws.
            /// </summary>
            public brasatra.V3DK ButtonPressed
            {
                get
                {
                    // Convert.ToInt32 with base 16 returns 0 for a null product id, so a device
                    // without productid maps through id 0.
                    Int32 productId = Convert.ToInt32(m_productId, 16);

                    brasatra.V3DK key = Devicekeys.GetKey(productId, m_infoline.ButtonPressed.Key);
                    return key;
                }
            }

            /// <summary>
            /// False both for an unmapped key and for a mapped button whose file text was not
            /// "true".
            /// </summary>
            public bool Pressed(brasatra.V3DK vkey)
            {
                ButtonData buttonData;
                if (m_buttons.TryGetValue(vkey, out buttonData))
                {
                    return buttonData.Pressed;
                }
                return false;
            }

        }

        /// <summary>
        /// Parses one device element during construction and fills the inherited DeviceData fields
        /// directly.
        /// </summary>
        private class XmlDeviceNode : DeviceData
        {
            private XmlNode m_node;
            private XmlNamespaceManager m_namespaceManager;

            public XmlDeviceNode(XmlNode deviceNode, XmlNamespaceManager namespaceManager)
            {
                m_node = deviceNode;
                m_namespaceManager = namespaceManager;

                read();
            }

            private void read()
            {
                XmlNodeList deviceChildren = m_node.ChildNodes;

                // Buttons are gathered here first and mapped to keys only after the loop.
                List<ButtonData> buttons = new List<ButtonData>();
                foreach (XmlNode child in deviceChildren)
                {
                    string strXmlTag = child.LocalName.ToLower();
                    if (strXmlTag == "name")
                    {
                        m_name = child.InnerText;
                    }
                    else if (strXmlTag == "vendorid")
                    {
                        m_vendorId = child.InnerText;
                    }
                    else if (strXmlTag == "productid")
                    {
                        m_productId = child.InnerText;
                    }
                    else if (strXmlTag == "infoline")
                    {
                        // A second infoline element replaces the first; filters behave the same
                        // way.
                        XmlInfoLineNode infolineNode = new XmlInfoLineNode(child, m_namespaceManager);
                        m_infoline = infolineNode.InfoLine;
                    }
                    else if (strXmlTag == "filters")
                    {
                        XmlFiltersNode filtersNode = new XmlFiltersNode(child, m_namespaceManager);
                        m_filters = filtersNode.Filters;
                    }
                    else if (strXmlTag == "button")
                    {
                        XmlButtonNode buttonNode = new XmlButtonNode(child, m_namespaceManager);
                        buttons.Add(buttonNode.Button);
                    }
                }


                // Keys are resolved only after every child is read, because productid may come
                // after the button elements.
                Int32 productId = Convert.ToInt32(m_productId, 16);

                // An exception from Convert.ToInt32 above or from a button's Key leaves this loop
                // and the constructor, so the whole device is lost to the caller.
                foreach (ButtonData button in buttons)
                {
                    brasatra.V3DK vkey = Devicekeys.GetKey(productId, button.Key);
                    if (brasatra.V3DK.None != vkey)
                    {
                        // Keys that map to None are dropped. Two buttons with the same key keep
                        // the later one.
                        m_buttons[vkey] = button;
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// Reads from a file.
        /// </summary>
        public class Reader
        {
            /// <summary>
            /// Path given by the caller; it is kept so Read can load the same file again.
            /// </summary>
            private string m_filename;
            /// <summary>
            /// Maps the hex-parsed product id to its device, for example 50731 for "c62b".
            /// </summary>
            private Dictionary<int, DeviceData> m_devices;

            public Reader(string filename)
            {
                m_filename = filename;
                m_devices = new Dictionary<int, DeviceData>();
                // Errors while parsing are swallowed here, so devices read before the failure
                // remain and Device returns null for the rest. The public Read lets errors
                // propagate.
                try
                {
                    read();
                }
                catch (Exception)
                {
                }
            }

            public void Read()
            {
                // A repeat read adds to the existing map and never removes devices already stored.
                read();
            }

            /// <summary>
            /// Returns null when no device with that id was stored, including when the file failed
            /// to load.
            /// </summary>
            public DeviceData Device(int pid)
            {
                DeviceData device;
                m_devices.TryGetValue(pid, out device);
                return device;
            }

            private void read()
            {
                // A fresh document per call, so nothing of an earlier load is kept apart from the
                // device map.
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched.
                doc.XmlResolver = null;
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);

                // A missing file or malformed XML throws here, before any device is stored; from
                // the constructor this leaves the map empty.
                doc.Load(m_filename);   // load it

                // Get the root node
                XmlNode xmlRoot = doc.DocumentElement;
                XmlNodeList xmlRootChildren = xmlRoot.ChildNodes;
                // Only direct children of the root element are checked, so device elements nested
                // deeper are ignored.
                foreach (XmlNode child in xmlRootChildren)
                {
                    string xmlTag = child.LocalName.ToLower();
                    if (xmlTag == "device")
                    {
                        // Construction parses the whole element, so an exception there stops the
                        // loop and later devices are not read.
                        XmlDeviceNode deviceNode = new XmlDeviceNode(child, nsmgr);
                        // The product id is hex text, for example "c62b" → 50731.
                        int productid = Convert.ToInt32(deviceNode.ProductID, 16);
                        // Id 0, which includes a missing productid, is skipped. A repeated id
                        // keeps the last device.
                        if (productid != 0)
                        {
                            // The XmlDeviceNode itself is stored; callers see it only as
                            // DeviceData.
                            m_devices[productid] = deviceNode;
                        }
                    }
                }
            }

        }
    }
}
