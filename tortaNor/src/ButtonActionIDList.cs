using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace _tortaNor
{
    /// <summary>
    /// Implements a class which provides a list of ButtonActionIDs
    /// </summary>
    public class ButtonActionIDList
    {
        private List<ButtonActionID> list;
        public string XmlElementName;
        private bool present;

        /// <summary>
        /// Create a new list
        /// </summary>
        public ButtonActionIDList(string elementName)
        {
            // Present records whether the list came from XML, so an empty list read from a file is
            // distinguishable from one never read.
            Present = false;
            XmlElementName = elementName;
            list = new List<ButtonActionID>();
        }

        /// <summary>
        /// Create a new list and read it from the XML node 
        /// </summary>
        public ButtonActionIDList(string elementName, XmlNode listNode, CfgPropertyState state, XmlNamespaceManager namespaceManager)
        {
            Present = true;
            XmlElementName = elementName;
            list = new List<ButtonActionID>();
            ReadFromXml(listNode, state, namespaceManager);
        }

        /// <summary>
        /// Add a button to the list.
        /// </summary>
        /// <param name="button"></param>
        public void Add(ButtonActionID button)
        {
            list.Add(button);
        }
        /// <summary>
        /// Search the list for this ButtonActionID.
        /// Returns an unspecified action if it is not found.
        /// </summary>
        /// <param name="searchFor"></param>
        /// <returns></returns>
        public ButtonActionID Select(ButtonActionID searchFor)
        {
            foreach (ButtonActionID buttonActionID in list)
            {
                if (buttonActionID.Value == searchFor.Value)
                    return buttonActionID;
            }
            // Returns a fresh unspecified action instead of null, so callers must compare the
            // result rather than test for null.
            return new ButtonActionID(ButtonActionID.ButtonActionUnspecified);
        }

        /// <summary>
        /// Read a list of ActionIDs from the XML node 
        /// </summary>
        public void ReadFromXml(XmlNode listNode, CfgPropertyState state, XmlNamespaceManager namespaceManager)
        {
            try
            {
                XmlNodeList buttonNodeList = listNode.SelectNodes("ActionID", namespaceManager);
                foreach (XmlNode buttonNode in buttonNodeList)
                {
                    Add(new ButtonActionID(buttonNode.InnerText));
                }
            }
            catch (NullReferenceException)
            {
                MessageBox.Show("ButtonActionIDList:ReadFromXml: Missing ActionID",
                    "tortaNor");
            }
        }
        /// <summary>
        /// Write a ButtonInfoButtonList to the XML node 
        /// </summary>
        /// <param name="buttonInfoListNode"></param>
        public void WriteToXml(XmlNode buttonInfoUINode, XmlNamespaceManager namespaceManager)
        {
            XmlNode buttoninfoButtonActionNode = buttonInfoUINode.SelectSingleNode(XmlElementName, namespaceManager);
            // An element is created only when there are IDs to write; an existing element is
            // always emptied, so an empty list clears it.
            if (buttoninfoButtonActionNode == null && list.Count > 0)
                buttoninfoButtonActionNode = buttonInfoUINode.AppendChild(buttonInfoUINode.OwnerDocument.CreateElement(XmlElementName, ""));
            if (buttoninfoButtonActionNode != null)
                buttoninfoButtonActionNode.RemoveAll();                 // remove existing elements from the app config - if present
            foreach (ButtonActionID buttonActionID in list)
            {
                // When the element is absent and the list is empty the loop does not run, so the
                // null node is never dereferenced.
                XmlNode actionIDNode = buttoninfoButtonActionNode.AppendChild(buttoninfoButtonActionNode.OwnerDocument.CreateElement("ActionID", ""));
                actionIDNode.InnerText = buttonActionID.ToString();
            }
        }
        public List<ButtonActionID> List
        {
            get { return list; }
        }

        public int Count
        {
            get { return list.Count; }
        }

        public bool Present
        {
            get
            {
                return present;
            }

            set
            {
                present = value;
            }
        }


    }
}
