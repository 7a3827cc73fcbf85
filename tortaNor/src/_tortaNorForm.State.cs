using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace _tortaNor
{
    public partial class _tortaNorForm : Form
    {
        /// <summary>
        /// Inside this namespace Button is the button-mapping class; the form's buttons are
        /// Windows Forms buttons.
        /// </summary>
        private class Button : System.Windows.Forms.Button { }

        /// <summary>
        /// Holds the current cfg, device and axis, and raises CfgChanged and DeviceInfoChanged
        /// for the Buttons and Advanced Motion pages.
        /// </summary>
        private CurrentData currentData = new CurrentData();
        private ExeQualifiersForm qualifiersForm;
        private RemoteServerConfiguration remoteServerConfiguration;

        public _tortaNorForm()
        {
            InitializeComponent();

            currentData.CfgChanged += Buttons_CfgChanged;
            currentData.CfgChanged += AdvancedMotion_CfgChanged;
            currentData.DeviceInfoChanged += Buttons_DeviceInfoChanged;
            currentData.DeviceInfoChanged += AdvancedMotion_DeviceInfoChanged;

            qualifiersForm = new ExeQualifiersForm();
            // The Touch page's bindings read and write this instance.
            remoteServerConfiguration = new RemoteServerConfiguration();
            remoteServerConfiguration.Load();
            remoteServerConfigurationBindingSource.DataSource = remoteServerConfiguration;
            // The server name and password fields follow the saved state from the start.
            Touch_Enable_CheckBox_CheckedChanged(Touch_Enable_CheckBox, EventArgs.Empty);

            CfgMgt_FinderToolPictureBox.Image = Properties.Resources.Finder;

            // SaveSettings stores the window position on closing; (-1, -1) means none yet.
            if (Properties.Settings.Default.Location != new Point(-1, -1))
            {
                StartPosition = FormStartPosition.Manual;
                Location = Properties.Settings.Default.Location;
            }
        }

        #region Current data

        public Cfg CurrentCfg
        {
            get { return currentData.Cfg; }
            set { currentData.Cfg = value; }
        }

        public DeviceInfo CurrentDevice
        {
            get { return currentData.DeviceInfo; }
            set { currentData.DeviceInfo = value; }
        }

        public Axis CurrentAxis
        {
            get { return currentData.Axis; }
            set { currentData.Axis = value; }
        }

        public ButtonAssignmentInfo CurrentButton
        {
            get { return currentButton; }
            set { currentButton = value; }
        }

        public bool ChangesMadeNotSaved
        {
            get { return changesMadeNotSaved; }
            set { changesMadeNotSaved = value; }
        }

        /// <summary>
        /// The region of the last background erase (WM_ERASEBKGND).
        /// </summary>
        public Rectangle ClipRectangle { get; private set; }

        #endregion

        /// <summary>
        /// Updates the GUI from CurrentCfg for CurrentDevice. The Buttons and Advanced Motion pages
        /// follow CfgChanged and DeviceInfoChanged; here the page that is showing and the profile
        /// picker's selection follow.
        /// </summary>
        public void LoadGUIFromCfg()
        {
            if (CurrentCfg == null)
            {
                return;
            }

            TabPage page = tabControl.SelectedTab;
            if (page == motionPage)
                motionPage.LoadGUIFromCfg();
            else if (page == advancedMotionPage)
                advancedMotionPage.LoadGUIFromCfg(this);
            else if (page == toolsPage)
                toolsPage.LoadGUIFromCfg();

            SelectCurrentCfgInComboBox();
        }

        private void SelectCurrentCfgInComboBox()
        {
            if (CfgNameList == null)
            {
                return;
            }
            bool raiseChanges = CurrentCfgName_ComboBox.RaiseSelectionChangedEvents;
            CurrentCfgName_ComboBox.RaiseSelectionChangedEvents = false;
            CurrentCfgName_ComboBox.SelectedItem = CfgNameList.GetSelectedItem(CurrentCfg.CfgInfo, cfgList);
            CurrentCfgName_ComboBox.RaiseSelectionChangedEvents = raiseChanges;
        }

        /// <summary>
        /// Closes the handles of the open devices; the lists are built again by
        /// GetDeviceListAndSetCurrentDevice.
        /// </summary>
        private void CloseAllDevices()
        {
            if (DeviceInfoList != null)
            {
                foreach (DeviceInfo deviceInfo in DeviceInfoList)
                {
                    SiApp.SiClose(deviceInfo.DevHdl);
                }
            }
            DeviceInfoList = null;
            UniqueDeviceInfoList = null;
        }

        /// <summary>
        /// The version of the installed software package, as the Tools page shows it; "" when it
        /// can't be read.
        /// </summary>
        internal string GetobviRoWareVersion()
        {
            try
            {
                return FileVersionInfo.GetVersionInfo(typeof(_tortaNorForm).Assembly.Location).ProductVersion ?? "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        #region Profile management page

        /// <summary>
        /// Shows the profile-management page (Manage Profiles, "New Profile...") as a tab after the
        /// others, with the running programs and the current profile's program. The tab shown
        /// before is kept in tabPageBeforeCfgManagementPage; choosing another tab takes the page away.
        /// </summary>
        internal void ShowCfgManagementPage()
        {
            CfgMgt_RunningProgramsListBox.Items.Clear();
            foreach (RunningProcess process in new RunningProcessList())
                CfgMgt_RunningProgramsListBox.Items.Add(process.ModuleName);
            FillQualifiersForm(CurrentCfg.CfgInfo.CfgSignature);
            UseThisNewExeName(CurrentCfg.CfgInfo.CfgSignature.ModuleName);
            if (!tabControl.TabPages.Contains(CfgManagementPage))
            {
                tabPageBeforeCfgManagementPage = tabControl.SelectedTab;
                tabControl.TabPages.Add(CfgManagementPage);
                tabControl.SelectedIndexChanged += CfgManagementPage_Left;
            }
            tabControl.SelectedTab = CfgManagementPage;
        }

        private void CfgManagementPage_Left(object sender, EventArgs e)
        {
            if (tabControl.SelectedTab != CfgManagementPage)
            {
                tabControl.SelectedIndexChanged -= CfgManagementPage_Left;
                tabControl.TabPages.Remove(CfgManagementPage);
            }
        }

        /// <summary>
        /// Closing on the profile-management page goes back to the tab before it first, so that
        /// the last tab saved is one that the next start has.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (tabControl.SelectedTab == CfgManagementPage)
                tabControl.SelectedTab = tabPageBeforeCfgManagementPage;
            base.OnFormClosing(e);
        }

        #endregion

        #region Half axes

        /// <summary>
        /// True when the device's axis list in cfg already holds both a positive and a negative
        /// half axis for this input. Changes nothing.
        /// </summary>
        internal bool LookForHalfAxesInCfg(HIDAxisID inputActionID, Cfg cfg, DeviceInfo device)
        {
            bool pos = false, neg = false;
            foreach (Axis axis in cfg.FullDeviceList[device.Name].AxisList)
            {
                if (axis.Input.ActionID.Value.Value == inputActionID.Value)
                {
                    pos |= IsPosHalfAxis(axis);
                    neg |= IsNegHalfAxis(axis);
                }
            }
            return pos && neg;
        }

        /// <summary>
        /// Puts the two half axes of an input into the current device's axis list, in place of an
        /// unsaved whole axis of that input. They are marked ChangedNotSaved, so that saving writes
        /// them and drops the user's whole axis (AxisList.Cleanup).
        /// </summary>
        internal void MakeOrReplaceSplitAxis(AxisInputActionID inputActionID, Axis posHalfAxis, Axis negHalfAxis)
        {
            AxisList axisList = CurrentCfg.FullDeviceList[CurrentDevice.Name].AxisList;
            axisList.RemoveAll(delegate(Axis axis)
            {
                return axis.Input.ActionID.Value.Value == inputActionID.Value.Value && IsWholeAxis(axis)
                    && axis.Input.ActionID.State == CfgPropertyState.ChangedNotSaved;
            });
            foreach (Axis halfAxis in new Axis[] { posHalfAxis, negHalfAxis })
            {
                halfAxis.Input.ActionID.State = CfgPropertyState.ChangedNotSaved;
                halfAxis.Output.ActionID.State = CfgPropertyState.ChangedNotSaved;
                if (axisList.Select(halfAxis) == null)
                    axisList.Add(halfAxis);
            }
            ChangesMadeNotSaved = true;
        }

        /// <summary>
        /// Joins an input's half axes back into one: the positive (removePos) and negative
        /// (removeNeg) halves leave the device's axis list and the user's cfg, and the whole axis
        /// of that input, made if there is none, is returned as it stands in the list.
        /// </summary>
        internal Axis UniteAxis(AxisInputActionID inputActionID, bool removePos, bool removeNeg)
        {
            AxisList axisList = CurrentCfg.FullDeviceList[CurrentDevice.Name].AxisList;
            Axis wholeAxis = null;
            Axis halfAxis = null;
            for (int i = axisList.Count - 1; i >= 0; i--)
            {
                Axis axis = axisList[i];
                if (axis.Input.ActionID.Value.Value != inputActionID.Value.Value)
                    continue;
                if (IsWholeAxis(axis))
                    wholeAxis = axis;
                else if ((removePos && IsPosHalfAxis(axis)) || (removeNeg && IsNegHalfAxis(axis)))
                {
                    halfAxis = axis;
                    axisList.RemoveAt(i);
                    if (CurrentCfg.AppUserCfg != null && CurrentCfg.AppUserCfg.DeviceList[CurrentDevice.Name] != null)
                        CurrentCfg.AppUserCfg.DeleteAxis(CurrentCfg.AppUserCfg.DeviceList[CurrentDevice.Name], axis);
                }
            }
            if (wholeAxis == null)
            {
                wholeAxis = (halfAxis != null) ? new Axis(halfAxis, CfgPropertyState.ChangedNotSaved)
                    : new Axis(new HIDAxisID(inputActionID.Value.Value), CfgPropertyState.ChangedNotSaved);
                wholeAxis.Input.Min = new InputMin(-512, CfgPropertyState.ChangedNotSaved);
                wholeAxis.Input.Max = new InputMax(511, CfgPropertyState.ChangedNotSaved);
                axisList.Add(wholeAxis);
            }
            wholeAxis.Input.ActionID.State = CfgPropertyState.ChangedNotSaved;
            CurrentPosHalfAxis = null;
            CurrentNegHalfAxis = null;
            return wholeAxis;
        }

        #endregion

        #region Profile files changed on disk

        /// <summary>
        /// Rebuilds the profile picker's list without raising its selection events, so that the
        /// row now at the selected index is not loaded.
        /// </summary>
        private void RebuildCfgNameList()
        {
            bool raiseChanges = CurrentCfgName_ComboBox.RaiseSelectionChangedEvents;
            CurrentCfgName_ComboBox.RaiseSelectionChangedEvents = false;
            CfgNameList.RebuildList(cfgList);
            CurrentCfgName_ComboBox.RaiseSelectionChangedEvents = raiseChanges;
        }

        /// <summary>
        /// A profile, global or language file was written, created, deleted or renamed: the
        /// profile list is read again, and the current profile is reloaded unless it holds
        /// unsaved changes.
        /// </summary>
        private void CfgFilesChanged(FileSystemEventArgs e)
        {
            if (cfgList == null || CurrentCfg == null)
            {
                return;
            }
            cfgList.RefillList(CurrentCfg);
            RebuildCfgNameList();

            if (!ChangesMadeNotSaved)
            {
                CfgInfo cfgInfo = cfgList.FindFileNameCfgInfo(CurrentCfg.CfgInfo.FileName);
                if (cfgInfo == null)
                    cfgInfo = cfgList.GetFirstCfgInfo();
                LoadNewCurrentCfg(cfgInfo);
            }
            SelectCurrentCfgInComboBox();
        }

        private void OnAppdataFileChanged(object sender, FileSystemEventArgs e) { CfgFilesChanged(e); }
        private void OnAppdataFileCreated(object sender, FileSystemEventArgs e) { CfgFilesChanged(e); }
        private void OnAppdataFileDeleted(object sender, FileSystemEventArgs e) { CfgFilesChanged(e); }
        private void OnAppdataFileRenamed(object sender, FileSystemEventArgs e) { CfgFilesChanged(e); }
        private void OnAppdataCfgFileChanged(object sender, FileSystemEventArgs e) { CfgFilesChanged(e); }
        private void OnAppdataCfgFileCreated(object sender, FileSystemEventArgs e) { CfgFilesChanged(e); }
        private void OnAppdataCfgFileDeleted(object sender, FileSystemEventArgs e) { CfgFilesChanged(e); }
        private void OnAppdataCfgFileRenamed(object sender, FileSystemEventArgs e) { CfgFilesChanged(e); }
        private void OnDefaultCfgFileChanged(object sender, FileSystemEventArgs e) { CfgFilesChanged(e); }
        private void OnDefaultCfgFileCreated(object sender, FileSystemEventArgs e) { CfgFilesChanged(e); }
        private void OnDefaultCfgFileDeleted(object sender, FileSystemEventArgs e) { CfgFilesChanged(e); }
        private void OnDefaultCfgFileRenamed(object sender, FileSystemEventArgs e) { CfgFilesChanged(e); }

        #endregion

        public class MotionPage : TabPage
        {
            public MotionPage()
            {
            }

            /// <summary>
            /// Puts the profile's overall scale on the speed slider.
            /// </summary>
            public void LoadGUIFromCfg()
            {
                _tortaNorForm theForm = (_tortaNorForm)this.FindForm();
                if (theForm == null || theForm.CurrentCfg == null)
                {
                    return;
                }
                // Reading ScaleValue moves the slider to the profile's scale.
                int scale = theForm.Speed_TrackBar.ScaleValue;
            }

            /// <summary>
            /// The slider was moved: its value becomes the profile's overall scale.
            /// </summary>
            public void Speed_TrackBar_Scroll(object sender, EventArgs e)
            {
                ScaleTrackBar trackBar = (ScaleTrackBar)sender;
                trackBar.ScaleValue = trackBar.Value;
            }
        }

        public class TouchPage : TabPage
        {
            public TouchPage()
            {
            }
        }

        /// <summary>
        /// The action types below have fixed lists that come with the configuration; there is
        /// nothing for the user to manage, so no dialog opens.
        /// </summary>
        public partial class ButtonsPage
        {
            void Manage_ButtonActions_Driver() { }
            void Manage_ButtonActions_Driver_Other() { }
            void Manage_ButtonActions_App() { }
            void Manage_ButtonActions_Keyboard() { }
            void Manage_ButtonActions_Mouse() { }
            void Manage_ButtonActions_Joystick() { }
            void Manage_ButtonActions_BRASATRA() { }
            void Manage_ButtonActions_V3DCMD() { }
            void Manage_ButtonActions_AppCommand() { }
        }
    }
}
