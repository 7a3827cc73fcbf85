/*
 * Holds the selectable button actions as a bindable list that a BindingSource can search by ID,
 * Type or Name through FindCore. Values are compared by exact string equality, and the first match
 * wins.
 */
using System;
using System.Xml;
using System.ComponentModel;

namespace _tortaNor
{
    /// <summary>
    /// Implements a list of button actions
    /// </summary>
    public class ButtonActionsList : BindingList<ButtonAction>
    {
        #region Constructors
        
        public ButtonActionsList()   
            : base()
        {
        }

        #endregion
        #region Search methods

        protected override bool SupportsSearchingCore
        {
            get { return true; }
        }

        protected override int FindCore(PropertyDescriptor prop, object key)
        {
            // Only these three property names are searched; any other throws
            // NotImplementedException.
            if (prop.Name == "ID")
            {
                for (int idx = 0; idx < Count; idx++)
                {
                    // The key is cast to string, so a key of another type throws
                    // InvalidCastException.
                    if (Items[idx].ID == (string)key)
                        return idx;
                }
            }
            else if (prop.Name == "Type")
            {
                for (int idx = 0; idx < Count; idx++)
                {
                    if (Items[idx].Type == (string)key)
                        return idx;
                }
            }
            else if (prop.Name == "Name")
            {
                for (int idx = 0; idx < Count; idx++)
                {
                    if (Items[idx].Name == (string)key)
                        return idx;
                }
            }
            else
                throw new NotImplementedException();
            // Returns -1 when no item has the key.
            return -1;
        }
        #endregion
    }
}
