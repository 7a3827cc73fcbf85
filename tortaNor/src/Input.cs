using System;
using System.Xml;

namespace _tortaNor
{
	/// <summary>Input</summary>
	public class Input : System.ICloneable
	{
		/// <summary>
		/// Subclasses declare their own ActionID field, which hides this one. Both are set and
		/// cloned independently.
		/// </summary>
		public InputActionID ActionID;

		public Input()
		{
			ActionID = new InputActionID();
		}

		public Input(Input src)
		{
			ActionID = (InputActionID) src.ActionID.Clone();
		}

		/// <summary>ICloneable method.  Make a deep copy.  Will be overridden in destination item classes.</summary>
		/// <returns>Deep copy</returns>
		public virtual object Clone()
		{
			return new Input(this);
		}
	};

	/// <summary>AxisInput</summary>
	public class AxisInput : Input, System.ICloneable
	{
		/// <summary>
		/// This field hides Input.ActionID. Code that sees the object as Input reads the base
		/// field, while WriteToXml writes this one.
		/// </summary>
		public	AxisInputActionID					ActionID;
		public	InputMin							Min;
		public	InputMax							Max;
		public	InputDeadband						Deadband;

		public AxisInput()
		{
			ActionID = new AxisInputActionID();
			Min = new InputMin();
			Max = new InputMax();
			Deadband = new InputDeadband();
		}

		/// <summary>
		/// base(src) also deep-copies the hidden base ActionID. The four fields below are each
		/// cloned, so the copy shares no objects with src.
		/// </summary>
		public AxisInput(AxisInput src) : base(src)
		{
			ActionID	= (AxisInputActionID) src.ActionID.Clone();
			Min			= (InputMin) src.Min.Clone();
			Max			= (InputMax) src.Max.Clone();
			Deadband	= (InputDeadband) src.Deadband.Clone();
		}

		public void WriteToXml(XmlNode	axisNode, XmlNamespaceManager namespaceManager)
		{
			// An existing Input child is reused rather than duplicated. Writing the same object
			// twice updates the node in place.
			XmlNode inputNode = axisNode.SelectSingleNode("Input", namespaceManager);
			if (inputNode == null)
			{
				// The element is created with an empty namespace URI, so it lands in no namespace
				// even when the document has a default one. The lookup above depends on
				// namespaceManager to find it again.
				XmlNode newNode = axisNode.OwnerDocument.CreateElement("Input", "");
				inputNode = axisNode.AppendChild(newNode);
			}
			// Children are written in the order ActionID, Min, Max, Deadband.
			ActionID.WriteToXml(inputNode, namespaceManager);
			Min.WriteToXml(inputNode, namespaceManager);
			Max.WriteToXml(inputNode, namespaceManager);
			Deadband.WriteToXml(inputNode, namespaceManager);
		}

		public override object Clone()
		{
			return new AxisInput(this);
		}
	};

	/// <summary>ButtonInput</summary>
	public class ButtonInput : Input, System.ICloneable
	{
		/// <summary>
		/// This field hides Input.ActionID in the same way as AxisInput does.
		/// </summary>
		public	ButtonInputActionID			ActionID;

		public ButtonInput()
		{
			ActionID = new ButtonInputActionID();
		}

		public ButtonInput(ButtonInput src) : base(src)
		{
			ActionID = (ButtonInputActionID) src.ActionID.Clone();
		}

		public void WriteToXml(XmlNode	buttonNode, XmlNamespaceManager namespaceManager)
		{
			// Follows the same find-or-create rule for the Input child as AxisInput.WriteToXml.
			XmlNode inputNode = buttonNode.SelectSingleNode("Input", namespaceManager);
			if (inputNode == null)
			{
				XmlNode newNode = buttonNode.OwnerDocument.CreateElement("Input", "");
				inputNode = buttonNode.AppendChild(newNode);
			}
			ActionID.WriteToXml(inputNode, namespaceManager);
		}

		public override object Clone()
		{
			return new ButtonInput(this);
		}
	};

	/// <summary>InputActionID</summary>
	public class InputActionID : HIDAxisIDWithState, System.ICloneable
	{
        public InputActionID()
        {
        }

		public InputActionID(InputActionID src) : base(src)
		{ }

		/// <summary>
		/// The base constructor is already given text and state, and Parse runs on them again here.
		/// </summary>
		public InputActionID(string text, CfgPropertyState state) : base(text, state)
		{
			Parse(text, state);
		}

		public InputActionID(HIDAxisID actionID, CfgPropertyState state) : base(actionID, state)
		{ }

		new public InputActionID Parse(string text, CfgPropertyState state)
		{
			base.Parse(text, state);
			return this;
		}

