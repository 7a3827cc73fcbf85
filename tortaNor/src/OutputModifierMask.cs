using System;
using OutputActionModifierMask = _tortaNor.ModifierMask;
using System.Xml;

namespace _tortaNor
{
    /// <summary>
    /// Bit mask of modifier keys and mouse buttons held with an output action, stored with an
    /// assignment state so an unassigned mask can be skipped on write.
    /// </summary>
    public class OutputModifierMask : IntWithState, ICloneable
    {
        public OutputModifierMask() : base() { }

        public OutputModifierMask(OutputModifierMask src) : base(src) { }

        public OutputModifierMask(int mask, CfgPropertyState state)
            : base(mask, state)
        {
        }

        public void WriteToXml(XmlNode outputNode,XmlNamespaceManager namespaceManager)
        {
            // An unassigned mask leaves the XML untouched, so any existing Modifiers element and
            // its children stay as they were.
            if (this.State == CfgPropertyState.Unassigned)
            {
                return;
            }

            // Reuses an existing Modifiers child so repeated writes never add a second one.
            XmlNode modifiersNode = outputNode.SelectSingleNode("Modifiers",namespaceManager);
            if (modifiersNode == null)
            {
                modifiersNode = outputNode.AppendChild(outputNode.OwnerDocument.CreateElement("Modifiers"));
            }

            // Clears old Modifier children first; without this a cleared bit would stay in the
            // file and set bits would be listed twice.
            modifiersNode.RemoveAll();

            // Each set bit adds one Modifier element, in the fixed order Control, Shift, Alt,
            // Windows, LeftMouse, MiddleMouse, RightMouse. A mask of Control plus Alt writes two
            // elements, Control then Alt; a zero mask leaves an empty Modifiers element.
            if ((Value & ((int) OutputActionModifierMask.Control)) != 0)
            {
                XmlNode control = modifiersNode.AppendChild(outputNode.OwnerDocument.CreateElement("Modifier"));
                control.InnerText = "Control";
            }

            if ((Value & ((int) OutputActionModifierMask.Shift)) != 0)
            {
                XmlNode shift = modifiersNode.AppendChild(outputNode.OwnerDocument.CreateElement("Modifier"));
                shift.InnerText = "Shift";
            }

            if ((Value & ((int)OutputActionModifierMask.Alt)) != 0)
            {
                XmlNode alt = modifiersNode.AppendChild(outputNode.OwnerDocument.CreateElement("Modifier"));
                alt.InnerText = "Alt";
            }

            if ((Value & ((int)OutputActionModifierMask.Windows)) != 0)
            {
                XmlNode alt = modifiersNode.AppendChild(outputNode.OwnerDocument.CreateElement("Modifier"));
                alt.InnerText = "Windows";
            }

            if ((Value & ((int)OutputActionModifierMask.LeftMouse)) != 0)
            {
                XmlNode alt = modifiersNode.AppendChild(outputNode.OwnerDocument.CreateElement("Modifier"));
                alt.InnerText = "LeftMouse";
            }

            if ((Value & ((int)OutputActionModifierMask.MiddleMouse)) != 0)
            {
                XmlNode alt = modifiersNode.AppendChild(outputNode.OwnerDocument.CreateElement("Modifier"));
                alt.InnerText = "MiddleMouse";
            }

            if ((Value & ((int)OutputActionModifierMask.RightMouse)) != 0)
            {
                XmlNode alt = modifiersNode.AppendChild(outputNode.OwnerDocument.CreateElement("Modifier"));
                alt.InnerText = "RightMouse";
            }
        }

        /// <summary>
        /// Each With property reads or changes one bit and leaves the other bits as they are.
        /// </summary>
        public bool WithRightMouse
        {
            get
            {
                return ((Value & (int)OutputActionModifierMask.RightMouse) != 0);
            }
            set
            {
                if (value == true)
                {
                    Value = Value | ((int)OutputActionModifierMask.RightMouse);
                }
                else
                {
                    // Clearing uses AND with the complement, so clearing a bit that is already
                    // clear changes nothing.
                    Value = Value & ~((int)OutputActionModifierMask.RightMouse);
                }
            }
        }

        public bool WithLeftMouse
        {
            get
            {
                return ((Value & (int)OutputActionModifierMask.LeftMouse) != 0);
            }
            set
            {
                if (value == true)
                {
                    Value = Value | ((int)OutputActionModifierMask.LeftMouse);
                }
                else
                {
                    Value = Value & ~((int)OutputActionModifierMask.LeftMouse);
                }
            }
        }

        public bool WithMiddleMouse
        {
            get
            {
                return ((Value & (int)OutputActionModifierMask.MiddleMouse) != 0);
            }
            set
            {
                if (value == true)
                {
                    Value = Value | ((int)OutputActionModifierMask.MiddleMouse);
                }
                else
                {
                    Value = Value & ~((int)OutputActionModifierMask.MiddleMouse);
                }
            }
        }
        public bool WithControl
        {
            get
            {
                return ((Value & (int)OutputActionModifierMask.Control) != 0);
            }
            set
            {
                if (value == true)
                {
                    Value = Value | ((int)OutputActionModifierMask.Control);
                }
                else
                {
                    Value = Value & ~((int)OutputActionModifierMask.Control);
                }
            }
        }
        public bool WithShift
        {
            get
            {
                return ((Value & (int)OutputActionModifierMask.Shift) != 0);
            }
            set
            {
                if (value == true)
                {
                    Value = Value | ((int)OutputActionModifierMask.Shift);
                }
                else
                {
                    Value = Value & ~((int)OutputActionModifierMask.Shift);
                }
            }

        }
        public bool WithAlt
        {
            get
            {
                return ((Value & (int)OutputActionModifierMask.Alt) != 0);
            }
            set
            {
                if (value == true)
                {
                    Value = Value | ((int)OutputActionModifierMask.Alt);
                }
                else
                {
                    Value = Value & ~((int)OutputActionModifierMask.Alt);
                }
            }
        }

        public bool WithWindows
        {
            get
            {
                return ((Value & (int)OutputActionModifierMask.Windows) != 0);
            }
            set
            {
                if (value == true)
                {
                    Value = Value | ((int)OutputActionModifierMask.Windows);
                }
                else
                {
                    Value = Value & ~((int)OutputActionModifierMask.Windows);
                }
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Copies through the copy constructor, so the clone carries both value and state.
        /// </summary>
        public override object Clone()
        {
            return new OutputModifierMask(this);
        }

	    #endregion
    }
}
