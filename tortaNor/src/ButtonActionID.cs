/*
 * Names a button action as a StringWithState with two predefined values. The default constructor
 * starts at ButtonActionUnspecified, while the string constructor keeps the text unchanged and
 * marks the state Missing.
 */
using System;

namespace _tortaNor
{
	public class ButtonActionID : StringWithState, ICloneable
	{
		public const String ButtonActionUnspecified = "ButtonActionUnspecified";
		public const String App_PassToApplication = "App_PassToApplication";

		public ButtonActionID() {
			Value = ButtonActionUnspecified;
		}

        public ButtonActionID(ButtonActionID src) : base(src) { 
        }

		public ButtonActionID(String s) {
			Value = Verify(s);
			State = CfgPropertyState.Missing;
		}

		private String Verify(String s) {
			return s;
		}

		public override object Clone() {
			return new ButtonActionID(this);
		}
	}
}
