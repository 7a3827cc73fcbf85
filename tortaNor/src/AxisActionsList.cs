/*
 * A bindable list of AxisAction that turns on BindingList searching by the ID, Type or Name
 * property and adds direct lookups by action ID.
 */
using System;
using System.ComponentModel;

namespace _tortaNor
{
    public class AxisActionsList : BindingList<AxisAction> 
    {
        public AxisActionsList() 
            : base()
        {}

        protected override bool SupportsSearchingCore
        {
            get 
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the index of the first item whose named property equals key, or -1 if none does.
        /// key must be a string, or the cast throws InvalidCastException, and any property other
        /// than ID, Type or Name throws NotImplementedException.
        /// </summary>
        protected override int FindCore(PropertyDescriptor prop, object key)
        {
            if (prop.Name == "ID")
            {
                for (int i = 0; i < Count; i++)
                    if (Items[i].ID == (string)key)
                        return i;
            } else if (prop.Name == "Type")
            {
                for (int i = 0; i < Count; i++)
                    if (Items[i].Type == (string)key)
                        return i;

            } else if (prop.Name == "Name")
            {
                for (int i = 0; i < Count; i++)
                    if (Items[i].Name == (string)key)
                        return i;
            } else
                throw new NotImplementedException();

            return -1;
        }

        /// <summary>
        /// Compares each action's ID with the HIDAxisID's text and returns the first match or null.
        /// </summary>
        public AxisAction Find(HIDAxisID hIDAxisID)
        {
            foreach (AxisAction action in this)
                if (action.ID == hIDAxisID.Value)
                    return action;

            return null;
        }

        /// <summary>
        /// Null gives null. Equals is called on each item's ID, so every item in the list must have
        /// a non-null ID.
        /// </summary>
        public AxisAction Find(OutputAction outputAction)
        {
            if (outputAction == null)
                return null;

            foreach (AxisAction action in this)
                if (action.ID.Equals(outputAction.ID))
                    return action;

            return null;
        }
    }
}
