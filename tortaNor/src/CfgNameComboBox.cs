/*
 * Wraps a WinForms ComboBox so that selection-change notifications can be muted through
 * RaiseSelectionChangedEvents while code fills or selects items. It also passes on a value-changed
 * notification only when the selected value really changes to something non-null.
 */
namespace _tortaNor
{
    using System;
    using System.Windows.Forms;

    internal class CfgNameComboBox : ComboBox
    {
        private object      m_selectedValue;
        private bool        m_bRaiseSelectionChangedEvents = true;

        public CfgNameComboBox()
        {
        }

        public bool RaiseSelectionChangedEvents
        {
            get
            {
                return m_bRaiseSelectionChangedEvents;    
            }

            set
            {
                m_bRaiseSelectionChangedEvents = value;
            }
        }

        // These event handlers allow suppression of the events reported from selecting values in an
        // AppendItems function.

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (m_bRaiseSelectionChangedEvents)
                base.OnSelectedIndexChanged(e);
        }

        protected override void OnSelectedItemChanged(EventArgs e)
        {
            if (m_bRaiseSelectionChangedEvents)
                base.OnSelectedItemChanged(e);
        }

        protected override void OnSelectedValueChanged(EventArgs e)
        {
            // The test is reference inequality, so a new boxed copy of an equal value still counts
            // as a change. The stored value is updated even while events are muted, so reselecting
            // the same value after unmuting raises nothing. A change to null is recorded but never
            // reported.
            if (SelectedValue != m_selectedValue)
            {
                m_selectedValue = SelectedValue;
                if (SelectedValue != null && m_bRaiseSelectionChangedEvents)
                    base.OnSelectedValueChanged(e);
            }
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            if (m_bRaiseSelectionChangedEvents)
                base.OnSelectionChangeCommitted(e);
        }
    }
}
