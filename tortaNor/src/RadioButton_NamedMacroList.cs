/*
 * A radio button labelled with the localized named-macro string, paired with a list box of named
 * macros that can be assigned to one HID button. The constructor accepts a null macro list and
 * then leaves the list box empty with nothing selected. Otherwise it highlights and checks the
 * entry whose action value matches the current assignment. While the radio is checked and an entry
 * is selected, one shared handler for the radio and the list box writes the selected macro into
 * the button assignments.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace _tortaNor
{
    public class RadioButton_NamedMacroList : RadioButton
    {
        private Cfg currentCfg;
        private HIDButtonID buttonID;
        private ButtonActionIDList buttonActionIDList;
        private ListBox listBox;
        
        public RadioButton_NamedMacroList(Cfg currentCfg, HIDButtonID buttonID, ButtonActionIDList buttonActionIDList)
        {
            ButtonID = buttonID;
            ButtonActionIDList = buttonActionIDList;
            CurrentCfg = currentCfg;
            Text = CurrentCfg.LocalizeString("STR_NAMED_MACRO");
            AutoSize = true;
            Anchor = AnchorStyles.Left;
            
            ButtonAssignmentInfo buttonAssignment = CurrentCfg.ButtonAssignmentList[buttonID];
            bool selected = false;
            int selectedListBoxIndex = 0;
           
            ListBox = new ListBox();
            ListBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            ListBox.Height = 64;          
            ListBox.HorizontalScrollbar = true;
            int i = 0;
           
            if(ButtonActionIDList != null)
            {
                foreach(ButtonActionID buttonActionID in ButtonActionIDList.List)
                {
                    ListBox.Items.Add(CurrentCfg.LocalizeString(CurrentCfg.GetBestButtonActionName(buttonActionID,
                       CurrentCfg.AppUserCfg,
                       CurrentCfg.AppDefCfg,
                       CurrentCfg.BaseCfg,
                       CurrentCfg.LanguageUserCfg)));
                    // Example: with three macros where the second matches the assignment, index 1
                    // is selected and the radio is checked. When several match, the last one is
                    // kept.
                    if (buttonActionID.Value == buttonAssignment.ButtonActionID.Value)
                    {
                        selected = true;
                        selectedListBoxIndex = i;
                    }
                    i++;
                }
            }
            // Setting SelectedIndex to 0 on an empty list box is out of range, so an empty or null
            // macro list leaves nothing selected.
            if (ListBox.Items.Count > 0)
            {
                ListBox.SelectedIndex = selectedListBoxIndex;
            }
            if (selected)
            {
                Checked = true;
            }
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
            if (Checked)
            {
                int selectedIndex = ListBox.SelectedIndex;
                // A negative index means nothing is selected, as with an empty list, so checking
                // the radio then writes nothing.
                if (selectedIndex >= 0 && ButtonActionIDList != null)
                {
                    ButtonActionID buttonActionID = ButtonActionIDList.List[ListBox.SelectedIndex];
                    CurrentCfg.ButtonAssignmentList.Replace(ButtonID, buttonActionID);
                }
            }
        }
    }
}
