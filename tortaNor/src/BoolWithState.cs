/*
 * BoolWithState pairs a bool with a CfgPropertyState. Parse reads it from text, and WriteToXml
 * writes it into a named child element unless the state is Missing.
 */
using System;
using System.Xml;

namespace _tortaNor
{
	public class BoolWithState : ICloneable
	{
		public BoolWithState(bool value, CfgPropertyState state)
		{
			Value = value;
			State = state;
		}

		public BoolWithState(BoolWithState src)
		{
			Value = src.Value;
			State = src.State;
		}

		/// <summary>
		/// A default instance is false with state Missing, so WriteToXml skips it until a caller
		/// gives it another state.
		/// </summary>
		public BoolWithState()
		{
			State = CfgPropertyState.Missing;
		}

		/// <summary>
		/// Only "true", in any letter case, gives true; "1", "yes" or anything else gives false.
		/// Returns this so calls can be chained.
		/// </summary>
		public BoolWithState Parse(string text, CfgPropertyState state)
		{
			Value = text.Equals("true", StringComparison.InvariantCultureIgnoreCase);
			State = state;
			return this;
		}

		public override string ToString()
		{
			if (Value == false)
				return "False";
			return "True";
		}

		/// <summary>
		/// Updates the first matching child element, or appends a new one, with True or False.
		/// </summary>
		public void WriteToXml(XmlNode parentNode, String elementName, XmlNamespaceManager namespaceManager)
		{
			if (State == CfgPropertyState.Missing)
				return;

			XmlNode childNode = parentNode.SelectSingleNode(elementName, namespaceManager);
			if (childNode == null)
				childNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));
			childNode.InnerText = Value.ToString();
		}

		#region Attributes

		private bool value;
		public bool Value
		{
			get { return this.value; }
			set { this.value = value; }
		}

		private CfgPropertyState state;
		public CfgPropertyState State
		{
			get { return state; }
			set { state = value; }
		}

		#endregion

		#region ICloneable Members

		public virtual object Clone()
		{
			return new BoolWithState(this);
		}

		#endregion

	}
}
