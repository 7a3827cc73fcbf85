/*
 * Holds an int together with a CfgPropertyState that records where the value came from, so callers
 * can parse it from text, show it, copy it and write it into an XML element only when the state is
 * not Missing. Writing reuses the named child element under the parent or appends a new one with
 * an empty namespace, then replaces its text.
 */
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

namespace _tortaNor
{
    /// <summary>
    /// Wrapper object for handling Int values.  Deals with the required and
    /// optional stuff.
    /// </summary>
    public class IntWithState : System.ICloneable
    {
        private int value;
        private CfgPropertyState state;

        public IntWithState(int value, CfgPropertyState state)
        {
            this.Value = value;
            this.State = state;
        }

        public IntWithState(IntWithState src)
        {
            this.Value = src.Value;
            this.State = src.State;
        }

        /// <summary>
        /// Value keeps the int default of 0 here; only the Missing state marks it as unset, which
        /// makes both WriteToXml overloads skip it.
        /// </summary>
        public IntWithState()
        {
            this.State = CfgPropertyState.Missing;
        }

        /// <summary>
        /// int.Parse uses the current culture and throws on empty or non-numeric text, in which
        /// case neither Value nor State is changed.
        /// </summary>
        public IntWithState Parse(string text, CfgPropertyState state)
        {
            this.Value = int.Parse(text);
            this.State = state;
            return this;
        }

        // This is the "to string" method for UI view.  WriteToXml() performs
        // the write to xml.
        public override string ToString()
        {
            // Invariant "d" formatting gives plain digits with a leading minus sign for negatives,
            // e.g. -5 becomes "-5", whatever the user's region; WriteToXml instead uses the
            // parameterless ToString, which follows the current culture.
            return this.Value.ToString("d", System.Globalization.CultureInfo.InvariantCulture);
        }

        public void WriteToXml(System.Xml.XmlNode parentNode, string elementName, System.Xml.XmlNamespaceManager namespaceManager)
        {
            if (this.State == CfgPropertyState.Missing)
                return;

            System.Xml.XmlNode setPathNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            if (setPathNode == null)
                setPathNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));

            setPathNode.InnerText = this.Value.ToString();
        }

        public void WriteToXml(System.Xml.XmlNode parentNode, string elementName, string format, System.Xml.XmlNamespaceManager namespaceManager)
        {
            if (this.State == CfgPropertyState.Missing)
                return;

            System.Xml.XmlNode setPathNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            if (setPathNode == null)
                setPathNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));

            // The caller picks the number format, e.g. "X" writes 26 as "1A".
            setPathNode.InnerText = this.Value.ToString(format);
        }

        // ----------------------------------
        #region Accessors

        public int Value {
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
            return new IntWithState(this);
        }

        // ----------------------------------
    }
}
