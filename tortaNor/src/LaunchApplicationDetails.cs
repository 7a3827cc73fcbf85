/*
 * A user control that lays out four labelled rows (file, name, function, argument) 28 pixels apart
 * and exposes each field as a property. The argument row pairs a drop-down with a text box that is
 * enabled only when typed text is the chosen argument. ArgType converts between the drop-down's
 * index and LaunchAppArgType by position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace _tortaNor
{
	/// <summary>
	/// Step 2 of the add-launch dialogs: the file to run, the action's name, the DLL function
	/// (shown only when ShowFunction is set) and the argument handed to it.
	/// </summary>
	public class LaunchApplicationDetails : UserControl
	{
		private TextBox fileTextBox = new TextBox();
		private TextBox nameTextBox = new TextBox();
		private TextBox functionTextBox = new TextBox();
		private TextBox argTextBox = new TextBox();
		private ComboBox argTypeComboBox = new ComboBox();
		private Label functionLabel;

		private bool showFunction = true;

		public LaunchApplicationDetails()
		{
			Size = new Size(520, 116);
			AddRow(0, "File:", fileTextBox);
			AddRow(1, "Name:", nameTextBox);
			functionLabel = AddRow(2, "Function:", functionTextBox);
			AddRow(3, "Argument:", argTypeComboBox);
			argTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			argTypeComboBox.Width = 150;
			// The items follow the order of LaunchAppArgType, because ArgType casts the selected
			// index straight to the enum; reordering them would map choices to the wrong type.
			argTypeComboBox.Items.AddRange(new object[] { "None", "HID id of the button", "Text:" });
			argTypeComboBox.SelectedIndexChanged += delegate { argTextBox.Enabled = ArgType == LaunchAppArgType.User; };
			// The box goes in row 3 (y = 3 * 28 + 4 = 88), to the right of the 150-pixel combo,
			// which ends at 94 + 150 = 244.
			argTextBox.Location = new Point(250, 3 * 28 + 4);
			// At the initial width of 520 this gives 264, so the right edge lands at 514, the same
			// as the boxes AddRow places (94 + 420).
			argTextBox.Width = Width - 256;
			argTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			Controls.Add(argTextBox);
			// Selecting None here replaces the combo's initial "no selection" state and disables
			// the text box.
			ArgType = LaunchAppArgType.None;
		}

		/// <summary>
		/// Labels sit 3 pixels lower than their boxes so the text lines up. Each box stretches to 6
		/// pixels from the right edge, and the anchor keeps that gap on resize. The label is
		/// returned so that the function row can later be hidden.
		/// </summary>
		private Label AddRow(int row, string text, Control box)
		{
			Label label = new Label();
			label.Text = text;
			label.Location = new Point(0, row * 28 + 7);
			label.Size = new Size(90, 17);
			box.Location = new Point(94, row * 28 + 4);
			box.Width = Width - 100;
			box.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			Controls.Add(label);
			Controls.Add(box);
			return label;
		}

		public string FileName
		{
			get { return fileTextBox.Text; }
			set { fileTextBox.Text = value; }
		}

		public string LaunchName
		{
			get { return nameTextBox.Text; }
			set { nameTextBox.Text = value; }
		}

		public string FunctionName
		{
			get { return functionTextBox.Text; }
			set { functionTextBox.Text = value; }
		}

		public string UserArg
		{
			get { return argTextBox.Text; }
			set { argTextBox.Text = value; }
		}

		public LaunchAppArgType ArgType
		{
			// A SelectedIndex of -1 (nothing selected) is read as None.
			get { return (LaunchAppArgType)Math.Max(0, argTypeComboBox.SelectedIndex); }
			// The text box is enabled here as well, because assigning the index it already has
			// does not raise SelectedIndexChanged.
			set { argTypeComboBox.SelectedIndex = (int)value; argTextBox.Enabled = value == LaunchAppArgType.User; }
		}

		public bool ShowFunction
		{
			get { return showFunction; }
			// The chained assignment shows or hides the label and the box together.
			set { functionTextBox.Visible = functionLabel.Visible = showFunction = value; }
		}
	}
}
