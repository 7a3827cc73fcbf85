using System;
using System.Xml;
using System.ComponentModel;

namespace _tortaNor
{
    /// <summary>
    /// Implements a list of button assignments - a button and its current button action assigment.
    /// </summary>
    public class ButtonAssignmentList : BindingList<ButtonAssignmentInfo>
    {
        #region Attributes

        private Cfg m_cfg;
        private DeviceInfo m_deviceInfo;

        #endregion
        #region Attributes

        public ButtonAssignmentList(Cfg cfg, DeviceInfo deviceInfo) 
            : base()
        {
            // With a null cfg or deviceInfo the list stays empty and both fields stay null, so
            // Replace, RestoreDefaults and the indexer's users must not assume they are set.
            if (cfg == null || deviceInfo == null)
                return;

            m_cfg = cfg;
            m_deviceInfo = deviceInfo;

            // add the items to the list by reference so any changes go right through to cfg
            FillListFromCfg();  
        }

        /// <summary>
        /// Replace one button with another. 
        /// Used to clear one button's value when the user asigns an existing button action to another button
        /// </summary>
        /// <param name="buttonID"></param>
        /// <param name="actionID"></param>
        public void Replace(HIDButtonID buttonID, ButtonActionID actionID)
        {
            // iButton tracks the position of item, since SetItem needs an index; a missing button
            // ID leaves the list unchanged.
            int iButton = 0;
            string buttonName;
            foreach (ButtonAssignmentInfo item in this.Items)
            {
                if (item.ButtonID.Value == buttonID.Value)
                {
                    buttonName = m_deviceInfo.GetButtonName(buttonID);
                    // SetItem replaces the whole entry, so the old ButtonAssignmentInfo and its
                    // cloned button are dropped and a ItemChanged notification fires for that
                    // index.
                    SetItem(iButton, new ButtonAssignmentInfo(m_cfg, buttonID, buttonName, actionID));
                    break;                  // we're finished
                }
                iButton++;
            }
        }

        /// <summary>
        /// Clear the list and refill it from cfg (thereby restoring defaults).
        /// The list will have the same button action assigments as the cfg and will be sorted by button name initially.
        /// </summary>
        public void RestoreDefaults()
        {
            FillListFromCfg();
        }

        #endregion
        #region Indexer

        /// <summary>
        /// Overload the [] operator for this class so we can get buttons by their ID, which makes this class looks like an hash
        /// </summary>
        /// <param name="buttonID"></param>
        /// <returns></returns>
        public ButtonAssignmentInfo this[HIDButtonID buttonID]
        {
            // Lookup is linear by button ID value and returns the first match, or null when no
            // item has that ID.
            get
            {
                foreach (ButtonAssignmentInfo item in this.Items)
                {
                    if (item.ButtonID.Value == buttonID.Value)
                        return item;
                }
                return null;
            }
            // The setter ignores its value, so assigning through this indexer changes nothing.
            set
            {
            }
        }

        #endregion
        #region Properties

        public Cfg Cfg
        {
            get { return m_cfg; }
        }

        public DeviceInfo DeviceInfo
        {
            get { return m_deviceInfo; }
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Fill or refill the list with button actions assigned per cfg.
        /// </summary>
        private void FillListFromCfg()
        {
            // List-changed events are suppressed while clearing and refilling so bound controls
            // see a single Reset instead of one event per item; the previous state is restored
            // afterwards.
            bool oldState = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            this.Clear();

            // Throws if the device name is not a key in FullDeviceList; the constructor's null
            // check does not guard this lookup.
            Device device = m_cfg.FullDeviceList[m_deviceInfo.Name];

            foreach (Button button in device.ButtonList.List)
            {
                // get the most current button for this button
                if (m_cfg.GetBestButton(m_deviceInfo.Name, button, m_cfg.AppUserCfg, m_cfg.AppDefCfg, m_cfg.BaseCfg))
                {
                    if (m_cfg.ButtonInAppUserCfgOrAppDefCfgOrUserMacroTable(button.Output.ActionID) || 
                               m_cfg.ButtonInBaseCfg(button.Output.ActionID))
                    {
                        string name = m_deviceInfo.GetButtonName(button.Input.ActionID.Value);
                        this.Add(new ButtonAssignmentInfo(m_cfg, button.Input.ActionID.Value, name, button));
                    }
                    else
                    {
                        // this is an unused button
                        string name = m_deviceInfo.GetButtonName(button.Input.ActionID.Value);
                        // Mutates the button in the cfg device list itself, not a copy, so an
                        // unused button is relabelled with the select-action prompt before it is
                        // wrapped.
                        button.Output.NameID.Value = "STR_SELECT_ACTION";
                        this.Add(new ButtonAssignmentInfo(m_cfg, button.Input.ActionID.Value, name, button));
                    }
               }
            }
            RaiseListChangedEvents = oldState;

            // Raised after the flag is restored so that listeners always get one Reset, even when
            // RaiseListChangedEvents was already false, in which case binding reloads the whole
            // list.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        #endregion
        #region Sort and Search methods

        protected override bool SupportsSearchingCore
        {
            get { return true; }
        }

        /// <summary>
        /// Matching is exact and case-sensitive; the key must have the type the property implies
        /// (HIDButtonID, StringWithState or string) or the cast throws InvalidCastException.
        /// </summary>
        protected override int FindCore(PropertyDescriptor prop, object key)
        {
            if (prop.Name == "ButtonID")
            {
                for (int idx = 0; idx < Count; idx++)
                {
                    if (Items[idx].ButtonID.Value == ((HIDButtonID)key).Value)
                        return idx;
                }
            }
            else if (prop.Name == "ButtonActionID")
            {
                for (int idx = 0; idx < Count; idx++)
                {
                    if (Items[idx].ButtonActionID.Value == ((StringWithState)key).Value)
                        return idx;
                }
            }
            else if (prop.Name == "Assignment")
            {
                for (int idx = 0; idx < Count; idx++)
                {
                    if (Items[idx].Assignment == (string)key)
                        return idx;
                }
            }
            else if (prop.Name == "ButtonName")
            {
                for (int idx = 0; idx < Count; idx++)
                {
                    if (Items[idx].ButtonName == (string)key)
                        return idx;
                }
            }
            else
                throw new NotSupportedException("ButtonAssignmentList.FindCore(" + prop.Name + ")");
            return -1;
        }

        #endregion
    }
}
