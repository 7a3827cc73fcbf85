/*
 * A bindable list of output actions, with a linear search that returns the first action whose ID
 * string equals the one given, or null.
 */
using System;
using System.ComponentModel;

namespace _tortaNor
{
    public class ActionBindingList<T> : BindingList<T> where T : OutputAction
    {
	    public ActionBindingList() : base()
	    {
	    }

        public T Find(String ID)
        {
            foreach (T outputAction in this)
            {
                if (outputAction.ID == ID)
                {
                    return outputAction;
                }
            }
            return null;
        }
    }
}
