namespace _tortaNor
{
	partial class _tortaNorForm
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Creates the controls of the window and its pages and joins their handlers. The pages
		/// are added in the order GetDeviceListAndSetCurrentDevice keeps; CfgManagementPage is
		/// built but added to no tab control.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._tortaNorFormBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.buttonActionTypesListBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.buttonActionsListViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.deviceInfoListBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.categorizedListBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.remoteServerConfigurationBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.axisActionTypesListBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.Speed_ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.motionPage = new MotionPage();
			this.advancedMotionPage = new AdvancedMotionPage();
			this.buttonsPage = new ButtonsPage();
			this.touchPage = new TouchPage();
			this.toolsPage = new ToolsPage();
			this.CfgManagementPage = new System.Windows.Forms.TabPage();
			this.SelectAppProfile_Label = new System.Windows.Forms.Label();
			this.CurrentCfgName_ComboBox = new CfgNameComboBox();
			this.ManageProfiles_Button = new Button();
			this.CurrentDevice_ComboBox = new System.Windows.Forms.ComboBox();
			this.BatteryStatus = new BatteryStatus();
			this.tabControl = new TabControl();
			this.Apply_Button = new Button();
			this.Cancel_Button = new Button();
			this.OK_Button = new Button();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.Speed_GroupBox = new System.Windows.Forms.GroupBox();
			this.SpeedTop_Label = new System.Windows.Forms.Label();
			this.Speed_TrackBar = new ScaleTrackBar();
			this.SpeedSlow_Label = new System.Windows.Forms.Label();
			this.SpeedFast_Label = new System.Windows.Forms.Label();
			this.motionDetails = new MotionDetails();
			this.Calibrate_Button = new Button();
			this.motionPage_RestoreDefaults_Button = new Button();
			this.AdvancedMotion_Step1_Label = new System.Windows.Forms.Label();
			this.AdvancedMotion_SelectAxis_Label = new System.Windows.Forms.Label();
			this.AdvancedMotion_SelectAxisTable = new SelectAxisTable();
			this.AdvancedMotion_Step2_Label = new System.Windows.Forms.Label();
			this.AdvancedMotion_SelectFunction_Label = new System.Windows.Forms.Label();
			this.AdvancedMotion_AxisActionTypes_ComboBox = new System.Windows.Forms.ComboBox();
			this.AdvancedMotion_DetailsGroupBox = new System.Windows.Forms.GroupBox();
			this.AdvancedMotion_TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.AdvancedMotion_PosHalfAxis_KeystrokeAxisParams = new KeystrokeAxisParams();
			this.AdvancedMotion_NegHalfAxis_KeystrokeAxisParams = new KeystrokeAxisParams();
			this.AdvancedMotion_RestoreDefaults_Button = new Button();
			this.Buttons_Step1_Label = new System.Windows.Forms.Label();
			this.Buttons_SelectButton_Label = new System.Windows.Forms.Label();
			this.Buttons_AssignedActions_Table = new SelectButtonTable();
			this.Buttons_Device_PictureBox = new System.Windows.Forms.PictureBox();
			this.Buttons_Step2_Label = new System.Windows.Forms.Label();
			this.Buttons_SelectFunction_Label = new System.Windows.Forms.Label();
			this.Buttons_ButtonActionTypes_ComboBox = new System.Windows.Forms.ComboBox();
			this.Buttons_Actions_FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.Buttons_ButtonActions_ListBox = new ButtonActionsListBox();
			this.Buttons_ManageActions_Button = new Button();
			this.Buttons_CantEditThis_Label = new System.Windows.Forms.Label();
			this.Buttons_UnlockReadOnlyButton = new Button();
			this.Buttons_RestoreDefaults_Button = new Button();
			this.Touch_Enable_CheckBox = new System.Windows.Forms.CheckBox();
			this.Touch_ServerName_Label = new System.Windows.Forms.Label();
			this.Touch_ServerName_TextBox = new System.Windows.Forms.TextBox();
			this.Touch_Password_Label = new System.Windows.Forms.Label();
			this.Touch_Password_MaskedTextBox = new System.Windows.Forms.MaskedTextBox();
			this.Touch_RestoreDefaults_Button = new Button();
			this.Tools_Device_GroupBox = new System.Windows.Forms.GroupBox();
			this.Tools_LEDsEnabled_CheckBox = new System.Windows.Forms.CheckBox();
			this.Tools_OSDEnabled_CheckBox = new System.Windows.Forms.CheckBox();
			this.Tools_DebugLog_CheckBox = new System.Windows.Forms.CheckBox();
			this.Tools_DebugLog_Label = new System.Windows.Forms.Label();
			this.Tools_HardwareInformation_GroupBox = new System.Windows.Forms.GroupBox();
			this.Tools_YourDevice_Label = new System.Windows.Forms.Label();
			this.Tools_YourDeviceValue_Label = new System.Windows.Forms.Label();
			this.Tools_FirmwareVersion_Label = new System.Windows.Forms.Label();
			this.Tools_FirmwareVersionValue_Label = new System.Windows.Forms.Label();
			this.Tools_SoftwareInformation_GroupBox = new System.Windows.Forms.GroupBox();
			this.Tools_obviRoWareVersion_Label = new System.Windows.Forms.Label();
			this.Tools_obviRoWareVersionValue_Label = new System.Windows.Forms.Label();
			this.Tools_obviRoWinCoreVersion_Label = new System.Windows.Forms.Label();
			this.Tools_obviRoWinCoreVersionValue_Label = new System.Windows.Forms.Label();
			this.Tools_InformationResources_GroupBox = new System.Windows.Forms.GroupBox();
			this.Tools_obviRoHelp_Button = new Button();
			this.Tools_obviRoHelp_TextBox = new System.Windows.Forms.TextBox();
			this.Tools_TechSupport_Button = new Button();
			this.Tools_TechSupport_TextBox = new System.Windows.Forms.TextBox();
			this.Tools_CheckForUpdates_Button = new Button();
			this.Tools_CheckForUpdates_TextBox = new System.Windows.Forms.TextBox();
			this.Tools_obviRoRepair_Button = new Button();
			this.Tools_obviRoRepair_TextBox = new System.Windows.Forms.TextBox();
			this.Tools_RestoreDefaults_Button = new Button();
			this.CfgMgt_UserCfgListBox = new System.Windows.Forms.ListBox();
			this.CfgMgt_RunningProgramsListBox = new System.Windows.Forms.ListBox();
			this.CfgMgt_FinderToolPictureBox = new System.Windows.Forms.PictureBox();
			this.CfgMgt_BrowseToExecutableButton = new Button();
			this.CfgMgt_ExecutableNameTextBox = new System.Windows.Forms.TextBox();
			this.CfgMgt_CfgNameTextBox = new System.Windows.Forms.TextBox();
			this.CfgMgt_TransportComboBox = new System.Windows.Forms.ComboBox();
			this.CfgMgt_QualifiersButton = new Button();
			this.ActionsListsGroupBox = new System.Windows.Forms.GroupBox();
			this.CfgMgt_AxisActionsCheckedListBox = new System.Windows.Forms.CheckedListBox();
			this.CfgMgt_ButtonActionsCheckedListBox = new System.Windows.Forms.CheckedListBox();
			this.CfgMgt_SaveButton = new Button();
			this.CfgMgt_DeleteButton = new Button();
			this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			((System.ComponentModel.ISupportInitialize)(this._tortaNorFormBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonActionTypesListBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonActionsListViewBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.deviceInfoListBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.categorizedListBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.remoteServerConfigurationBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.axisActionTypesListBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Speed_TrackBar)).BeginInit();
			this.SuspendLayout();
			this.buttonActionTypesListBindingSource.DataSource = typeof(ButtonActionTypesList);
			this.buttonActionsListViewBindingSource.DataSource = typeof(ButtonActionsListView);
			this.deviceInfoListBindingSource.DataSource = typeof(DeviceInfoList);
			this.categorizedListBindingSource.DataSource = typeof(CategorizedList);
			this.remoteServerConfigurationBindingSource.DataSource = typeof(RemoteServerConfiguration);
			this.axisActionTypesListBindingSource.DataSource = typeof(AxisActionTypesList);
			// motionPage
			this.motionPage.Name = "motionPage";
			this.motionPage.Text = "Motion";
			this.motionPage.Padding = new System.Windows.Forms.Padding(3);
			this.motionPage.UseVisualStyleBackColor = true;
			// advancedMotionPage
			this.advancedMotionPage.Name = "advancedMotionPage";
			this.advancedMotionPage.Text = "Advanced Motion";
			this.advancedMotionPage.Padding = new System.Windows.Forms.Padding(3);
			this.advancedMotionPage.UseVisualStyleBackColor = true;
			// buttonsPage
			this.buttonsPage.Name = "buttonsPage";
			this.buttonsPage.Text = "Buttons";
			this.buttonsPage.Padding = new System.Windows.Forms.Padding(3);
			this.buttonsPage.UseVisualStyleBackColor = true;
			// touchPage
			this.touchPage.Name = "touchPage";
			this.touchPage.Text = "Touch";
			this.touchPage.Padding = new System.Windows.Forms.Padding(3);
			this.touchPage.UseVisualStyleBackColor = true;
			// toolsPage
			this.toolsPage.Name = "toolsPage";
			this.toolsPage.Text = "Tools";
			this.toolsPage.Padding = new System.Windows.Forms.Padding(3);
			this.toolsPage.UseVisualStyleBackColor = true;
			// CfgManagementPage
			this.CfgManagementPage.Name = "CfgManagementPage";
			this.CfgManagementPage.Text = "Profiles";
			this.CfgManagementPage.Padding = new System.Windows.Forms.Padding(3);
			this.CfgManagementPage.UseVisualStyleBackColor = true;
			// SelectAppProfile_Label
			this.SelectAppProfile_Label.Name = "SelectAppProfile_Label";
			this.SelectAppProfile_Label.Location = new System.Drawing.Point(12, 12);
			this.SelectAppProfile_Label.Size = new System.Drawing.Size(110, 16);
			this.SelectAppProfile_Label.Text = "Application profile:";
			this.Controls.Add(this.SelectAppProfile_Label);
			// CurrentCfgName_ComboBox
			this.CurrentCfgName_ComboBox.Name = "CurrentCfgName_ComboBox";
			this.CurrentCfgName_ComboBox.Location = new System.Drawing.Point(128, 8);
			this.CurrentCfgName_ComboBox.Size = new System.Drawing.Size(300, 21);
			this.CurrentCfgName_ComboBox.DataSource = this.categorizedListBindingSource;
			this.CurrentCfgName_ComboBox.DisplayMember = "DisplayName";
			this.CurrentCfgName_ComboBox.ValueMember = "DisplayNameID";
			this.CurrentCfgName_ComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.CurrentCfgName_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CurrentCfgName_ComboBox.DropDownHeight = 400;
			this.Controls.Add(this.CurrentCfgName_ComboBox);
			// ManageProfiles_Button
			this.ManageProfiles_Button.Name = "ManageProfiles_Button";
			this.ManageProfiles_Button.Location = new System.Drawing.Point(440, 6);
			this.ManageProfiles_Button.Size = new System.Drawing.Size(148, 25);
			this.ManageProfiles_Button.Text = "Manage Profiles...";
			this.Controls.Add(this.ManageProfiles_Button);
			// CurrentDevice_ComboBox
			this.CurrentDevice_ComboBox.Name = "CurrentDevice_ComboBox";
			this.CurrentDevice_ComboBox.Location = new System.Drawing.Point(128, 36);
			this.CurrentDevice_ComboBox.Size = new System.Drawing.Size(300, 21);
			this.CurrentDevice_ComboBox.DataSource = this.deviceInfoListBindingSource;
			this.CurrentDevice_ComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.CurrentDevice_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Controls.Add(this.CurrentDevice_ComboBox);
			// BatteryStatus
			this.BatteryStatus.Name = "BatteryStatus";
			this.BatteryStatus.Location = new System.Drawing.Point(440, 36);
			this.BatteryStatus.Size = new System.Drawing.Size(85, 22);
			this.Controls.Add(this.BatteryStatus);
			// tabControl
			this.tabControl.Name = "tabControl";
			this.tabControl.Location = new System.Drawing.Point(8, 66);
			this.tabControl.Size = new System.Drawing.Size(584, 512);
			this.Controls.Add(this.tabControl);
			// Apply_Button
			this.Apply_Button.Name = "Apply_Button";
			this.Apply_Button.Location = new System.Drawing.Point(508, 584);
			this.Apply_Button.Size = new System.Drawing.Size(84, 26);
			this.Apply_Button.Text = "Apply";
			this.Controls.Add(this.Apply_Button);
			// Cancel_Button
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.Location = new System.Drawing.Point(418, 584);
			this.Cancel_Button.Size = new System.Drawing.Size(84, 26);
			this.Cancel_Button.Text = "Cancel";
			this.Controls.Add(this.Cancel_Button);
			// OK_Button
			this.OK_Button.Name = "OK_Button";
			this.OK_Button.Location = new System.Drawing.Point(328, 584);
			this.OK_Button.Size = new System.Drawing.Size(84, 26);
			this.OK_Button.Text = "OK";
			this.Controls.Add(this.OK_Button);
			// statusStrip
			this.statusStrip.Name = "statusStrip";
			this.Controls.Add(this.statusStrip);
			// Speed_GroupBox
			this.Speed_GroupBox.Name = "Speed_GroupBox";
			this.Speed_GroupBox.Location = new System.Drawing.Point(8, 8);
			this.Speed_GroupBox.Size = new System.Drawing.Size(556, 112);
			this.Speed_GroupBox.Text = "Speed";
			this.motionPage.Controls.Add(this.Speed_GroupBox);
			// SpeedTop_Label
			this.SpeedTop_Label.Name = "SpeedTop_Label";
			this.SpeedTop_Label.Location = new System.Drawing.Point(12, 20);
			this.SpeedTop_Label.Size = new System.Drawing.Size(532, 16);
			this.SpeedTop_Label.Text = "Overall speed";
			this.Speed_GroupBox.Controls.Add(this.SpeedTop_Label);
			// Speed_TrackBar
			this.Speed_TrackBar.Name = "Speed_TrackBar";
			this.Speed_TrackBar.Location = new System.Drawing.Point(12, 38);
			this.Speed_TrackBar.Size = new System.Drawing.Size(532, 45);
			this.Speed_GroupBox.Controls.Add(this.Speed_TrackBar);
			// SpeedSlow_Label
			this.SpeedSlow_Label.Name = "SpeedSlow_Label";
			this.SpeedSlow_Label.Location = new System.Drawing.Point(12, 86);
			this.SpeedSlow_Label.Size = new System.Drawing.Size(100, 16);
			this.SpeedSlow_Label.Text = "Slow";
			this.Speed_GroupBox.Controls.Add(this.SpeedSlow_Label);
			// SpeedFast_Label
			this.SpeedFast_Label.Name = "SpeedFast_Label";
			this.SpeedFast_Label.Location = new System.Drawing.Point(444, 86);
			this.SpeedFast_Label.Size = new System.Drawing.Size(100, 16);
			this.SpeedFast_Label.Text = "Fast";
			this.SpeedFast_Label.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.Speed_GroupBox.Controls.Add(this.SpeedFast_Label);
			// motionDetails
			this.motionDetails.Name = "motionDetails";
			this.motionDetails.Location = new System.Drawing.Point(8, 130);
			this.motionDetails.Size = new System.Drawing.Size(556, 290);
			this.motionPage.Controls.Add(this.motionDetails);
			// Calibrate_Button
			this.Calibrate_Button.Name = "Calibrate_Button";
			this.Calibrate_Button.Location = new System.Drawing.Point(8, 436);
			this.Calibrate_Button.Size = new System.Drawing.Size(120, 26);
			this.Calibrate_Button.Text = "Calibrate";
			this.motionPage.Controls.Add(this.Calibrate_Button);
			// motionPage_RestoreDefaults_Button
			this.motionPage_RestoreDefaults_Button.Name = "motionPage_RestoreDefaults_Button";
			this.motionPage_RestoreDefaults_Button.Location = new System.Drawing.Point(444, 436);
			this.motionPage_RestoreDefaults_Button.Size = new System.Drawing.Size(120, 26);
			this.motionPage_RestoreDefaults_Button.Text = "Restore Defaults";
			this.motionPage.Controls.Add(this.motionPage_RestoreDefaults_Button);
			// AdvancedMotion_Step1_Label
			this.AdvancedMotion_Step1_Label.Name = "AdvancedMotion_Step1_Label";
			this.AdvancedMotion_Step1_Label.Location = new System.Drawing.Point(8, 8);
			this.AdvancedMotion_Step1_Label.Size = new System.Drawing.Size(16, 16);
			this.AdvancedMotion_Step1_Label.Text = "1";
			this.advancedMotionPage.Controls.Add(this.AdvancedMotion_Step1_Label);
			// AdvancedMotion_SelectAxis_Label
			this.AdvancedMotion_SelectAxis_Label.Name = "AdvancedMotion_SelectAxis_Label";
			this.AdvancedMotion_SelectAxis_Label.Location = new System.Drawing.Point(28, 8);
			this.AdvancedMotion_SelectAxis_Label.Size = new System.Drawing.Size(176, 16);
			this.AdvancedMotion_SelectAxis_Label.Text = "Select an axis:";
			this.advancedMotionPage.Controls.Add(this.AdvancedMotion_SelectAxis_Label);
			// AdvancedMotion_SelectAxisTable
			this.AdvancedMotion_SelectAxisTable.Name = "AdvancedMotion_SelectAxisTable";
			this.AdvancedMotion_SelectAxisTable.Location = new System.Drawing.Point(8, 30);
			this.AdvancedMotion_SelectAxisTable.Size = new System.Drawing.Size(196, 387);
			this.advancedMotionPage.Controls.Add(this.AdvancedMotion_SelectAxisTable);
			// AdvancedMotion_Step2_Label
			this.AdvancedMotion_Step2_Label.Name = "AdvancedMotion_Step2_Label";
			this.AdvancedMotion_Step2_Label.Location = new System.Drawing.Point(214, 8);
			this.AdvancedMotion_Step2_Label.Size = new System.Drawing.Size(16, 16);
			this.AdvancedMotion_Step2_Label.Text = "2";
			this.advancedMotionPage.Controls.Add(this.AdvancedMotion_Step2_Label);
			// AdvancedMotion_SelectFunction_Label
			this.AdvancedMotion_SelectFunction_Label.Name = "AdvancedMotion_SelectFunction_Label";
			this.AdvancedMotion_SelectFunction_Label.Location = new System.Drawing.Point(234, 8);
			this.AdvancedMotion_SelectFunction_Label.Size = new System.Drawing.Size(130, 16);
			this.AdvancedMotion_SelectFunction_Label.Text = "Select a function:";
			this.advancedMotionPage.Controls.Add(this.AdvancedMotion_SelectFunction_Label);
			// AdvancedMotion_AxisActionTypes_ComboBox
			this.AdvancedMotion_AxisActionTypes_ComboBox.Name = "AdvancedMotion_AxisActionTypes_ComboBox";
			this.AdvancedMotion_AxisActionTypes_ComboBox.Location = new System.Drawing.Point(370, 5);
			this.AdvancedMotion_AxisActionTypes_ComboBox.Size = new System.Drawing.Size(194, 21);
			this.AdvancedMotion_AxisActionTypes_ComboBox.DataSource = this.axisActionTypesListBindingSource;
			this.AdvancedMotion_AxisActionTypes_ComboBox.DisplayMember = "LocalizedType";
			this.AdvancedMotion_AxisActionTypes_ComboBox.ValueMember = "Type";
			this.AdvancedMotion_AxisActionTypes_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.advancedMotionPage.Controls.Add(this.AdvancedMotion_AxisActionTypes_ComboBox);
			// AdvancedMotion_DetailsGroupBox
			this.AdvancedMotion_DetailsGroupBox.Name = "AdvancedMotion_DetailsGroupBox";
			this.AdvancedMotion_DetailsGroupBox.Location = new System.Drawing.Point(214, 34);
			this.AdvancedMotion_DetailsGroupBox.Size = new System.Drawing.Size(350, 383);
			this.AdvancedMotion_DetailsGroupBox.Text = "Details";
			this.advancedMotionPage.Controls.Add(this.AdvancedMotion_DetailsGroupBox);
			// AdvancedMotion_TableLayoutPanel
			this.AdvancedMotion_TableLayoutPanel.Name = "AdvancedMotion_TableLayoutPanel";
			this.AdvancedMotion_TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AdvancedMotion_DetailsGroupBox.Controls.Add(this.AdvancedMotion_TableLayoutPanel);
			// AdvancedMotion_PosHalfAxis_KeystrokeAxisParams
			this.AdvancedMotion_PosHalfAxis_KeystrokeAxisParams.Name = "AdvancedMotion_PosHalfAxis_KeystrokeAxisParams";
			this.AdvancedMotion_PosHalfAxis_KeystrokeAxisParams.Location = new System.Drawing.Point(214, 34);
			this.AdvancedMotion_PosHalfAxis_KeystrokeAxisParams.Size = new System.Drawing.Size(172, 383);
			this.AdvancedMotion_PosHalfAxis_KeystrokeAxisParams.Visible = false;
			this.advancedMotionPage.Controls.Add(this.AdvancedMotion_PosHalfAxis_KeystrokeAxisParams);
			// AdvancedMotion_NegHalfAxis_KeystrokeAxisParams
			this.AdvancedMotion_NegHalfAxis_KeystrokeAxisParams.Name = "AdvancedMotion_NegHalfAxis_KeystrokeAxisParams";
			this.AdvancedMotion_NegHalfAxis_KeystrokeAxisParams.Location = new System.Drawing.Point(392, 34);
			this.AdvancedMotion_NegHalfAxis_KeystrokeAxisParams.Size = new System.Drawing.Size(172, 383);
			this.AdvancedMotion_NegHalfAxis_KeystrokeAxisParams.Visible = false;
			this.advancedMotionPage.Controls.Add(this.AdvancedMotion_NegHalfAxis_KeystrokeAxisParams);
			// AdvancedMotion_RestoreDefaults_Button
			this.AdvancedMotion_RestoreDefaults_Button.Name = "AdvancedMotion_RestoreDefaults_Button";
			this.AdvancedMotion_RestoreDefaults_Button.Location = new System.Drawing.Point(444, 436);
			this.AdvancedMotion_RestoreDefaults_Button.Size = new System.Drawing.Size(120, 26);
			this.AdvancedMotion_RestoreDefaults_Button.Text = "Restore Defaults";
			this.advancedMotionPage.Controls.Add(this.AdvancedMotion_RestoreDefaults_Button);
			// Buttons_Step1_Label
			this.Buttons_Step1_Label.Name = "Buttons_Step1_Label";
			this.Buttons_Step1_Label.Location = new System.Drawing.Point(8, 8);
			this.Buttons_Step1_Label.Size = new System.Drawing.Size(16, 16);
			this.Buttons_Step1_Label.Text = "1";
			this.buttonsPage.Controls.Add(this.Buttons_Step1_Label);
			// Buttons_SelectButton_Label
			this.Buttons_SelectButton_Label.Name = "Buttons_SelectButton_Label";
			this.Buttons_SelectButton_Label.Location = new System.Drawing.Point(28, 8);
			this.Buttons_SelectButton_Label.Size = new System.Drawing.Size(276, 16);
			this.Buttons_SelectButton_Label.Text = "Select a button:";
			this.buttonsPage.Controls.Add(this.Buttons_SelectButton_Label);
			// Buttons_AssignedActions_Table
			this.Buttons_AssignedActions_Table.Name = "Buttons_AssignedActions_Table";
			this.Buttons_AssignedActions_Table.Location = new System.Drawing.Point(8, 30);
			this.Buttons_AssignedActions_Table.Size = new System.Drawing.Size(296, 250);
			this.buttonsPage.Controls.Add(this.Buttons_AssignedActions_Table);
			// Buttons_Device_PictureBox
			this.Buttons_Device_PictureBox.Name = "Buttons_Device_PictureBox";
			this.Buttons_Device_PictureBox.Location = new System.Drawing.Point(314, 30);
			this.Buttons_Device_PictureBox.Size = new System.Drawing.Size(250, 250);
			this.Buttons_Device_PictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.Buttons_Device_PictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.buttonsPage.Controls.Add(this.Buttons_Device_PictureBox);
			// Buttons_Step2_Label
			this.Buttons_Step2_Label.Name = "Buttons_Step2_Label";
			this.Buttons_Step2_Label.Location = new System.Drawing.Point(8, 292);
			this.Buttons_Step2_Label.Size = new System.Drawing.Size(16, 16);
			this.Buttons_Step2_Label.Text = "2";
			this.buttonsPage.Controls.Add(this.Buttons_Step2_Label);
			// Buttons_SelectFunction_Label
			this.Buttons_SelectFunction_Label.Name = "Buttons_SelectFunction_Label";
			this.Buttons_SelectFunction_Label.Location = new System.Drawing.Point(28, 292);
			this.Buttons_SelectFunction_Label.Size = new System.Drawing.Size(150, 16);
			this.Buttons_SelectFunction_Label.Text = "Select a function:";
			this.buttonsPage.Controls.Add(this.Buttons_SelectFunction_Label);
			// Buttons_ButtonActionTypes_ComboBox
			this.Buttons_ButtonActionTypes_ComboBox.Name = "Buttons_ButtonActionTypes_ComboBox";
			this.Buttons_ButtonActionTypes_ComboBox.Location = new System.Drawing.Point(184, 289);
			this.Buttons_ButtonActionTypes_ComboBox.Size = new System.Drawing.Size(220, 21);
			this.Buttons_ButtonActionTypes_ComboBox.DataSource = this.buttonActionTypesListBindingSource;
			this.Buttons_ButtonActionTypes_ComboBox.DisplayMember = "LocalizedType";
			this.Buttons_ButtonActionTypes_ComboBox.ValueMember = "Type";
			this.Buttons_ButtonActionTypes_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.buttonsPage.Controls.Add(this.Buttons_ButtonActionTypes_ComboBox);
			// Buttons_Actions_FlowLayoutPanel
			this.Buttons_Actions_FlowLayoutPanel.Name = "Buttons_Actions_FlowLayoutPanel";
			this.Buttons_Actions_FlowLayoutPanel.Location = new System.Drawing.Point(8, 316);
			this.Buttons_Actions_FlowLayoutPanel.Size = new System.Drawing.Size(556, 112);
			this.buttonsPage.Controls.Add(this.Buttons_Actions_FlowLayoutPanel);
			// Buttons_ButtonActions_ListBox
			this.Buttons_ButtonActions_ListBox.Name = "Buttons_ButtonActions_ListBox";
			this.Buttons_ButtonActions_ListBox.Location = new System.Drawing.Point(0, 0);
			this.Buttons_ButtonActions_ListBox.Size = new System.Drawing.Size(396, 108);
			this.Buttons_ButtonActions_ListBox.DataSource = this.buttonActionsListViewBindingSource;
			this.Buttons_ButtonActions_ListBox.DisplayMember = "LocalizedName";
			this.Buttons_ButtonActions_ListBox.ValueMember = "ID";
			this.Buttons_ButtonActions_ListBox.Margin = new System.Windows.Forms.Padding(0);
			this.Buttons_Actions_FlowLayoutPanel.Controls.Add(this.Buttons_ButtonActions_ListBox);
			// Buttons_ManageActions_Button
			this.Buttons_ManageActions_Button.Name = "Buttons_ManageActions_Button";
			this.Buttons_ManageActions_Button.Location = new System.Drawing.Point(0, 0);
			this.Buttons_ManageActions_Button.Size = new System.Drawing.Size(148, 26);
			this.Buttons_ManageActions_Button.Text = "Manage...";
			this.Buttons_ManageActions_Button.Visible = false;
			this.Buttons_Actions_FlowLayoutPanel.Controls.Add(this.Buttons_ManageActions_Button);
			// Buttons_CantEditThis_Label
			this.Buttons_CantEditThis_Label.Name = "Buttons_CantEditThis_Label";
			this.Buttons_CantEditThis_Label.Location = new System.Drawing.Point(8, 316);
			this.Buttons_CantEditThis_Label.Size = new System.Drawing.Size(556, 80);
			this.Buttons_CantEditThis_Label.Visible = false;
			this.buttonsPage.Controls.Add(this.Buttons_CantEditThis_Label);
			// Buttons_UnlockReadOnlyButton
			this.Buttons_UnlockReadOnlyButton.Name = "Buttons_UnlockReadOnlyButton";
			this.Buttons_UnlockReadOnlyButton.Location = new System.Drawing.Point(8, 400);
			this.Buttons_UnlockReadOnlyButton.Size = new System.Drawing.Size(120, 26);
			this.Buttons_UnlockReadOnlyButton.Text = "Unlock";
			this.Buttons_UnlockReadOnlyButton.Visible = false;
			this.buttonsPage.Controls.Add(this.Buttons_UnlockReadOnlyButton);
			// Buttons_RestoreDefaults_Button
			this.Buttons_RestoreDefaults_Button.Name = "Buttons_RestoreDefaults_Button";
			this.Buttons_RestoreDefaults_Button.Location = new System.Drawing.Point(444, 436);
			this.Buttons_RestoreDefaults_Button.Size = new System.Drawing.Size(120, 26);
			this.Buttons_RestoreDefaults_Button.Text = "Restore Defaults";
			this.buttonsPage.Controls.Add(this.Buttons_RestoreDefaults_Button);
			// Touch_Enable_CheckBox
			this.Touch_Enable_CheckBox.Name = "Touch_Enable_CheckBox";
			this.Touch_Enable_CheckBox.Location = new System.Drawing.Point(12, 12);
			this.Touch_Enable_CheckBox.Size = new System.Drawing.Size(400, 20);
			this.Touch_Enable_CheckBox.Text = "Enable remote touch";
			this.touchPage.Controls.Add(this.Touch_Enable_CheckBox);
			// Touch_ServerName_Label
			this.Touch_ServerName_Label.Name = "Touch_ServerName_Label";
			this.Touch_ServerName_Label.Location = new System.Drawing.Point(12, 46);
			this.Touch_ServerName_Label.Size = new System.Drawing.Size(110, 16);
			this.Touch_ServerName_Label.Text = "Server name:";
			this.touchPage.Controls.Add(this.Touch_ServerName_Label);
			// Touch_ServerName_TextBox
			this.Touch_ServerName_TextBox.Name = "Touch_ServerName_TextBox";
			this.Touch_ServerName_TextBox.Location = new System.Drawing.Point(128, 43);
			this.Touch_ServerName_TextBox.Size = new System.Drawing.Size(240, 20);
			this.touchPage.Controls.Add(this.Touch_ServerName_TextBox);
			// Touch_Password_Label
			this.Touch_Password_Label.Name = "Touch_Password_Label";
			this.Touch_Password_Label.Location = new System.Drawing.Point(12, 76);
			this.Touch_Password_Label.Size = new System.Drawing.Size(110, 16);
			this.Touch_Password_Label.Text = "Password:";
			this.touchPage.Controls.Add(this.Touch_Password_Label);
			// Touch_Password_MaskedTextBox
			this.Touch_Password_MaskedTextBox.Name = "Touch_Password_MaskedTextBox";
			this.Touch_Password_MaskedTextBox.Location = new System.Drawing.Point(128, 73);
			this.Touch_Password_MaskedTextBox.Size = new System.Drawing.Size(240, 20);
			this.Touch_Password_MaskedTextBox.UseSystemPasswordChar = true;
			this.touchPage.Controls.Add(this.Touch_Password_MaskedTextBox);
			// Touch_RestoreDefaults_Button
			this.Touch_RestoreDefaults_Button.Name = "Touch_RestoreDefaults_Button";
			this.Touch_RestoreDefaults_Button.Location = new System.Drawing.Point(444, 436);
			this.Touch_RestoreDefaults_Button.Size = new System.Drawing.Size(120, 26);
			this.Touch_RestoreDefaults_Button.Text = "Restore Defaults";
			this.touchPage.Controls.Add(this.Touch_RestoreDefaults_Button);
			// Tools_Device_GroupBox
			this.Tools_Device_GroupBox.Name = "Tools_Device_GroupBox";
			this.Tools_Device_GroupBox.Location = new System.Drawing.Point(8, 8);
			this.Tools_Device_GroupBox.Size = new System.Drawing.Size(556, 96);
			this.Tools_Device_GroupBox.Text = "Device";
			this.toolsPage.Controls.Add(this.Tools_Device_GroupBox);
			// Tools_LEDsEnabled_CheckBox
			this.Tools_LEDsEnabled_CheckBox.Name = "Tools_LEDsEnabled_CheckBox";
			this.Tools_LEDsEnabled_CheckBox.Location = new System.Drawing.Point(12, 20);
			this.Tools_LEDsEnabled_CheckBox.Size = new System.Drawing.Size(260, 20);
			this.Tools_LEDsEnabled_CheckBox.Text = "LEDs on";
			this.Tools_Device_GroupBox.Controls.Add(this.Tools_LEDsEnabled_CheckBox);
			// Tools_OSDEnabled_CheckBox
			this.Tools_OSDEnabled_CheckBox.Name = "Tools_OSDEnabled_CheckBox";
			this.Tools_OSDEnabled_CheckBox.Location = new System.Drawing.Point(284, 20);
			this.Tools_OSDEnabled_CheckBox.Size = new System.Drawing.Size(260, 20);
			this.Tools_OSDEnabled_CheckBox.Text = "On-screen display";
			this.Tools_Device_GroupBox.Controls.Add(this.Tools_OSDEnabled_CheckBox);
			// Tools_DebugLog_CheckBox
			this.Tools_DebugLog_CheckBox.Name = "Tools_DebugLog_CheckBox";
			this.Tools_DebugLog_CheckBox.Location = new System.Drawing.Point(12, 46);
			this.Tools_DebugLog_CheckBox.Size = new System.Drawing.Size(20, 20);
			this.Tools_Device_GroupBox.Controls.Add(this.Tools_DebugLog_CheckBox);
			// Tools_DebugLog_Label
			this.Tools_DebugLog_Label.Name = "Tools_DebugLog_Label";
			this.Tools_DebugLog_Label.Location = new System.Drawing.Point(32, 48);
			this.Tools_DebugLog_Label.Size = new System.Drawing.Size(400, 16);
			this.Tools_DebugLog_Label.Text = "Write a debug log";
			this.Tools_Device_GroupBox.Controls.Add(this.Tools_DebugLog_Label);
			// Tools_HardwareInformation_GroupBox
			this.Tools_HardwareInformation_GroupBox.Name = "Tools_HardwareInformation_GroupBox";
			this.Tools_HardwareInformation_GroupBox.Location = new System.Drawing.Point(8, 110);
			this.Tools_HardwareInformation_GroupBox.Size = new System.Drawing.Size(274, 70);
			this.Tools_HardwareInformation_GroupBox.Text = "Hardware";
			this.toolsPage.Controls.Add(this.Tools_HardwareInformation_GroupBox);
			// Tools_YourDevice_Label
			this.Tools_YourDevice_Label.Name = "Tools_YourDevice_Label";
			this.Tools_YourDevice_Label.Location = new System.Drawing.Point(10, 20);
			this.Tools_YourDevice_Label.Size = new System.Drawing.Size(90, 16);
			this.Tools_YourDevice_Label.Text = "Device:";
			this.Tools_HardwareInformation_GroupBox.Controls.Add(this.Tools_YourDevice_Label);
			// Tools_YourDeviceValue_Label
			this.Tools_YourDeviceValue_Label.Name = "Tools_YourDeviceValue_Label";
			this.Tools_YourDeviceValue_Label.Location = new System.Drawing.Point(104, 20);
			this.Tools_YourDeviceValue_Label.Size = new System.Drawing.Size(164, 16);
			this.Tools_HardwareInformation_GroupBox.Controls.Add(this.Tools_YourDeviceValue_Label);
			// Tools_FirmwareVersion_Label
			this.Tools_FirmwareVersion_Label.Name = "Tools_FirmwareVersion_Label";
			this.Tools_FirmwareVersion_Label.Location = new System.Drawing.Point(10, 42);
			this.Tools_FirmwareVersion_Label.Size = new System.Drawing.Size(90, 16);
			this.Tools_FirmwareVersion_Label.Text = "Firmware:";
			this.Tools_HardwareInformation_GroupBox.Controls.Add(this.Tools_FirmwareVersion_Label);
			// Tools_FirmwareVersionValue_Label
			this.Tools_FirmwareVersionValue_Label.Name = "Tools_FirmwareVersionValue_Label";
			this.Tools_FirmwareVersionValue_Label.Location = new System.Drawing.Point(104, 42);
			this.Tools_FirmwareVersionValue_Label.Size = new System.Drawing.Size(164, 16);
			this.Tools_HardwareInformation_GroupBox.Controls.Add(this.Tools_FirmwareVersionValue_Label);
			// Tools_SoftwareInformation_GroupBox
			this.Tools_SoftwareInformation_GroupBox.Name = "Tools_SoftwareInformation_GroupBox";
			this.Tools_SoftwareInformation_GroupBox.Location = new System.Drawing.Point(290, 110);
			this.Tools_SoftwareInformation_GroupBox.Size = new System.Drawing.Size(274, 70);
			this.Tools_SoftwareInformation_GroupBox.Text = "Software";
			this.toolsPage.Controls.Add(this.Tools_SoftwareInformation_GroupBox);
			// Tools_obviRoWareVersion_Label
			this.Tools_obviRoWareVersion_Label.Name = "Tools_obviRoWareVersion_Label";
			this.Tools_obviRoWareVersion_Label.Location = new System.Drawing.Point(10, 20);
			this.Tools_obviRoWareVersion_Label.Size = new System.Drawing.Size(100, 16);
			this.Tools_obviRoWareVersion_Label.Text = "obviRoWare:";
			this.Tools_SoftwareInformation_GroupBox.Controls.Add(this.Tools_obviRoWareVersion_Label);
			// Tools_obviRoWareVersionValue_Label
			this.Tools_obviRoWareVersionValue_Label.Name = "Tools_obviRoWareVersionValue_Label";
			this.Tools_obviRoWareVersionValue_Label.Location = new System.Drawing.Point(114, 20);
			this.Tools_obviRoWareVersionValue_Label.Size = new System.Drawing.Size(154, 16);
			this.Tools_SoftwareInformation_GroupBox.Controls.Add(this.Tools_obviRoWareVersionValue_Label);
			// Tools_obviRoWinCoreVersion_Label
			this.Tools_obviRoWinCoreVersion_Label.Name = "Tools_obviRoWinCoreVersion_Label";
			this.Tools_obviRoWinCoreVersion_Label.Location = new System.Drawing.Point(10, 42);
			this.Tools_obviRoWinCoreVersion_Label.Size = new System.Drawing.Size(100, 16);
			this.Tools_obviRoWinCoreVersion_Label.Text = "obviRoWinCore:";
			this.Tools_SoftwareInformation_GroupBox.Controls.Add(this.Tools_obviRoWinCoreVersion_Label);
			// Tools_obviRoWinCoreVersionValue_Label
			this.Tools_obviRoWinCoreVersionValue_Label.Name = "Tools_obviRoWinCoreVersionValue_Label";
			this.Tools_obviRoWinCoreVersionValue_Label.Location = new System.Drawing.Point(114, 42);
			this.Tools_obviRoWinCoreVersionValue_Label.Size = new System.Drawing.Size(154, 16);
			this.Tools_SoftwareInformation_GroupBox.Controls.Add(this.Tools_obviRoWinCoreVersionValue_Label);
			// Tools_InformationResources_GroupBox
			this.Tools_InformationResources_GroupBox.Name = "Tools_InformationResources_GroupBox";
			this.Tools_InformationResources_GroupBox.Location = new System.Drawing.Point(8, 186);
			this.Tools_InformationResources_GroupBox.Size = new System.Drawing.Size(556, 240);
			this.Tools_InformationResources_GroupBox.Text = "Information resources";
			this.toolsPage.Controls.Add(this.Tools_InformationResources_GroupBox);
			// Tools_obviRoHelp_Button
			this.Tools_obviRoHelp_Button.Name = "Tools_obviRoHelp_Button";
			this.Tools_obviRoHelp_Button.Location = new System.Drawing.Point(12, 20);
			this.Tools_obviRoHelp_Button.Size = new System.Drawing.Size(140, 26);
			this.Tools_obviRoHelp_Button.Text = "Help";
			this.Tools_InformationResources_GroupBox.Controls.Add(this.Tools_obviRoHelp_Button);
			// Tools_obviRoHelp_TextBox
			this.Tools_obviRoHelp_TextBox.Name = "Tools_obviRoHelp_TextBox";
			this.Tools_obviRoHelp_TextBox.Location = new System.Drawing.Point(160, 20);
			this.Tools_obviRoHelp_TextBox.Size = new System.Drawing.Size(384, 44);
			this.Tools_obviRoHelp_TextBox.Text = "Opens the help for this panel.";
			this.Tools_obviRoHelp_TextBox.Multiline = true;
			this.Tools_obviRoHelp_TextBox.ReadOnly = true;
			this.Tools_obviRoHelp_TextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Tools_obviRoHelp_TextBox.TabStop = false;
			this.Tools_InformationResources_GroupBox.Controls.Add(this.Tools_obviRoHelp_TextBox);
			// Tools_TechSupport_Button
			this.Tools_TechSupport_Button.Name = "Tools_TechSupport_Button";
			this.Tools_TechSupport_Button.Location = new System.Drawing.Point(12, 74);
			this.Tools_TechSupport_Button.Size = new System.Drawing.Size(140, 26);
			this.Tools_TechSupport_Button.Text = "Tech Support";
			this.Tools_InformationResources_GroupBox.Controls.Add(this.Tools_TechSupport_Button);
			// Tools_TechSupport_TextBox
			this.Tools_TechSupport_TextBox.Name = "Tools_TechSupport_TextBox";
			this.Tools_TechSupport_TextBox.Location = new System.Drawing.Point(160, 74);
			this.Tools_TechSupport_TextBox.Size = new System.Drawing.Size(384, 44);
			this.Tools_TechSupport_TextBox.Text = "Opens the support web site.";
			this.Tools_TechSupport_TextBox.Multiline = true;
			this.Tools_TechSupport_TextBox.ReadOnly = true;
			this.Tools_TechSupport_TextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Tools_TechSupport_TextBox.TabStop = false;
			this.Tools_InformationResources_GroupBox.Controls.Add(this.Tools_TechSupport_TextBox);
			// Tools_CheckForUpdates_Button
			this.Tools_CheckForUpdates_Button.Name = "Tools_CheckForUpdates_Button";
			this.Tools_CheckForUpdates_Button.Location = new System.Drawing.Point(12, 128);
			this.Tools_CheckForUpdates_Button.Size = new System.Drawing.Size(140, 26);
			this.Tools_CheckForUpdates_Button.Text = "Check for Updates";
			this.Tools_InformationResources_GroupBox.Controls.Add(this.Tools_CheckForUpdates_Button);
			// Tools_CheckForUpdates_TextBox
			this.Tools_CheckForUpdates_TextBox.Name = "Tools_CheckForUpdates_TextBox";
			this.Tools_CheckForUpdates_TextBox.Location = new System.Drawing.Point(160, 128);
			this.Tools_CheckForUpdates_TextBox.Size = new System.Drawing.Size(384, 44);
			this.Tools_CheckForUpdates_TextBox.Text = "Looks for a newer version of the software.";
			this.Tools_CheckForUpdates_TextBox.Multiline = true;
			this.Tools_CheckForUpdates_TextBox.ReadOnly = true;
			this.Tools_CheckForUpdates_TextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Tools_CheckForUpdates_TextBox.TabStop = false;
			this.Tools_InformationResources_GroupBox.Controls.Add(this.Tools_CheckForUpdates_TextBox);
			// Tools_obviRoRepair_Button
			this.Tools_obviRoRepair_Button.Name = "Tools_obviRoRepair_Button";
			this.Tools_obviRoRepair_Button.Location = new System.Drawing.Point(12, 182);
			this.Tools_obviRoRepair_Button.Size = new System.Drawing.Size(140, 26);
			this.Tools_obviRoRepair_Button.Text = "Repair";
			this.Tools_InformationResources_GroupBox.Controls.Add(this.Tools_obviRoRepair_Button);
			// Tools_obviRoRepair_TextBox
			this.Tools_obviRoRepair_TextBox.Name = "Tools_obviRoRepair_TextBox";
			this.Tools_obviRoRepair_TextBox.Location = new System.Drawing.Point(160, 182);
			this.Tools_obviRoRepair_TextBox.Size = new System.Drawing.Size(384, 44);
			this.Tools_obviRoRepair_TextBox.Text = "Repairs the installation.";
			this.Tools_obviRoRepair_TextBox.Multiline = true;
			this.Tools_obviRoRepair_TextBox.ReadOnly = true;
			this.Tools_obviRoRepair_TextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Tools_obviRoRepair_TextBox.TabStop = false;
			this.Tools_InformationResources_GroupBox.Controls.Add(this.Tools_obviRoRepair_TextBox);
			// Tools_RestoreDefaults_Button
			this.Tools_RestoreDefaults_Button.Name = "Tools_RestoreDefaults_Button";
			this.Tools_RestoreDefaults_Button.Location = new System.Drawing.Point(444, 436);
			this.Tools_RestoreDefaults_Button.Size = new System.Drawing.Size(120, 26);
			this.Tools_RestoreDefaults_Button.Text = "Restore Defaults";
			this.toolsPage.Controls.Add(this.Tools_RestoreDefaults_Button);
			// CfgMgt_UserCfgListBox
			this.CfgMgt_UserCfgListBox.Name = "CfgMgt_UserCfgListBox";
			this.CfgMgt_UserCfgListBox.Location = new System.Drawing.Point(8, 26);
			this.CfgMgt_UserCfgListBox.Size = new System.Drawing.Size(270, 77);
			this.CfgManagementPage.Controls.Add(this.CfgMgt_UserCfgListBox);
			this.CfgManagementPage.Controls.Add(new System.Windows.Forms.Label() { Text = "User profiles:", Location = new System.Drawing.Point(8, 8), Size = new System.Drawing.Size(270, 16) });
			// CfgMgt_RunningProgramsListBox
			this.CfgMgt_RunningProgramsListBox.Name = "CfgMgt_RunningProgramsListBox";
			this.CfgMgt_RunningProgramsListBox.Location = new System.Drawing.Point(286, 26);
			this.CfgMgt_RunningProgramsListBox.Size = new System.Drawing.Size(270, 77);
			this.CfgManagementPage.Controls.Add(this.CfgMgt_RunningProgramsListBox);
			this.CfgManagementPage.Controls.Add(new System.Windows.Forms.Label() { Text = "Running programs:", Location = new System.Drawing.Point(286, 8), Size = new System.Drawing.Size(270, 16) });
			// CfgMgt_FinderToolPictureBox
			this.CfgMgt_FinderToolPictureBox.Name = "CfgMgt_FinderToolPictureBox";
			this.CfgMgt_FinderToolPictureBox.Location = new System.Drawing.Point(8, 110);
			this.CfgMgt_FinderToolPictureBox.Size = new System.Drawing.Size(32, 32);
			this.CfgManagementPage.Controls.Add(this.CfgMgt_FinderToolPictureBox);
			// CfgMgt_BrowseToExecutableButton
			this.CfgMgt_BrowseToExecutableButton.Name = "CfgMgt_BrowseToExecutableButton";
			this.CfgMgt_BrowseToExecutableButton.Location = new System.Drawing.Point(48, 112);
			this.CfgMgt_BrowseToExecutableButton.Size = new System.Drawing.Size(100, 26);
			this.CfgMgt_BrowseToExecutableButton.Text = "Browse...";
			this.CfgManagementPage.Controls.Add(this.CfgMgt_BrowseToExecutableButton);
			// CfgMgt_ExecutableNameTextBox
			this.CfgMgt_ExecutableNameTextBox.Name = "CfgMgt_ExecutableNameTextBox";
			this.CfgMgt_ExecutableNameTextBox.Location = new System.Drawing.Point(156, 115);
			this.CfgMgt_ExecutableNameTextBox.Size = new System.Drawing.Size(400, 20);
			this.CfgManagementPage.Controls.Add(this.CfgMgt_ExecutableNameTextBox);
			// CfgMgt_CfgNameTextBox
			this.CfgMgt_CfgNameTextBox.Name = "CfgMgt_CfgNameTextBox";
			this.CfgMgt_CfgNameTextBox.Location = new System.Drawing.Point(156, 145);
			this.CfgMgt_CfgNameTextBox.Size = new System.Drawing.Size(400, 20);
			this.CfgManagementPage.Controls.Add(this.CfgMgt_CfgNameTextBox);
			this.CfgManagementPage.Controls.Add(new System.Windows.Forms.Label() { Text = "Profile name:", Location = new System.Drawing.Point(48, 148), Size = new System.Drawing.Size(100, 16) });
			// CfgMgt_TransportComboBox
			this.CfgMgt_TransportComboBox.Name = "CfgMgt_TransportComboBox";
			this.CfgMgt_TransportComboBox.Location = new System.Drawing.Point(156, 175);
			this.CfgMgt_TransportComboBox.Size = new System.Drawing.Size(200, 21);
			this.CfgMgt_TransportComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CfgManagementPage.Controls.Add(this.CfgMgt_TransportComboBox);
			this.CfgManagementPage.Controls.Add(new System.Windows.Forms.Label() { Text = "Transport:", Location = new System.Drawing.Point(48, 178), Size = new System.Drawing.Size(100, 16) });
			// CfgMgt_QualifiersButton
			this.CfgMgt_QualifiersButton.Name = "CfgMgt_QualifiersButton";
			this.CfgMgt_QualifiersButton.Location = new System.Drawing.Point(364, 173);
			this.CfgMgt_QualifiersButton.Size = new System.Drawing.Size(100, 26);
			this.CfgMgt_QualifiersButton.Text = "Qualifiers...";
			this.CfgManagementPage.Controls.Add(this.CfgMgt_QualifiersButton);
			// ActionsListsGroupBox
			this.ActionsListsGroupBox.Name = "ActionsListsGroupBox";
			this.ActionsListsGroupBox.Location = new System.Drawing.Point(8, 206);
			this.ActionsListsGroupBox.Size = new System.Drawing.Size(548, 200);
			this.ActionsListsGroupBox.Text = "Actions";
			this.CfgManagementPage.Controls.Add(this.ActionsListsGroupBox);
			// CfgMgt_AxisActionsCheckedListBox
			this.CfgMgt_AxisActionsCheckedListBox.Name = "CfgMgt_AxisActionsCheckedListBox";
			this.CfgMgt_AxisActionsCheckedListBox.Location = new System.Drawing.Point(8, 20);
			this.CfgMgt_AxisActionsCheckedListBox.Size = new System.Drawing.Size(260, 172);
			this.ActionsListsGroupBox.Controls.Add(this.CfgMgt_AxisActionsCheckedListBox);
			// CfgMgt_ButtonActionsCheckedListBox
			this.CfgMgt_ButtonActionsCheckedListBox.Name = "CfgMgt_ButtonActionsCheckedListBox";
			this.CfgMgt_ButtonActionsCheckedListBox.Location = new System.Drawing.Point(280, 20);
			this.CfgMgt_ButtonActionsCheckedListBox.Size = new System.Drawing.Size(260, 172);
			this.ActionsListsGroupBox.Controls.Add(this.CfgMgt_ButtonActionsCheckedListBox);
			// CfgMgt_SaveButton
			this.CfgMgt_SaveButton.Name = "CfgMgt_SaveButton";
			this.CfgMgt_SaveButton.Location = new System.Drawing.Point(350, 416);
			this.CfgMgt_SaveButton.Size = new System.Drawing.Size(100, 26);
			this.CfgMgt_SaveButton.Text = "Save";
			this.CfgManagementPage.Controls.Add(this.CfgMgt_SaveButton);
			// CfgMgt_DeleteButton
			this.CfgMgt_DeleteButton.Name = "CfgMgt_DeleteButton";
			this.CfgMgt_DeleteButton.Location = new System.Drawing.Point(456, 416);
			this.CfgMgt_DeleteButton.Size = new System.Drawing.Size(100, 26);
			this.CfgMgt_DeleteButton.Text = "Delete";
			this.CfgManagementPage.Controls.Add(this.CfgMgt_DeleteButton);
			this.Speed_ToolTip.SetToolTip(this.Speed_TrackBar, "Overall speed of the device");
			this.statusStrip.Items.Add(this.toolStripStatusLabel);
			this.toolStripStatusLabel.Name = "toolStripStatusLabel";
			this.Touch_Enable_CheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.remoteServerConfigurationBindingSource, "Enabled", true));
			this.tabControl.Controls.Add(this.motionPage);
			this.tabControl.Controls.Add(this.advancedMotionPage);
			this.tabControl.Controls.Add(this.buttonsPage);
			this.tabControl.Controls.Add(this.touchPage);
			this.tabControl.Controls.Add(this.toolsPage);
			// _tortaNorForm
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(600, 640);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.Name = "_tortaNorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "tortaNor";
			this.Shown += new System.EventHandler(this._tortaNorForm_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this._tortaNorForm_FormClosing);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this._tortaNorForm_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this._tortaNorForm_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this._tortaNorForm_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this._tortaNorForm_MouseUp);
			this.Apply_Button.Click += new System.EventHandler(this.applyButton_Click);
			this.OK_Button.Click += new System.EventHandler(this.OKButton_Click);
			this.Cancel_Button.Click += new System.EventHandler(this.cancelButton_Click);
			this.CurrentCfgName_ComboBox.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.CurrentCfgName_ComboBox_MeasureItem);
			this.CurrentCfgName_ComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.CurrentCfgName_ComboBox_DrawItem);
			this.CurrentCfgName_ComboBox.DropDown += new System.EventHandler(this.CurrentCfgName_ComboBox_DropDown);
			this.CurrentCfgName_ComboBox.SelectedIndexChanged += new System.EventHandler(this.CurrentCfgName_ComboBox_SelectedIndexChanged);
			this.CurrentCfgName_ComboBox.SelectedValueChanged += new System.EventHandler(this.CurrentCfgName_ComboBox_SelectedValueChanged);
			this.CurrentDevice_ComboBox.SelectedIndexChanged += new System.EventHandler(this.CurrentDevice_ComboBox_SelectedIndexChanged);
			this.CurrentDevice_ComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.CurrentDevice_ComboBox_DrawItem);
			this.CurrentDevice_ComboBox.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.CurrentDevice_ComboBox_MeasureItem);
			this.ManageProfiles_Button.Click += new System.EventHandler(this.ManageProfiles_Button_Click);
			this.motionPage.Paint += new System.Windows.Forms.PaintEventHandler(this.motionPage_Paint);
			this.motionPage.Enter += new System.EventHandler(this.motionPage_Enter);
			this.Speed_TrackBar.Scroll += new System.EventHandler(this.motionPage.Speed_TrackBar_Scroll);
			this.Calibrate_Button.Click += new System.EventHandler(this.Calibrate_Button_Click);
			this.motionPage_RestoreDefaults_Button.Click += new System.EventHandler(this.motionPageDefaultMotionButton_Click);
			this.advancedMotionPage.Paint += new System.Windows.Forms.PaintEventHandler(this.advancedMotionPage_Paint);
			this.advancedMotionPage.Enter += new System.EventHandler(this.advancedMotionPage_Enter);
			this.advancedMotionPage.Leave += new System.EventHandler(this.advancedMotionPage_Leave);
			this.AdvancedMotion_SelectAxisTable.SelectedAxisChanged += new SelectAxisTable.SelectedAxisChangedEventHandler(this.AdvancedMotion_SelectAxisTable_SelectedAxisChanged);
			this.AdvancedMotion_SelectAxisTable.Paint += new System.Windows.Forms.PaintEventHandler(this.AdvancedMotion_SelectAxisTable_Paint);
			this.AdvancedMotion_AxisActionTypes_ComboBox.SelectedValueChanged += new System.EventHandler(this.AdvancedMotion_AxisActionTypes_ComboBox_SelectedValueChanged);
			this.AdvancedMotion_NegHalfAxis_KeystrokeAxisParams.Load += new System.EventHandler(this.AdvancedMotion_NegHalfAxis_KeystrokeAxisParams_Load);
			this.AdvancedMotion_RestoreDefaults_Button.Click += new System.EventHandler(this.AdvancedMotion_RestoreDefaults_Button_Click);
			this.buttonsPage.Enter += new System.EventHandler(this.buttonsPage_Enter);
			this.buttonsPage.Leave += new System.EventHandler(this.buttonsPage_Leave);
			this.Buttons_AssignedActions_Table.SelectedValueChanged += new System.EventHandler(this.Buttons_AssignedActions_Table_SelectedValueChanged);
			this.Buttons_AssignedActions_Table.ButtonSelectionChanged += new SelectButtonTable.ButtonSelectionChangedEventHandler(this.Buttons_AssignedActions_Table_ButtonSelectionChanged);
			this.Buttons_ButtonActionTypes_ComboBox.SelectedValueChanged += new System.EventHandler(this.Buttons_ButtonActionTypes_ComboBox_SelectedValueChanged);
			this.Buttons_ButtonActions_ListBox.SelectedIndexChanged += new System.EventHandler(this.Buttons_ButtonActions_ListBox_SelectedIndexChanged);
			this.Buttons_ManageActions_Button.Click += new System.EventHandler(this.Buttons_ManageActions_Button_Click);
			this.Buttons_UnlockReadOnlyButton.Click += new System.EventHandler(this.Buttons_UnlockReadOnly_Button_Click);
			this.Buttons_RestoreDefaults_Button.Click += new System.EventHandler(this.Buttons_RestoreDefaults_Button_Click);
			this.Touch_Enable_CheckBox.CheckedChanged += new System.EventHandler(this.Touch_Enable_CheckBox_CheckedChanged);
			this.Touch_ServerName_TextBox.TextChanged += new System.EventHandler(this.Touch_ServerName_TextBox_TextChanged);
			this.Touch_ServerName_TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.Touch_ServerName_TextBox_Validating);
			this.Touch_Password_MaskedTextBox.TextChanged += new System.EventHandler(this.Touch_Password_MaskedTextBox_TextChanged);
			this.Touch_Password_MaskedTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.Touch_Password_MaskedTextBox_Validating);
			// Bound after the Validating handlers: Mono runs a binding's own Validating handler, which
			// writes the text to the source, in the order the handlers were added.
			this.Touch_ServerName_TextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.remoteServerConfigurationBindingSource, "ServiceName", true));
			this.Touch_Password_MaskedTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.remoteServerConfigurationBindingSource, "Password", true));
			this.Touch_RestoreDefaults_Button.Click += new System.EventHandler(this.Touch_RestoreDefaults_Button_Click);
			this.toolsPage.Enter += new System.EventHandler(this.toolsPage_Enter);
			this.Tools_Device_GroupBox.Paint += new System.Windows.Forms.PaintEventHandler(this.Tools_Device_GroupBox_Paint);
			this.Tools_SoftwareInformation_GroupBox.Paint += new System.Windows.Forms.PaintEventHandler(this.Tools_SoftwareInformation_GroupBox_Paint);
			this.Tools_LEDsEnabled_CheckBox.CheckedChanged += new System.EventHandler(this.LEDsCheckBox_CheckedChanged);
			this.Tools_OSDEnabled_CheckBox.CheckedChanged += new System.EventHandler(this.Tools_OSDEnabled_CheckBox_CheckedChanged);
			this.Tools_DebugLog_CheckBox.CheckedChanged += new System.EventHandler(this.DebugLogCheckBox_CheckedChanged);
			this.Tools_obviRoHelp_Button.Click += new System.EventHandler(this._obviRoHelpButton_Click);
			this.Tools_TechSupport_Button.Click += new System.EventHandler(this.TechSupportButton_Click);
			this.Tools_CheckForUpdates_Button.Click += new System.EventHandler(this.CheckForUpdatesButton_Click);
			this.Tools_obviRoRepair_Button.Click += new System.EventHandler(this.RefreshInstallationButton_Click);
			this.Tools_RestoreDefaults_Button.Click += new System.EventHandler(this.Tools_RestoreDefaults_Button_Click);
			this.CfgMgt_UserCfgListBox.SelectedIndexChanged += new System.EventHandler(this.CfgMgt_UserCfgListBox_SelectedIndexChanged);
			this.CfgMgt_RunningProgramsListBox.Click += new System.EventHandler(this.CfgMgt_RunningProgramsListBox_Click);
			this.CfgMgt_FinderToolPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CfgMgt_FinderToolPictureBox_MouseDown);
			this.CfgMgt_FinderToolPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CfgMgt_FinderToolPictureBox_MouseUp);
			this.CfgMgt_BrowseToExecutableButton.Click += new System.EventHandler(this.CfgMgt_BrowseToExecutableButton_Click);
			this.CfgMgt_CfgNameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.CfgMgt_CfgNameTextBox_Validating);
			this.CfgMgt_QualifiersButton.Click += new System.EventHandler(this.CfgMgt_QualifiersButton_Click);
			this.CfgMgt_SaveButton.Click += new System.EventHandler(this.CfgMgt_SaveButton_Click);
			this.CfgMgt_DeleteButton.Click += new System.EventHandler(this.CfgMgt_DeleteButton_Click);
			((System.ComponentModel.ISupportInitialize)(this._tortaNorFormBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonActionTypesListBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonActionsListViewBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.deviceInfoListBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.categorizedListBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.remoteServerConfigurationBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.axisActionTypesListBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Speed_TrackBar)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
