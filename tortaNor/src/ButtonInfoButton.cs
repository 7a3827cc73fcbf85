using System;
using System.Xml;
using System.Windows.Forms;

namespace _tortaNor
{
    /// <summary>
    /// Implements a class containing a specfication for presenting a button in the UI including name and label.
    /// The class is implemented for a single button - and is pretty simple.
    /// </summary>
    public class ButtonInfoButton
    {
        private HIDButtonIDWithState buttonID;
        private StringWithState label;
        private CfgPropertyState state;

        public ButtonInfoButton(HIDButtonIDWithState buttonID, CfgPropertyState state)
        {
            ButtonID = buttonID;
            State = state;
        }

        /// <summary>
        /// Read a Button element containing ButtonInfo from the XML
        /// </summary>
        /// <param name="buttonNode"></param>
        public void ReadFromXml(XmlNode buttonNode, CfgPropertyState state, XmlNamespaceManager namespaceManager)
        {
            try
            {
                XmlNode buttonIDNode = buttonNode.SelectSingleNode("ButtonID", namespaceManager);
                XmlNode labelNode = buttonNode.SelectSingleNode("Label", namespaceManager);
                // A missing ButtonID is raised as NullReferenceException to share the catch below;
                // ButtonID then keeps its earlier value.
                if (buttonIDNode == null) throw new NullReferenceException();
                ButtonID = new HIDButtonIDWithState(buttonIDNode.InnerText, state);
                // A missing Label also lands in the catch, after the ID was read.
                Label = new StringWithState(labelNode.InnerText, state);
            }
            catch (NullReferenceException)
            {
                MessageBox.Show("ButtonInfoButton:ReadFromXml: Button missing either ButtonID or Label node",
                    "tortaNor");
            }
        }

        /// <summary>
        /// Write a Button element containing ButtonInfo to XML. ButtonID must already be present.
        /// </summary>
        /// <param name="buttonInfoListNode"></param>
        public void WriteToXml(XmlNode buttonInfoListNode, XmlNamespaceManager namespaceManager)
        {
            // Buttons are matched to existing XML by ButtonID text, so rewriting the same button
            // updates its element instead of adding one.
            XmlNode buttonInfoButtonNode = FindButtonInfoButtonNode(buttonInfoListNode, ButtonID.Value, namespaceManager);
            if (buttonInfoButtonNode == null)
                buttonInfoButtonNode = buttonInfoListNode.AppendChild(buttonInfoListNode.OwnerDocument.CreateElement("Button", ""));
            WriteButtonInfoButtonToXml(buttonInfoButtonNode, namespaceManager);             // doesn't change ButtonID
        }

        private XmlNode FindButtonInfoButtonNode(XmlNode buttonInfoListNode, HIDButtonID inputActionID, 
                                                 XmlNamespaceManager namespaceManager)
        {
            XmlNodeList buttonNodeList = buttonInfoListNode.SelectNodes("Button", namespaceManager);
            foreach (XmlNode buttonNode in buttonNodeList)
            {
                XmlNode IDNode = buttonNode.SelectSingleNode("ButtonID", namespaceManager);
                if (IDNode != null && IDNode.InnerText == inputActionID.Value)
                    return buttonNode;
            }
            return null;
        }

        public void WriteButtonInfoButtonToXml(XmlNode buttonInfoButtonNode, XmlNamespaceManager namespaceManager)
        {
            try
            {
                 ButtonID.WriteToXml(buttonInfoButtonNode, "ButtonID", namespaceManager);
                 Label.WriteToXml(buttonInfoButtonNode, "Label", namespaceManager);
           }
            catch (NullReferenceException e)
            {
                MessageBox.Show("Exception: " + e.ToString(), "tortaNor");
            }
        }

        public HIDButtonIDWithState ButtonID
        {
            get
            {
                return buttonID;
            }

            set
            {
                buttonID = value;
            }
        }

        public StringWithState Label
        {
            get
            {
                return label;
            }

            set
            {
                label = value;
            }
        }

        public CfgPropertyState State
        {
            get
            {
                return state;
            }

            set
            {
                state = value;
            }
        }
    }
}
