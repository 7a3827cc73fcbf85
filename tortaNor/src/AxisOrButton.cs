namespace _tortaNor
{
	/// <summary>
	/// Whether a dialog edits the profile's axis actions or its button actions.
	/// </summary>
	public enum AxisOrButton { Axis, Button }
}
