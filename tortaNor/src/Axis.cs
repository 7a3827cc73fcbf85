/*
 * Axis pairs an input axis with an output action and an enabled flag, and each value carries a
 * CfgPropertyState. ReadFromXml fills these parts from an Axis element and stamps them with the
 * state its caller passes. WriteToXml looks under a device node for an Axis element with the same
 * input action ID, Min and Max, appends one if none matches, and then writes Enabled, Input and
 * Output into it. FindImage and the IsTranslation/IsRotation helpers classify the axis by its
 * input action ID text and its input range.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;

using _tortaNor.Properties;

namespace _tortaNor
{
	public class Axis : ICloneable
	{
		private AxisInput m_input;
		private AxisOutput m_output;
		private Enabled m_enabled;

		/// <summary>
		/// Each of the three parts comes from its own Clone, so src must have Input, Output and
		/// Enabled all set or a NullReferenceException is thrown.
		/// </summary>
		public Axis(Axis src)
		{
			m_input = (AxisInput)src.m_input.Clone();
			m_output = (AxisOutput)src.m_output.Clone();
			m_enabled = (Enabled)src.m_enabled.Clone();
		}

		/// <summary>
		/// Copies axis, then stamps state onto the input action ID, the output action ID and
		/// Enabled only; the other fields keep whatever states the copy carried.
		/// </summary>
		public Axis(Axis axis, CfgPropertyState state) : this(axis)
		{
			m_input.ActionID.State = state;
			m_output.ActionID.State = state;
			m_enabled.State = state;
		}

		/// <summary>
		/// Builds fresh input and output parts with the given IDs and state, and the axis starts
		/// enabled.
		/// </summary>
		public Axis(HIDAxisID inputActionID, HIDAxisID outputActionID, CfgPropertyState state)
		{
			this.Input = new AxisInput();
			this.Input.ActionID = new AxisInputActionID(inputActionID, state);
			this.Output = new AxisOutput();
			this.Output.ActionID = new AxisOutputActionID(outputActionID, state);
			this.Enabled = new Enabled(true, state);
		}

		/// <summary>
		/// The output action ID is a separate HIDAxisID built from the input ID's text, so the
		/// output maps to the same axis name without sharing the input's ID object.
		/// </summary>
		public Axis(HIDAxisID inputActionID, CfgPropertyState state)
		{
			this.Input = new AxisInput();
			this.Input.ActionID = new AxisInputActionID(inputActionID, state);
			this.Output = new AxisOutput();
			String text = new String(inputActionID.Value.ToCharArray());
			this.Output.ActionID = new AxisOutputActionID(new HIDAxisID(text), state);
			this.Enabled = new Enabled(true, state);
		}

		#region Properties

		public Enabled Enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; }
		}
		
		public AxisInput Input
		{
			get { return m_input; }
			set { m_input = value; }
		}

		public AxisOutput Output
		{
			get { return m_output; }
			set { m_output = value; }
		}

		#endregion

		#region Reading and writing XML

		/// <summary>
		/// Input/ActionID and Output/ActionID are both required, and if either is absent the method
		/// returns with the axis unchanged. Every other element is optional, and an absent one
		/// leaves the current property as it is. Input and Output must already be set, because the
		/// properties are assigned on them.
		/// </summary>
		public void ReadFromXml(XmlNode axisNode, CfgPropertyState state, XmlNamespaceManager namespaceManager)
		{
			try
			{
				XmlNode enabledNode = axisNode.SelectSingleNode("Enabled", namespaceManager);
				XmlNode inputActionIDNode = axisNode.SelectSingleNode("Input/ActionID", namespaceManager);
				XmlNode inputMinNode = axisNode.SelectSingleNode("Input/Min", namespaceManager);
				XmlNode inputMaxNode = axisNode.SelectSingleNode("Input/Max", namespaceManager);
				XmlNode inputDeadbandNode = axisNode.SelectSingleNode("Input/Deadband", namespaceManager);
				XmlNode outputActionIDNode = axisNode.SelectSingleNode("Output/ActionID", namespaceManager);
				XmlNode outputNameIDNode = axisNode.SelectSingleNode("Output/NameID", namespaceManager);
				XmlNode outputMinNode = axisNode.SelectSingleNode("Output/Min", namespaceManager);
				XmlNode outputMaxNode = axisNode.SelectSingleNode("Output/Max", namespaceManager);
				XmlNode outputScaleNode = axisNode.SelectSingleNode("Output/Scale", namespaceManager);
				XmlNode outputReversedNode = axisNode.SelectSingleNode("Output/Reversed", namespaceManager);
				XmlNode outputRepeatStyleNode = axisNode.SelectSingleNode("Output/RepeatStyle", namespaceManager);
				XmlNode outputMaxEventRateNode = axisNode.SelectSingleNode("Output/MaxEventRate", namespaceManager);
				XmlNode outputModifiersNode = axisNode.SelectSingleNode("Output/Modifiers", namespaceManager);
				XmlNode outputKeystrokeNode = axisNode.SelectSingleNode("Output/Keystroke");

				if (inputActionIDNode == null || outputActionIDNode == null)
					return;

				this.Input.ActionID = new AxisInputActionID(inputActionIDNode.InnerText, state);
				this.Output.ActionID = new AxisOutputActionID(outputActionIDNode.InnerText, state);

				if (enabledNode != null)
					this.Enabled = new Enabled(enabledNode.InnerText, state);

				if (inputMinNode != null)
					this.Input.Min = new InputMin(inputMinNode.InnerText, state);

				if (inputMaxNode != null)
					this.Input.Max = new InputMax(inputMaxNode.InnerText, state);

				if (inputDeadbandNode != null)
					this.Input.Deadband = new InputDeadband(inputDeadbandNode.InnerText, state);

				if (outputNameIDNode != null)
					this.Output.NameID = new OutputNameID(outputNameIDNode.InnerText, state);

				if (outputMinNode != null)
					this.Output.Min = new OutputMin(outputMinNode.InnerText, state);

				if (outputMaxNode != null)
					this.Output.Max = new OutputMax(outputMaxNode.InnerText, state);

				if (outputScaleNode != null)
					this.Output.Scale = new OutputScale(outputScaleNode.InnerText, state);

				if (outputReversedNode != null)
					this.Output.Reversed = new OutputReversed(outputReversedNode.InnerText, state);

				if (outputRepeatStyleNode != null)
					this.Output.RepeatStyle = new OutputRepeatStyle(outputRepeatStyleNode.InnerText, state);

				if (outputMaxEventRateNode != null)
					this.Output.MaxEventRate = new OutputMaxEventRate(outputMaxEventRateNode.InnerText, state);

				// Key text is read as hexadecimal, so "1B" becomes 27; text that is not hex throws
				// a FormatException, which this catch does not handle.
				if (outputKeystrokeNode != null)
				{
					XmlNode keyNode = outputKeystrokeNode.SelectSingleNode("Key");
					if (keyNode != null)
						this.Output.Keystroke.Value = new IntWithState(int.Parse(keyNode.InnerText, System.Globalization.NumberStyles.HexNumber), state);
				}

				// Each Modifier text is matched exactly and case-sensitively, and unknown names
				// add nothing; for example, Control and Shift give Control|Shift. The mask and
				// state are stored only when a Modifiers element exists, and an empty one stores
				// None.
				ModifierMask mask = ModifierMask.None;
				if (outputModifiersNode != null)
				{
					XmlNodeList modifierNodeList = outputModifiersNode.SelectNodes("Modifier", namespaceManager);
					foreach (XmlNode modifierNode in modifierNodeList)
					{
						if (modifierNode.InnerText == "Control")
							mask |= ModifierMask.Control;
						if (modifierNode.InnerText == "Shift")
							mask |= ModifierMask.Shift;
						if (modifierNode.InnerText == "Alt")
							mask |= ModifierMask.Alt;
						if (modifierNode.InnerText == "Windows")
							mask |= ModifierMask.Windows;
						if (modifierNode.InnerText == "LeftMouse")
							mask |= ModifierMask.LeftMouse;
						if (modifierNode.InnerText == "MiddleMouse")
							mask |= ModifierMask.MiddleMouse;
						if (modifierNode.InnerText == "RightMouse")
							mask |= ModifierMask.RightMouse;
					}
					this.Output.ModifierMask.Value = (int)mask;
					this.Output.ModifierMask.State = state;
				}
			}
			catch (NullReferenceException)
			{
				// Fields assigned before the exception keep their new values; reading simply
				// stops.
				System.Windows.Forms.MessageBox.Show("Axis:ReadAxisFromXml: Axis missing either Input.Action or Output.Action", "tortaNor");
			}
		}

		/// <summary>
		/// Reusing a matching element lets the same axis be written again and updated in place
		/// instead of duplicated; a new element is created in the empty namespace.
		/// </summary>
		public void WriteToXml(XmlNode deviceNode, XmlNamespaceManager namespaceManager)
		{
			XmlNode axisNode = FindAxisNode(deviceNode, Input.ActionID.Value, Input.Min.Value, Input.Max.Value, namespaceManager);
			if (axisNode == null)
				axisNode = deviceNode.AppendChild(deviceNode.OwnerDocument.CreateElement("Axis", ""));

			WriteAxisToXml(axisNode, namespaceManager);
		}

		/// <summary>
		/// Returns the first Axis element, in document order, whose Input/ActionID, Min and Max all
		/// equal the given values. For example, an axis with HIDMultiAxis_X, Min 0 and Max 512
		/// skips a HIDMultiAxis_X element with Min -512. An element without Min or Max never
		/// matches, and Min or Max text that is not numeric makes int.Parse throw.
		/// </summary>
		private XmlNode FindAxisNode(XmlNode deviceNode, HIDAxisID inputActionID, int min, int max, XmlNamespaceManager namespaceManager)
		{
			XmlNodeList axisNodeList = deviceNode.SelectNodes("Axis", namespaceManager);

			foreach (XmlNode axisNode in axisNodeList)
			{
				XmlNode actionNode = axisNode.SelectSingleNode("Input/ActionID", namespaceManager);
				if (actionNode != null && actionNode.InnerText == inputActionID.Value)
				{
					XmlNode minNode = axisNode.SelectSingleNode("Input/Min", namespaceManager);
					if (minNode != null && int.Parse(minNode.InnerText) == min)
					{
						XmlNode maxNode = axisNode.SelectSingleNode("Input/Max", namespaceManager);
						if (maxNode != null && int.Parse(maxNode.InnerText) == max)
						{
							return axisNode;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Parts are written in the order Enabled, Input, Output. If any part throws
		/// NullReferenceException, the message box is shown and the parts after it are not written.
		/// </summary>
		public void WriteAxisToXml(XmlNode axisNode, XmlNamespaceManager namespaceManager)
		{
			try
			{
				Enabled.WriteToXml(axisNode, namespaceManager);
				Input.WriteToXml(axisNode, namespaceManager);
				Output.WriteToXml(axisNode, namespaceManager);
			}
			catch (NullReferenceException e)
			{
				System.Windows.Forms.MessageBox.Show("Exception: " + e.ToString(), "tortaNor");
			}
		}

		#endregion

		#region "Image matching"

		/// <summary>
		/// Based on the current axis input action and axis input range, picks which image to display
		/// inside the customized axis display
		/// </summary>
		public Image FindImage()
		{
			// For each axis, FullAxis (a range spanning zero) is tested before PosHalfAxis, and
			// any other range falls through to the second icon; for example, Min -512 and Max 0 on
			// HIDMultiAxis_Y gives Icon_ZoomY_Out.
			if (Input.ActionID.Value.Value == "HIDMultiAxis_X")
			{
				if (FullAxis())
					return Resources.Icon_Pan_Horizontal;

				if (PosHalfAxis())
					return Resources.Icon_PanX_Right;

				return Resources.Icon_PanX_Left;
			}
			else if (Input.ActionID.Value.Value == "HIDMultiAxis_Y")
			{
				if (FullAxis())
					return Resources.Icon_Zoom;

				if (PosHalfAxis())
					return Resources.Icon_ZoomY_In;

				return Resources.Icon_ZoomY_Out;
			}
			else if (Input.ActionID.Value.Value == "HIDMultiAxis_Z")
			{
				if (FullAxis())
					return Resources.Icon_Pan_Vertical;

				if (PosHalfAxis())
					return Resources.Icon_PanZ_Down;

				return Resources.Icon_PanZ_Up;
			}
			else if (Input.ActionID.Value.Value == "HIDMultiAxis_Rx")
			{
				if (FullAxis())
					return Resources.Icon_Tilt;

				if (PosHalfAxis())
					return Resources.Icon_Tilt_GasOn;

				return Resources.Icon_Tilt_GasOff;
			}
			else if (Input.ActionID.Value.Value == "HIDMultiAxis_Ry")
			{
				if (FullAxis())
					return Resources.Icon_Roll;

				if (PosHalfAxis())
					return Resources.Icon_Roll_CCW;

				return Resources.Icon_Roll_CW;
			}
			else if (Input.ActionID.Value.Value == "HIDMultiAxis_Rz")
			{
				if (FullAxis())
					return Resources.Icon_Spin;

				if (PosHalfAxis())
					return Resources.Icon_Spin_Right;

				return Resources.Icon_Spin_Left;
			}

			// Any input ID other than the six names above gives null, so callers must be ready for
			// no image.
			return null;
		}

		/// <summary>
		/// True for a range that starts at or above zero and ends above it, such as 0..512; 0..0
		/// gives false.
		/// </summary>
		private bool PosHalfAxis()
		{
			return Input.Min.Value >= 0 && Input.Max.Value > 0;
		}

		/// <summary>
		/// True only when Min is below zero and Max above it, such as -512..512.
		/// </summary>
		private bool FullAxis()
		{
			return Input.Min.Value < 0 && Input.Max.Value > 0;
		}

		#endregion

		#region "Utility"

		internal static bool IsTranslation(Axis axis)
		{
			return IsTranslation(axis.Input.ActionID.Value);
		}

		internal static bool IsRotation(Axis axis)
		{
			return IsRotation(axis.Input.ActionID.Value);
		}

		/// <summary>
		/// Translation means exactly HIDMultiAxis_X, _Y or _Z, compared case-sensitively; an ID
		/// outside both this set and the rotation set is neither.
		/// </summary>
		internal static bool IsTranslation(HIDAxisID axisActionID)
		{
			return axisActionID.Value == "HIDMultiAxis_X"
				|| axisActionID.Value == "HIDMultiAxis_Y"
				|| axisActionID.Value == "HIDMultiAxis_Z";
		}

		internal static bool IsRotation(HIDAxisID axisActionID)
		{
			return axisActionID.Value == "HIDMultiAxis_Rx"
				|| axisActionID.Value == "HIDMultiAxis_Ry"
				|| axisActionID.Value == "HIDMultiAxis_Rz";
		}

		#endregion

		#region ICloneable Members

		public virtual object Clone()
		{
			return new Axis(this);
		}

		#endregion
	}
}
