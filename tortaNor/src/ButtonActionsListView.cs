using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;

namespace _tortaNor
{
    /// <summary>
    /// Implements a wrapper for a list of button actions. This is used to sort the list without disturbing the underlying list.
    /// </summary>
    public class ButtonActionsListView : BindingListView<ButtonAction>
    {
        #region Constructors

        public ButtonActionsListView()
            : base()
        {
        }

        public ButtonActionsListView(ButtonActionsList list)
            : base(list)
        {
        }

        #endregion
    }
}
