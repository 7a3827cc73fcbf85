using System;

namespace _tortaNor
{
    /// <summary>
    /// A selectable output action for a button; carries an ID, name and type.
    /// </summary>
    public class ButtonAction : OutputAction
    {
        public ButtonAction(string ID, string Name, string Type) : base(ID, Name, Type) { }

        public ButtonAction(ButtonAction src) : base(src) { }

        public override object Clone()
        {
            return new ButtonAction(this);
        }
    }
}
