/*
 * Holds one device entry of a configuration: name, vendor and product ids, axis filter, grab mode,
 * current button bank, plus axis, button-info and button-bank lists. WriteToXml merges the entry
 * into a given Devices node. It matches a Device element by its Name child, or appends one, then
 * overwrites the ids. Optional values whose state is Missing, and Grab.None, are removed from the
 * element rather than written. Every Axis and ButtonBank child is then dropped and written again
 * from the lists, so the element mirrors this object.
 */
using System;
using System.Xml;
using System.ComponentModel;

namespace _tortaNor
{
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
            // The copy takes only the identifying values and the axis filter, and starts with
            // empty lists, an empty Missing button bank and Missing UI text.
            Name = device.Name;
            VendorID = device.VendorID;
            ProductID = device.ProductID;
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
            // An empty filter string becomes the name of AxisFilter.None, with the caller's state.
            if (axisFilter.Length == 0) {
                AxisFilter = new AxisFilterWithState(_tortaNor.AxisFilter.None.ToString(), state);
            } else {
                AxisFilter = new AxisFilterWithState(axisFilter, state);
            }
            // An empty string means Grab.None. Any other text must match a Grab member name
            // exactly, since Enum.Parse here is case-sensitive and throws ArgumentException on an
            // unknown name.
            if (grab.Length == 0) {
                this.Grab = _tortaNor.Grab.None;
            } else {
                this.Grab = (Grab)Enum.Parse(typeof(Grab), grab);
            }
            // The bank name gets the caller's state, but UseAppUIText always starts Missing,
            // whatever state is passed.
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
            // The given filter and bank objects are stored as passed, so this Device uses the
            // caller's instances.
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
            // Device elements are checked in document order and the first whose Name text equals
            // this Name wins.
            foreach (XmlNode eachDeviceNode in deviceNodes) {
                nameNode = eachDeviceNode.SelectSingleNode("Name", namespaceManager);
                // A Device element with no Name child is given this device's name here, so it then
                // matches and is reused.
                if (nameNode == null) {
                    nameNode = eachDeviceNode.AppendChild(devicesNode.OwnerDocument.CreateElement("Name"));
                    nameNode.InnerText = this.Name;
                }
                if (nameNode.InnerText == this.Name) {
                    deviceNode = eachDeviceNode;
                    break;
                }
            }
            // When no element matched, a new Device element with a Name child is appended at the
            // end of the Devices node.
            if (deviceNode == null) {
                deviceNode = devicesNode.AppendChild(devicesNode.OwnerDocument.CreateElement("Device"));
                nameNode = deviceNode.AppendChild(devicesNode.OwnerDocument.CreateElement("Name"));
                nameNode.InnerText = this.Name;
            }
            // VendorID and ProductID are always written, overwriting any value already in the
            // element.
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
            // Removing the element when the state is Missing keeps a stale filter from an earlier
            // save out of the file.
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
            // Grab.None is not stored in XML; an absent Grab element reads back as None in the
            // string constructor.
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

            // The bank name follows the same rule as the axis filter: Missing removes the element,
            // any other state writes its text.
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

            // Old Axis children are dropped first so axes no longer in AxisList do not survive. An
            // empty list leaves the element with no Axis children.
            XmlNodeList axisNodes = deviceNode.SelectNodes("Axis", namespaceManager);
            foreach (XmlNode nodeToDelete in axisNodes) {
                deviceNode.RemoveChild(nodeToDelete);
            }
            if (this.AxisList.Count > 0) {
                this.AxisList.WriteToXml(deviceNode, namespaceManager);
            }
            // Button banks are replaced the same way. Device.WriteToXml writes nothing for
            // ButtonInfoList.
            XmlNodeList buttonBankNodes = deviceNode.SelectNodes("ButtonBank", namespaceManager);
            foreach (XmlNode nodeToDelete in buttonBankNodes) {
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
        /// <summary>
        /// Backing fields for the accessors below, which get and set them with no checks.
        /// </summary>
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

        /// <summary>
        /// The value of a Grab element, parsed from the string constructor's grab text; None means
        /// no Grab element is written.
        /// </summary>
        public Grab Grab {
            get { return grab; }
            set { grab = value; }
        }

        /// <summary>
        /// WriteToXml never writes this value, and every constructor sets it to Missing.
        /// </summary>
        public StringWithState UseAppUIText {
            get { return useAppUIText; }
            set { useAppUIText = value; }
        }

        /// <summary>
        /// Written as CurrentButtonBank.ToString() when its state is not Missing.
        /// </summary>
        public ButtonBankName CurrentButtonBank {
            get { return currentButtonBank; }
            set { currentButtonBank = value; }
        }
        #endregion
    }
}
