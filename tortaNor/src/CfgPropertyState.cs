namespace _tortaNor
{
	/// <summary>
	/// Where a configuration value came from. Missing (the default) means no layer holds it and
	/// it is not written; Unassigned and Unchanged are the same state as the output settings name
	/// it. ShippingDefault is the value that ships with the device in the base configuration.
	/// </summary>
	public enum CfgPropertyState
	{
		Missing = 0,
		Unassigned = Missing,
		Unchanged = Missing,
		FromBaseCfg,
		ShippingDefault = FromBaseCfg,
		FromDefaultCfg,
		FromUserCfg,
		ChangedNotSaved,
		Unknown
	}
}
