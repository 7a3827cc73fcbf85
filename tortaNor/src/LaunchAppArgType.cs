namespace _tortaNor
{
	/// <summary>
	/// The argument a launch action passes: none, the HID id of the button or axis that
	/// triggers it, or the text the user typed.
	/// </summary>
	public enum LaunchAppArgType { None, HIDID, User }
}
