/*
 * Pairs one button with the action assigned to it, plus the button's name and the assignment text
 * shown for it, and raises PropertyChanged when a property setter stores a different value. Each
 * constructor fills all five fields, from one of three sources: an existing Button, an action ID
 * looked up in the configuration, or a raw ID string that also serves as its own text.
 */
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;

namespace _tortaNor
{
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

        /// <summary>
        /// The null check is needed because an event with no subscribers is null, and invoking it
        /// would throw NullReferenceException.
        /// </summary>
        protected virtual void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// The action ID is read from the argument, but the stored button is the object returned by
        /// Clone, not the argument itself, so later changes to m_button do not go through this
        /// reference to the caller's object.
        /// </summary>
        public ButtonAssignmentInfo(Cfg cfg, HIDButtonID buttonID, string buttonName, Button button)
        {
            m_buttonID = buttonID;
            m_buttonActionID = button.Output.ActionID.Value;
            m_button = (Button)button.Clone();
            m_buttonName = buttonName;
            // When the output has a non-empty NameID and its action is App_PassToApplication, the
            // NameID itself is localized as the text. Otherwise the text is the localized best
            // action name, looked up with AppUserCfg, AppDefCfg, BaseCfg and LanguageUserCfg in
            // that order.
            if (m_button.Output.NameID.Value.Length != 0 &&
                    m_button.Output.ActionID.Value.Value == ButtonActionID.App_PassToApplication)
                // User generated macro - the Name string is stored in ActionString, so pull it out
                m_assignment = cfg.LocalizeString(m_button.Output.NameID.Value);
            else
                m_assignment = cfg.LocalizeString(cfg.GetBestButtonActionName(m_button.Output.ActionID.Value, 
                                                                              cfg.AppUserCfg, cfg.AppDefCfg, 
                                                                              cfg.BaseCfg, cfg.LanguageUserCfg));
        }

        public ButtonAssignmentInfo(Cfg cfg, HIDButtonID buttonID, string buttonName, ButtonActionID id)
        {
            m_buttonID = buttonID;
            m_buttonActionID = id;
            // No button object is supplied here, so a fresh Button for the same ID is created with
            // state Missing.
            m_button = new Button(buttonID, CfgPropertyState.Missing);
            m_buttonName = buttonName;
            // we don't have to use the localization resource object because the button action name is localized with common.xml
            m_assignment = cfg.LocalizeString(cfg.GetBestButtonActionName(id, 
                                                        cfg.AppUserCfg, cfg.AppDefCfg, 
                                                        cfg.BaseCfg, cfg.LanguageUserCfg));
        }

        /// <summary>
        /// Needs no Cfg: the ID string becomes both the action ID and the Assignment text,
        /// unchanged and without any localization.
        /// </summary>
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
                // Each setter raises PropertyChanged with its property name only when != finds the
                // new value different, so reassigning an equal value notifies no listener.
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
}
