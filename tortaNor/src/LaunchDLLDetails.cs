namespace _tortaNor
{
	/// <summary>
	/// Step 2 of the add-DLL dialog: the same details as a launch application, function included.
	/// </summary>
	public class LaunchDLLDetails : LaunchApplicationDetails
	{
	}
}
