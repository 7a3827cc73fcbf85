/*
 * ActionList is a List of OutputAction-derived items with a lookup by ID, and AxisActionList fixes
 * the item type to AxisAction.
 */
using System.Collections.Generic;

namespace _tortaNor
{
    public class ActionList<T> : List<T> where T : OutputAction
    {
		public ActionList() : base()
		{}

		/// <summary>
		/// Scans in list order and returns the first action whose ID equals ID exactly, or null if
		/// none does.
		/// </summary>
		public T Select(string ID)
		{
			foreach (T action in this)
			    if (action.ID == ID)
				return action;
			return null;
		}
	}

    public class AxisActionList : ActionList<AxisAction>
    {
        public AxisActionList() : base() { }
    }
}
