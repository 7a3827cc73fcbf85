using System;
using System.Xml;
using System.ComponentModel;

namespace _tortaNor
{
    /// <summary>
    /// Wrapper object for handling HIDAxisIDs.  Provides object state on complicated
    /// object.  Deals with the required and optional stuff.
    /// </summary>
    public class HIDAxisIDWithState : System.ICloneable
    {
        private HIDAxisID value;
        private CfgPropertyState state;

        public HIDAxisIDWithState(HIDAxisID value, CfgPropertyState state)
        {
            this.value = value;
            this.state = state;
        }

        public HIDAxisIDWithState(String text, CfgPropertyState state)
        {
            Parse(text, state);
        }

        public HIDAxisIDWithState(HIDAxisIDWithState src)
        {
            this.value = (HIDAxisID)src.value.Clone();
            this.state = src.state;
        }

        public HIDAxisIDWithState()
        {
            value = new HIDAxisID();
            state = CfgPropertyState.Missing;
        }

        public HIDAxisIDWithState Parse(string text, CfgPropertyState state)
        {
            this.value = new HIDAxisID(text);
            this.state = state;
            return this;
        }

        // This is the "to string" method for UI view.  WriteToXml() performs
        // the write to xml.
        public override string ToString()
        {
            return this.value.ToString();
        }

        public void WriteToXml(System.Xml.XmlNode parentNode, string elementName, System.Xml.XmlNamespaceManager namespaceManager)
        {
            // Don't actually write to memory if state is Missing, thus
            // erasing what was there.
            if (this.state == CfgPropertyState.Missing)
                return;

            System.Xml.XmlNode hidAxisIDNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            if (hidAxisIDNode == null)
                hidAxisIDNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));

            hidAxisIDNode.InnerText = this.value.ToString();
        }

        public void WriteToXmlWithAttribute(System.Xml.XmlNode parentNode, string elementName, 
            String attributeName, String attributeValue, System.Xml.XmlNamespaceManager namespaceManager)
        {
            // Don't actually write to memory if state is Missing, thus
            // erasing what was there.
            if (this.state == CfgPropertyState.Missing)
                return;

            System.Xml.XmlNode hidAxisIDNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            if (hidAxisIDNode == null)
                hidAxisIDNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));

            hidAxisIDNode.InnerText = this.value.ToString();

            // Attribute
            XmlNode attribute = parentNode.OwnerDocument.CreateAttribute(attributeName, "");
            attribute.InnerText = attributeValue;
            // SetNamedItem replaces an attribute of the same name, so repeated writes keep a
            // single attribute.
            hidAxisIDNode.Attributes.SetNamedItem(attribute);
        }

        // ----------------------------------
        #region Accessors

        public HIDAxisID Value {
            get { return value; }
            set { this.value = value; }
        }

        public CfgPropertyState State {
            get { return state; }
            set { state = value; }
        }

        #endregion

        // ----------------------------------
        //ICloneable

        public virtual object Clone()
        {
            return new HIDAxisIDWithState(this);
        }

        // ----------------------------------
    }
}
