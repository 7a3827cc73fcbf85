using System;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

namespace _tortaNor
{
    /// <summary>
    /// Wrapper object for handling HIDButtonIDs.  Provides object state on complicated
    /// object.  Deals with the required and optional stuff.
    /// </summary>
    public class HIDButtonIDWithState : System.ICloneable
    {
        private HIDButtonID value;
        private CfgPropertyState state;

        public HIDButtonIDWithState(HIDButtonID value, CfgPropertyState state)
        {
            this.Value = value;
            this.State = state;
        }

        public HIDButtonIDWithState(HIDButtonIDWithState src)
        {
            this.Value = (HIDButtonID)src.value.Clone();
            this.State = src.state;
        }

        public HIDButtonIDWithState(String text, CfgPropertyState state)
        {
            this.Parse(text, state);
        }

        public HIDButtonIDWithState()
        {
            this.Value = new HIDButtonID();
            this.State = CfgPropertyState.Missing;
        }

        public HIDButtonIDWithState Parse(string text, CfgPropertyState state)
        {
            this.Value = new HIDButtonID(text);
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

            System.Xml.XmlNode hidButtonIDNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            if (hidButtonIDNode == null)
                hidButtonIDNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));

            hidButtonIDNode.InnerText = this.Value.ToString();
        }

        // ----------------------------------
        #region Accessors

        public HIDButtonID Value {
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
            return new HIDButtonIDWithState(this);
        }

        // ----------------------------------
    }
}
