using System;
using System.Globalization;
using System.Xml;

namespace _tortaNor
{
    /// <summary>
    /// A double paired with a state saying where it came from; Missing suppresses writing. The
    /// text in the xml is written and read in the current culture, so the decimal separator is a
    /// comma or a period depending on the region.
    /// </summary>
    public class DoubleWithState : ICloneable
    {
        private double value;
        private CfgPropertyState state;

        public DoubleWithState(double value, CfgPropertyState state)
        {
            this.Value = value;
            this.State = state;
        }

        public DoubleWithState(DoubleWithState src)
        {
            this.Value = src.Value;
            this.State = src.State;
        }

        public DoubleWithState()
        {
            this.State = CfgPropertyState.Missing;
        }

        /// <summary>
        /// The text is trimmed; text that is no number leaves the field empty (Missing).
        /// </summary>
        public DoubleWithState Parse(string text, CfgPropertyState state)
        {
            double parsed;
            if (double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out parsed))
            {
                this.Value = parsed;
                this.State = state;
            }
            else
                this.State = CfgPropertyState.Missing;
            return this;
        }

        public override string ToString()
        {
            return this.Value.ToString();
        }

        public void WriteToXml(XmlNode parentNode, string elementName, XmlNamespaceManager namespaceManager)
        {
            if (this.State == CfgPropertyState.Missing)
                return;

            XmlNode setPathNode = parentNode.SelectSingleNode(elementName, namespaceManager);
            if (setPathNode == null)
                setPathNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));
            setPathNode.InnerText = this.Value.ToString();
        }

        public double Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public CfgPropertyState State
        {
            get { return state; }
            set { state = value; }
        }

        public virtual object Clone()
        {
            return new DoubleWithState(this);
        }
    }
}
