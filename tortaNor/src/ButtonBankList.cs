using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace _tortaNor
{
    /// <summary>
    /// Implements a class containing a list of ButtonBanks, which can be used to layout
    /// and group the buttons for the baseline button info list.
    /// </summary>
    public class ButtonBankList
    {
        private List<ButtonBank> list;

        public ButtonBankList()
        {
            list = new List<ButtonBank>();
        }
        
        /// <summary>
        /// Clear the list.
        /// </summary>
        public void Clear()
        {
            list.Clear();
        }

        /// <summary>
        /// Add to the list.
        /// </summary>
        /// <param name="buttonBank"></param>
        public void Add(ButtonBank buttonBank)
        {
            list.Add(buttonBank);
        }
        
        /// <summary>
        /// Search for button bank containing the ID.
        /// </summary>
        /// <param name="searchFor"></param>
        /// <returns></returns>
        public ButtonBank Select(StringWithState searchFor)
        {
            foreach (ButtonBank buttonBank in list)
            {
                // Compares ID values only, so the first bank with a matching ID wins.
                if (buttonBank.ID.Value == searchFor.Value)
                    return buttonBank;
            }
            return null;
        }

        /// <summary>
        /// Search for button bank based on the ID.
        /// </summary>
        /// <param name="searchFor"></param>
        /// <returns></returns>
        public ButtonBank Select(ButtonBank searchFor)
        {
            foreach (ButtonBank buttonBank in list)
            {
                if (buttonBank.ID.Value == searchFor.ID.Value)
                    return buttonBank;
            }
            return null;
        }

        /// <summary>
        /// Select the default button bank.
        /// </summary>
        /// <returns></returns>
        public ButtonBank SelectDefault()
        {
            foreach (ButtonBank buttonBank in list)
            {
                if (buttonBank.DefaultFlag)
                    return buttonBank;
            }
            // always return something if the list is not empty
            if (list.Count > 0)
                return list[0];
            return null;
        }

        /// <summary>
        /// Select the current button bank.
        /// </summary>
        /// <returns></returns>
        public ButtonBank SelectCurrent(ButtonBankName currentButtonBank)
        {
            // A bank ID that is not in the list falls back to the default bank, so the result is
            // null only for an empty list.
            foreach (ButtonBank buttonBank in list)
            {
                if (buttonBank.ID.Value == currentButtonBank.Value)
                    return buttonBank;
            }
            // just use the default if we can't find it
            return SelectDefault();
        }

        /// <summary>
        /// Write this button bank to the device XML node.
        /// </summary>
        /// <param name="device"></param>
        public void WriteToXml(XmlNode deviceNode, XmlNamespaceManager namespaceManager)
        {
            foreach (ButtonBank buttonBank in list)
            {
                buttonBank.WriteToXml(deviceNode, namespaceManager);
            }
        }

        public List<ButtonBank> List
        {
            get { return list; }
        }

        public int Count
        {
            get { return list.Count; }
        }
    }
}
