using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace _tortaNor
{
	/// <summary>
	/// Edits one macro: its name, and either one keystroke or a recorded sequence of key presses
	/// and releases typed into the keys box. A new name is checked against MacroTable.
	/// </summary>
	public class MacroDetails : UserControl
	{
		private TextBox nameTextBox = new TextBox();
		private RadioButton keyStrokeRadioButton = new RadioButton();
		private RadioButton sequenceRadioButton = new RadioButton();
		private TextBox keysTextBox = new TextBox();
		private System.Windows.Forms.Button clearButton = new System.Windows.Forms.Button();
		private MacroKeyStroke keyStroke = new MacroKeyStroke();
		private MacroSequenceList sequenceList = new MacroSequenceList();
		private Hashtable macroTable;

		public MacroDetails()
		{
			Size = new Size(420, 216);
			AddLabel("Name:", 7);
			nameTextBox.SetBounds(94, 4, 320, 20);
			keyStrokeRadioButton.Text = "One keystroke";
			keyStrokeRadioButton.SetBounds(94, 32, 150, 22);
			keyStrokeRadioButton.Checked = true;
			sequenceRadioButton.Text = "Sequence of keys";
			sequenceRadioButton.SetBounds(250, 32, 160, 22);
			AddLabel("Keys:", 65);
			keysTextBox.SetBounds(94, 62, 320, 110);
			keysTextBox.Multiline = true;
			keysTextBox.ReadOnly = true;
			keysTextBox.BackColor = SystemColors.Window;
			keysTextBox.KeyDown += new KeyEventHandler(Keys_TextBox_KeyDown);
			keysTextBox.KeyUp += new KeyEventHandler(Keys_TextBox_KeyUp);
			clearButton.Text = "Clear";
			clearButton.SetBounds(334, 180, 80, 26);
			clearButton.Click += delegate { MacroEntry = null; };
			keyStrokeRadioButton.CheckedChanged += delegate { MacroEntry = null; };
			Controls.AddRange(new Control[] { nameTextBox, keyStrokeRadioButton, sequenceRadioButton, keysTextBox, clearButton });
		}

		private void AddLabel(string text, int y)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(0, y, 90, 17);
			Controls.Add(label);
		}

		public bool ReadOnly
		{
			get { return nameTextBox.ReadOnly; }
			set { nameTextBox.ReadOnly = value; keysTextBox.Enabled = keyStrokeRadioButton.Enabled = sequenceRadioButton.Enabled = clearButton.Enabled = !value; }
		}

		/// <summary>
		/// The macros already defined, keyed by name; null when there is none to check against.
		/// </summary>
		public Hashtable MacroTable
		{
			get { return macroTable; }
			set { macroTable = value; }
		}

		public string MacroName
		{
			get { return nameTextBox.Text.Trim(); }
			set { nameTextBox.Text = value; }
		}

		/// <summary>
		/// Built from the controls, with the macro name as its ID. Setting an entry shows it;
		/// setting null clears the recorded keys.
		/// </summary>
		public MacroEntry MacroEntry
		{
			get
			{
				MacroEntry entry = new MacroEntry(MacroName);
				entry.Type = keyStrokeRadioButton.Checked ? MacroType.KeyStroke : MacroType.Sequence;
				if (entry.Type == MacroType.KeyStroke)
					entry.KeyStroke = keyStroke;
				else
					entry.SequenceList = sequenceList;
				return entry;
			}
			set
			{
				keyStroke = new MacroKeyStroke();
				sequenceList = new MacroSequenceList();
				if (value != null)
				{
					MacroName = value.ID;
					keyStrokeRadioButton.Checked = value.Type == MacroType.KeyStroke;
					sequenceRadioButton.Checked = value.Type == MacroType.Sequence;
					if (value.KeyStroke != null)
						keyStroke = value.KeyStroke;
					if (value.SequenceList != null)
						sequenceList = value.SequenceList;
				}
				ShowKeys();
			}
		}

		/// <summary>
		/// A new macro needs a name that no macro of the table has; otherwise the user is told so.
		/// </summary>
		public bool CheckName()
		{
			if (MacroName.Length > 0 && (macroTable == null || !macroTable.ContainsKey(MacroName)))
				return true;
			MessageBox.Show("Enter a unique macro name.", "tortaNor");
			return false;
		}

		private void Keys_TextBox_KeyDown(object sender, KeyEventArgs e)
		{
			e.SuppressKeyPress = e.Handled = true;
			int usageID = (int)HIDUsageTable.KeyCodeToHIDUsageID((uint)e.KeyCode);
			if (keyStrokeRadioButton.Checked)
				keyStroke.UsageID = usageID;
			else
				sequenceList.Add(new MacroElement(MacroElementType.KeyPress, usageID));
			ShowKeys();
		}

		private void Keys_TextBox_KeyUp(object sender, KeyEventArgs e)
		{
			e.Handled = true;
			if (sequenceRadioButton.Checked)
			{
				sequenceList.Add(new MacroElement(MacroElementType.KeyRelease, (int)HIDUsageTable.KeyCodeToHIDUsageID((uint)e.KeyCode)));
				ShowKeys();
			}
		}

		private void ShowKeys()
		{
			string text = "";
			if (keyStrokeRadioButton.Checked)
			{
				if (keyStroke.UsageID != 0)
					text = HIDUsageTable.HIDUsageIDToName(keyStroke.UsageID);
			}
			else
				foreach (MacroElement element in sequenceList.List)
					text += (element.Type == MacroElementType.KeyPress ? "+" : "-") + HIDUsageTable.HIDUsageIDToName(element.UsageID) + " ";
			keysTextBox.Text = text;
		}
	}
}
