/*
 * Handles part of the main settings form: the Advanced Motion action-type layout, the
 * configuration-management tab, and locating the positive and negative half axes of an input axis.
 * An executable name can come from the running-programs list, the finder drag tool or a file
 * browse, and all three go through UseThisNewExeName, which resets the cfg name, transport and
 * action checklists from the base cfg. The save handler then reads those controls together with
 * qualifiersForm to build a CfgSignature, updates or replaces CurrentCfg, copies the checked
 * actions into its AppUserCfg, saves it and reloads the GUI. FindHalfAxesInCfg scans the device's
 * axes for one input, uses MoreSignificant to rank candidates by where their settings came from,
 * and builds whichever half is missing. CurrentCfg, CurrentDevice, CurrentAxis, qualifiersForm and
 * the two half-axis fields are shared by these paths.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Configuration.Install;
using System.Windows.Forms;
using _tortaNor.Properties;
using System.Security.Policy;
using System.Runtime.InteropServices;

namespace _tortaNor
{
    public partial class _tortaNorForm : Form
    {
        /// <summary>
        /// user32 imports used by the finder tool to get the window under the cursor, its owning
        /// process, its caption and its window class name.
        /// </summary>
        [DllImport("user32.dll")]
        static extern IntPtr WindowFromPoint(POINT Point);
        [DllImport("user32.dll", SetLastError = true)]
        static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int GetWindowTextLength(IntPtr hWnd);
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        /// <summary>
        /// A scale of 1 means the deadband trackbar value is used as the configured value without
        /// conversion.
        /// </summary>
        public const double DEADBAND_TRACKBAR_SCALE = 1;
        /// <summary>
        /// For example, a configured response curve of 35 corresponds to a trackbar value of 350.
        /// </summary>
        public const double RESPONSE_CURVE_TRACKBAR_SCALE = 10.0;  // Trackbar.Value is 0..1000 whereas configured RC is 0..100 (RCscale is 10.0)
        public BindingList<OutputAction> DllActions;
        public BindingList<OutputAction> ExeActions;

        public CfgList cfgList;                     // all cfgs
        public CategorizedList CfgNameList;         // drop-down listbox on dialog
        FSWatchers fileSystemWatchers;
        DeviceInfoList DeviceInfoList;
        DeviceInfoList UniqueDeviceInfoList;

        /// <summary>
        /// The half axes for the axis being edited. FindHalfAxesInCfg and FindHalfAxes set them,
        /// and SplitAxisIfNecessary binds them to the keystroke parameter controls. When built
        /// here, the positive half covers input 0..511 and the negative half covers -512..0.
        /// </summary>
        public Axis CurrentPosHalfAxis;
        public Axis CurrentNegHalfAxis;

        public TabPage tabPageBeforeCfgManagementPage;

        public bool AdvancedFeatures;

        private bool m_bIsDragging = false; // flag for moving the window
        private Point m_mouseDownLocation; // storing the mouse offset

        public ButtonAssignmentInfo currentButton;

        bool changesMadeNotSaved = false;

        private IContainer components;
        private Button Apply_Button;
        private Button Cancel_Button;
        private Button OK_Button;
        private StatusStrip statusStrip;
        private ToolsPage toolsPage;
        private Label Tools_obviRoWinCoreVersionValue_Label;
        private Label Tools_obviRoWinCoreVersion_Label;
        private Label Tools_obviRoWareVersionValue_Label;
        private Label Tools_obviRoWareVersion_Label;
        private ButtonsPage buttonsPage;
        private AdvancedMotionPage advancedMotionPage;
        private CfgNameComboBox CurrentCfgName_ComboBox;
        private TabControl tabControl;
        private PictureBox Buttons_Device_PictureBox;
        public ToolStripStatusLabel toolStripStatusLabel;
        private Label buttonsPage_CantEditHereText;
        private Button ManageProfiles_Button;
        private Button AdvancedMotion_RestoreDefaults_Button;
        private GroupBox Tools_HardwareInformation_GroupBox;
        private Label Tools_FirmwareVersionValue_Label;
        private Label Tools_YourDeviceValue_Label;
        private Label Tools_FirmwareVersion_Label;
        private Label Tools_YourDevice_Label;
        private GroupBox Tools_InformationResources_GroupBox;
        private TextBox Tools_obviRoHelp_TextBox;
        private Button Tools_obviRoRepair_Button;
        private Button Tools_CheckForUpdates_Button;
        private TextBox Tools_obviRoRepair_TextBox;
        private TextBox Tools_CheckForUpdates_TextBox;
        private Button Tools_TechSupport_Button;
        private Button Tools_obviRoHelp_Button;
        private TextBox Tools_TechSupport_TextBox;
        private Button Buttons_RestoreDefaults_Button;
        private TabPage CfgManagementPage;
        private ListBox CfgMgt_UserCfgListBox;
        private Button CfgMgt_BrowseToExecutableButton;
        private ListBox CfgMgt_RunningProgramsListBox;
        private Button CfgMgt_SaveButton;
        private PictureBox CfgMgt_FinderToolPictureBox;
        private ComboBox CfgMgt_TransportComboBox;
        private CheckedListBox CfgMgt_ButtonActionsCheckedListBox;
        private CheckedListBox CfgMgt_AxisActionsCheckedListBox;
        private TextBox CfgMgt_ExecutableNameTextBox;
        private TextBox CfgMgt_CfgNameTextBox;
        private GroupBox ActionsListsGroupBox;
        private Button CfgMgt_QualifiersButton;
        private Button CfgMgt_DeleteButton;
        private CheckBox Tools_LEDsEnabled_CheckBox;
        private CheckBox Tools_DebugLog_CheckBox;
        private ComboBox CurrentDevice_ComboBox;
        private Label SelectAppProfile_Label;
        private Label AdvancedMotion_SelectAxis_Label;
        private Label AdvancedMotion_Step1_Label;
        private Label AdvancedMotion_SelectFunction_Label;
        private Label AdvancedMotion_Step2_Label;
        private GroupBox Tools_Device_GroupBox;
        private Label Tools_DebugLog_Label;
        private Label Buttons_SelectFunction_Label;
        private Label Buttons_Step2_Label;
        private Label Buttons_SelectButton_Label;
        private Label Buttons_Step1_Label;
        private FlowLayoutPanel Buttons_Actions_FlowLayoutPanel;
        private KeystrokeAxisParams AdvancedMotion_NegHalfAxis_KeystrokeAxisParams;
        private ComboBox AdvancedMotion_AxisActionTypes_ComboBox;
        private TableLayoutPanel AdvancedMotion_TableLayoutPanel;
        private KeystrokeAxisParams AdvancedMotion_PosHalfAxis_KeystrokeAxisParams;
        private ComboBox Buttons_ButtonActionTypes_ComboBox;
        private BindingSource _tortaNorFormBindingSource;
        private Button Calibrate_Button;
        private MotionPage motionPage;
        private GroupBox Speed_GroupBox;
        private Label SpeedFast_Label;
        private Label SpeedSlow_Label;
        private Label SpeedTop_Label;
        private ScaleTrackBar Speed_TrackBar;
        private Button motionPage_RestoreDefaults_Button;
        private MotionDetails motionDetails;
        private GroupBox AdvancedMotion_DetailsGroupBox;
        private GroupBox Tools_SoftwareInformation_GroupBox;
        private Button Tools_RestoreDefaults_Button;
        public SelectAxisTable AdvancedMotion_SelectAxisTable;
        private ToolTip Speed_ToolTip;
        private SelectButtonTable Buttons_AssignedActions_Table;
        private Label Buttons_CantEditThis_Label;
        private Button Buttons_UnlockReadOnlyButton;
        private CheckBox Tools_OSDEnabled_CheckBox;
        private TouchPage touchPage;
        private CheckBox Touch_Enable_CheckBox;
        private Label Touch_Password_Label;
        private TextBox Touch_ServerName_TextBox;
        private Label Touch_ServerName_Label;
        private MaskedTextBox Touch_Password_MaskedTextBox;
        private Button Touch_RestoreDefaults_Button;
        private ButtonActionsListBox Buttons_ButtonActions_ListBox;
        private Button Buttons_ManageActions_Button;
        private BindingSource buttonActionTypesListBindingSource;
        private BindingSource buttonActionsListViewBindingSource;
        private BindingSource deviceInfoListBindingSource;
        private BindingSource categorizedListBindingSource;
        private BindingSource remoteServerConfigurationBindingSource;
        private BindingSource axisActionTypesListBindingSource;

        public BatteryStatus BatteryStatus;

        #region Advanced Motion action types
        /// <summary>
        /// Reconciles the action-type combo box with the action assigned to CurrentAxis's output.
        /// If the selected type differs, the combo is set back to the assigned action's type. If
        /// the types match, the page is laid out for that type. If either action is not found in
        /// the cfg's axis action list, nothing changes.
        /// </summary>
        private void AdvancedMotion_SelectCurrentAction(AxisList axisList)
        {
            AxisAction currentAxisAction = CurrentCfg.AxisActionsList.Find(CurrentAxis.Output.ActionID.Value);
            AxisAction newAxisAction = (AxisAction)(AdvancedMotion_AxisActionTypes_ComboBox.SelectedItem);
            // Looks the combo item up again in the cfg's own list, so the type comparison uses the
            // cfg's entry.
            AxisAction selectedAxisAction = CurrentCfg.AxisActionsList.Find(newAxisAction);

            if ((currentAxisAction != null) && (selectedAxisAction != null))
            {
                if (selectedAxisAction.Type != currentAxisAction.Type)
                    AdvancedMotion_AxisActionTypes_ComboBox.SelectedValue = currentAxisAction.Type;
                else
                    AdvancedMotion_SwitchToType(currentAxisAction.Type);
            }
        }

        /// <summary>
        /// Chooses the Advanced Motion layout from the action type string. A string that matches no
        /// case leaves the current layout as it is. Only the App layout is passed the form.
        /// </summary>
        private void AdvancedMotion_SwitchToType(string actionType)
        {
            switch (actionType)
            {
                case "App":
                    advancedMotionPage.LayoutAxisActions_App(this);
                    break;
                case "Keyboard":
                    advancedMotionPage.LayoutAxisActions_Keyboard();
                    break;
                case "Mouse":
                    advancedMotionPage.LayoutAxisActions_Mouse();
                    break;
                case "Joystick":
                    advancedMotionPage.LayoutAxisActions_Joystick();
                    break;
                case "DLL":
                    advancedMotionPage.LayoutAxisActions_DLL();
                    break;
                case "Exe":
                    advancedMotionPage.LayoutAxisActions_Exe();
                    break;
            }
        }

        #endregion

        #region GUI Event Handlers

        private void MacroEditorShortcutButton_Click(object sender, EventArgs e)
        {

        }

        private void ManageProfiles_Button_Click(object sender, EventArgs e)
        {
            // Shown modally with this form as owner, so this handler returns only after the
            // profiles dialog closes.
            new ManageProfilesForm(this).ShowDialog(this);
        }

        private void CfgMgt_UserCfgListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Membership tests compare IDs rather than references, so a different instance with the
        /// same ID counts as present. An empty list gives false. The cast in each foreach throws if
        /// the list holds items of another type.
        /// </summary>
        private static Boolean IsAxisActionIDInCheckedListBox(CheckedListBox checkedListBox, AxisAction axisAction)
        {
            foreach (AxisAction theAxisAction in checkedListBox.Items)
            {
                if (theAxisAction.ID == axisAction.ID)
                    return true;
            }
            return false;
        }

        private static Boolean IsButtonActionIDInCheckedListBox(CheckedListBox checkedListBox, ButtonAction buttonAction)
        {
            foreach (ButtonAction theButtonAction in checkedListBox.Items)
            {
                if (theButtonAction.ID == buttonAction.ID)
                    return true;
            }
            return false;
        }

        private static Boolean IsOutputActionIDInCheckedListBox(CheckedListBox checkedListBox, OutputAction outputAction)
        {
            foreach (OutputAction theOutputAction in checkedListBox.Items)
            {
                if (theOutputAction.ID == outputAction.ID)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A click that leaves nothing selected is ignored. Otherwise the item's ToString text
        /// becomes the executable name.
        /// </summary>
        private void CfgMgt_RunningProgramsListBox_Click(object sender, EventArgs e)
        {
            ListBox listBox = (ListBox)sender;
            if (listBox.SelectedItem != null)
                UseThisNewExeName(listBox.SelectedItem.ToString());
        }

        /// <summary>
        /// Starts a finder-tool drag by showing the target cursor and the empty finder image.
        /// Because the picture box captures the mouse on button-down, MouseUp arrives here even
        /// when the button is released over another window.
        /// </summary>
        private void CfgMgt_FinderToolPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            Cursor = TargetCursor.Cursor;

            CfgMgt_FinderToolPictureBox.Image = global::_tortaNor.Properties.Resources.FinderBackground;
        }

        /// <summary>
        /// Ends the drag by restoring the cursor and the finder image first, so the visuals reset
        /// even if identifying the target window fails below.
        /// </summary>
        private void CfgMgt_FinderToolPictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Default;

            CfgMgt_FinderToolPictureBox.Image = global::_tortaNor.Properties.Resources.Finder;

            try
            {
                // The pointer's screen position: under Mono a release left of the box comes with
                // e.Y = -1.
                Point cursorPt = Control.MousePosition;
                // Gets the handle of the window under the pointer, then the id of the process that
                // owns it.
                IntPtr winPtr = WindowFromPoint(cursorPt);
                uint processId = 0;
                GetWindowThreadProcessId(winPtr, out processId);
                // GetProcessById or MainModule can throw, for example when access to the process
                // is denied. The catch below ignores any exception, so a failed lookup leaves the
                // cfg-management fields unchanged.
                Process process = Process.GetProcessById((int)processId);
                String processName = process.MainModule.ModuleName;
                // Dropping the finder on a window of this program itself is ignored. CompareTo is
                // case-sensitive, so only this exact spelling is skipped.
                if (processName.CompareTo("tortaNor.exe") != 0)
                {
                    // A right-button release opens the qualifiers dialog, prefilled with the
                    // target window's class and caption and set to a perfect caption match. A
                    // left-button release uses only the process name.
                    if (e.Button == MouseButtons.Right)
                    {
                        qualifiersForm.ExeName = processName;
                        qualifiersForm.ClassName = GetWindowClassName(winPtr);
                        qualifiersForm.Caption = GetWindowCaption(winPtr);
                        qualifiersForm.CaptionSearch = WindowCaptionSearch.PerfectMatch;
                        if (qualifiersForm.ShowDialog() == DialogResult.OK)
                            UseThisNewExeName(processName, qualifiersForm.ClassName, qualifiersForm.Caption, qualifiersForm.CaptionSearch);
                        else  // aborting qualifers
                        {
                            // On cancel, qualifiersForm is replaced with a fresh instance. This
                            // stops the prefilled class and caption from reaching the save
                            // handler, which builds the signature from qualifiersForm.
                            qualifiersForm = new ExeQualifiersForm();
                            UseThisNewExeName(processName);
                        }
                    }
                    else
                        UseThisNewExeName(processName);
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Sizes the buffer to the caption length plus one for the terminating null, because
        /// GetWindowText copies at most nMaxCount minus one characters. A caption of 5 characters
        /// gives a capacity of 6. A window with no caption, or an invalid handle, gives length 0
        /// and returns an empty string.
        /// </summary>
        public static string GetWindowCaption(IntPtr hWnd)
        {
            int length = GetWindowTextLength(hWnd);
            StringBuilder sb = new StringBuilder(length + 1);
            GetWindowText(hWnd, sb, sb.Capacity);

            return sb.ToString();
        }

        private static string GetWindowClassName(IntPtr hWnd)
        {
            // Fixed 100-character buffer: a class name longer than 99 characters comes back cut
            // short.
            StringBuilder sb = new StringBuilder(100);
            GetClassName(hWnd, sb, sb.Capacity);

            return sb.ToString();
        }

        private void CfgMgt_BrowseToExecutableButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.DefaultExt = "EXE";
            // The dialog result is not checked. A cancelled dialog leaves FileName empty, so the
            // length test below does nothing in that case.
            openFileDialog.ShowDialog();
            if (openFileDialog.FileName.Length > 0)
            {
                // Only the file name is kept; the directory is dropped, because the cfg signature
                // matches on module name.
                string exeName = System.IO.Path.GetFileName(openFileDialog.FileName);

                UseThisNewExeName(exeName);
            }
        }

        /// <summary>
        /// The class name, caption and caption search are not used here. They reach the save only
        /// through qualifiersForm.
        /// </summary>
        private void UseThisNewExeName(String exeName, String theClassName, String theCaption, WindowCaptionSearch captionSearch)
        {
            // Same steps as the one-argument overload. The class, caption and search values are
            // not stored here.
            CfgMgt_ExecutableNameTextBox.Text = exeName ;

            // Red text marks the name as generated. For example, "notepad.exe" gives "My
            // notepad.exe cfg".
            CfgMgt_CfgNameTextBox.ForeColor = Color.Red;
            CfgMgt_CfgNameTextBox.Text = "My " + exeName + " cfg";

            // Resets the transport to S80, which selects the first combo entry.
            FillCfgMgtTransportComboBox(TransportMechanism.S80);

            // Rebuilds both checklists from the base cfg with every entry unchecked, so any checks
            // made for an earlier executable are lost.
            CfgMgt_AxisActionsCheckedListBox.Items.Clear();
            CfgMgt_ButtonActionsCheckedListBox.Items.Clear();
            foreach (AxisAction axisAction in CurrentCfg.BaseCfg.axisActionList)
            {
                CfgMgt_AxisActionsCheckedListBox.Items.Add(axisAction, false);
            }
            foreach (ButtonAction buttonAction in CurrentCfg.BaseCfg.buttonActionList)
            {
                CfgMgt_ButtonActionsCheckedListBox.Items.Add(buttonAction, false);
            }
        }
        /// <summary>
        /// Used by the running-programs list, the browse button and a left-button finder drop.
        /// </summary>
        private void UseThisNewExeName(String exeName)
        {
            CfgMgt_ExecutableNameTextBox.Text = exeName;

            CfgMgt_CfgNameTextBox.ForeColor = Color.Red;
            CfgMgt_CfgNameTextBox.Text = "My " + exeName + " cfg";

            FillCfgMgtTransportComboBox(TransportMechanism.S80);

            CfgMgt_AxisActionsCheckedListBox.Items.Clear();
            CfgMgt_ButtonActionsCheckedListBox.Items.Clear();
            foreach (AxisAction axisAction in CurrentCfg.BaseCfg.axisActionList)
            {
                CfgMgt_AxisActionsCheckedListBox.Items.Add(axisAction, false);
            }
            foreach (ButtonAction buttonAction in CurrentCfg.BaseCfg.buttonActionList)
            {
                CfgMgt_ButtonActionsCheckedListBox.Items.Add(buttonAction, false);
            }
        }

        /// <summary>
        /// An empty name is replaced by a placeholder, and cancelling the event keeps focus in the
        /// box. The save handler tests for this exact placeholder text, so the two strings must
        /// stay identical.
        /// </summary>
        private void CfgMgt_CfgNameTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (CfgMgt_CfgNameTextBox.Text.Length == 0)
            {
                CfgMgt_CfgNameTextBox.Text = " ** Enter a unique configuration name ** ";
                e.Cancel = true;
            }
            else
                e.Cancel = false;
        }

        /// <summary>
        /// Loads the current cfg's signature into the dialog. On anything but OK it loads the same
        /// signature again, discarding the dialog edits. The values qualifiersForm held before the
        /// click are not restored.
        /// </summary>
        private void CfgMgt_QualifiersButton_Click(object sender, EventArgs e)
        {
            FillQualifiersForm(CurrentCfg.CfgInfo.CfgSignature);

            if (qualifiersForm.ShowDialog() != DialogResult.OK)
                FillQualifiersForm(CurrentCfg.CfgInfo.CfgSignature);    // was not OK - restore previous qualifiers
        }

        private void CfgMgt_SaveButton_Click(object sender, EventArgs e)
        {
            String exeName = CfgMgt_ExecutableNameTextBox.Text;
            // Strips any directory. A name typed with a path is reduced to the module name used in
            // the signature and the file name.
            String moduleName = System.IO.Path.GetFileName(exeName);

            String cfgName = CfgMgt_CfgNameTextBox.Text;
            // The placeholder check and the empty check are both needed: validation writes the
            // placeholder, and the box can still be empty if validation never ran.
            if ((CfgMgt_CfgNameTextBox.Text == " ** Enter a unique configuration name ** ") || (CfgMgt_CfgNameTextBox.Text.Length == 0))
            {
                MessageBox.Show("Enter a unique configuration name.  Aborting Save.", "tortaNor");
                return;
            }

            // The class, caption and search mode come from qualifiersForm, not from this tab's
            // controls.
            CfgSignature cfgSig = new CfgSignature(moduleName,
                                        qualifiersForm.ClassName,
                                        qualifiersForm.Caption,
                                        qualifiersForm.CaptionSearch);

            // Same display name and same signature means the current cfg is edited in place. If it
            // has no user part yet, a default cfg is first turned into a user cfg and then given
            // an AppUserCfg.
            if ((cfgName == CurrentCfg.CfgInfo.DisplayName) && (CurrentCfg.CfgInfo.CfgSignature.Equals(cfgSig)))
            {
                if (CurrentCfg.AppUserCfg == null)
                {
                    if (CurrentCfg.CfgInfo.DefaultFlag)
                        CurrentCfg.CfgInfo.ChangeToUserCfg();
                    CurrentCfg.AppUserCfg = new AppUserCfg(CurrentCfg.CfgInfo);
                }
            }
            else
            {
                // Builds the user cfg file path from the module name without its extension. For
                // example, "notepad.exe" gives ...\dravaNo\obviRoWare\Cfg\notepad.xml under the
                // roaming application data folder, so cfgs for the same module get the same path.
                String appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                appDataPath += @"\dravaNo\obviRoWare\Cfg\";
                String fileName = appDataPath + System.IO.Path.GetFileNameWithoutExtension(moduleName) + ".xml";

                CfgInfo defaultCfgInfo = null;
                TransportMechanism transportMech = GetCfgMgtTransportComboBox();
                String displayGroup = "";
                String displayName = cfgName;
                String displayID = cfgName;         // any unique displayID should work
                Boolean defaultFlag = false;

                // Looks for the first existing cfg with this display name and reuses its
                // DisplayNameID, so the new entry takes its place in the list. If that cfg is a
                // default one, it is kept as the new cfg's DefaultCfg.
                foreach (CfgInfo aCfgInfo in cfgList)
                {
                    if (aCfgInfo.DisplayName == cfgName)
                    {
                        displayName = aCfgInfo.DisplayName;
                        displayID = aCfgInfo.DisplayNameID;     // make this file replace this one if one currently exists
                        if (aCfgInfo.DefaultFlag)               // must be user cfg to allow save
                            defaultCfgInfo = aCfgInfo; // if this cfg does not exist, it will be a new one
                        break;
                    }
                }

                // defaultFlag is always false here, so a save from this tab always creates a user
                // cfg.
                CfgInfo cfgInfo = new CfgInfo(defaultFlag, fileName, displayID, displayName, displayGroup, transportMech, cfgSig);
                if (defaultCfgInfo != null)
                    cfgInfo.DefaultCfg = defaultCfgInfo;        // set reference to base cfg attributes
                // CurrentCfg is replaced, so everything below writes to the new cfg.
                CurrentCfg = new Cfg(cfgInfo);

                Boolean addNewCfg = true;
                // Adds the new entry to cfgList only if no entry has the same DisplayNameID and
                // default flag. Because the new flag is false, only an existing user entry with
                // that ID prevents the add; a default entry with the same ID stays alongside the
                // new user entry.
                foreach (CfgInfo aCfgInfo in cfgList)           // if we already used this for the listbox, don't add it (we're replacing the old one)
                    if ((aCfgInfo.DisplayNameID == CurrentCfg.CfgInfo.DisplayNameID) && (aCfgInfo.DefaultFlag == CurrentCfg.CfgInfo.DefaultFlag))
                        addNewCfg = false;
                if (addNewCfg == true)
                    cfgList.Add(CurrentCfg.CfgInfo);
            }

            // Replaces the user cfg's action lists with the checked items, kept in list order.
            // Unchecked items are not stored.
            CurrentCfg.AppUserCfg.axisActionList.Clear();
            foreach (Int32 index in CfgMgt_AxisActionsCheckedListBox.CheckedIndices)
            {
                AxisAction axisAction = (AxisAction)CfgMgt_AxisActionsCheckedListBox.Items[index];
                CurrentCfg.AppUserCfg.axisActionList.Add(axisAction);
            }
            CurrentCfg.AppUserCfg.buttonActionList.Clear();
            foreach (Int32 index in CfgMgt_ButtonActionsCheckedListBox.CheckedIndices)
            {
                ButtonAction buttonAction = (ButtonAction)CfgMgt_ButtonActionsCheckedListBox.Items[index];
                CurrentCfg.AppUserCfg.buttonActionList.Add(buttonAction);
            }

            // The GUI is reloaded only after saving, so it reflects the saved cfg.
            CurrentCfg.SaveAll(toolStripStatusLabel);

            LoadGUIFromCfg();
        }

        private void CfgMgt_DeleteButton_Click(object sender, EventArgs e)
        {
            // Only user cfgs can be deleted, and only after the user confirms. Default cfgs are
            // never deleted here.
            if (!CurrentCfg.CfgInfo.DefaultFlag &&
                (MessageBox.Show("Delete user cfg: " + CurrentCfg.CfgInfo.FileName + "?",
                                 "Delete User Configuration",
                                 MessageBoxButtons.YesNo) == DialogResult.Yes))
            {
                // Only the file is removed; cfgList and CurrentCfg are left as they are.
                System.IO.File.Delete(CurrentCfg.CfgInfo.FileName);
            }
        }
        #endregion

        #region Private Methods

        private void FillQualifiersForm(CfgSignature cfgSig)
        {
            qualifiersForm.ExeName = cfgSig.ModuleName;
            // The class name and caption are copied even when empty, so that no earlier or
            // cancelled value stays in the form. The caption search mode is copied only when a
            // caption is present.
            qualifiersForm.ClassName = cfgSig.WindowClassName;
            qualifiersForm.Caption = cfgSig.WindowCaption;
            // When the signature has no caption, CaptionSearch keeps whatever value the form
            // already had.
            if (cfgSig.WindowCaption.Length > 0)
            {
                qualifiersForm.CaptionSearch = cfgSig.WindowCaptionSearch;
            }
        }

        /// <summary>
        /// Refills the five transport entries and selects the one for the given mechanism. S80, MWM
        /// and any unlisted value all select index 0.
        /// </summary>
        private void FillCfgMgtTransportComboBox(TransportMechanism transport)
        {
            CfgMgt_TransportComboBox.Items.Clear();
            CfgMgt_TransportComboBox.Items.Add("dravaNo API");
            CfgMgt_TransportComboBox.Items.Add("Keyboard, Mouse, Joystick Emulation Only");
            CfgMgt_TransportComboBox.Items.Add("HID");
            CfgMgt_TransportComboBox.Items.Add("Raw Input");
            CfgMgt_TransportComboBox.Items.Add("DirectInput");

            // GetCfgMgtTransportComboBox maps index 0 back to S80, so MWM becomes S80 after a
            // round trip.
            switch (transport)
            {
                case TransportMechanism.S80: CfgMgt_TransportComboBox.SelectedIndex = 0; break;
                case TransportMechanism.MWM: CfgMgt_TransportComboBox.SelectedIndex = 0; break;
                case TransportMechanism.KMJ: CfgMgt_TransportComboBox.SelectedIndex = 1; break;
                case TransportMechanism.HID: CfgMgt_TransportComboBox.SelectedIndex = 2; break;
                case TransportMechanism.RawInput: CfgMgt_TransportComboBox.SelectedIndex = 3; break;
                case TransportMechanism.DirectInput: CfgMgt_TransportComboBox.SelectedIndex = 4; break;

                default: CfgMgt_TransportComboBox.SelectedIndex = 0; break;
            }
        }

        /// <summary>
        /// Inverse of FillCfgMgtTransportComboBox. When nothing is selected, SelectedIndex is -1
        /// and falls to the default, S80.
        /// </summary>
        private TransportMechanism GetCfgMgtTransportComboBox()
        {
            switch (CfgMgt_TransportComboBox.SelectedIndex)
            {
                case 0: return TransportMechanism.S80;
                case 1: return TransportMechanism.KMJ;
                case 2: return TransportMechanism.HID;
                case 3: return TransportMechanism.RawInput;
                case 4: return TransportMechanism.DirectInput;

                default: return TransportMechanism.S80;
            }
        }

        /// <summary>
        /// Finds the half axes for CurrentAxis's input in the current cfg and device.
        /// FindHalfAxesInCfg already builds a missing half when it finds exactly one, so the
        /// fallback below runs only when neither half was found.
        /// </summary>
        private void FindHalfAxes()
        {
            FindHalfAxesInCfg(CurrentAxis.Input.ActionID.Value, CurrentCfg, CurrentDevice);
            if ((this.CurrentPosHalfAxis == null) || (this.CurrentNegHalfAxis == null))
            {
                // Both fallback halves use the same input ID and the KB_Keystroke output, and are
                // marked ChangedNotSaved so they count as unsaved edits. Their fixed ranges are
                // 0..511 and -512..0.
                this.CurrentPosHalfAxis = new Axis(new HIDAxisID(CurrentAxis.Input.ActionID.Value.Value), new HIDAxisID("KB_Keystroke"), CfgPropertyState.ChangedNotSaved);
                this.CurrentPosHalfAxis.Input.Min = new InputMin(0, CfgPropertyState.ChangedNotSaved);
                this.CurrentPosHalfAxis.Input.Max = new InputMax(511, CfgPropertyState.ChangedNotSaved);
                this.CurrentNegHalfAxis = new Axis(new HIDAxisID(CurrentAxis.Input.ActionID.Value.Value), new HIDAxisID("KB_Keystroke"), CfgPropertyState.ChangedNotSaved);
                this.CurrentNegHalfAxis.Input.Min = new InputMin(-512, CfgPropertyState.ChangedNotSaved);
                this.CurrentNegHalfAxis.Input.Max = new InputMax(0, CfgPropertyState.ChangedNotSaved);
            }
        }

        internal void SplitAxisIfNecessary(Axis halfAxis)
        {
            // When LookForHalfAxesInCfg returns false, a split axis is made from the current
            // halves and both references are looked up again. The keystroke controls are then
            // bound to the current halves whichever branch ran.
            if (LookForHalfAxesInCfg(halfAxis.Input.ActionID.Value, CurrentCfg, CurrentDevice) == false)
            {
                MakeOrReplaceSplitAxis(halfAxis.Input.ActionID, CurrentPosHalfAxis, CurrentNegHalfAxis);
                // need to reinitialize the object references after one is deleted/merged into a fullscale axis
                FindHalfAxesInCfg(new HIDAxisID(halfAxis.Input.ActionID.Value.Value), CurrentCfg, CurrentDevice);
            }
            // configure both halfAxes to be keystroke
            AdvancedMotion_PosHalfAxis_KeystrokeAxisParams.SetAxis(CurrentPosHalfAxis);
            AdvancedMotion_NegHalfAxis_KeystrokeAxisParams.SetAxis(CurrentNegHalfAxis);
        }

        /// <summary>
        /// The three range tests do not overlap. With Min 0 and Max 511 an axis is positive; with
        /// -512 and 0 it is negative; with -512 and 511 it is whole. Min 0 with Max 0 matches none
        /// of them.
        /// </summary>
        public bool IsPosHalfAxis(Axis axis)
        {
            return ((axis.Input.Min.Value >= 0) && (axis.Input.Max.Value > 0));
        }

        public bool IsNegHalfAxis(Axis axis)
        {
            return ((axis.Input.Min.Value < 0) && (axis.Input.Max.Value <= 0));
        }

        public bool IsWholeAxis(Axis axis)
        {
            return ((axis.Input.Min.Value < 0) && (axis.Input.Max.Value > 0));
        }

        /// <summary>
        /// Returns true when checkAxis should replace currentHalfAxis. An empty slot is always
        /// filled. A current axis from the user cfg or changed-not-saved is never replaced. A user
        /// or changed axis, or a default-cfg axis, replaces a base or default one. A base axis
        /// replaces only a base one. A checkAxis in any other state returns false.
        /// </summary>
        private bool MoreSignificant(Axis checkAxis, Axis currentHalfAxis)
        {
            if (currentHalfAxis == null)
                return true;
            // Equal-ranked default or base axes replace each other, so among them the last one
            // scanned wins. Among user or changed axes the first one scanned wins. For example, a
            // base axis then a user axis leaves the user axis; a later user axis does not replace
            // it.
            switch (checkAxis.Output.ActionID.State) // definition of 'more significant'
            {
                case CfgPropertyState.FromUserCfg:
                case CfgPropertyState.ChangedNotSaved:
                    {
                        switch (currentHalfAxis.Output.ActionID.State)
                        {
                            case CfgPropertyState.FromUserCfg:
                            case CfgPropertyState.ChangedNotSaved:
                                return false;
                            case CfgPropertyState.FromBaseCfg:
                                return true;
                            case CfgPropertyState.FromDefaultCfg:
                                return true;
                            default:
                                return true;
                        }
                    }
                case CfgPropertyState.FromDefaultCfg:
                    {
                        switch (currentHalfAxis.Output.ActionID.State)
                        {
                            case CfgPropertyState.FromUserCfg:
                            case CfgPropertyState.ChangedNotSaved:
                                return false;
                            case CfgPropertyState.FromBaseCfg:
                                return true;
                            case CfgPropertyState.FromDefaultCfg:
                                return true;
                            default:
                                return true;
                        }
                    }
                case CfgPropertyState.FromBaseCfg:
                    {
                        switch (currentHalfAxis.Output.ActionID.State)
                        {
                            case CfgPropertyState.FromUserCfg:
                            case CfgPropertyState.ChangedNotSaved:
                                return false;
                            case CfgPropertyState.FromBaseCfg:
                                return true;
                            case CfgPropertyState.FromDefaultCfg:
                                return false;
                            default:
                                return true;
                        }
                    }
            }
            return false;
        }

        /// <summary>
        /// Copies the type of the first axis action whose ID matches the axis output's action ID.
        /// With no match, Output.Type stays as it was.
        /// </summary>
        private void SetAxisOutputType(Axis axis, Cfg cfg)
        {
            foreach (OutputAction action in cfg.AxisActionsList)
            {
                if (action.ID == axis.Output.ActionID.Value.Value)
                {
                    axis.Output.Type = action.Type;
                    break;
                }
            }
        }
        /// <summary>
        /// Clears both halves and then scans every axis of the named device with this input ID,
        /// keeping the most significant positive and negative candidates. A whole axis matches
        /// neither range test, so it is logged but never picked.
        /// </summary>
        public void FindHalfAxesInCfg(HIDAxisID inputActionID, Cfg cfg, DeviceInfo device)
        {
            CurrentPosHalfAxis = null;
            CurrentNegHalfAxis = null;

            System.Console.WriteLine("Axis List (match for {0})", inputActionID);
            foreach (Axis axis in cfg.FullDeviceList[device.Name].AxisList)
            {
                if (axis.Input.ActionID.Value.Value == inputActionID.Value)
                {
                    System.Console.WriteLine("Axis: Input {0}, Min {1} Max {2} Output {3} ({4}) Keystroke {5} ({6})", axis.Input.ActionID, axis.Input.Min, axis.Input.Max, axis.Output.ActionID, axis.Output.ActionID.State, axis.Output.Keystroke, axis.Output.Keystroke.State);
                    if (IsPosHalfAxis(axis) && MoreSignificant(axis, CurrentPosHalfAxis))
                    {
                        System.Console.WriteLine("{0} pos axis", axis.Input.ActionID.Value);
                        CurrentPosHalfAxis = axis;
                        SetAxisOutputType(CurrentPosHalfAxis, cfg);
                    }
                    if (IsNegHalfAxis(axis) && MoreSignificant(axis, CurrentNegHalfAxis))
                    {
                        System.Console.WriteLine("{0} neg axis", axis.Input.ActionID.Value);
                        CurrentNegHalfAxis = axis;
                        SetAxisOutputType(CurrentNegHalfAxis, cfg);
                    }
                }
            }

            // Exactly one half found: the other is built from the found one with its fixed range
            // and marked ChangedNotSaved. When none is found, both stay null for the caller to
            // handle.
            if (((CurrentPosHalfAxis != null) && (CurrentNegHalfAxis == null)) ||
                ((CurrentPosHalfAxis == null) && (CurrentNegHalfAxis != null)))
            {
                System.Console.WriteLine("FindHalfAxesInCfg: Only found one half axis");
                if (CurrentNegHalfAxis == null)     // no neg axis, use data from pos axis to create a neg one
                {
                    CurrentNegHalfAxis = new Axis(CurrentPosHalfAxis, CfgPropertyState.ChangedNotSaved);
                    CurrentNegHalfAxis.Input.Min = new InputMin(-512, CfgPropertyState.ChangedNotSaved);
                    CurrentNegHalfAxis.Input.Max = new InputMax(0, CfgPropertyState.ChangedNotSaved);
                }
                else   // no pos axis, use data from neg axis to create a pos one
                {
                    CurrentPosHalfAxis = new Axis(CurrentNegHalfAxis, CfgPropertyState.ChangedNotSaved);
                    CurrentPosHalfAxis.Input.Min = new InputMin(0, CfgPropertyState.ChangedNotSaved);
                    CurrentPosHalfAxis.Input.Max = new InputMax(511, CfgPropertyState.ChangedNotSaved);
                }
            }
        }
        #endregion
    }
}
