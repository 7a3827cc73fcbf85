using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;

namespace _tortaNor
{
    /// <summary>
    /// Implements a list of button action lists
    /// </summary>
    public class ButtonActionTypesList : BindingList<ButtonAction>
    {
        #region Constructors

        public ButtonActionTypesList() 
            : base()
        {
        }
        #endregion
        #region Search methods

        /// <summary>
        /// Find an action within the list
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public ButtonAction Find(string type)
        {
            // linear search through the list
            foreach (ButtonAction action in this)
            {
                // Returns the first action with this Type, so duplicates after the first are never
                // found.
                if (action.Type == type)
                    return action;
            }
            return null;
        }

        /// <summary>
        /// Search through the list of ButtonActionTypes for a particular ButtonActionType and return true if it exists.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool Contains(ButtonAction searchAction)
        {
            // A null search action counts as absent rather than throwing.
            if (searchAction == null)
                return false;

            // linear search through list
            foreach (ButtonAction action in this)
            {
                // Membership is by Type only, so two distinct actions with the same Type count as
                // the same entry.
                if (action.Type == searchAction.Type)
                    return true;
            }

            return false;
        }

        #endregion

    }
}
