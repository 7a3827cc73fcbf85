/*
 * Models one configurable button as an input action, an output action with a name ID, and ReadOnly
 * and Hidden flags, each carrying a CfgPropertyState. WriteToXml finds or creates the Button
 * element keyed on the input action ID text, writes user-set flag attributes, then delegates to
 * the input and output parts. ReadFromXml fills the same parts from an element, stamping them with
 * the supplied state.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace _tortaNor
{
    public class Button : ICloneable
    {
		private ButtonInput m_input;
		private ButtonOutput m_output;
		private BoolWithState m_readOnly;
		private BoolWithState m_hidden;
		
		//New Button
        public Button(HIDButtonID inputActionID, CfgPropertyState state)
        {
			// A new button's output defaults to App_PassToApplication, with the same state as its
			// input action.
			m_input = new ButtonInput();
			m_input.ActionID = new ButtonInputActionID(inputActionID, state);
			m_readOnly = new BoolWithState();
			m_hidden = new BoolWithState();

			m_output = new ButtonOutput();
			m_output.ActionID = new ButtonOutputActionID(ButtonActionID.App_PassToApplication, state);
			m_output.NameID = new OutputNameID();
        }

        public Button(Button src)
        {
			this.m_input = (ButtonInput)src.m_input.Clone();
			this.m_output = (ButtonOutput)src.m_output.Clone();
			this.m_readOnly = (BoolWithState)src.m_readOnly.Clone();
			this.m_hidden = (BoolWithState)src.m_hidden.Clone();
        }

        public Button(Button button, CfgPropertyState state) : this(button)
        {
            // Only the two action IDs receive the new state; ReadOnly, Hidden and the output
            // NameID keep the states copied from button.
            m_input.ActionID.State = state;
			m_output.ActionID.State = state;
        }

        public virtual object Clone()
        {
            return new Button(this);
        }

		//Properties
        public ButtonInput Input
        {
			get { return m_input; }
            set { m_input = value; }
        }

        public ButtonOutput Output
        {
			get { return m_output; }
            set { m_output = value; }
        }

		public BoolWithState ReadOnly
        {
			get { return m_readOnly; }
            set { m_readOnly = value; }
        }

		public BoolWithState Hidden
        {
			get { return m_hidden; }
            set { m_hidden = value; }
        }

		//XML Functions
		public void WriteToXml(XmlNode buttonBankNode, XmlNamespaceManager namespaceManager)
		{
			// Matching on the input action ID text means a repeat write reuses that element
			// instead of appending a duplicate.
			XmlNode buttonNode = FindButtonNode(buttonBankNode, m_input.ActionID.Value, namespaceManager);
			if (buttonNode == null)
			{
				buttonNode = buttonBankNode.AppendChild(buttonBankNode.OwnerDocument.CreateElement("Button", ""));
			}

			WriteButtonToXml(buttonNode, namespaceManager);
		}

		/// <summary>
		/// Scans only direct Button children in document order and returns the first whose
		/// Input/ActionID text equals the ID's string. Elements without that child are skipped, and
		/// null means no match.
		/// </summary>
		private XmlNode FindButtonNode(XmlNode buttonBankNode, HIDButtonID inputActionID, XmlNamespaceManager namespaceManager) {
			XmlNodeList buttons = buttonBankNode.SelectNodes("Button", namespaceManager);
			foreach (XmlNode button in buttons) {
				XmlNode buttonInputActionIDNode = button.SelectSingleNode("Input/ActionID", namespaceManager);
				if ((buttonInputActionIDNode != null) && (buttonInputActionIDNode.InnerText == inputActionID.Value)) {
					return button;
				}
			}

			return null;
		}

		public void WriteButtonToXml(XmlNode buttonNode, XmlNamespaceManager namespaceManager) {
			try {
				// Flags are written only when set by the user or changed in this session, and
				// SetNamedItem overwrites an existing attribute of the same name.
				if (m_readOnly.State == CfgPropertyState.FromUserCfg || m_readOnly.State == CfgPropertyState.ChangedNotSaved)
				{
					XmlNode readOnlyNode = buttonNode.OwnerDocument.CreateAttribute("ReadOnly", "");
					readOnlyNode.InnerText = m_readOnly.ToString();
					buttonNode.Attributes.SetNamedItem(readOnlyNode);
				}

				if (m_hidden.State == CfgPropertyState.FromUserCfg || m_hidden.State == CfgPropertyState.ChangedNotSaved)
				{
					XmlNode hiddenNode = buttonNode.OwnerDocument.CreateAttribute("Hidden", "");
					hiddenNode.InnerText = m_hidden.ToString();
					buttonNode.Attributes.SetNamedItem(hiddenNode);
				}

				m_input.WriteToXml(buttonNode, namespaceManager);
				m_output.WriteToXml(buttonNode, namespaceManager);
			}
			catch (NullReferenceException ex)
			{
				MessageBox.Show("Exception: " + ex.ToString(), "tortaNor");
			}
		}

		public void ReadFromXml(XmlNode buttonNode, CfgPropertyState state, XmlNamespaceManager namespaceManager)
		{
			try {
				// A missing attribute leaves the current value and state as they are. Text that
				// bool.Parse rejects throws a FormatException, which the catch below does not
				// handle.
				if (buttonNode.Attributes.Count > 0) {
					XmlNode readOnlyNode = buttonNode.Attributes.GetNamedItem("ReadOnly");
					if (readOnlyNode != null) {
						m_readOnly.Value = bool.Parse(readOnlyNode.InnerText);
						m_readOnly.State = state;
					}

					XmlNode hiddenNode = buttonNode.Attributes.GetNamedItem("Hidden");
					if (hiddenNode != null) {
						m_hidden.Value = bool.Parse(hiddenNode.InnerText);
						m_hidden.State = state;
					}
				}

				XmlNode inputActionIDNode = buttonNode.SelectSingleNode("Input/ActionID", namespaceManager);
				XmlNode outputActionIDNode = buttonNode.SelectSingleNode("Output/ActionID", namespaceManager);
				XmlNode outputNameIDNode = buttonNode.SelectSingleNode("Output/NameID", namespaceManager);

				// Both action IDs are required. Throwing here jumps to the message below after any
				// flag attributes have already been applied, and the parts keep their old action
				// IDs. NameID is optional and is replaced only when present.
				if (inputActionIDNode == null || outputActionIDNode == null) {
					throw (new NullReferenceException());
				}

				m_input.ActionID = new ButtonInputActionID(inputActionIDNode.InnerText, state);
				m_output.ActionID = new ButtonOutputActionID(outputActionIDNode.InnerText, state);

				if (outputNameIDNode != null)
				{
					m_output.NameID = new OutputNameID(outputNameIDNode.InnerText, state);
				}
			}
			catch (NullReferenceException)
			{
				MessageBox.Show("Button:ReadFromXml: Button missing either Input.Action or Output.Action", "tortaNor");
			}
		}
	}
}
