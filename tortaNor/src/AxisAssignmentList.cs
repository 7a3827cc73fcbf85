using System.ComponentModel;

namespace _tortaNor
{
	/// <summary>
	/// The axes of one device in a configuration, the axis counterpart of ButtonAssignmentList.
	/// Items are the configuration's own Axis objects, so changes go right through to it.
	/// </summary>
	public class AxisAssignmentList : BindingList<Axis>
	{
		public AxisAssignmentList(Cfg cfg, DeviceInfo deviceInfo) : base()
		{
			if (cfg == null || deviceInfo == null)
				return;
			Device device = cfg.FullDeviceList[deviceInfo.Name];
			if (device != null)
				foreach (Axis axis in device.AxisList)
					Add(axis);
		}
	}
}
