/*
 * A radio button for one action offered for a HID button. Its label is the localized name that
 * GetBestButtonActionName picks from the four configurations passed in. It starts checked when the
 * button is currently assigned this action, and checking it later writes the action into the
 * button assignments.
 */
using System;
using System.Windows.Forms;

namespace _tortaNor
{
    public class RadioButton_MainList : RadioButton
    {
        private Cfg currentCfg;
        private HIDButtonID buttonID;
        private ButtonActionID actionID;


        public RadioButton_MainList(Cfg currentCfg, HIDButtonID buttonID, ButtonActionID buttonActionID)
        {
            ButtonID = buttonID;
            ActionID = buttonActionID;
            CurrentCfg = currentCfg;
            Text = CurrentCfg.LocalizeString(CurrentCfg.GetBestButtonActionName(buttonActionID,
                    CurrentCfg.AppUserCfg,
                    CurrentCfg.AppDefCfg,
                    CurrentCfg.BaseCfg,
                    CurrentCfg.LanguageUserCfg));
                
            AutoSize = true;
            Anchor = AnchorStyles.Left;
            
            ButtonAssignmentInfo buttonAssignment = CurrentCfg.ButtonAssignmentList[buttonID];
            // A button with no assignment yet leaves the radio unchecked. Actions are compared by
            // their Value, not by reference.
            if(buttonAssignment != null && buttonAssignment.ButtonActionID.Value == ActionID.Value)
            {
                Checked = true;
            }
            // Subscribing after the preset check keeps construction from writing back the
            // assignment it just read.
            CheckedChanged += new EventHandler(checkedChanged);
        }

        public Cfg CurrentCfg
        {
            get { return currentCfg; }
            set { currentCfg = value; }
        }
        public HIDButtonID ButtonID
        {
            get { return buttonID; }
            set { buttonID = value; }
        }
        public ButtonActionID ActionID
        {
            get { return actionID; }
            set { actionID = value; }
        }
       
        void checkedChanged(object sender, EventArgs e)
        {
            RadioButton asRadio = (RadioButton)sender;
            if (asRadio.Checked)
            {
                currentCfg.ButtonAssignmentList.Replace(ButtonID, ActionID);
            }
        }

    }
}
