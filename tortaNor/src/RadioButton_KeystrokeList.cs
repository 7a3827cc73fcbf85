/*
 * A radio button for a single keystroke action on one HID button, labelled with the action's
 * ToString text rather than a localized name. Checking it replaces the button's assignment with
 * that action. The constructor never presets Checked from the current assignment.
 */
using System;
using System.Windows.Forms;

namespace _tortaNor
{
    public class RadioButton_KeystrokeList : RadioButton
    {
        private Cfg currentCfg;
        private HIDButtonID buttonID;
        private ButtonActionID actionID;


        public RadioButton_KeystrokeList(Cfg currentCfg, HIDButtonID buttonID, ButtonActionID buttonActionID)
        {
            ButtonID = buttonID;
            ActionID = buttonActionID;
            CurrentCfg = currentCfg;
            Text = buttonActionID.ToString();
            AutoSize = true;
            Anchor = AnchorStyles.Left;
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
            // CheckedChanged also fires when the button becomes unchecked, so only the move to
            // checked writes the assignment.
            if (asRadio.Checked)
            {
                currentCfg.ButtonAssignmentList.Replace(ButtonID, ActionID);
            }
        }

    }
}
