using System.Drawing;
using System.Windows.Forms;

namespace _tortaNor
{
	/// <summary>
	/// The "Function" cell of one row of the axis table. A whole axis shows the name of the
	/// action it drives, greyed when the axis is not active; an axis split into halves shows the
	/// split image and, for each half, its icon and keystroke.
	/// </summary>
	public class AxisAssignment : UserControl
	{
		private AxisList axisList;
		private Image splitAxisImage;

		public AxisAssignment()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
		}

		public AxisList AxisList
		{
			get { return axisList; }
			set
			{
				axisList = value;
				// An input split into halves shows its halves: a whole axis of a less specific
				// file stays beside them in the merged list.
				if (axisList != null && axisList.Exists(delegate(Axis axis) { return !IsWholeAxis(axis); }))
					axisList.RemoveAll(IsWholeAxis);
				Invalidate();
			}
		}

		public Image SplitAxisImage
		{
			get { return splitAxisImage; }
			set { splitAxisImage = value; Invalidate(); }
		}

		private static bool IsWholeAxis(Axis axis)
		{
			return axis.Input.Min.Value < 0 && axis.Input.Max.Value > 0;
		}

		/// <summary>
		/// The localized name of the output action, from the panel's current profile when there is
		/// one, else the action's ID.
		/// </summary>
		private string ActionName(Axis axis)
		{
			string id = axis.Output.ActionID.Value.Value;
			_tortaNorForm theForm = FindForm() as _tortaNorForm;
			if (theForm != null && theForm.CurrentCfg != null)
			{
				AxisAction action = theForm.CurrentCfg.AxisActionsList.Find(new HIDAxisID(id));
				if (action != null)
					return action.ToString();
			}
			return id;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (axisList == null || axisList.Count == 0)
				return;

			Axis first = axisList[0];
			if (axisList.Count == 1 && IsWholeAxis(first))
			{
				TextRenderer.DrawText(e.Graphics, ActionName(first), Font, ClientRectangle,
					first.Enabled.Value ? ForeColor : SystemColors.GrayText,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
				return;
			}

			if (splitAxisImage != null)
				e.Graphics.DrawImage(splitAxisImage, 0, (Height - splitAxisImage.Height) / 2, splitAxisImage.Width, splitAxisImage.Height);
			int x = splitAxisImage != null ? splitAxisImage.Width + 2 : 0;
			int rowHeight = Height / axisList.Count;
			for (int i = 0; i < axisList.Count; i++)
			{
				Axis half = axisList[i];
				Image icon = half.FindImage();
				int y = i * rowHeight;
				if (icon != null)
					e.Graphics.DrawImage(icon, x, y + (rowHeight - 16) / 2, 16, 16);
				string text = half.Output.ActionID.Value.Value == "KB_Keystroke" ? half.Output.Keystroke.ToString() : ActionName(half);
				TextRenderer.DrawText(e.Graphics, text, Font, new Rectangle(x + 18, y, Width - x - 18, rowHeight),
					half.Enabled.Value ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			}
		}
	}
}
