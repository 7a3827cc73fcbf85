/*
 * Stores keyboard and mouse modifiers as bit flags in one integer with a state, inherited from
 * IntWithState. Each With… property reads or changes one ModifierMask bit by reading, modifying
 * and writing back Value, so the other bits stay intact. WriteToXml turns the set bits into named
 * Modifier elements under a single Modifiers child. Clone keeps the derived type.
 */
using System;
using System.Xml;

namespace _tortaNor
{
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
            // An unassigned mask writes nothing, so any Modifiers element already in the output
            // node stays as it was.
            if (this.State == CfgPropertyState.Unassigned)
            {
                return;
            }

            // An existing Modifiers child is reused, so repeated writes do not add a second one.
            XmlNode modifiersNode = outputNode.SelectSingleNode("Modifiers",namespaceManager);
            if (modifiersNode == null)
            {
                modifiersNode = outputNode.AppendChild(outputNode.OwnerDocument.CreateElement("Modifiers"));
            }

            // Clearing first makes the written list match the current bits exactly. Without it,
            // flags cleared since the last write would stay in the document and flags still set
            // would be written twice.
            modifiersNode.RemoveAll();

            // Bits are written in a fixed order, one Modifier element each: Control, Shift, Alt,
            // Windows, then the left, middle and right mouse buttons. For example, a mask with
            // only the Control and Alt bits set yields two elements with the texts Control and
            // Alt, in that order. A zero mask leaves an empty Modifiers element.
            if ((Value & ((int) ModifierMask.Control)) != 0)
            {
                XmlNode control = modifiersNode.AppendChild(outputNode.OwnerDocument.CreateElement("Modifier"));
                control.InnerText = "Control";
            }

            if ((Value & ((int) ModifierMask.Shift)) != 0)
            {
                XmlNode shift = modifiersNode.AppendChild(outputNode.OwnerDocument.CreateElement("Modifier"));
                shift.InnerText = "Shift";
            }

            if ((Value & ((int)ModifierMask.Alt)) != 0)
            {
                XmlNode alt = modifiersNode.AppendChild(outputNode.OwnerDocument.CreateElement("Modifier"));
                alt.InnerText = "Alt";
            }

            if ((Value & ((int)ModifierMask.Windows)) != 0)
            {
                XmlNode windows = modifiersNode.AppendChild(outputNode.OwnerDocument.CreateElement("Modifier"));
                windows.InnerText = "Windows";
            }

            if ((Value & ((int)ModifierMask.LeftMouse)) != 0)
            {
                XmlNode leftMouse = modifiersNode.AppendChild(outputNode.OwnerDocument.CreateElement("Modifier"));
                leftMouse.InnerText = "LeftMouse";
            }

            if ((Value & ((int)ModifierMask.MiddleMouse)) != 0)
            {
                XmlNode middleMouse = modifiersNode.AppendChild(outputNode.OwnerDocument.CreateElement("Modifier"));
                middleMouse.InnerText = "MiddleMouse";
            }

            if ((Value & ((int)ModifierMask.RightMouse)) != 0)
            {
                XmlNode rightMouse = modifiersNode.AppendChild(outputNode.OwnerDocument.CreateElement("Modifier"));
                rightMouse.InnerText = "RightMouse";
            }
        }

        /// <summary>
        /// Every With… property follows this pattern. The getter tests one bit. The setter ORs that
        /// bit in for true, or ANDs Value with the bit's complement for false. Setting WithShift to
        /// false on a mask holding Control and Shift leaves only Control.
        /// </summary>
        public bool WithRightMouse
        {
            get
            {
                return ((Value & (int)ModifierMask.RightMouse) != 0);
            }
            set
            {
                if (value == true)
                {
                    Value = Value | ((int)ModifierMask.RightMouse);
                }
                else
                {
                    // The complement clears only this bit. Setting an already clear bit to false,
                    // or a set bit to true, leaves Value unchanged.
                    Value = Value & ~((int)ModifierMask.RightMouse);
                }
            }
        }

        public bool WithLeftMouse
        {
            get
            {
                return ((Value & (int)ModifierMask.LeftMouse) != 0);
            }
            set
            {
                if (value == true)
                {
                    Value = Value | ((int)ModifierMask.LeftMouse);
                }
                else
                {
                    Value = Value & ~((int)ModifierMask.LeftMouse);
                }
            }
        }

        public bool WithMiddleMouse
        {
            get
            {
                return ((Value & (int)ModifierMask.MiddleMouse) != 0);
            }
            set
            {
                if (value == true)
                {
                    Value = Value | ((int)ModifierMask.MiddleMouse);
                }
                else
                {
                    Value = Value & ~((int)ModifierMask.MiddleMouse);
                }
            }
        }
        public bool WithControl
        {
            get
            {
                return ((Value & (int)ModifierMask.Control) != 0);
            }
            set
            {
                if (value == true)
                {
                    Value = Value | ((int)ModifierMask.Control);
                }
                else
                {
                    Value = Value & ~((int)ModifierMask.Control);
                }
            }
        }
        public bool WithShift
        {
            get
            {
                return ((Value & (int)ModifierMask.Shift) != 0);
            }
            set
            {
                if (value == true)
                {
                    Value = Value | ((int)ModifierMask.Shift);
                }
                else
                {
                    Value = Value & ~((int)ModifierMask.Shift);
                }
            }

        }
        public bool WithAlt
        {
            get
            {
                return ((Value & (int)ModifierMask.Alt) != 0);
            }
            set
            {
                if (value == true)
                {
                    Value = Value | ((int)ModifierMask.Alt);
                }
                else
                {
                    Value = Value & ~((int)ModifierMask.Alt);
                }
            }
        }

        public bool WithWindows
        {
            get
            {
                return ((Value & (int)ModifierMask.Windows) != 0);
            }
            set
            {
                if (value == true)
                {
                    Value = Value | ((int)ModifierMask.Windows);
                }
                else
                {
                    Value = Value & ~((int)ModifierMask.Windows);
                }
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Overrides the base Clone, so a copy made through an IntWithState reference is still an
        /// OutputModifierMask, with its With… properties and its modifier XML writing.
        /// </summary>
        public override object Clone()
        {
            return new OutputModifierMask(this);
        }

	    #endregion
    }
}
