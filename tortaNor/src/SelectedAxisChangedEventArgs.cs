using System;




namespace _tortaNor
{
	/// <summary>
	/// Carries the tag of the newly selected axis picture box.
	/// </summary>
	public class SelectedAxisChangedEventArgs : EventArgs
	{
		public SelectedAxisChangedEventArgs(string axisName)
		{
			AxisName = axisName;
		}

		public string AxisName;
    }
}
