/*
 * Reads one application profile from its loaded XML document into lists of axis actions, button
 * actions and macros, the device list and the button layout. Every value read is stamped with the
 * CfgPropertyState passed in, so one reader serves both the user layer and the default layer.
 * Before each section is searched its XPath is stored in errStr, so if the read throws, the caller
 * can name the section that failed. Devices are added to DeviceList before their axes, button info
 * and button banks are read into them.
 */
using System;
using System.Collections;
using System.Xml;

namespace _tortaNor
{
    /// <summary>
    /// The parts an application profile holds, whichever layer it is: the user's profile
    /// (AppUserCfg) or the shipped per-application default (AppDefCfg).
    /// </summary>
    public class AppCfg : _galdaZo.BaseXml
    {
        /// <summary>
        /// Protected so that derived profile classes can set it; others read it through CfgInfo.
        /// </summary>
        protected CfgInfo cfgInfo;
        public AppOverallScale AppOverallScale = new AppOverallScale();
        public AxisActionList axisActionList = new AxisActionList();
        public ButtonActionList buttonActionList = new ButtonActionList();
        /// <summary>
        /// Macros keyed by their ID text; each value is a MacroEntry.
        /// </summary>
        public Hashtable macroTable = new Hashtable();
        public DeviceList DeviceList = new DeviceList();
        /// <summary>
        /// Starts as an empty ButtonUI, which ReadFromXml replaces with one built from the
        /// document.
        /// </summary>
        private ButtonUI buttonUI = new ButtonUI();

        public CfgInfo CfgInfo
        {
            get { return cfgInfo; }
        }

        public ButtonUI ButtonUI
        {
            get { return buttonUI; }
            set { buttonUI = value; }
        }

