/*
 * StringWithState pairs a string with a CfgPropertyState and is the base for the ID types here.
 * Parse sets both at once, and WriteToXml writes the text into a named child element unless the
 * state is Missing.
 */
using System;
using System.Xml;

namespace _tortaNor
{
	public class StringWithState : ICloneable
	{
		public StringWithState(String value, CfgPropertyState state)
		{
			this.value = value;
			this.state = state;
		}

		public StringWithState(StringWithState src)
		{
			value = src.Value;
			state = src.State;
		}

		/// <summary>
		/// State is left at the enum's default zero value rather than set explicitly.
		/// </summary>
		public StringWithState(String value)
		{
			this.value = value;
		}

		public StringWithState()
		{
		}

		public StringWithState Parse(string text, CfgPropertyState state)
		{
			Value = text;
			State = state;
			return this;
		}

		/// <summary>
		/// Returns Value as is, which is null if a constructor was given null.
		/// </summary>
		public override string ToString()
		{
			return Value;
		}

		/// <summary>
		/// Updates the first matching child element, or appends one in the empty namespace, with
		/// the stored text.
		/// </summary>
		public void WriteToXml(XmlNode parentNode, String elementName, XmlNamespaceManager namespaceManager)
		{
			if (state == CfgPropertyState.Missing)
				return;
			XmlNode childNode = parentNode.SelectSingleNode(elementName, namespaceManager);
			if (childNode == null)
				childNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementName, ""));
			childNode.InnerText = Value.ToString();
		}

		#region Attributes

		private string value = "";
		public String Value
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
			return new StringWithState(this);
		}

		#endregion

	}
}
