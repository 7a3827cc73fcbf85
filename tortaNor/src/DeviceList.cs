using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;

namespace _tortaNor
{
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
}
