/*
 * AxisAction is an OutputAction with an ID, a name and a type, and Clone goes through its copy
 * constructor so the copy is an AxisAction.
 */
using System;

namespace _tortaNor
{
    public class AxisAction : OutputAction
    {
        public AxisAction(string ID, string Name, string Type) : base(ID, Name, Type) { }

        public AxisAction(AxisAction src) : base(src) { }
        
        #region ICloneable Members

		public override object Clone()
		{
			return new AxisAction(this);
		}

		#endregion

    }    
}
