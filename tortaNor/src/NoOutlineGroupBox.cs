using System.Drawing;
using System.Windows.Forms;

namespace _tortaNor
{
	/// <summary>
	/// A group box that paints only its background and caption, without the etched outline.
	/// </summary>
	public class NoOutlineGroupBox : GroupBox
	{
		public NoOutlineGroupBox()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			if (Text.Length > 0)
				TextRenderer.DrawText(e.Graphics, Text, Font, new Point(0, 0), ForeColor);
		}
	}
}
