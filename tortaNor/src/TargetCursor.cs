using System.Windows.Forms;

namespace _tortaNor
{
	/// <summary>
	/// The cross-hair cursor shown while the finder tool is dragged over a window.
	/// </summary>
	public class TargetCursor
	{
		public Cursor Cursor
		{
			get { return Cursors.Cross; }
		}
	}
}
