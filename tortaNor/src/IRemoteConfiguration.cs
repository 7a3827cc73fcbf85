namespace _tortaNor
{
	/// <summary>
	/// The settings of the remote server: the name it is reached by, its password and whether it runs.
	/// </summary>
	public interface IRemoteConfiguration
	{
		string ServiceName { get; set; }
		string Password { get; set; }
		bool Enabled { get; set; }
	}
}