        /// <summary>
        /// Reads the loaded document, stamping every value with the state of this layer. errStr
        /// names the section being read, for the caller's error message.
        /// </summary>
        protected void ReadFromXml(CfgPropertyState state, ref string errStr)
        {
            /* set the appCfgOverallScale property */
            XmlNode overallScaleNode = xmlDocument.DocumentElement.SelectSingleNode(errStr = "//Settings/OverallScale", namespaceManager);
            // With no OverallScale element, AppOverallScale keeps its constructor value of 1.0.
            if (overallScaleNode != null)
            {
                // The value is marked with this layer's state, so a user Save writes it back
                // instead of removing it.
                AppOverallScale.Parse(overallScaleNode.InnerText, state);
            }

            // The path starts with //, so AxisAction elements under AxisActions are found anywhere
            // in the document.
            XmlNodeList actionNodeList = xmlDocument.DocumentElement.SelectNodes(errStr = "//AxisActions/AxisAction", namespaceManager);

            foreach (XmlNode axisActionNode in actionNodeList)
            {
                XmlNode idNode = axisActionNode.SelectSingleNode("ID", namespaceManager);
                XmlNode nameNode = axisActionNode.SelectSingleNode("Name", namespaceManager);
                // Without a Type attribute the action counts as "App" and becomes a plain
                // AxisAction.
                string type = "App";

                if (axisActionNode.Attributes.Count > 0)
                {
                    XmlNode typeNode = axisActionNode.Attributes.GetNamedItem("Type");
                    if (typeNode != null)
                    {
                        type = typeNode.InnerText;
                    }
                }

                // "DLL" needs Executable, Function and Arg children and "Exe" needs Executable and
                // Arg; a missing one throws NullReferenceException, while errStr still names this
                // section.
                if (type == "DLL")
                {
                    XmlNode executableNode = axisActionNode.SelectSingleNode("Executable");
                    XmlNode functionNode = axisActionNode.SelectSingleNode("Function");
                    XmlNode argNode = axisActionNode.SelectSingleNode("Arg");

                    axisActionList.Add(new DllAxisAction(idNode.InnerText, nameNode.InnerText, type,
                            executableNode.InnerText, functionNode.InnerText, argNode.InnerText));
                }
                else if (type == "Exe")
                {
                    XmlNode executableNode = axisActionNode.SelectSingleNode("Executable");
                    XmlNode argNode = axisActionNode.SelectSingleNode("Arg");

                    axisActionList.Add(new ExeAxisAction(idNode.InnerText, nameNode.InnerText, type,
                            executableNode.InnerText, argNode.InnerText));
                }
                else
                {
                    // Any other Type value, "App" included, makes a plain AxisAction that keeps
                    // the type text.
                    axisActionList.Add(new AxisAction(idNode.InnerText, nameNode.InnerText, type));
                }
            }

            // Button actions follow the same Type rules as axis actions, with "AppCommand" added,
            // which also reads an AppCmdID child.
            XmlNodeList buttonActionNodeList = xmlDocument.DocumentElement.SelectNodes(errStr = "//ButtonActions/ButtonAction", namespaceManager);

            foreach (XmlNode buttonActionNode in buttonActionNodeList)
            {
                XmlNode idNode = buttonActionNode.SelectSingleNode("ID", namespaceManager);
                XmlNode nameNode = buttonActionNode.SelectSingleNode("Name", namespaceManager);
                string type = "App";

                if (buttonActionNode.Attributes.Count > 0)
                {
                    XmlNode typeNode = buttonActionNode.Attributes.GetNamedItem("Type");
                    if (typeNode != null)
                    {
                        type = typeNode.InnerText;
                    }
                }

                if (type == "DLL")
                {
                    XmlNode executableNode = buttonActionNode.SelectSingleNode("Executable");
                    XmlNode functionNode = buttonActionNode.SelectSingleNode("Function");
                    XmlNode argNode = buttonActionNode.SelectSingleNode("Arg");

                    buttonActionList.Add(new DllButtonAction(idNode.InnerText, nameNode.InnerText, type,
                        executableNode.InnerText, functionNode.InnerText, argNode.InnerText));
                }
                else if (type == "Exe")
                {
                    XmlNode executableNode = buttonActionNode.SelectSingleNode("Executable");
                    XmlNode argNode = buttonActionNode.SelectSingleNode("Arg");

                    buttonActionList.Add(new ExeButtonAction(idNode.InnerText, nameNode.InnerText, type,
                        executableNode.InnerText, argNode.InnerText));
                }
                else if (type == "AppCommand")
                {
                    XmlNode appCmdIDNode = buttonActionNode.SelectSingleNode("AppCmdID");

                    buttonActionList.Add(new AppCommandButtonAction(idNode.InnerText, nameNode.InnerText, type,
                        appCmdIDNode.InnerText));
                }
                else
                {
                    // Any Type not matched above gives a plain ButtonAction.
                    buttonActionList.Add(new ButtonAction(idNode.InnerText, nameNode.InnerText, type));
                }
            }

            XmlNodeList macroEntryNodeList = xmlDocument.DocumentElement.SelectNodes(errStr = "//MacroTable/MacroEntry", namespaceManager);
            foreach (XmlNode macroEntryNode in macroEntryNodeList)
            {
                XmlNode idNode = macroEntryNode.SelectSingleNode("ID", namespaceManager);
                XmlNode keystrokeNode = macroEntryNode.SelectSingleNode("KeyStroke", namespaceManager);
                XmlNode sequenceNode = macroEntryNode.SelectSingleNode("Sequence", namespaceManager);

                // A missing ID child throws here, before the entry is built.
                MacroEntry macroEntry = new MacroEntry(idNode.InnerText);

                // KeyStroke wins when both children are present; with neither, the entry is added
                // with no type set here.
                if (keystrokeNode != null)
                {
                    macroEntry.Type = MacroType.KeyStroke;
                    macroEntry.KeyStroke = new MacroKeyStroke(keystrokeNode.InnerText);
                }
                else if (sequenceNode != null)
                {
                    macroEntry.Type = MacroType.Sequence;
                    macroEntry.SequenceList = new MacroSequenceList();
                    XmlNodeList sequenceChildNodes = sequenceNode.ChildNodes;
                    foreach (XmlNode childNode in sequenceChildNodes)
                    {
                        // Each child of Sequence becomes one element, keeping its element name and
                        // text in document order.
                        macroEntry.SequenceList.Add(new MacroElement(childNode.Name, childNode.InnerText));
                    }
                }

                // Hashtable.Add throws ArgumentException when two MacroEntry elements share an ID.
                macroTable.Add(idNode.InnerText, macroEntry);
            }

            XmlNodeList deviceNodeList = xmlDocument.DocumentElement.SelectNodes(errStr = "//Devices/Device", namespaceManager);

            Device device;
            foreach (XmlNode deviceNode in deviceNodeList)
            {
                XmlNode nameNode = deviceNode.SelectSingleNode("Name", namespaceManager);
                XmlNode vendorIDNode = deviceNode.SelectSingleNode("VendorID", namespaceManager);
                XmlNode productIDNode = deviceNode.SelectSingleNode("ProductID", namespaceManager);
                XmlNode axisFilterNode = deviceNode.SelectSingleNode("AxisFilter", namespaceManager);
                XmlNode grabNode = deviceNode.SelectSingleNode("Grab", namespaceManager);
                XmlNode currentButtonBankNode = deviceNode.SelectSingleNode("CurrentButtonBank", namespaceManager);

                // Name, VendorID and ProductID are required; AxisFilter, Grab and
                // CurrentButtonBank become "" when absent.
                DeviceList.Add(device = new Device(nameNode.InnerText, vendorIDNode.InnerText, productIDNode.InnerText, 
                            axisFilterNode != null ? axisFilterNode.InnerText : "", grabNode != null ? grabNode.InnerText : "",
                            currentButtonBankNode != null ? currentButtonBankNode.InnerText : "",
                            state));

                ReadAxes(deviceNode, device, state);
                ReadButtonInfo(deviceNode, device, state);
                ReadButtonBanks(deviceNode, device, state);
            }

            // Built last, from the whole document, replacing the default ButtonUI.
            ButtonUI = new ButtonUI(xmlDocument, state, namespaceManager);
        }

