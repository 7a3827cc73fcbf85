/*
 * HIDAxisID is a StringWithState holding an axis input name such as HIDMultiAxis_X, and it
 * defaults to HIDUnspecified.
 */
using System;

namespace _tortaNor
{
	public class HIDAxisID : StringWithState
	{
		public const String HIDUnspecified = "HIDUnspecified";

		public HIDAxisID()
		{
			Value = HIDUnspecified;
		}

		public HIDAxisID(HIDAxisID src)
			:
			base(src)
		{}

		/// <summary>
		/// State starts as Missing, so the ID is not written to XML until a caller sets another
		/// state.
		/// </summary>
		public HIDAxisID(String s)
			:
			base()
		{
			this.Value = Verify(s);
			State = CfgPropertyState.Missing;
		}

		/// <summary>
		/// This hides the base Value, so only assignments made through a HIDAxisID reference go
		/// through Verify.
		/// </summary>
		new public string Value
		{
			get { return base.Value; }
			set { base.Value = Verify(value); }
		}
		
		private string Verify(String s)		
		{
			return s;
		}

		#region ICloneable Members

		public override object Clone()
		{
			return new HIDAxisID(this);
		}

		#endregion

	}
}
