using System;

namespace _tortaNor
{
	public delegate void ActiveChangedEventHandler(object sender, ActiveChangedEventArgs e);

	/// <summary>
	/// Carries the axis whose Active (Enabled) option the user switched.
	/// </summary>
	public class ActiveChangedEventArgs : EventArgs
	{
		public ActiveChangedEventArgs(Axis axis)
		{
			Axis = axis;
		}

		public Axis Axis;
	}
}