		public override string ToString()
		{
			// Throws NullReferenceException if Value is null.
			return Value.ToString();
		}

		public void WriteToXml(XmlNode	inputNode, XmlNamespaceManager namespaceManager)
		{
			WriteToXml(inputNode, "ActionID", namespaceManager);
		}

		/// <summary>Equals method, to allow control of Equals tests. </summary>
		/// <param name="obj">Other object to compare with</param>
		/// <returns>True if equal</returns>
		public override bool Equals(object obj)
		{
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>Operator for comparing two InputActionIDs. </summary>
		/// <param name="lhs">Left hand side op</param>
		/// <param name="rhs">Right hand side op</param>
		/// <returns>True if actualdata of two controls are the same</returns>
		public static bool operator == (InputActionID lhs, OutputActionID rhs)
		{
			// A null operand, or a null Value on either side, makes the comparison yield false
			// instead of throwing.
			try
			{
				// This compares the inner Value of both sides, not the wrapper objects.
				return lhs.Value.Value == rhs.Value.Value;
			}
			catch (System.NullReferenceException)
			{
				return false;
			}
		}

		/// <summary>Operator for comparing two InputActionIDs. </summary>
		/// <param name="lhs">Left hand side op</param>
		/// <param name="rhs">Right hand side op</param>
		/// <returns>True if actualdata of two controls are different</returns>
		public static bool operator != (InputActionID lhs, OutputActionID rhs)
		{
			try
			{
				return lhs.Value.Value != rhs.Value.Value;
			}
			catch (System.NullReferenceException)
			{
				// A null on either side counts as "different". This mirrors == so the two
				// operators stay complementary.
				return true;
			}
		}


		/// <summary>Implicit conversion from OutputActionID to InputActionID</summary>
		/// <param name="outputActionID">OutputActionID of control to construct reference to</param>
		/// <returns>InputActionID with state</returns>
		static public implicit operator InputActionID(OutputActionID outputActionID)
		{
			// Throws if outputActionID is null. State is carried over alongside Value.
			return new InputActionID(outputActionID.Value, outputActionID.State);
		}
		
		/// <summary>ICloneable method.  Make a deep copy.</summary>
		/// <returns>Deep copy</returns>
		public override object Clone()
		{
			return new InputActionID(this);
		}
	};

	/// <summary>AxisInputActionID</summary>
	public class AxisInputActionID : HIDAxisIDWithState, System.ICloneable
	{
        public AxisInputActionID()
        {
        }

		public AxisInputActionID(AxisInputActionID src) : base(src)
        {}

		public AxisInputActionID(string text, CfgPropertyState state) : base(text, state)
		{
			Parse(text, state);
		}

		public AxisInputActionID(HIDAxisID actionID, CfgPropertyState state) : base(actionID, state)
        {}

		new public AxisInputActionID Parse(string text, CfgPropertyState state)
		{
			base.Parse(text, state);
			return this;
		}

		public override string ToString()
		{
			return Value.ToString();
		}

		public void WriteToXml(XmlNode	inputNode, XmlNamespaceManager namespaceManager)
		{
			WriteToXml(inputNode, "ActionID", namespaceManager);
		}

		/// <summary>Equals method, to allow control of Equals tests. </summary>
		/// <param name="obj">Other object to compare with</param>
		/// <returns>True if equal</returns>
		public override bool Equals(object obj)
		{
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>Operator for comparing two AxisInputActionIDs. </summary>
		/// <param name="lhs">Left hand side op</param>
		/// <param name="rhs">Right hand side op</param>
		/// <returns>True if actualdata of two controls are the same</returns>
		public static bool operator == (AxisInputActionID lhs, AxisOutputActionID rhs)
		{
			try
			{
				// The comparison is made on Value itself, one level shallower than the
				// InputActionID operator.
				return lhs.Value == rhs.Value;
			}
			catch (System.NullReferenceException)
			{
				return false;
			}
		}

		/// <summary>Operator for comparing two AxisInputActionIDs. </summary>
		/// <param name="lhs">Left hand side op</param>
		/// <param name="rhs">Right hand side op</param>
		/// <returns>True if actualdata of two controls are different</returns>
		public static bool operator != (AxisInputActionID lhs, AxisOutputActionID rhs)
		{
			try
			{
				return lhs.Value != rhs.Value;
			}
			catch (System.NullReferenceException)
			{
				return true;
			}
		}

		/// <summary>Implicit conversion from AxisOutputActionID to AxisInputActionID</summary>
		/// <param name="outputActionID">AxisOutputActionID of control to construct reference to</param>
		/// <returns>AxisInputActionID with state</returns>
		static public implicit operator AxisInputActionID(AxisOutputActionID outputActionID)
		{
			return new AxisInputActionID(outputActionID.Value, outputActionID.State);
		}

		/// <summary>ICloneable method.  Make a deep copy.</summary>
		/// <returns>Deep copy</returns>
		public override object Clone()
		{
			return new AxisInputActionID(this);
		}
	}; 

