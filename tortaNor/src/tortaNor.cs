using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;

namespace _tortaNor
{
#region List Classes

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

        /// <summary>
        /// Only ID, Type and Name are searchable; keys are cast to string, so a non-string key
        /// throws InvalidCastException and any other property throws NotImplementedException.
        /// </summary>
        protected override int FindCore(PropertyDescriptor prop, object key)
        {
            if (prop.Name == "ID")
            {
                for (int idx = 0; idx < Count; idx++)
                {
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
            // -1 is the BindingList convention for no match, reached also for an empty list.
            return -1;
        }
        #endregion
    }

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

#endregion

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
                    ButtonAssignmentInfo b = Items[idx];
                    if (b.Assignment == (string)key)
                        return idx;
                }
            }
            else if (prop.Name == "ButtonName")
            {
                for (int idx = 0; idx < Count; idx++)
                {
                    ButtonAssignmentInfo b = Items[idx];
                    if (b.ButtonName == (string)key)
                        return idx;
                }
            }
            else
                throw new NotSupportedException("ButtonAssignmentList.FindCore(" + prop.Name + ")");
            return -1;
        }

        #endregion
    }

    #region Info Classes

    /// <summary>
    /// Implements a class containing a button and is current button action assignment
    /// </summary>
    public class ButtonAssignmentInfo : INotifyPropertyChanged
    {
        // Member variables
        private string m_buttonName;
        private string m_assignment;        // button action name
        private Button m_button;
        private HIDButtonID m_buttonID;
        private ButtonActionID m_buttonActionID;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public ButtonAssignmentInfo(Cfg cfg, HIDButtonID buttonID, string buttonName, Button button)
        {
            m_buttonID = buttonID;
            m_buttonActionID = button.Output.ActionID.Value;
            // The button is cloned, so edits through this info object do not reach the button held
            // in the device's button list.
            m_button = (Button)button.Clone();
            m_buttonName = buttonName;
            if (m_button.Output.NameID.Value.Length != 0 &&
                    m_button.Output.ActionID.Value.Value == "App_PassToApplication")
                // User generated macro - the Name string is stored in ActionString, so pull it out
                m_assignment = cfg.LocalizeString(m_button.Output.NameID.Value);
            else
                m_assignment = cfg.LocalizeString(cfg.GetBestButtonActionName(m_button.Output.ActionID.Value, 
                                                                              cfg.AppUserCfg, cfg.AppDefCfg, 
                                                                              cfg.BaseCfg, cfg.LanguageUserCfg));
        }

        public ButtonAssignmentInfo(Cfg m_currentCfg, HIDButtonID buttonID, string buttonName, ButtonActionID id)
        {
            m_buttonID = buttonID;
            m_buttonActionID = id;
            m_button = new Button(buttonID, CfgPropertyState.Missing);
            m_buttonName = buttonName;
            // we don't have to use the localization resource object because the button action name is localized with common.xml
            m_assignment = m_currentCfg.LocalizeString(m_currentCfg.GetBestButtonActionName(id, 
                                                        m_currentCfg.AppUserCfg, m_currentCfg.AppDefCfg, 
                                                        m_currentCfg.BaseCfg, m_currentCfg.LanguageUserCfg));
        }

        public ButtonAssignmentInfo(HIDButtonID buttonID, string buttonName, string ID)
        {
            m_buttonID = buttonID;
            m_buttonActionID = new ButtonActionID(ID);
            m_button = new Button(buttonID, CfgPropertyState.Missing);
            m_buttonName = buttonName;
            m_assignment = ID;
        }

        #region Properties

        public string ButtonName
        {
            get
            {
                return m_buttonName;
            }
            set
            {
                if (m_buttonName != value)
                {
                    m_buttonName = value;
                    OnPropertyChanged("ButtonName");
                }
            }
        }

        public string Assignment
        {
            get
            {
                return m_assignment;
            }
            set
            {
                if (m_assignment != value)
                {
                    m_assignment = value;
                    OnPropertyChanged("Assignment");
                }
            }
        }
        
        public Button Button
        {
            get
            {
                return m_button;
            }
            set
            {
                if (m_button != value)
                {
                    m_button = value;
                    OnPropertyChanged("Button");
                }
            }
        }

        public HIDButtonID ButtonID
        {
            get
            {
                return m_buttonID;
            }
            set
            {
                if (m_buttonID != value)
                {
                    m_buttonID = value;
                    OnPropertyChanged("ButtonID");
                }
            }
        }

        public ButtonActionID ButtonActionID
        {
            get
            {
                return m_buttonActionID;
            }

            set
            {
                if (m_buttonActionID != value)
                {
                    m_buttonActionID = value;
                    OnPropertyChanged("ButtonActionID");
                }
            }

        }

        #endregion

    }
    #endregion

    /// <summary>
    /// Implements a class containing a list of ButtonBanks, which can be used to layout
    /// and group the buttons for the baseline button info list.
    /// </summary>
    public class ButtonBankList
    {
        private List<ButtonBank> list;

        public ButtonBankList()
        {
            list = new List<ButtonBank>();
        }
        
        /// <summary>
        /// Clear the list.
        /// </summary>
        public void Clear()
        {
            list.Clear();
        }

        /// <summary>
        /// Add to the list.
        /// </summary>
        /// <param name="buttonBank"></param>
        public void Add(ButtonBank buttonBank)
        {
            list.Add(buttonBank);
        }
        
        /// <summary>
        /// Search for button bank containing the ID.
        /// </summary>
        /// <param name="searchFor"></param>
        /// <returns></returns>
        public ButtonBank Select(StringWithState searchFor)
        {
            foreach (ButtonBank buttonBank in list)
            {
                // Compares ID values only, so the first bank with a matching ID wins.
                if (buttonBank.ID.Value == searchFor.Value)
                    return buttonBank;
            }
            return null;
        }

        /// <summary>
        /// Search for button bank based on the ID.
        /// </summary>
        /// <param name="searchFor"></param>
        /// <returns></returns>
        public ButtonBank Select(ButtonBank searchFor)
        {
            foreach (ButtonBank buttonBank in list)
            {
                if (buttonBank.ID.Value == searchFor.ID.Value)
                    return buttonBank;
            }
            return null;
        }

        /// <summary>
        /// Select the default button bank.
        /// </summary>
        /// <returns></returns>
        public ButtonBank SelectDefault()
        {
            foreach (ButtonBank buttonBank in list)
            {
                if (buttonBank.DefaultFlag)
                    return buttonBank;
            }
            // always return something if the list is not empty
            if (list.Count > 0)
                return list[0];
            return null;
        }

        /// <summary>
        /// Select the current button bank.
        /// </summary>
        /// <returns></returns>
        public ButtonBank SelectCurrent(ButtonBankName currentButtonBank)
        {
            // A bank ID that is not in the list falls back to the default bank, so the result is
            // null only for an empty list.
            foreach (ButtonBank buttonBank in list)
            {
                if (buttonBank.ID.Value == currentButtonBank.Value)
                    return buttonBank;
            }
            // just use the default if we can't find it
            return SelectDefault();
        }

        /// <summary>
        /// Write this button bank to the device XML node.
        /// </summary>
        /// <param name="device"></param>
        public void WriteToXml(XmlNode deviceNode, XmlNamespaceManager namespaceManager)
        {
            foreach (ButtonBank buttonBank in list)
            {
                buttonBank.WriteToXml(deviceNode, namespaceManager);
            }
        }

        public List<ButtonBank> List
        {
            get { return list; }
        }

        public int Count
        {
            get { return list.Count; }
        }
    }

    /// <summary>
    /// Implements a button group, which can be used to group buttons in the button info
    /// UI list. For this release the button group is used in the base config only.
    /// </summary>
    public class ButtonBank
    {
        private ButtonBankName name;
        private ButtonBankName id;
        private bool defaultFlag;
        private CfgPropertyState state;
        public ButtonList ButtonList;

        public ButtonBank(ButtonBankName name, ButtonBankName id, CfgPropertyState state)
        {
            Name = name;
            ID = id;
            State = state;
            // A new bank starts flagged as default; ReadFromXml overwrites the flag, defaulting it
            // to false when the attribute is absent.
            DefaultFlag = true;
            ButtonList = new ButtonList();
        }

        public void ReadFromXml(XmlNode buttonBankNode, CfgPropertyState state, XmlNamespaceManager namespaceManager)
        {
            string defaultBool = "false";
            XmlNode defaultNode;
            if (buttonBankNode.Attributes.Count > 0)
            {
                defaultNode = buttonBankNode.Attributes.GetNamedItem("Default");
                if (defaultNode != null)
                    defaultBool = defaultNode.InnerText;
            }
                
            // Only the text "true", in any case, sets the flag; any other value or a missing
            // attribute gives false.
            DefaultFlag = defaultBool.Equals("true", StringComparison.InvariantCultureIgnoreCase);

            XmlNode nameNode = buttonBankNode.SelectSingleNode("Name", namespaceManager);
            XmlNode idNode = buttonBankNode.SelectSingleNode("ID", namespaceManager);
            // A missing Name or ID element falls back to fixed values, so two banks both lacking
            // an ID both get the ID Default and Select returns only the first.
            if (nameNode != null)
                Name = new ButtonBankName(nameNode.InnerText, state);
            else
                Name = new ButtonBankName("STR_DEFAULT_BUTTONBANK", state);
            if (idNode != null)
                ID = new ButtonBankName(idNode.InnerText, state);
            else
                ID = new ButtonBankName("Default", state);

            XmlNodeList buttonNodeList = buttonBankNode.SelectNodes("Button", namespaceManager);
            Button button;
            foreach (XmlNode buttonNode in buttonNodeList)
            {
                // The placeholder ID is replaced when the button reads its own XML.
                button = new Button(new HIDButtonID("HIDUnspecified"), state);
                button.ReadFromXml(buttonNode, state, namespaceManager);
                ButtonList.Add(button);
            }
        }

        /// <summary>
        /// Write this button bank to the device XML node.
        /// </summary>
        /// <param name="device"></param>
        /// 
        public void WriteToXml(XmlNode deviceNode, XmlNamespaceManager namespaceManager)
        {
            // Always appends a new ButtonBank element, so writing twice to the same device node
            // duplicates the banks.
            XmlNode buttonBankNode = deviceNode.AppendChild(deviceNode.OwnerDocument.CreateElement("ButtonBank", ""));
            XmlNode attribute;
            if (DefaultFlag)
            {
                attribute = buttonBankNode.OwnerDocument.CreateAttribute("Default", "");
                // bool.ToString writes True with a capital letter, which ReadFromXml still accepts
                // because its comparison ignores case.
                attribute.InnerText = DefaultFlag.ToString();
                buttonBankNode.Attributes.SetNamedItem(attribute);
            }
            else if (buttonBankNode.Attributes.Count > 0)
            {
                XmlNode tempNode;
                tempNode = buttonBankNode.Attributes.GetNamedItem("Default");
                if (tempNode != null)
                    buttonBankNode.Attributes.RemoveNamedItem("Default");
            }
            Name.WriteToXml(buttonBankNode, "Name", namespaceManager);
            ID.WriteToXml(buttonBankNode, "ID", namespaceManager);
            foreach (Button button in ButtonList.List)
            {
                button.WriteToXml(buttonBankNode, namespaceManager);
            }
        }

        public ButtonBankName Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        public ButtonBankName ID
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        public bool DefaultFlag
        {
            get
            {
                return defaultFlag;
            }

            set
            {
                defaultFlag = value;
            }
        }

        public CfgPropertyState State
        {
            get
            {
                return state;
            }

            set
            {
                state = value;
            }
        }
    }

    /// <summary>
    /// Class encapsulating a button bank name.
    /// Encapsulating the button name enables us to change it later if we want, 
    /// and if we don't wish to use the Value directly.
    /// </summary>
    public class ButtonBankName : StringWithState
    {
        public ButtonBankName(string value, CfgPropertyState state) 
            : base(value, state) 
        {
        }
        
        public ButtonBankName(ButtonBankName buttonBankName) 
            : base(buttonBankName)

        {
        }
    }

    /// <summary>
    /// Implements a class containing a list of ButtonInfoButtons, which can be used to
    /// describe the button state in the UI. 
    /// </summary>
    public class ButtonInfoButtonList
    {
        private List<ButtonInfoButton> list;

        public ButtonInfoButtonList()
        {
            list = new List<ButtonInfoButton>();
        }

        /// <summary>
        /// Add to the list.
        /// </summary>
        /// <param name="buttonInfoButton"></param>
        public void Add(ButtonInfoButton buttonInfoButton)
        {
            list.Add(buttonInfoButton);
        }

        /// <summary>
        /// Search for ID.
        /// </summary>
        /// <param name="searchFor"></param>
        /// <returns></returns>
        public ButtonInfoButton Select(HIDButtonIDWithState searchFor)
        {
            foreach (ButtonInfoButton buttonInfoButton in list)
            {
                // Compares the underlying ID strings, unlike the overload taking a
                // ButtonInfoButton, which compares ID objects.
                if (buttonInfoButton.ButtonID.Value.Value == searchFor.Value.Value)
                    return buttonInfoButton;
            }
            return null;
        }

        /// <summary>
        /// Search for ID.
        /// </summary>
        /// <param name="searchFor"></param>
        /// <returns></returns>
        public ButtonInfoButton Select(HIDButtonID searchFor)
        {
            foreach (ButtonInfoButton buttonInfoButton in list)
            {
                if (buttonInfoButton.ButtonID.Value.Value == searchFor.Value )
                    return buttonInfoButton;
            }
            return null;
        }

        /// <summary>
        /// Search the list to see if its contains this button
        /// </summary>
        /// <param name="searchFor"></param>
        /// <returns></returns>
        public ButtonInfoButton Select(ButtonInfoButton searchFor)
        {
            foreach (ButtonInfoButton buttonInfoButton in list)
            {
                // This compares HIDButtonID values with ==, which matches by string only if
                // HIDButtonID defines that operator; otherwise only the same instance matches.
                if (buttonInfoButton.ButtonID.Value == searchFor.ButtonID.Value )
                    return buttonInfoButton;
            }
            return null;
        }

        /// <summary>
        /// Write this button bank to the device XML node.
        /// </summary>
        /// <param name="device"></param>
        /// 
        public void WriteToXml(XmlNode deviceNode, XmlNamespaceManager namespaceManager)
        {
            // Reuses an existing ButtonInfo element so repeated writes update buttons in place
            // rather than adding a second list.
            XmlNode buttonInfoListNode = deviceNode.SelectSingleNode("ButtonInfo", namespaceManager);
            if (buttonInfoListNode == null)
                buttonInfoListNode = deviceNode.AppendChild(deviceNode.OwnerDocument.CreateElement("ButtonInfo", ""));
            foreach (ButtonInfoButton button in list)
            {
                button.WriteToXml(buttonInfoListNode, namespaceManager);
            }
        }

        public int Count
        {
            get { return list.Count; }
        }
    }
    /// <summary>
    /// Implements a class containing a specfication for presenting a button in the UI including name and label.
    /// The class is implemented for a single button - and is pretty simple.
    /// </summary>
    public class ButtonInfoButton
    {
        private HIDButtonIDWithState buttonID;
        private StringWithState label;
        private CfgPropertyState state;

        public ButtonInfoButton(HIDButtonIDWithState buttonID, CfgPropertyState state)
        {
            ButtonID = buttonID;
            State = state;
        }

        /// <summary>
        /// Read a Button element containing ButtonInfo from the XML
        /// </summary>
        /// <param name="buttonNode"></param>
        public void ReadFromXml(XmlNode buttonNode, CfgPropertyState state, XmlNamespaceManager namespaceManager)
        {
            try
            {
                XmlNode buttonIDNode = buttonNode.SelectSingleNode("ButtonID", namespaceManager);
                XmlNode labelNode = buttonNode.SelectSingleNode("Label", namespaceManager);
                // A missing ButtonID is raised as NullReferenceException to share the catch below;
                // ButtonID then keeps its earlier value.
                if (buttonIDNode == null) throw new NullReferenceException();
                ButtonID = new HIDButtonIDWithState(buttonIDNode.InnerText, state);
                // A missing Label also lands in the catch, after the ID was read.
                Label = new StringWithState(labelNode.InnerText, state);
            }
            catch (NullReferenceException)
            {
                MessageBox.Show("ButtonInfoButton:ReadFromXml: Button missing either ButtonID or Label node",
                    "tortaNor");
            }
        }

        /// <summary>
        /// Write a Button element containing ButtonInfo to XML. ButtonID must already be present.
        /// </summary>
        /// <param name="buttonInfoListNode"></param>
        public void WriteToXml(XmlNode buttonInfoListNode, XmlNamespaceManager namespaceManager)
        {
            // Buttons are matched to existing XML by ButtonID text, so rewriting the same button
            // updates its element instead of adding one.
            XmlNode buttonInfoButtonNode = FindButtonInfoButtonNode(buttonInfoListNode, ButtonID.Value, namespaceManager);
            if (buttonInfoButtonNode == null)
                buttonInfoButtonNode = buttonInfoListNode.AppendChild(buttonInfoListNode.OwnerDocument.CreateElement("Button", ""));
            WriteButtonInfoButtonToXml(buttonInfoButtonNode, namespaceManager);             // doesn't change ButtonID
        }

        private XmlNode FindButtonInfoButtonNode(XmlNode buttonInfoListNode, HIDButtonID inputActionID, 
                                                 XmlNamespaceManager namespaceManager)
        {
            XmlNodeList buttonNodeList = buttonInfoListNode.SelectNodes("Button", namespaceManager);
            foreach (XmlNode buttonNode in buttonNodeList)
            {
                XmlNode IDNode = buttonNode.SelectSingleNode("ButtonID", namespaceManager);
                if (IDNode != null && IDNode.InnerText == inputActionID.Value)
                    return buttonNode;
            }
            return null;
        }

        public void WriteButtonInfoButtonToXml(XmlNode buttonInfoButtonNode, XmlNamespaceManager namespaceManager)
        {
            try
            {
                 ButtonID.WriteToXml(buttonInfoButtonNode, "ButtonID", namespaceManager);
                 Label.WriteToXml(buttonInfoButtonNode, "Label", namespaceManager);
           }
            catch (NullReferenceException e)
            {
                MessageBox.Show("Exception: " + e.ToString(), "tortaNor");
            }
        }

        public HIDButtonIDWithState ButtonID
        {
            get
            {
                return buttonID;
            }

            set
            {
                buttonID = value;
            }
        }

        public StringWithState Label
        {
            get
            {
                return label;
            }

            set
            {
                label = value;
            }
        }

        public CfgPropertyState State
        {
            get
            {
                return state;
            }

            set
            {
                state = value;
            }
        }
    }

    /// <summary>
    /// Implements a class which provides a list of ButtonActionIDs
    /// </summary>
    public class ButtonActionIDList
    {
        private List<ButtonActionID> list;
        public string XmlElementName;
        private bool present;

        /// <summary>
        /// Create a new list
        /// </summary>
        public ButtonActionIDList(string elementName)
        {
            // Present records whether the list came from XML, so an empty list read from a file is
            // distinguishable from one never read.
            Present = false;
            XmlElementName = elementName;
            list = new List<ButtonActionID>();
        }

        /// <summary>
        /// Create a new list and read it from the XML node 
        /// </summary>
        public ButtonActionIDList(string elementName, XmlNode listNode, CfgPropertyState state, XmlNamespaceManager namespaceManager)
        {
            Present = true;
            XmlElementName = elementName;
            list = new List<ButtonActionID>();
            ReadFromXml(listNode, state, namespaceManager);
        }

        /// <summary>
        /// Add a button to the list.
        /// </summary>
        /// <param name="button"></param>
        public void Add(ButtonActionID button)
        {
            list.Add(button);
        }
        /// <summary>
        /// Search the list for this ButtonActionID.
        /// Returns an unspecified action if it is not found.
        /// </summary>
        /// <param name="searchFor"></param>
        /// <returns></returns>
        public ButtonActionID Select(ButtonActionID searchFor)
        {
            foreach (ButtonActionID buttonActionID in list)
            {
                if (buttonActionID.Value == searchFor.Value)
                    return buttonActionID;
            }
            // Returns a fresh unspecified action instead of null, so callers must compare the
            // result rather than test for null.
            return new ButtonActionID("ButtonActionUnspecified");
        }

        /// <summary>
        /// Read a list of ActionIDs from the XML node 
        /// </summary>
        public void ReadFromXml(XmlNode listNode, CfgPropertyState state, XmlNamespaceManager namespaceManager)
        {
            try
            {
                XmlNodeList buttonNodeList = listNode.SelectNodes("ActionID", namespaceManager);
                foreach (XmlNode buttonNode in buttonNodeList)
                {
                    Add(new ButtonActionID(buttonNode.InnerText));
                }
            }
            catch (NullReferenceException)
            {
                MessageBox.Show("ButtonActionIDList:ReadFromXml: Missing ActionID",
                    "tortaNor");
            }
        }
        /// <summary>
        /// Write a ButtonInfoButtonList to the XML node 
        /// </summary>
        /// <param name="buttonInfoListNode"></param>
        public void WriteToXml(XmlNode buttonInfoUINode, XmlNamespaceManager namespaceManager)
        {
            XmlNode buttoninfoButtonActionNode = buttonInfoUINode.SelectSingleNode(XmlElementName, namespaceManager);
            // An element is created only when there are IDs to write; an existing element is
            // always emptied, so an empty list clears it.
            if (buttoninfoButtonActionNode == null && list.Count > 0)
                buttoninfoButtonActionNode = buttonInfoUINode.AppendChild(buttonInfoUINode.OwnerDocument.CreateElement(XmlElementName, ""));
            if (buttoninfoButtonActionNode != null)
                buttoninfoButtonActionNode.RemoveAll();                 // remove existing elements from the app config - if present
            foreach (ButtonActionID buttonActionID in list)
            {
                // When the element is absent and the list is empty the loop does not run, so the
                // null node is never dereferenced.
                XmlNode actionIDNode = buttoninfoButtonActionNode.AppendChild(buttoninfoButtonActionNode.OwnerDocument.CreateElement("ActionID", ""));
                actionIDNode.InnerText = buttonActionID.ToString();
            }
        }
        public List<ButtonActionID> List
        {
            get { return list; }
        }

        public int Count
        {
            get { return list.Count; }
        }

        public bool Present
        {
            get
            {
                return present;
            }

            set
            {
                present = value;
            }
        }


    }
    /// <summary>
    /// Implements a Button UI overrides for the Application settings.
    /// This class only will work with the app settings, not the Device settings.
    /// </summary>
    public class ButtonUI
    {
        private StringWithState useAppUI;
        public ButtonUI()
        {
            useAppUI = new StringWithState();
        }

        public ButtonUI(XmlDocument xmlDocument, CfgPropertyState state, XmlNamespaceManager namespaceManager)
        {
            useAppUI = new StringWithState();
            // The // path finds the first ButtonUI element anywhere in the document, not only a
            // direct child of the root.
            XmlNode UINode = xmlDocument.DocumentElement.SelectSingleNode("//ButtonUI", namespaceManager);
            if (UINode != null)
            {
                ReadFromXml(UINode, state, namespaceManager);
            }
        }

        /// <summary>
        /// Clearing marks the setting missing rather than emptying its text, which makes WriteToXml
        /// skip it.
        /// </summary>
        public void Clear()
        {
            useAppUI.State = CfgPropertyState.Missing;
        }

        public void ReadFromXml(XmlNode UINode, CfgPropertyState state, XmlNamespaceManager namespaceManager)
        {
            if (UINode != null)
            {
                try
                {
                    XmlNode CDataNode =  UINode.SelectSingleNode( "UseAppUIText", namespaceManager);
                    if (CDataNode != null)
                    {
                        useAppUI = new StringWithState(CDataNode.InnerText, state);
                    }
                }
                catch (NullReferenceException)
                {
                    MessageBox.Show("ButtonUI:ReadFromXml: Null UINode",
                        "tortaNor");
                }
            }
        }

        public void WriteToXml(XmlDocument xmlDocument, XmlNamespaceManager namespaceManager)
        {
            // A missing setting writes nothing and leaves any existing ButtonUI element as it is.
            if (UseAppUI.State == CfgPropertyState.Missing)
                return;
            XmlNode UINode = xmlDocument.DocumentElement.SelectSingleNode("//ButtonUI", namespaceManager);
            if (UINode == null)
                UINode = xmlDocument.DocumentElement.AppendChild(xmlDocument.CreateElement("ButtonUI", ""));
            try
            {
                UseAppUI.WriteToXml(UINode, "UseAppUIText", namespaceManager);

            }
            catch (NullReferenceException e)
            {
                MessageBox.Show("Exception: " + e.ToString(), "tortaNor");
            }
        }

        public StringWithState UseAppUI
        {
            get
            {
                return useAppUI;
            }

            set
            {
                useAppUI = value;
            }
        }
    }
}
