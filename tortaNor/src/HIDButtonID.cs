/*
 * Represents a HID button identifier as a StringWithState and converts between the names
 * HIDButton_1 through HIDButton_32 and the numbers 1 to 32. Text passes through Verify, which
 * returns it unchanged, and an ID built from a string gets state Missing. Unknown names map to 0
 * and unknown numbers to an HIDUnspecified ID, so the two helpers round-trip exactly for 1 to 32.
 */
using System;

namespace _tortaNor
{
	public class HIDButtonID : StringWithState, ICloneable
	{
		public const String HIDUnspecified = "HIDUnspecified";

		/// <summary>
		/// Starts with the HIDUnspecified text; its state comes from the base single-argument
		/// constructor.
		/// </summary>
		public HIDButtonID() : base(HIDUnspecified) {
		}

        public HIDButtonID(HIDButtonID src) : base(src) { 
        }

		/// <summary>
		/// Verify is static so that it can run inside the base constructor call, before the
		/// instance exists.
		/// </summary>
		public HIDButtonID(String s) : base(Verify(s), CfgPropertyState.Missing) {
		}

		/// <summary>
		/// Hides the base Value with new, so writes through an HIDButtonID reference pass through
		/// Verify, while writes through a StringWithState reference do not.
		/// </summary>
		public new String Value {
			get { return base.Value; }
			set { base.Value = Verify(value); }
		}

		private static String Verify(String s) {
			return s;
		}

		public override object Clone() {
			return new HIDButtonID(this);
		}
	}

	public static class HIDButtonID_Helper
	{
		/// <summary>
		/// Compares exact, case-sensitive strings in order. For example, HIDButton_7 gives 7, while
		/// hidbutton_7, HIDButton_33 or HIDUnspecified fall through to 0. A null buttonID throws
		/// NullReferenceException.
		/// </summary>
		public static int HIDButtonIDToButtonNumber(HIDButtonID buttonID)
		{
			if (buttonID.Value == "HIDButton_1") return 1;
			if (buttonID.Value == "HIDButton_2") return 2;
			if (buttonID.Value == "HIDButton_3") return 3;
			if (buttonID.Value == "HIDButton_4") return 4;
			if (buttonID.Value == "HIDButton_5") return 5;
			if (buttonID.Value == "HIDButton_6") return 6;
			if (buttonID.Value == "HIDButton_7") return 7;
			if (buttonID.Value == "HIDButton_8") return 8;
			if (buttonID.Value == "HIDButton_9") return 9;
			if (buttonID.Value == "HIDButton_10") return 10;
			if (buttonID.Value == "HIDButton_11") return 11;
			if (buttonID.Value == "HIDButton_12") return 12;
			if (buttonID.Value == "HIDButton_13") return 13;
			if (buttonID.Value == "HIDButton_14") return 14;
			if (buttonID.Value == "HIDButton_15") return 15;
			if (buttonID.Value == "HIDButton_16") return 16;
			if (buttonID.Value == "HIDButton_17") return 17;
			if (buttonID.Value == "HIDButton_18") return 18;
			if (buttonID.Value == "HIDButton_19") return 19;
			if (buttonID.Value == "HIDButton_20") return 20;
			if (buttonID.Value == "HIDButton_21") return 21;
			if (buttonID.Value == "HIDButton_22") return 22;
			if (buttonID.Value == "HIDButton_23") return 23;
			if (buttonID.Value == "HIDButton_24") return 24;
			if (buttonID.Value == "HIDButton_25") return 25;
			if (buttonID.Value == "HIDButton_26") return 26;
			if (buttonID.Value == "HIDButton_27") return 27;
			if (buttonID.Value == "HIDButton_28") return 28;
			if (buttonID.Value == "HIDButton_29") return 29;
			if (buttonID.Value == "HIDButton_30") return 30;
			if (buttonID.Value == "HIDButton_31") return 31;
			if (buttonID.Value == "HIDButton_32") return 32;

			return 0;
		}

		/// <summary>
		/// Inverse of the helper above. For example, 12 yields a new HIDButtonID with the text
		/// HIDButton_12 and state Missing; each call returns a fresh object.
		/// </summary>
		public static HIDButtonID ButtonNumberToHIDButtonID(int buttonNumber)
		{
			if (buttonNumber == 1) return new HIDButtonID("HIDButton_1");
			if (buttonNumber == 2) return new HIDButtonID("HIDButton_2");
			if (buttonNumber == 3) return new HIDButtonID("HIDButton_3");
			if (buttonNumber == 4) return new HIDButtonID("HIDButton_4");
			if (buttonNumber == 5) return new HIDButtonID("HIDButton_5");
			if (buttonNumber == 6) return new HIDButtonID("HIDButton_6");
			if (buttonNumber == 7) return new HIDButtonID("HIDButton_7");
			if (buttonNumber == 8) return new HIDButtonID("HIDButton_8");
			if (buttonNumber == 9) return new HIDButtonID("HIDButton_9");
			if (buttonNumber == 10) return new HIDButtonID("HIDButton_10");
			if (buttonNumber == 11) return new HIDButtonID("HIDButton_11");
			if (buttonNumber == 12) return new HIDButtonID("HIDButton_12");
			if (buttonNumber == 13) return new HIDButtonID("HIDButton_13");
			if (buttonNumber == 14) return new HIDButtonID("HIDButton_14");
			if (buttonNumber == 15) return new HIDButtonID("HIDButton_15");
			if (buttonNumber == 16) return new HIDButtonID("HIDButton_16");
			if (buttonNumber == 17) return new HIDButtonID("HIDButton_17");
			if (buttonNumber == 18) return new HIDButtonID("HIDButton_18");
			if (buttonNumber == 19) return new HIDButtonID("HIDButton_19");
			if (buttonNumber == 20) return new HIDButtonID("HIDButton_20");
			if (buttonNumber == 21) return new HIDButtonID("HIDButton_21");
			if (buttonNumber == 22) return new HIDButtonID("HIDButton_22");
			if (buttonNumber == 23) return new HIDButtonID("HIDButton_23");
			if (buttonNumber == 24) return new HIDButtonID("HIDButton_24");
			if (buttonNumber == 25) return new HIDButtonID("HIDButton_25");
			if (buttonNumber == 26) return new HIDButtonID("HIDButton_26");
			if (buttonNumber == 27) return new HIDButtonID("HIDButton_27");
			if (buttonNumber == 28) return new HIDButtonID("HIDButton_28");
			if (buttonNumber == 29) return new HIDButtonID("HIDButton_29");
			if (buttonNumber == 30) return new HIDButtonID("HIDButton_30");
			if (buttonNumber == 31) return new HIDButtonID("HIDButton_31");
			if (buttonNumber == 32) return new HIDButtonID("HIDButton_32");
			// Numbers outside 1 to 32, including 0 and negatives, give an unspecified ID, which
			// maps back to 0.
			return new HIDButtonID(HIDButtonID.HIDUnspecified);
		}
	}
}
