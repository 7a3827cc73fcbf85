/*
 * Holds a named bank of buttons with an ID, a default flag and a state, and moves it to and from a
 * ButtonBank XML element. ReadFromXml fills the flag, name, ID and buttons from an element,
 * falling back to fixed values for missing parts. WriteToXml appends a new element carrying the
 * same parts in the order: flag, Name, ID, then each button.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace _tortaNor
{
    /// <summary>
    /// Implements a button group, which can be used to group buttons in the button info
    /// UI list. For this release the button group is used in the base config only.
    /// </summary>
    public class ButtonBank
    {
        private ButtonBankName name;
        private ButtonBankName id;
        private bool defaultFlag;
        private CfgPropertyState state;
        /// <summary>
        /// Public field created by the constructor. ReadFromXml appends to it without clearing, so
        /// reading twice into one bank accumulates buttons.
        /// </summary>
        public ButtonList ButtonList;

        public ButtonBank(ButtonBankName name, ButtonBankName id, CfgPropertyState state)
        {
            Name = name;
            ID = id;
            State = state;
            // A new bank starts as the default; ReadFromXml then resets the flag from the Default
            // attribute.
            DefaultFlag = true;
            ButtonList = new ButtonList();
        }

        /// <summary>
        /// The state argument tags the name, the ID and every button read; the bank's own State
        /// property is left unchanged.
        /// </summary>
        public void ReadFromXml(XmlNode buttonBankNode, CfgPropertyState state, XmlNamespaceManager namespaceManager)
        {
            string defaultBool = "false";
            XmlNode defaultNode;
            if (buttonBankNode.Attributes.Count > 0)
            {
                defaultNode = buttonBankNode.Attributes.GetNamedItem("Default");
                if (defaultNode != null)
                    defaultBool = defaultNode.InnerText;
            }
                
            // The comparison ignores case, so any casing of true reads as true; a missing
            // attribute or any other text gives false.
            DefaultFlag = defaultBool.Equals("true", StringComparison.InvariantCultureIgnoreCase);

            XmlNode nameNode = buttonBankNode.SelectSingleNode("Name", namespaceManager);
            XmlNode idNode = buttonBankNode.SelectSingleNode("ID", namespaceManager);
            // A missing Name element gives the name STR_DEFAULT_BUTTONBANK and a missing ID
            // element gives the ID Default, each tagged with the given state.
            if (nameNode != null)
                Name = new ButtonBankName(nameNode.InnerText, state);
            else
                Name = new ButtonBankName("STR_DEFAULT_BUTTONBANK", state);
            if (idNode != null)
                ID = new ButtonBankName(idNode.InnerText, state);
            else
                ID = new ButtonBankName("Default", state);

            XmlNodeList buttonNodeList = buttonBankNode.SelectNodes("Button", namespaceManager);
            Button button;
            foreach (XmlNode buttonNode in buttonNodeList)
            {
                // Each Button element gets a new Button whose ID starts as HIDUnspecified before
                // its own ReadFromXml reads the element.
                button = new Button(new HIDButtonID(HIDButtonID.HIDUnspecified), state);
                button.ReadFromXml(buttonNode, state, namespaceManager);
                ButtonList.Add(button);
            }
        }

        /// <summary>
        /// Write this button bank to the device XML node.
        /// </summary>
        /// <param name="device"></param>
        /// 
        public void WriteToXml(XmlNode deviceNode, XmlNamespaceManager namespaceManager)
        {
            // Every call appends a new ButtonBank element under the device node, so writing one
            // bank twice to the same node produces two elements.
            XmlNode buttonBankNode = deviceNode.AppendChild(deviceNode.OwnerDocument.CreateElement("ButtonBank", ""));
            XmlNode attribute;
            if (DefaultFlag)
            {
                attribute = buttonBankNode.OwnerDocument.CreateAttribute("Default", "");
                // The attribute is written only for the default bank, with the text True from
                // bool.ToString. A non-default bank gets no Default attribute, which ReadFromXml
                // reads back as false.
                attribute.InnerText = DefaultFlag.ToString();
                buttonBankNode.Attributes.SetNamedItem(attribute);
            }
            else if (buttonBankNode.Attributes.Count > 0)
            {
                XmlNode tempNode;
                tempNode = buttonBankNode.Attributes.GetNamedItem("Default");
                if (tempNode != null)
                    buttonBankNode.Attributes.RemoveNamedItem("Default");
            }
            Name.WriteToXml(buttonBankNode, "Name", namespaceManager);
            ID.WriteToXml(buttonBankNode, "ID", namespaceManager);
            foreach (Button button in ButtonList.List)
            {
                button.WriteToXml(buttonBankNode, namespaceManager);
            }
        }

        public ButtonBankName Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        public ButtonBankName ID
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        public bool DefaultFlag
        {
            get
            {
                return defaultFlag;
            }

            set
            {
                defaultFlag = value;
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
