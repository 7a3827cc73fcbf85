using System;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;

namespace _tortaNor
{
    /// <summary>
    /// Implements a ListBox that has the ability to suppress firing the SelectedIndexChanged event
    /// </summary>
    public class ButtonActionsListBox : ListBox
    {
        private bool m_bRaiseSelectionChangedEvents = true;

        #region Constructors

        public ButtonActionsListBox() : base()
        {
            // make sure horizontal scroll is enabled, because ButtonActions and their names can be long
            HorizontalScrollbar = true;
        }

        #endregion
        #region Event Overrides

        /// <summary>
        /// While RaiseSelectionChangedEvents is false, selection changes made in code do not reach
        /// subscribers; the flag must be set back to true afterwards or user selections are
        /// silenced too.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Only raise this event if the sort property allows it
            if (m_bRaiseSelectionChangedEvents)
                base.OnSelectedIndexChanged(e);
        }

        protected override void OnSelectedValueChanged(EventArgs e)
        {
            // Only raise this event if the sort property allows it
            if (m_bRaiseSelectionChangedEvents)
                base.OnSelectedValueChanged(e);
        }

        public bool RaiseSelectionChangedEvents
        {
            get { return m_bRaiseSelectionChangedEvents; }
            set { m_bRaiseSelectionChangedEvents = value; }
        }
        #endregion
    }
}
