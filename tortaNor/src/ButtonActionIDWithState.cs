using System;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

namespace _tortaNor
{
    /// <summary>
    /// Wrapper object for handling ButtonActionIDs.  Provides object state on complicated
    /// object.  Deals with the required and optional stuff.
    /// </summary>
    public class ButtonActionIDWithState : System.ICloneable
    {
        private ButtonActionID value;
        private CfgPropertyState state;

        public ButtonActionIDWithState(ButtonActionID value, CfgPropertyState state)
        {
            this.Value = value;
            this.State = state;
        }

        public ButtonActionIDWithState(String text, CfgPropertyState state)
        {
            Parse(text, state);
        }

        public ButtonActionIDWithState(ButtonActionIDWithState src)
        {
            this.Value = (ButtonActionID)src.value.Clone();
            this.State = src.state;
        }

        public ButtonActionIDWithState()
        {
            this.Value = new ButtonActionID();
            this.State = CfgPropertyState.Missing;
        }

        public ButtonActionIDWithState Parse(string text, CfgPropertyState state)
        {
            this.Value = new ButtonActionID(text);
            this.State = state;
            return this;
        }

        // This is the "to string" method for UI view.  WriteToXml() performs
        // the write to xml.
        public override string ToString()
        {
            return this.Value.ToString();
        }

        public void WriteToXml(System.Xml.XmlNode parentNode, string elementName, System.Xml.XmlNamespaceManager namespaceManager)
        {
            // Don't actually write to memory if state is Missing, thus
            // erasing what was there.
            if (this.State == CfgPropertyState.Missing)
                return;

            System.Xml.XmlNode buttonActionIDNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            if (buttonActionIDNode == null)
                buttonActionIDNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));

            buttonActionIDNode.InnerText = this.Value.ToString();
        }

        // ----------------------------------
        #region Accessors

        public ButtonActionID Value {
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
            return new ButtonActionIDWithState(this);
        }

        // ----------------------------------
    }
}
