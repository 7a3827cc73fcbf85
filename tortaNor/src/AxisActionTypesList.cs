/*
 * A bindable list of AxisAction keyed by Type: Find returns the first action with the given Type
 * or null, and Contains matches by Type rather than by reference.
 */
using System;
using System.ComponentModel;

namespace _tortaNor
{
    public class AxisActionTypesList : BindingList<AxisAction>
    {
        public AxisActionTypesList()
            : base() { }

        public AxisAction Find(string type)
        {
            foreach (AxisAction action in this)
                if (action.Type == type)
                    return action;

            return null;
        }

        /// <summary>
        /// Null gives false. This method hides the inherited Contains, so it applies only when
        /// called through an AxisActionTypesList reference.
        /// </summary>
        public bool Contains(AxisAction searchAction)
        {
            if (searchAction == null)
                return false;

            foreach (AxisAction action in this)
                if (action.Type == searchAction.Type)
                    return true;

            return false;
        }
    }
}