	/// <summary>ButtonInputActionID</summary>
	public class ButtonInputActionID : HIDButtonIDWithState, System.ICloneable
	{
        public ButtonInputActionID()
        { }
		public ButtonInputActionID(ButtonInputActionID src) : base(src)
		{ }

		public ButtonInputActionID(string text, CfgPropertyState state) : base(text, state)
		{
			Parse(text, state);
		}

		public ButtonInputActionID(HIDButtonID actionID, CfgPropertyState state) : base(actionID, state)
		{ }

		new public ButtonInputActionID Parse(string text, CfgPropertyState state)
		{
			base.Parse(text, state);
			return this;
		}

		public override string ToString()
		{
			return Value.ToString();
		}

		public void WriteToXml(XmlNode	inputNode, XmlNamespaceManager namespaceManager)
		{
			WriteToXml(inputNode, "ActionID", namespaceManager);
		}

		/// <summary>Equals method, to allow control of Equals tests. </summary>
		/// <param name="obj">Other object to compare with</param>
		/// <returns>True if equal</returns>
		public override bool Equals(object obj)
		{
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>ICloneable method.  Make a deep copy.</summary>
		/// <returns>Deep copy</returns>
		public override object Clone()
		{
			return new ButtonInputActionID(this);
		}
	};

	/// <summary>InputMin</summary>
	public class InputMin : IntWithState, System.ICloneable
	{
        public InputMin()
		{ }
		public InputMin(InputMin src) : base(src)
		{ }

		/// <summary>
		/// This constructor has no base(text, state) call, so the value comes only from Parse.
		/// </summary>
		public InputMin(string text, CfgPropertyState state)
		{
			Parse(text, state);
		}

		/// <summary>
		/// Sets fields directly with no range check. Min is not compared against Max anywhere here.
		/// </summary>
		public InputMin(int min, CfgPropertyState state)
		{
			Value = min;
			State = state;
		}

		new public InputMin Parse(string text, CfgPropertyState state)
		{
			base.Parse(text, state);
			return this;
		}

		public override string ToString()
		{
			return Value.ToString();
		}

		public void WriteToXml(XmlNode	inputNode, XmlNamespaceManager namespaceManager)
		{
			WriteToXml(inputNode, "Min", namespaceManager);
		}

		/// <summary>ICloneable method.  Make a deep copy.</summary>
		/// <returns>Deep copy</returns>
		public override object Clone()
		{
			return new InputMin(this);
		}
	}; 

	/// <summary>InputMax</summary>
	public class InputMax : IntWithState, System.ICloneable
	{
        public InputMax()
        { }
		public InputMax(InputMax src) : base(src)
		{ }

		public InputMax(int max, CfgPropertyState state)
		{
			Value = max;
			State = state;
		}

		public InputMax(string text, CfgPropertyState state)
		{
			Parse(text, state);
		}

		new public InputMax Parse(string text, CfgPropertyState state)
		{
			base.Parse(text, state);
			return this;
		}

		public override string ToString()
		{
			return Value.ToString();
		}

		public void WriteToXml(XmlNode	inputNode, XmlNamespaceManager namespaceManager)
		{
			WriteToXml(inputNode, "Max", namespaceManager);
		}

		/// <summary>ICloneable method.  Make a deep copy.</summary>
		/// <returns>Deep copy</returns>
		public override object Clone()
		{
			return new InputMax(this);
		}
	}; 

	/// <summary>InputDeadband</summary>
	public class InputDeadband : IntWithState, System.ICloneable
	{
        public InputDeadband()
        { }
		public InputDeadband(InputDeadband src) : base(src)
		{ }

		public InputDeadband(string text, CfgPropertyState state)
		{
			Parse(text, state);
		}

		new public InputDeadband Parse(string text, CfgPropertyState state)
		{
			base.Parse(text, state);
			return this;
		}

		public override string ToString()
		{
			return Value.ToString();
		}

		public void WriteToXml(XmlNode	inputNode, XmlNamespaceManager namespaceManager)
		{
			WriteToXml(inputNode, "Deadband", namespaceManager);
		}

		/// <summary>ICloneable method.  Make a deep copy.</summary>
		/// <returns>Deep copy</returns>
		public override object Clone()
		{
			return new InputDeadband(this);
		}
	}; 
}
