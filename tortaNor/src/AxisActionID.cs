/*
 * AxisActionID is a StringWithState that holds an axis action name, with constants for the
 * unspecified and pass-to-application values. Its constructors are all private, so instances are
 * created only inside the class, as Clone does.
 */
using System;

namespace _tortaNor
{
	public class AxisActionID : StringWithState
	{
		public const String AxisActionUnspecified = "AxisActionUnspecified";
		public const String App_PassToApplication = "App_PassToApplication";

		private AxisActionID() 
		{
			Value = AxisActionUnspecified;
		}

		private AxisActionID(AxisActionID src)
			:
			base(src)
		{}

		private AxisActionID(String s)
			:
			base()
		{
			base.Value = s;
			State = CfgPropertyState.Missing;
		}

		#region ICloneable Members

		public override object Clone()
		{
			return new AxisActionID(this);
		}

		#endregion

	}
}
