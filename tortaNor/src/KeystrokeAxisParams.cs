using System.Drawing;
using System.Windows.Forms;

namespace _tortaNor
{
	/// <summary>
	/// Edits the keystroke of one half axis: shows the half's icon and its key, and takes a new
	/// key pressed in the key box. The panel then makes sure the axis is split into the two
	/// keystroke halves.
	/// </summary>
	public class KeystrokeAxisParams : UserControl
	{
		private Axis m_halfAxis;
		private PictureBox iconPictureBox = new PictureBox();
		private TextBox keyTextBox = new TextBox();

		public KeystrokeAxisParams()
		{
			Size = new Size(220, 40);
			iconPictureBox.SetBounds(0, 4, 32, 32);
			iconPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			Label label = new Label();
			label.Text = "Key:";
			label.SetBounds(38, 12, 40, 17);
			keyTextBox.SetBounds(80, 9, 88, 20);
			keyTextBox.ReadOnly = true;
			keyTextBox.BackColor = SystemColors.Window;
			keyTextBox.KeyDown += new KeyEventHandler(Key_TextBox_KeyDown);
			Controls.AddRange(new Control[] { iconPictureBox, label, keyTextBox });
		}

		public void SetAxis(Axis halfAxis)
		{
			m_halfAxis = halfAxis;
			iconPictureBox.Image = halfAxis == null ? null : halfAxis.FindImage();
			keyTextBox.Text = halfAxis == null ? "" : halfAxis.Output.Keystroke.ToString();
		}

		private void Key_TextBox_KeyDown(object sender, KeyEventArgs e)
		{
			e.SuppressKeyPress = e.Handled = true;
			if (m_halfAxis == null)
				return;
			int usageID = (int)HIDUsageTable.KeyCodeToHIDUsageID((uint)e.KeyCode);
			m_halfAxis.Output.Keystroke.Value = new IntWithState(usageID, CfgPropertyState.ChangedNotSaved);
			keyTextBox.Text = m_halfAxis.Output.Keystroke.ToString();
			_tortaNorForm theForm = FindForm() as _tortaNorForm;
			if (theForm != null)
			{
				theForm.ChangesMadeNotSaved = true;
				theForm.SplitAxisIfNecessary(m_halfAxis);
			}
		}
	}
}
