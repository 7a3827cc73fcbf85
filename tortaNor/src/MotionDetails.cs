using System.Drawing;
using System.Windows.Forms;

namespace _tortaNor
{
	/// <summary>
	/// The details area of the Motion tab. The page hands its own Paint event to OnPaint, which
	/// frames the area on the page in the grey of the panel's tables.
	/// </summary>
	public class MotionDetails : UserControl
	{
		public void OnPaint(object sender, PaintEventArgs e)
		{
			if (sender != Parent || !Visible)
				return;
			using (Pen pen = new Pen(Color.FromArgb(233, 235, 234)))
				e.Graphics.DrawRectangle(pen, Left - 1, Top - 1, Width + 1, Height + 1);
		}
	}
}
