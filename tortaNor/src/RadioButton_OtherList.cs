/*
 * A radio button labelled with the localized other-actions string, paired with a list box of
 * further actions for one HID button. The constructor lists each action by its localized best
 * name, highlights the one matching the current assignment, and checks the radio when there is a
 * match. Afterwards, checking the radio, or changing the list selection while it is checked,
 * replaces the button's assignment with the selected action.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace _tortaNor
{
    public class RadioButton_OtherList : RadioButton
    {
        private Cfg currentCfg;
        private HIDButtonID buttonID;
        private ButtonActionIDList buttonActionIDList;
        private ListBox listBox;
        
        public RadioButton_OtherList(Cfg currentCfg, HIDButtonID buttonID, ButtonActionIDList buttonActionIDList)
        {
            ButtonID = buttonID;
            ButtonActionIDList = buttonActionIDList;
            CurrentCfg = currentCfg;
            Text = CurrentCfg.LocalizeString("STR_OTHER");
            AutoSize = true;
            Anchor = AnchorStyles.Left;
            
            ButtonAssignmentInfo buttonAssignment = CurrentCfg.ButtonAssignmentList[buttonID];
            bool selected = false;
            int selectedListBoxIndex = 0;
           
            // The list box is only created and set up here; it is exposed through the ListBox
            // property and not added to this control.
            ListBox = new ListBox();
            ListBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            ListBox.Height = 64;          
            ListBox.HorizontalScrollbar = true;
            int i = 0;
            foreach(ButtonActionID buttonActionID in ButtonActionIDList.List)
            {
                ListBox.Items.Add(CurrentCfg.LocalizeString(CurrentCfg.GetBestButtonActionName(buttonActionID,
                   CurrentCfg.AppUserCfg,
                   CurrentCfg.AppDefCfg,
                   CurrentCfg.BaseCfg,
                   CurrentCfg.LanguageUserCfg)));
                if (buttonActionID.Value == buttonAssignment.ButtonActionID.Value)
                {
                    selected = true;
                    selectedListBoxIndex = i;
                }
                i++;
            }
            // Entry 0 is highlighted when nothing matches, but Checked stays false, so no
            // assignment is written until the user checks the radio.
            ListBox.SelectedIndex = selectedListBoxIndex;
            if (selected)
            {
                Checked = true;
            }
            // Both events share one handler, attached after the initial state is set so the
            // constructor does not write back the assignment it read.
            ListBox.SelectedIndexChanged += new EventHandler(checkedChanged);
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
        public ButtonActionIDList ButtonActionIDList
        {
            get { return buttonActionIDList; }
            set { buttonActionIDList = value; }
        }

        public ListBox ListBox
        {
            get { return listBox; }
            set { listBox = value; }
        }
       
        void checkedChanged(object sender, EventArgs e)
        {
            if (Checked && ListBox.SelectedIndex >= 0)
            {
                ButtonActionID buttonActionID = ButtonActionIDList.List[ListBox.SelectedIndex];
                CurrentCfg.ButtonAssignmentList.Replace(ButtonID, buttonActionID);
            }
        }
    }
}
