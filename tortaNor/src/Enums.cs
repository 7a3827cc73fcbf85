using System;

namespace _tortaNor
{
	/// <summary>
	/// The kinds of entries in a CategorizedList: a category heading or a profile under it.
	/// </summary>
	public enum CategorizedListEntryType { CategoryName, CfgName }

	/// <summary>
	/// A macro is either one keystroke or a sequence of key presses and releases.
	/// </summary>
	public enum MacroType { KeyStroke, Sequence }

	public enum MacroElementType { KeyPress, KeyRelease }

	/// <summary>
	/// Axis filtering of a device: none, or only the dominant axis passes.
	/// </summary>
	public enum AxisFilter { None, Dominant }

	public enum Grab { None }

	public enum RepeatStyle { Auto }

	/// <summary>
	/// How a profile's window caption qualifier is compared with a program's caption.
	/// </summary>
	public enum WindowCaptionSearch { PerfectMatch, Anywhere, StartsWith, EndsWith }

	/// <summary>
	/// How the driver hands the device's data to an application.
	/// </summary>
	public enum TransportMechanism { S80, MWM, KMJ, HID, RawInput, DirectInput }

	public enum DLLorExe { DLL, Exe }

	/// <summary>
	/// Modifier keys and mouse buttons held with an output; the bits are the Value of an
	/// OutputModifierMask.
	/// </summary>
	[Flags]
	public enum ModifierMask
	{
		None = 0,
		Control = 1,
		Shift = 2,
		Alt = 4,
		Windows = 8,
		LeftMouse = 16,
		MiddleMouse = 32,
		RightMouse = 64
	}
}
