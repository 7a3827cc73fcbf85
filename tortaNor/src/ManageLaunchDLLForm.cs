namespace _tortaNor
{
	/// <summary>
	/// The profile's DLL function actions, managed as ManageLaunchApplicationsForm manages the
	/// launch applications.
	/// </summary>
	public class ManageLaunchDLLForm : ManageLaunchApplicationsForm
	{
		public ManageLaunchDLLForm(_tortaNorForm theForm, Cfg cfg, DLLorExe dllOrExe, AxisOrButton axisOrButton)
			: base(theForm, cfg, dllOrExe, axisOrButton)
		{
		}
	}
}
