/*
 * Models the output side of a configuration mapping. An Output carries an action ID, a name ID and
 * a type string. AxisOutput adds range, scale, reversal, repeat and keystroke settings, and
 * ButtonOutput adds a button action ID. Each setting is a small class that holds a value with a
 * CfgPropertyState, offers a copy constructor behind Clone, and writes itself as one named child
 * of an Output element. The axis and button classes find or create that Output element under the
 * node they are given, then call each setting's WriteToXml in turn. Copying an AxisOutput or
 * ButtonOutput runs the base copy constructor first, so the hidden base ActionID and the derived
 * one are both cloned.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace _tortaNor
{
    /// <summary>
    /// Base mapping of an input to an output action, a display name ID and a type string. Copies
    /// are deep, using each part's own Clone.
    /// </summary>
    public class Output : ICloneable
    {
        /// <summary>
        /// Both Output constructors set this field, so it is not null after construction, even in
        /// AxisOutput and ButtonOutput where a field of the same name hides it.
        /// </summary>
        public OutputActionID ActionID;
        public OutputNameID NameID;
        /// <summary>
        /// Type is copied by the copy constructor, but neither AxisOutput.WriteToXml nor
        /// ButtonOutput.WriteToXml writes it.
        /// </summary>
        public string Type;

        public Output()
        {
            ActionID = new OutputActionID();
            NameID = new OutputNameID();
            Type = "";
        }

        /// <summary>
        /// Every copy of an Output or a derived output passes through here; a null src throws
        /// NullReferenceException at the first line.
        /// </summary>
        public Output(Output src)
        {
            ActionID = (OutputActionID)src.ActionID.Clone();
            NameID = (OutputNameID)src.NameID.Clone();
            // src.Type must not be null; the default constructor sets it to an empty string.
            Type = (string) src.Type.Clone();
        }

        /// <summary>
        /// Virtual so that Clone on an object typed as Output returns the derived type; AxisOutput
        /// and ButtonOutput override it to call their own copy constructors.
        /// </summary>
        public virtual object Clone()
        {
            return new Output(this);
        }
    }

    /// <summary>
    /// These fields hide the base fields of the same name. ActionID here is a different field from
    /// Output.ActionID, so code typed as Output reads and writes the base one.
    /// </summary>
    public class AxisOutput : Output, ICloneable
    {
        public AxisOutputActionID ActionID;
        public OutputMin Min;
        public OutputMax Max;
        public OutputScale Scale;
        /// <summary>
        /// TrackBarScale is never created by either constructor and is not written to XML, so it
        /// stays null.
        /// </summary>
        public IntWithState TrackBarScale;
        public OutputReversed Reversed;
        public OutputRepeatStyle RepeatStyle;
        public OutputMaxEventRate MaxEventRate;
        public OutputModifierMask ModifierMask;
        public OutputKeystroke Keystroke;

        /// <summary>
        /// The base constructor runs first and sets NameID, Type and the base ActionID; this body
        /// then creates the axis settings.
        /// </summary>
        public AxisOutput()
        {
            ActionID = new AxisOutputActionID();
            Min = new OutputMin();
            Max = new OutputMax();
            Scale = new OutputScale();
            Reversed = new OutputReversed();
            MaxEventRate = new OutputMaxEventRate();
            ModifierMask = new OutputModifierMask();
            Keystroke = new OutputKeystroke();
            RepeatStyle = new OutputRepeatStyle();
        }

        /// <summary>
        /// base(src) clones NameID, Type and the base ActionID. Each axis setting is then cloned
        /// through its own Clone, but TrackBarScale is not copied.
        /// </summary>
        public AxisOutput(AxisOutput src) : base(src)
        {
            ActionID = (AxisOutputActionID)src.ActionID.Clone();
            Min = (OutputMin)src.Min.Clone();
            Max = (OutputMax)src.Max.Clone();
            Scale = (OutputScale)src.Scale.Clone();
            Reversed = (OutputReversed)src.Reversed.Clone();
            MaxEventRate = (OutputMaxEventRate)src.MaxEventRate.Clone();
            ModifierMask = (OutputModifierMask)src.ModifierMask.Clone();
            Keystroke = (OutputKeystroke)src.Keystroke.Clone();
            RepeatStyle = (OutputRepeatStyle)src.RepeatStyle.Clone();
        }

        /// <summary>
        /// Writes each setting under this axis's Output element, creating the element if needed. It
        /// never removes a child, so a stale element stays in the file unless a write replaces it.
        /// </summary>
        public void WriteToXml(XmlNode axisNode, XmlNamespaceManager namespaceManager)
        {
            // The XPath name has no prefix, so it matches only an Output child in no namespace.
            // The element created below also has no namespace, so a second call finds it instead
            // of adding another.
            XmlNode nodeOutput = axisNode.SelectSingleNode("Output", namespaceManager);
            if (nodeOutput == null)
            {
                nodeOutput = axisNode.AppendChild(axisNode.OwnerDocument.CreateElement("Output", ""));
            }

            // ActionID here is the AxisOutputActionID field, so the hidden Output.ActionID is
            // never written by this method.
            ActionID.WriteToXml(nodeOutput, namespaceManager);
            NameID.WriteToXml(nodeOutput, namespaceManager);
            Min.WriteToXml(nodeOutput, namespaceManager);
            Max.WriteToXml(nodeOutput, namespaceManager);
            Scale.WriteToXml(nodeOutput, namespaceManager);
            Reversed.WriteToXml(nodeOutput, namespaceManager);
            // RepeatStyle's writer returns early for an Unchanged state; otherwise, if no
            // RepeatStyle child exists, it appends one after the children present at this point.
            RepeatStyle.WriteToXml(nodeOutput, namespaceManager);
            MaxEventRate.WriteToXml(nodeOutput, namespaceManager);
            ModifierMask.WriteToXml(nodeOutput, namespaceManager);
            Keystroke.WriteToXml(nodeOutput, namespaceManager);
        }

        public override object Clone()
        {
            return new AxisOutput(this);
        }
    }

    public class ButtonOutput : Output, ICloneable
    {
        /// <summary>
        /// Hides Output.ActionID. Both fields exist on every ButtonOutput, and the copy
        /// constructors clone each one separately.
        /// </summary>
        public ButtonOutputActionID ActionID;

        public ButtonOutput()
        {
            ActionID = new ButtonOutputActionID();
        }

        public ButtonOutput(ButtonOutput src) : base(src)
        {
            ActionID = (ButtonOutputActionID)src.ActionID.Clone();
        }

        /// <summary>
        /// Only ActionID and NameID are written for a button output.
        /// </summary>
        public void WriteToXml(XmlNode buttonNode, XmlNamespaceManager namespaceManager)
        {
            // Same lookup as in AxisOutput: the unprefixed name finds an Output child in no
            // namespace, which is also the kind of element created here.
            XmlNode nodeOutput = buttonNode.SelectSingleNode("Output", namespaceManager);
            if (nodeOutput == null)
            {
                nodeOutput = buttonNode.AppendChild(buttonNode.OwnerDocument.CreateElement("Output", ""));
            }

            // Writes the ButtonOutputActionID field, not the hidden base ActionID.
            ActionID.WriteToXml(nodeOutput, namespaceManager);
            NameID.WriteToXml(nodeOutput, namespaceManager);

        }

        public override object Clone()
        {
            return new ButtonOutput(this);
        }
    }

    public class OutputActionID : HIDAxisIDWithState, ICloneable
    {
        public OutputActionID() { }

        public OutputActionID(OutputActionID src) : base(src) {}

        public OutputActionID(string text, CfgPropertyState state) : base(text, state) 
        {
            Parse(text, state);
        }

        public OutputActionID(HIDAxisID axisID, CfgPropertyState state) : base(axisID, state) {}

        /// <summary>
        /// Returns this so a call can be chained, as in new OutputActionID().Parse(text, state).
        /// </summary>
        public OutputActionID Parse(string text, CfgPropertyState state)
        {
            base.Parse(text, state);
            return this;
        }

        /// <summary>
        /// Value must not be null here; a null Value throws NullReferenceException.
        /// </summary>
        public override String ToString()
        {
            return Value.ToString();
        }

        public void WriteToXml(XmlNode outputNode, XmlNamespaceManager namespaceManager)
        {
            base.WriteToXml(outputNode, "ActionID", namespaceManager);
        }

        /// <summary>
        /// Equals and GetHashCode keep whatever the base defines; only the operators below compare
        /// against an InputActionID.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Compares the underlying axis values. A null on either side or in Value gives false for
        /// == and true for != instead of throwing, so the two operators always give opposite
        /// results.
        /// </summary>
        public static bool operator ==(OutputActionID lhs, InputActionID rhs)
        {
            try 
            {
                // Compares only the inner values and ignores State. An output and an input with
                // the same axis but different states are equal under ==.
                return (lhs.Value.Value == rhs.Value.Value);
            }
            catch (NullReferenceException) 
            {
                return false;
            }
        }

        public static bool operator !=(OutputActionID lhs, InputActionID rhs)
        {
            try
            {
                return (lhs.Value.Value != rhs.Value.Value);
            }
            catch (NullReferenceException)
            {
                return true;
            }
        }

        /// <summary>
        /// The conversion keeps the input's state as well as its value.
        /// </summary>
        public static implicit operator OutputActionID(InputActionID inputActionID)
        {
            // A null inputActionID throws NullReferenceException here; the conversion does not map
            // null to null.
            return new OutputActionID(inputActionID.Value, inputActionID.State);
        }

        public override object Clone()
        {
            return new OutputActionID(this);
        }
       
    }

    /// <summary>
    /// Follows the same pattern as OutputActionID for axes. Its operators and its conversion take
    /// an AxisInputActionID instead of an InputActionID.
    /// </summary>
    public class AxisOutputActionID : HIDAxisIDWithState, ICloneable
    {
        public AxisOutputActionID() { }

        public AxisOutputActionID(AxisOutputActionID src) : base(src) { }

        public AxisOutputActionID(string text, CfgPropertyState state) : base(text, state)
        {
            Parse(text, state);
        }

        public AxisOutputActionID(HIDAxisID axisID, CfgPropertyState state) : base(axisID, state) { }

        public AxisOutputActionID Parse(string text, CfgPropertyState state)
        {
            base.Parse(text, state);
            return this;
        }

        public override String ToString()
        {
            return Value.ToString();
        }

        public void WriteToXml(XmlNode outputNode, XmlNamespaceManager namespaceManager)
        {
            base.WriteToXml(outputNode, "ActionID", namespaceManager);
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Null handling works the same way as in OutputActionID: a null makes == false and !=
        /// true.
        /// </summary>
        public static bool operator ==(AxisOutputActionID lhs, AxisInputActionID rhs)
        {
            try
            {
                return (lhs.Value.Value == rhs.Value.Value);
            }
            catch (NullReferenceException)
            {
                return false;
            }
        }

        public static bool operator !=(AxisOutputActionID lhs, AxisInputActionID rhs)
        {
            try
            {
                return (lhs.Value.Value != rhs.Value.Value);
            }
            catch (NullReferenceException)
            {
                return true;
            }
        }

        public static implicit operator AxisOutputActionID(AxisInputActionID inputActionID)
        {
            // Like the OutputActionID conversion, this copies both Value and State, and a null
            // input throws NullReferenceException.
            return new AxisOutputActionID(inputActionID.Value, inputActionID.State);
        }

        public override object Clone()
        {
            return new AxisOutputActionID(this);
        }
    }

    /// <summary>
    /// Unlike the two axis ID types, this one defines no == or != operators and no conversion from
    /// an input ID.
    /// </summary>
    public class ButtonOutputActionID : ButtonActionIDWithState, ICloneable
    {
        public ButtonOutputActionID() { }

        public ButtonOutputActionID(ButtonOutputActionID src) : base(src) { }

        public ButtonOutputActionID(string text, CfgPropertyState state)
            : base(text, state)
        {
            Parse(text, state);
        }

        public ButtonOutputActionID(ButtonActionID ActionID, CfgPropertyState state) : base(ActionID, state) { }

        public ButtonOutputActionID Parse(string text, CfgPropertyState state)
        {
            base.Parse(text, state);
            return this;
        }

        public override String ToString()
        {
            return Value.ToString();
        }

        public void WriteToXml(XmlNode outputNode, XmlNamespaceManager namespaceManager)
        {
            base.WriteToXml(outputNode, "ActionID", namespaceManager);
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override object Clone()
        {
            return new ButtonOutputActionID(this);
        }
    }

    /// <summary>
    /// Written as the NameID child by both AxisOutput and ButtonOutput.
    /// </summary>
    public class OutputNameID : StringWithState, ICloneable
    {
        public OutputNameID()
        {
            // Starts as an empty string so ToString and Clone do not meet a null Value.
            Value = "";
        }

        public OutputNameID(OutputNameID src) : base(src) { }

        /// <summary>
        /// This constructor does not run the parameterless one, so Value is not set to the empty
        /// string before Parse.
        /// </summary>
        public OutputNameID(string text, CfgPropertyState state)
        {
            Parse(text, state);
        }

        public OutputNameID Parse(string text, CfgPropertyState state)
        {
            base.Parse(text, state);
            return this;
        }

        /// <summary>
        /// ToString on a string returns that same string; a null Value throws
        /// NullReferenceException.
        /// </summary>
        public override String ToString()
        {
            return Value.ToString();
        }

        public void WriteToXml(XmlNode outputNode, XmlNamespaceManager namespaceManager)
        {
            base.WriteToXml(outputNode, "NameID", namespaceManager);
        }

        public override object Clone()
        {
            return new OutputNameID(this);
        }
    }

    /// <summary>
    /// OutputMin, OutputMax, OutputScale and OutputMaxEventRate share the DoubleWithState base and
    /// differ only in element name and default value.
    /// </summary>
    public class OutputMin : DoubleWithState, ICloneable
    {
        public OutputMin() {}

        public OutputMin(OutputMin src) : base(src) {}

        public OutputMin(string text, CfgPropertyState state)
        {
            Parse(text, state);
        }

        public OutputMin Parse(string text, CfgPropertyState state)
        {
            base.Parse(text, state);
            return this;
        }

        /// <summary>
        /// double.ToString uses the current culture, so 0.5 may show as 0,5. XML output goes
        /// through the base WriteToXml, not through this method.
        /// </summary>
        public override String ToString()
        {
            return Value.ToString();
        }

        public void WriteToXml(XmlNode outputNode, XmlNamespaceManager namespaceManager)
        {
            base.WriteToXml(outputNode, "Min", namespaceManager);
        }

        public override object Clone()
        {
            return new OutputMin(this);
        }
    }

    public class OutputMax : DoubleWithState, ICloneable
    {
        /// <summary>
        /// No default is set here, unlike OutputScale and OutputMaxEventRate, so Value starts as
        /// the DoubleWithState default constructor leaves it.
        /// </summary>
        public OutputMax() {}

        public OutputMax(OutputMax src) : base(src) { }

        public OutputMax(string text, CfgPropertyState state)
        {
            Parse(text, state);
        }

        public OutputMax Parse(string text, CfgPropertyState state)
        {
            base.Parse(text, state);
            return this;
        }

        public override String ToString()
        {
            return Value.ToString();
        }

        public void WriteToXml(XmlNode outputNode, XmlNamespaceManager namespaceManager)
        {
            base.WriteToXml(outputNode, "Max", namespaceManager);
        }

        public override object Clone()
        {
            return new OutputMax(this);
        }
    }

    public class OutputScale : DoubleWithState, ICloneable
    {
        public OutputScale()
        {
            // A default scale of 1.0 leaves the output unscaled when the file has no Scale
            // element.
            Value = 1.0;
        }

        public OutputScale(OutputScale src) : base(src) { }

        public OutputScale(string text, CfgPropertyState state)
        {
            Parse(text, state);
        }

        /// <summary>
        /// A parsed Scale replaces the 1.0 default. The text constructor does not run the
        /// parameterless one, so that default is not set before Parse.
        /// </summary>
        public OutputScale Parse(string text, CfgPropertyState state)
        {
            base.Parse(text, state);
            return this;
        }

        public override String ToString()
        {
            return Value.ToString();
        }

        public void WriteToXml(XmlNode outputNode, XmlNamespaceManager namespaceManager)
        {
            base.WriteToXml(outputNode, "Scale", namespaceManager);
        }

        public override object Clone()
        {
            return new OutputScale(this);
        }
    }

    public class OutputReversed : BoolWithState, ICloneable
    {
        public OutputReversed() {}

        public OutputReversed(OutputReversed src) : base(src) { }

        public OutputReversed(string text, CfgPropertyState state)
        {
            Parse(text, state);
        }

        public OutputReversed Parse(string text, CfgPropertyState state)
        {
            base.Parse(text, state);
            return this;
        }

        public override String ToString()
        {
            return Value.ToString();
        }

        public void WriteToXml(XmlNode outputNode, XmlNamespaceManager namespaceManager)
        {
            base.WriteToXml(outputNode, "Reversed", namespaceManager);
        }

        public override object Clone()
        {
            return new OutputReversed(this);
        }
    }

    public class OutputMaxEventRate : DoubleWithState, ICloneable
    {
        public OutputMaxEventRate()
        {
            // The default rate is 32.0 when the file does not give one.
            Value = 32.0;
        }

        public OutputMaxEventRate(OutputMaxEventRate src) : base(src) { }

        /// <summary>
        /// As with OutputScale, this constructor skips the 32.0 default and takes its value from
        /// Parse alone.
        /// </summary>
        public OutputMaxEventRate(string text, CfgPropertyState state)
        {
            Parse(text, state);
        }

        public OutputMaxEventRate Parse(string text, CfgPropertyState state)
        {
            base.Parse(text, state);
            return this;
        }

        public override String ToString()
        {
            return Value.ToString();
        }

        public void WriteToXml(XmlNode outputNode, XmlNamespaceManager namespaceManager)
        {
            base.WriteToXml(outputNode, "MaxEventRate", namespaceManager);
        }

        public override object Clone()
        {
            return new OutputMaxEventRate(this);
        }
    }

    /// <summary>
    /// Holds its own value and state instead of deriving from a WithState base, so the Unchanged
    /// check and element writing are done in this class.
    /// </summary>
    public class OutputRepeatStyle : ICloneable
    {
        private RepeatStyle repeatStyle;
        private CfgPropertyState state;

        /// <summary>
        /// Auto with Missing state is the value used when the file has no RepeatStyle element.
        /// </summary>
        public OutputRepeatStyle()
        {
            Value = RepeatStyle.Auto;
            State = CfgPropertyState.Missing;
        }

        /// <summary>
        /// Copies both fields as they are, so a Missing or Unchanged state carries over to the
        /// copy.
        /// </summary>
        public OutputRepeatStyle(OutputRepeatStyle src)
        {
            repeatStyle = src.repeatStyle;
            state = src.state;
        }

        /// <summary>
        /// Enum.Parse also accepts a numeric string and returns that number even if RepeatStyle has
        /// no such member. A null text throws ArgumentNullException.
        /// </summary>
        public OutputRepeatStyle(string text, CfgPropertyState state)
        {
            // The name match ignores case. An unknown name throws ArgumentException.
            repeatStyle = (RepeatStyle)Enum.Parse(typeof(RepeatStyle), text, true);
            this.state = state;
        }

        public override String ToString()
        {
            return repeatStyle.ToString();
        }

        public void WriteToXml(XmlNode outputNode, XmlNamespaceManager namespaceManager)
        {
            // An Unchanged value is not written, so the existing XML stays as loaded. Missing and
            // other states are written, including a default that was never in the file.
            if (State == CfgPropertyState.Unchanged)
                return;

            // SelectSingleNode returns the first RepeatStyle child in no namespace; any later
            // duplicate elements are left untouched.
            XmlNode node = outputNode.SelectSingleNode("RepeatStyle", namespaceManager);
            if (node == null)
            {
                node = outputNode.AppendChild(outputNode.OwnerDocument.CreateElement("RepeatStyle", ""));
            }
            // InnerText replaces all content of the element with the enum name, for example Auto.
            node.InnerText = Value.ToString();
        }

        /// <summary>
        /// Setting Value does not change State. If State is still Unchanged after an edit,
        /// WriteToXml skips the new value, so callers must set State as well.
        /// </summary>
        public RepeatStyle Value
        {
            get { return repeatStyle; }
            set { repeatStyle = value; }
        }

        public CfgPropertyState State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Virtual, but no class shown here derives from OutputRepeatStyle.
        /// </summary>
        public virtual object Clone()
        {
            return new OutputRepeatStyle(this);
        }
    }
}
