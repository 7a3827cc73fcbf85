/*
 * Pairs an AxisFilter enum value with a CfgPropertyState that tells where the value came from, so
 * a profile can tell an absent filter from one that was read or set. Text from the XML is turned
 * into the enum by member name. ToString gives that name back for display, and WriteToXml stores
 * it as the inner text of a named child element unless the state is Missing. IsDominant gives a
 * yes/no view of the same value.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

namespace _tortaNor
{
    /// <summary>
    /// Wrapper object for handling AxisFilter.  Provides object state on complicated
    /// object.  Deals with the required and optional stuff.
    /// </summary>
    public class AxisFilterWithState : System.ICloneable
    {
        private AxisFilter value;
        private CfgPropertyState state;

        public AxisFilterWithState(AxisFilter value, CfgPropertyState state)
        {
            this.Value = value;
            this.State = state;
        }

        public AxisFilterWithState(String text, CfgPropertyState state)
        {
            // Enum.Parse throws ArgumentException when the text names no AxisFilter member, so a
            // bad element makes this constructor throw.
            this.Parse(text, state);
        }

        public AxisFilterWithState(AxisFilterWithState src)
        {
            this.Value = src.Value;
            this.State = src.State;
        }

        public AxisFilterWithState()
        {
            // Value keeps the enum's default, so only State shows that nothing was read.
            this.State = CfgPropertyState.Missing;
        }

        public AxisFilterWithState Parse(string text, CfgPropertyState state)
        {
            this.Value = (AxisFilter)Enum.Parse(typeof(AxisFilter), text);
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

            System.Xml.XmlNode axisFilterNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            // Reusing an existing child updates the element in place; a new element is created
            // with an empty namespace URI.
            if (axisFilterNode == null)
                axisFilterNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));

            axisFilterNode.InnerText = this.Value.ToString();
        }

        // ----------------------------------
        #region Accessors

        public AxisFilter Value {
            get { return value; }
            set { this.value = value; }
        }

        public Boolean IsDominant {
            get { return this.Value == AxisFilter.Dominant; }
            set
            {
                // Clearing the flag sets None whatever the value was, so a filter other than
                // Dominant is also replaced by None.
                if (value)
                    this.Value = AxisFilter.Dominant;
                else
                    this.Value = AxisFilter.None;
            }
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
            // AxisFilter is an enum, so the copy's Value is independent of the source's.
            return new AxisFilterWithState(this);
        }

        // ----------------------------------
    }
}
