/*
 * Holds a uint with a CfgPropertyState, read from hex text and written back to XML. Parse reads
 * hex, and ToString and the first WriteToXml write uppercase invariant-culture hex, so a value
 * round-trips: 255 is written as "FF" and read back as 255. Both WriteToXml overloads skip a
 * Missing value, reuse or append a child element named elementName, and replace its text.
 * SetToSomeValue maps a flag onto the value.
 */
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

namespace _tortaNor
{
    /// <summary>
    /// Wrapper object for handling UInt values.  Deals with the required and
    /// optional stuff.
    /// </summary>
    public class UIntWithState
    {
        private uint value;
        private CfgPropertyState state;

        public UIntWithState(uint value, CfgPropertyState state)
        {
            this.Value = value;
            this.State = state;
        }

        public UIntWithState(UIntWithState src)
        {
            this.Value = src.Value;
            this.State = src.State;
        }

        /// <summary>
        /// Value stays 0 here. Only State marks the value as absent.
        /// </summary>
        public UIntWithState()
        {
            this.State = CfgPropertyState.Missing;
        }

        /// <summary>
        /// HexNumber accepts hex digits only, with no "0x" prefix. Bad text throws FormatException,
        /// and more than FFFFFFFF throws OverflowException. Either exception comes before any
        /// assignment, so Value and State are left unchanged.
        /// </summary>
        public UIntWithState Parse(string text, CfgPropertyState state)
        {
            this.Value = uint.Parse(text, System.Globalization.NumberStyles.HexNumber);
            this.State = state;
            return this;
        }

        // This is the "to string" method for UI view.  WriteToXml() performs
        // the write to xml.
        public override string ToString()
        {
            return this.Value.ToString("X", System.Globalization.CultureInfo.InvariantCulture);
        }

        public void WriteToXml(System.Xml.XmlNode parentNode, string elementName, System.Xml.XmlNamespaceManager namespaceManager)
        {
            if (this.State == CfgPropertyState.Missing)
                return;

            // Reusing the found element means its text is overwritten, not duplicated.
            System.Xml.XmlNode setPathNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            if (setPathNode == null)
                setPathNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));

            // Written in hex like ToString, so Parse reads the same value back.
            setPathNode.InnerText = this.Value.ToString("X", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The caller's format is applied with the current culture. With "D", 255 is written as
        /// "255", which Parse would read as hex 0x255, that is 597.
        /// </summary>
        public void WriteToXml(System.Xml.XmlNode parentNode, string elementName, string format, System.Xml.XmlNamespaceManager namespaceManager)
        {
            if (this.State == CfgPropertyState.Missing)
                return;

            System.Xml.XmlNode setPathNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            if (setPathNode == null)
                setPathNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));

            setPathNode.InnerText = this.Value.ToString(format);
        }

        // ----------------------------------
        #region Accessors

        public bool SetToSomeValue {
            // True for any nonzero value, not only for all bits set.
            get { return this.Value != 0; }
            // ~0 is int -1, and the cast gives 0xFFFFFFFF (4294967295). The field is written
            // directly, and State is left as it was.
            set { this.value = (uint)((value)?(~0):(0)); }
        }

        public uint Value {
            get { return value; }
            set { this.value = value; }
        }

        public CfgPropertyState State {
            get { return state; }
            set { state = value; }
        }

        #endregion

        // ----------------------------------
    }
}
