using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace _tortaNor
{
    /// <summary>
    /// Implements a class containing a list of ButtonInfoButtons, which can be used to
    /// describe the button state in the UI. 
    /// </summary>
    public class ButtonInfoButtonList
    {
        private List<ButtonInfoButton> list;

        public ButtonInfoButtonList()
        {
            list = new List<ButtonInfoButton>();
        }

        /// <summary>
        /// Add to the list.
        /// </summary>
        /// <param name="buttonInfoButton"></param>
        public void Add(ButtonInfoButton buttonInfoButton)
        {
            list.Add(buttonInfoButton);
        }

        /// <summary>
        /// Search for ID.
        /// </summary>
        /// <param name="searchFor"></param>
        /// <returns></returns>
        public ButtonInfoButton Select(HIDButtonIDWithState searchFor)
        {
            foreach (ButtonInfoButton buttonInfoButton in list)
            {
                // Compares the underlying ID strings, unlike the overload taking a
                // ButtonInfoButton, which compares ID objects.
                if (buttonInfoButton.ButtonID.Value.Value == searchFor.Value.Value)
                    return buttonInfoButton;
            }
            return null;
        }

        /// <summary>
        /// Search for ID.
        /// </summary>
        /// <param name="searchFor"></param>
        /// <returns></returns>
        public ButtonInfoButton Select(HIDButtonID searchFor)
        {
            foreach (ButtonInfoButton buttonInfoButton in list)
            {
                if (buttonInfoButton.ButtonID.Value.Value == searchFor.Value )
                    return buttonInfoButton;
            }
            return null;
        }

        /// <summary>
        /// Search the list to see if its contains this button
        /// </summary>
        /// <param name="searchFor"></param>
        /// <returns></returns>
        public ButtonInfoButton Select(ButtonInfoButton searchFor)
        {
            foreach (ButtonInfoButton buttonInfoButton in list)
            {
                // This compares HIDButtonID values with ==, which matches by string only if
                // HIDButtonID defines that operator; otherwise only the same instance matches.
                if (buttonInfoButton.ButtonID.Value == searchFor.ButtonID.Value )
                    return buttonInfoButton;
            }
            return null;
        }

        /// <summary>
        /// Write this button bank to the device XML node.
        /// </summary>
        /// <param name="device"></param>
        /// 
        public void WriteToXml(XmlNode deviceNode, XmlNamespaceManager namespaceManager)
        {
            // Reuses an existing ButtonInfo element so repeated writes update buttons in place
            // rather than adding a second list.
            XmlNode buttonInfoListNode = deviceNode.SelectSingleNode("ButtonInfo", namespaceManager);
            if (buttonInfoListNode == null)
                buttonInfoListNode = deviceNode.AppendChild(deviceNode.OwnerDocument.CreateElement("ButtonInfo", ""));
            foreach (ButtonInfoButton button in list)
            {
                button.WriteToXml(buttonInfoListNode, namespaceManager);
            }
        }

        public int Count
        {
            get { return list.Count; }
        }
    }
}
