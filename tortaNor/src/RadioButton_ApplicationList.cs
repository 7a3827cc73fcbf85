/*
 * A radio button labelled with the localized application-command string, paired with a list box of
 * application actions for one HID button. The constructor lists each action by its localized best
 * name, highlights the entry matching the button's current assignment, and checks the radio when
 * there is a match. While the radio is checked, checking it or changing the list selection writes
 * the selected action into the button assignments.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace _tortaNor
{
    public class RadioButton_ApplicationList : RadioButton
    {
        private Cfg currentCfg;
        private HIDButtonID buttonID;
        private ButtonActionIDList buttonActionIDList;
        private ListBox listBox;
        
        public RadioButton_ApplicationList(Cfg currentCfg, HIDButtonID buttonID, ButtonActionIDList buttonActionIDList)
        {
            ButtonID = buttonID;
            ButtonActionIDList = buttonActionIDList;
            CurrentCfg = currentCfg;
            Text = CurrentCfg.LocalizeString("STR_APPLICATION_COMMAND");
            AutoSize = true;
            Anchor = AnchorStyles.Left;
            
            ButtonAssignmentInfo buttonAssignment = CurrentCfg.ButtonAssignmentList[buttonID];
            bool selected = false;
            int selectedListBoxIndex = 0;
           
            // The list box is created and set up here but not added to this control; callers reach
            // it through the ListBox property.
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
                // If several entries match, the last one wins because the index keeps being
                // overwritten. With no match, entry 0 is highlighted but the radio stays
                // unchecked.
                if (buttonActionID.Value == buttonAssignment.ButtonActionID.Value)
                {
                    selected = true;
                    selectedListBoxIndex = i;
                }
                i++;
            }
            ListBox.SelectedIndex = selectedListBoxIndex;
            if (selected)
            {
                Checked = true;
            }
            // The handlers are attached only after the initial selection and check, so building
            // the control does not itself call Replace.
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
            // Unchecking, for example when a sibling radio is chosen, also raises CheckedChanged.
            // This test ignores that, and it also ignores list clicks while the radio is
            // unchecked.
            if (Checked && ListBox.SelectedIndex >= 0)
            {
                ButtonActionID buttonActionID = ButtonActionIDList.List[ListBox.SelectedIndex];
                CurrentCfg.ButtonAssignmentList.Replace(ButtonID, buttonActionID);
            }
        }
    }
}
