/*
 * Enabled is the BoolWithState for an axis's Enabled element. Its WriteToXml fixes the element
 * name to Enabled and, like the base, writes nothing while the state is Missing.
 */
using System;
using System.Xml;

namespace _tortaNor
{
	public class Enabled : BoolWithState
	{

		public Enabled()
			:
			base()
		{ }

		public Enabled(Enabled src)
			:
			base(src)
		{ }

		public Enabled(String text, CfgPropertyState state)
			:
			base()
		{
			Parse(text, state);
		}

		public Enabled(bool value, CfgPropertyState state)
			:
			base(value, state)
		{ }

		/// <summary>
		/// Hides the base Parse so the result is typed as Enabled; the parsing rules are the
		/// base's.
		/// </summary>
		public new Enabled Parse(string text, CfgPropertyState state)
		{
			base.Parse(text, state);
			return this;
		}

		public void WriteToXml(XmlNode axisNode, XmlNamespaceManager namespaceManager)
		{
			if (State == CfgPropertyState.Missing)
				return;
			XmlNode enabledNode = axisNode.SelectSingleNode("Enabled", namespaceManager);
			if (enabledNode == null)
				enabledNode = axisNode.AppendChild(axisNode.OwnerDocument.CreateElement("Enabled", ""));
			enabledNode.InnerText = Value.ToString();
		}

		#region ICloneable Members

		public override object Clone()
		{
			return new Enabled(this);
		}

		#endregion

	}
}