        void ReadAxes(XmlNode deviceNode, Device device, CfgPropertyState state)
        {
            XmlNodeList axisNodeList = deviceNode.SelectNodes("Axis", namespaceManager);
            foreach (XmlNode axisNode in axisNodeList)
            {
                // Each axis starts with HIDAxisID.HIDUnspecified and this layer's state;
                // axis.ReadFromXml then fills it from the node.
                Axis axis = new Axis(new HIDAxisID(HIDAxisID.HIDUnspecified), state);
                axis.ReadFromXml(axisNode, state, namespaceManager);
                device.AxisList.Add(axis);
            }
        }

        void ReadButtonInfo(XmlNode deviceNode, Device device, CfgPropertyState state)
        {
            XmlNodeList buttonNodeList = deviceNode.SelectNodes("ButtonInfo/Button", namespaceManager);
            foreach (XmlNode buttonNode in buttonNodeList)
            {
                // Each button starts with HIDButtonID.HIDUnspecified and this layer's state, and
                // button.ReadFromXml then fills it from the node.
                ButtonInfoButton button = new ButtonInfoButton(new HIDButtonIDWithState(HIDButtonID.HIDUnspecified, state), state);
                button.ReadFromXml(buttonNode, state, namespaceManager);
                device.ButtonInfoList.Add(button);
            }
        }

        void ReadButtonBanks(XmlNode deviceNode, Device device, CfgPropertyState state)
        {
            XmlNodeList buttonBankNodeList = deviceNode.SelectNodes("ButtonBank", namespaceManager);
            foreach (XmlNode buttonBankNode in buttonBankNodeList)
            {
                // The bank starts with the names "UnknownName" and "UnknownID", and
                // buttonBank.ReadFromXml then reads the node into it.
                ButtonBank buttonBank = new ButtonBank(new ButtonBankName("UnknownName", state), new ButtonBankName("UnknownID", state), state);
                buttonBank.ReadFromXml(buttonBankNode, state, namespaceManager);
                device.ButtonBankList.Add(buttonBank);
            }
        }
    }

    /// <summary>
    /// The overall scale of one application profile, kept in its Settings element.
    /// </summary>
    public class AppOverallScale : DoubleWithState
    {
        /// <summary>
        /// 1.0 stands until a profile's OverallScale element is parsed into this value.
        /// </summary>
        public AppOverallScale()
        {
            Value = 1.0;
        }
    }
}
