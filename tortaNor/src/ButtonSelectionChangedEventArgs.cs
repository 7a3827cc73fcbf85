using System;

namespace _tortaNor
{
	/// <summary>
	/// Carries the id of the button that a SelectButtonTable selected, e.g. "HIDButton_1".
	/// </summary>
	public class ButtonSelectionChangedEventArgs : EventArgs
	{
		public ButtonSelectionChangedEventArgs(HIDButtonID buttonID)
		{
			ButtonID = buttonID;
		}

		public HIDButtonID ButtonID;
	}
}
