/*
 * Shows one check box for each modifier key and mouse button that can be held while an axis moves.
 * Init ticks the boxes from the axis's modifier mask with m_loading raised, so no handler writes
 * back. Each later user click sets or clears that box's bit in the mask, marks the mask
 * ChangedNotSaved and flags the form as having unsaved changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace _tortaNor
{
	/// <summary>
	/// The modifier keys and mouse buttons held while a mouse axis moves. Init loads them from
	/// the axis's modifier mask; the user's changes go into the mask as ChangedNotSaved.
	/// </summary>
	public class AdditionalModifierKeys : UserControl
	{
		/// <summary>
		/// Masks, Texts and checkBoxes match by index, so box i shows Texts[i] and controls bit
		/// Masks[i].
		/// </summary>
		private static readonly ModifierMask[] Masks = { ModifierMask.Control, ModifierMask.Shift, ModifierMask.Alt, ModifierMask.Windows,
			ModifierMask.LeftMouse, ModifierMask.MiddleMouse, ModifierMask.RightMouse };
		private static readonly string[] Texts = { "Ctrl", "Shift", "Alt", "Windows", "Left button", "Middle button", "Right button" };

		private Axis m_axis;
		private bool m_loading;
		private CheckBox[] checkBoxes = new CheckBox[Masks.Length];

		public AdditionalModifierKeys()
		{
			Size = new Size(150, 200);
			Label label = new Label();
			label.Text = "Hold with the motion:";
			label.SetBounds(4, 4, 146, 17);
			Controls.Add(label);
			for (int i = 0; i < Masks.Length; i++)
			{
				checkBoxes[i] = new CheckBox();
				checkBoxes[i].Text = Texts[i];
				checkBoxes[i].SetBounds(4, 24 + i * 24, 146, 24);
				checkBoxes[i].CheckedChanged += new EventHandler(Modifier_CheckBox_CheckedChanged);
				Controls.Add(checkBoxes[i]);
			}
		}

		public void Init(Axis axis)
		{
			m_axis = axis;
			m_loading = true;
			for (int i = 0; i < Masks.Length; i++)
				checkBoxes[i].Checked = axis != null && (axis.Output.ModifierMask.Value & (int)Masks[i]) != 0;
			m_loading = false;
		}

		private void Modifier_CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (m_loading || m_axis == null)
				return;
			// IndexOf finds which box raised the event, giving the bit it controls.
			int mask = (int)Masks[Array.IndexOf(checkBoxes, sender)];
			OutputModifierMask modifierMask = m_axis.Output.ModifierMask;
			// Checking ORs the bit into the mask and unchecking clears it with AND NOT, leaving
			// the other bits as they were.
			modifierMask.Value = ((CheckBox)sender).Checked ? modifierMask.Value | mask : modifierMask.Value & ~mask;
			modifierMask.State = CfgPropertyState.ChangedNotSaved;
			_tortaNorForm theForm = FindForm() as _tortaNorForm;
			if (theForm != null)
				theForm.ChangesMadeNotSaved = true;
		}
	}
}
