/*
 * Builds in-memory lists of axis actions, button actions and devices from an XML file whose folder
 * is read from the registry. The constructor does all the work: it loads the document, then walks
 * the action and device node sets in turn, choosing an action class from each element's Type
 * attribute. For each device it calls three helpers that fill the device's axis, button info and
 * button bank lists. Every object created is tagged FromBaseCfg, and any exception is caught and
 * shown in a message box, leaving whatever was filled before the failure.
 */
using System;
using System.Xml;
using Microsoft.Win32;
using System.Windows.Forms;
using System.IO;

namespace _tortaNor
{
    /// <summary>
    /// Loads the installed base configuration: axis actions, button actions and devices with their
    /// axes, button info and button banks.
    /// </summary>
    public class BaseCfg : _galdaZo.BaseXml
    {
        /// <summary>
        /// Backing field for the ButtonUI property; it stays null unless the constructor gets
        /// through every earlier step.
        /// </summary>
        private ButtonUI buttonUI;

        /// <summary>
        /// Filled by the constructor in document order; being a public field, callers can also
        /// replace it.
        /// </summary>
        public AxisActionList axisActionList;
        public ButtonActionList buttonActionList;

        public DeviceList DeviceList;

        public BaseCfg() : base()
        {
            // The three lists are created before the try block, so they are non-null even when the
            // file cannot be loaded.
            axisActionList = new AxisActionList();
            buttonActionList = new ButtonActionList();
            DeviceList = new DeviceList();

            try
            {
                // No resolver, so external entities and DTDs in the file are not fetched.
                xmlDocument.XmlResolver = null;
                // The file path is the registry home directory followed by Cfg\Base.xml; if the
                // value is absent the empty default leaves a relative path.
                xmlDocument.Load(Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\dravaNo\obviRoWare", "Home Directory", "").ToString() + @"Cfg\Base.xml");

                // The leading // searches the whole document, so AxisAction elements under any
                // AxisActions element are collected, wherever it sits.
                XmlNodeList XMLaxisActions = xmlDocument.DocumentElement.SelectNodes("//AxisActions/AxisAction", namespaceManager);

                foreach (XmlNode axisAction in XMLaxisActions)
                {
                    // ID and Name are required for every action type; if either is absent,
                    // InnerText throws a NullReferenceException that ends the entire load.
                    XmlNode XMLcfgActionId = axisAction.SelectSingleNode("ID", namespaceManager);
                    XmlNode XMLcfgActionName = axisAction.SelectSingleNode("Name", namespaceManager);
                    // Actions without a Type attribute count as App.
                    String type = "App";
                    // The Count check only skips the name lookup on elements that have no
                    // attributes at all.
                    if (axisAction.Attributes.Count > 0)
                    {
                        XmlNode typeNode = axisAction.Attributes.GetNamedItem("Type");

                        if (typeNode != null)
                        {
                            type = typeNode.InnerText;
                        }
                    }

                    // The comparison is case-sensitive, so Type="dll" does not match here and
                    // falls through to the plain AxisAction branch with the type string "dll".
                    if (type == "DLL")
                    {
                        // These child lookups pass no namespace manager, unlike ID and Name; a
                        // missing child ends the whole load through the NullReferenceException
                        // handler.
                        XmlNode XMLcfgActionExe = axisAction.SelectSingleNode("Executable");
                        XmlNode XMLcfgActionFunction = axisAction.SelectSingleNode("Function");
                        XmlNode XMLcfgActionArgs = axisAction.SelectSingleNode("Arg");

                        axisActionList.Add(
                            new DllAxisAction(
                                XMLcfgActionId.InnerText,
                                XMLcfgActionName.InnerText,
                                type,
                                XMLcfgActionExe.InnerText,
                                XMLcfgActionFunction.InnerText,
                                XMLcfgActionArgs.InnerText
                            )
                        );
                    }
                    else if (type == "Exe")
                    {
                        // An Exe action needs Executable and Arg but, unlike DLL, no Function.
                        XmlNode XMLcfgActionExe = axisAction.SelectSingleNode("Executable");
                        XmlNode XMLcfgActionArgs = axisAction.SelectSingleNode("Arg");

                        axisActionList.Add(
                            new ExeAxisAction(
                                XMLcfgActionId.InnerText,
                                XMLcfgActionName.InnerText,
                                type,
                                XMLcfgActionExe.InnerText,
                                XMLcfgActionArgs.InnerText
                            )
                        );
                    }
                    else
                    {
                        // App, a missing Type and any unrecognised value all produce a plain
                        // action that keeps the type string as given.
                        axisActionList.Add(
                            new AxisAction(
                                XMLcfgActionId.InnerText,
                                XMLcfgActionName.InnerText,
                                type
                            )
                        );
                    }
                }

                // Button actions follow the same ID, Name and Type rules as axis actions above.
                XmlNodeList XMLbuttonActions = xmlDocument.DocumentElement.SelectNodes("//ButtonActions/ButtonAction", namespaceManager);

                foreach (XmlNode buttonAction in XMLbuttonActions)
                {
                    XmlNode XMLcfgActionId = buttonAction.SelectSingleNode("ID", namespaceManager);
                    XmlNode XMLcfgActionName = buttonAction.SelectSingleNode("Name", namespaceManager);
                    String type = "App";
                    if (buttonAction.Attributes.Count > 0)
                    {
                        XmlNode typeNode = buttonAction.Attributes.GetNamedItem("Type");

                        if (typeNode != null)
                        {
                            type = typeNode.InnerText;
                        }
                    }

                    // Button actions also accept AppCommand, which axis actions do not.
                    if (type == "DLL")
                    {
                        XmlNode XMLcfgActionExe = buttonAction.SelectSingleNode("Executable");
                        XmlNode XMLcfgActionFunction = buttonAction.SelectSingleNode("Function");
                        XmlNode XMLcfgActionArgs = buttonAction.SelectSingleNode("Arg");

                        buttonActionList.Add(
                            new DllButtonAction(
                                XMLcfgActionId.InnerText,
                                XMLcfgActionName.InnerText,
                                type,
                                XMLcfgActionExe.InnerText,
                                XMLcfgActionFunction.InnerText,
                                XMLcfgActionArgs.InnerText
                            )
                        );
                    }
                    else if (type == "Exe")
                    {
                        XmlNode XMLcfgActionExe = buttonAction.SelectSingleNode("Executable");
                        XmlNode XMLcfgActionArgs = buttonAction.SelectSingleNode("Arg");

                        buttonActionList.Add(
                            new ExeButtonAction(
                                XMLcfgActionId.InnerText,
                                XMLcfgActionName.InnerText,
                                type,
                                XMLcfgActionExe.InnerText,
                                XMLcfgActionArgs.InnerText
                            )
                        );
                    }
                    else if (type == "AppCommand")
                    {
                        // AppCmdID is required for this type and, like Executable, is looked up
                        // without the namespace manager.
                        XmlNode XMLcfgActionCmdId = buttonAction.SelectSingleNode("AppCmdID");
                        buttonActionList.Add(
                            new AppCommandButtonAction(
                                XMLcfgActionId.InnerText,
                                XMLcfgActionName.InnerText,
                                type,
                                XMLcfgActionCmdId.InnerText
                            )
                        );
                    }
                    else
                    {
                        // Covers App, a missing Type and any unrecognised value.
                        buttonActionList.Add(
                            new ButtonAction(
                                XMLcfgActionId.InnerText,
                                XMLcfgActionName.InnerText,
                                type
                            )
                        );
                    }
                }

                // Devices are read after both action lists are complete.
                XmlNodeList XMLDevices = xmlDocument.DocumentElement.SelectNodes("//Devices/Device", namespaceManager);

                foreach (XmlNode XMLDevice in XMLDevices)
                {
                    // These lookups are relative to the device element, so each device reads only
                    // its own children.
                    XmlNode XMLDeviceName = XMLDevice.SelectSingleNode("Name", namespaceManager);
                    XmlNode XMLDeviceVendorID = XMLDevice.SelectSingleNode("VendorID", namespaceManager);
                    XmlNode XMLDeviceProductID = XMLDevice.SelectSingleNode("ProductID", namespaceManager);
                    XmlNode XMLDeviceAxisFilter = XMLDevice.SelectSingleNode("AxisFilter", namespaceManager);
                    XmlNode XMLDeviceGrab = XMLDevice.SelectSingleNode("Grab", namespaceManager);
                    // AxisFilter, Grab and CurrentButtonBank are optional and become empty
                    // strings; Name, VendorID and ProductID are required.
                    XmlNode XMLDeviceCurrentButtonBank = XMLDevice.SelectSingleNode("CurrentButtonBank", namespaceManager);

                    // Example: a Device element with Name, VendorID and ProductID but no Grab
                    // child is built with Grab set to an empty string.
                    Device device = new Device(
                        XMLDeviceName.InnerText,
                        XMLDeviceVendorID.InnerText,
                        XMLDeviceProductID.InnerText,
                        (XMLDeviceAxisFilter != null) ? XMLDeviceAxisFilter.InnerText : "",
                        (XMLDeviceGrab != null) ? XMLDeviceGrab.InnerText : "",
                        (XMLDeviceCurrentButtonBank != null) ? XMLDeviceCurrentButtonBank.InnerText : "",
                        CfgPropertyState.FromBaseCfg
                        );

                    // The device is listed before its children are read, so an exception part way
                    // leaves a partially filled device in the list.
                    DeviceList.Add(device);
                    // The three helpers each read a different kind of direct child of the device,
                    // so their order affects only how far the device gets filled if one of them
                    // throws.
                    ReadAxes(XMLDevice, device);
                    ReadButtonInfo(XMLDevice, device);
                    ReadButtonBanks(XMLDevice, device);
                }

                // ButtonUI is built from the whole document last, so a failure anywhere earlier
                // leaves the property null.
                ButtonUI = new ButtonUI(xmlDocument, CfgPropertyState.FromBaseCfg, namespaceManager);
            }
            catch (FileNotFoundException ex)
            {
                // Only a missing file lands here; a missing directory raises
                // DirectoryNotFoundException, which is not a FileNotFoundException and goes to the
                // last handler.
                MessageBox.Show("BaseCfg:  Missing required Base cfg file: " + ex.Message, "tortaNor");
            }
            catch (FormatException ex)
            {
                // Each handler shows a blocking message box and then lets the constructor return
                // normally, so callers get a partly loaded object rather than an exception.
                MessageBox.Show("BaseCfg: Invalid xxxx format: " + ex.Message, "tortaNor");
            }
            catch (NullReferenceException ex)
            {
                // A NullReferenceException has no element name in its message, so the box does not
                // say which element was missing.
                MessageBox.Show("BaseCfg: Missing xxxx element: " + ex.Message, "tortaNor");
            }
            catch (Exception ex)
            {
                // Catches everything the earlier handlers do not, including XmlException from
                // malformed XML and exceptions thrown inside the helpers' ReadFromXml calls.
                MessageBox.Show("BaseCfg: Exception: " + ex.Message, "tortaNor");
            }
        }

        /// <summary>
        /// Appends one Axis to the device for every direct Axis child; a device with none keeps an
        /// empty axis list.
        /// </summary>
        private void ReadAxes(XmlNode deviceNode, Device device)
        {
            XmlNodeList XMLaxes = deviceNode.SelectNodes("Axis", namespaceManager);
            foreach (XmlNode XMLaxis in XMLaxes)
            {
                // Each axis starts as an unspecified placeholder and takes its real identity from
                // the XML.
                Axis axis = new Axis(
					new HIDAxisID(HIDAxisID.HIDUnspecified),
                    CfgPropertyState.FromBaseCfg
                );
                // The axis's real values come from its XML element here, replacing the unspecified
                // placeholder ID given at construction.
                axis.ReadFromXml(
                    XMLaxis,
                    CfgPropertyState.FromBaseCfg,
                    namespaceManager
                );
                // Axes are added in document order, after ReadFromXml has returned without
                // throwing.
                device.AxisList.Add(axis);
            }
        }

        private void ReadButtonInfo(XmlNode deviceNode, Device device)
        {
            // The path takes Button children of every direct ButtonInfo child, so two ButtonInfo
            // elements both add their buttons to the same list.
            XmlNodeList XMLbuttonInfoButtons = deviceNode.SelectNodes("ButtonInfo/Button", namespaceManager);
            foreach (XmlNode XMLbuttonInfoButton in XMLbuttonInfoButtons)
            {
                // Starts each button as an unspecified placeholder that ReadFromXml overwrites.
                ButtonInfoButton buttonInfoButton = new ButtonInfoButton(
                    new HIDButtonIDWithState(HIDButtonID.HIDUnspecified, CfgPropertyState.FromBaseCfg),
                    CfgPropertyState.FromBaseCfg
                );
                // Fills the button from its element, replacing the placeholder ID set at
                // construction.
                buttonInfoButton.ReadFromXml(
                    XMLbuttonInfoButton,
                    CfgPropertyState.FromBaseCfg,
                    namespaceManager
                );
                // Buttons are appended in document order.
                device.ButtonInfoList.Add(buttonInfoButton);
            }
        }

        private void ReadButtonBanks(XmlNode deviceNode, Device device)
        {
            // Only direct ButtonBank children of the device are read, each becoming a separate
            // bank.
            XmlNodeList XMLButtonBanks = deviceNode.SelectNodes("ButtonBank", namespaceManager);
            foreach (XmlNode XMLButtonBank in XMLButtonBanks)
            {
                // Each bank starts with default names, which ReadFromXml may replace.
                ButtonBank buttonBank = new ButtonBank(
                    new ButtonBankName(
                        "STR_DEFAULT_BUTTONBANK",
                        CfgPropertyState.FromBaseCfg
                    ),
                    new ButtonBankName(
                        "Default",
                        CfgPropertyState.FromBaseCfg
                    ),
                    CfgPropertyState.FromBaseCfg
                );
                // Reads the bank's contents and may replace the two default names it was created
                // with.
                buttonBank.ReadFromXml(
                    XMLButtonBank,
                    CfgPropertyState.FromBaseCfg,
                    namespaceManager
                );
                // Banks are appended in document order, so a bank's position in the list matches
                // its position in the file.
                device.ButtonBankList.Add(buttonBank);
            }
        }

        /// <summary>
        /// The public setter lets other code replace the ButtonUI that the constructor built.
        /// </summary>
        public ButtonUI ButtonUI
        {
            get { return buttonUI; }
            // Assigning null here clears it.
            set { buttonUI = value; }
        }
    }
}
