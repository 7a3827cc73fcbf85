/*
 * Drives the running main window through its Motion, Advanced Motion and Buttons pages and checks
 * both the on-screen state and the profile files saved under the user's Cfg folder. Each test
 * starts the program through RunProgram, which picks a tab and then runs a check delegate inside
 * the live session. Device input is queued per device handle and then taken in when a window
 * message is sent to WndProc. Private controls and handlers are reached by name through
 * Install.Field and Install.Call, and the saved XML is read back after Apply, after Restore
 * Defaults and on a second start.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _tortaNor;
using Xunit;

namespace Tests.TortaNor
{
    /// <summary>
    /// The Motion, Advanced Motion and Buttons pages of the main window, as Program.Main starts
    /// it; device events come from the SiApp stand-in's queue through the window's WndProc.
    /// </summary>
    public class MotionButtonsTests : IDisposable
    {
        /// <summary>
        /// Owns the temporary install whose AppData folder the program reads and writes; Dispose
        /// hands it back after each test.
        /// </summary>
        readonly Install install = new Install();
        readonly string userCfg;

        public MotionButtonsTests()
        {
            // Per-user profile folder where Apply writes Desktop.xml and Global_User.xml. It is
            // created up front so tests can write a profile into it before the program starts.
            userCfg = Path.Combine(install.AppData, "dravaNo/obviRoWare/Cfg/");
            Directory.CreateDirectory(userCfg);
        }

        public void Dispose() { install.Dispose(); }

        /// <summary>Runs the program as FormTests does, with check on the given page.</summary>
        static string RunProgram(int page, Action<_tortaNorForm> check)
        {
            // The tab is selected before the check runs, and DoEvents lets the page's selection
            // handlers finish first. The returned string is what the tests compare with the
            // expected message text.
            return FormTests.RunProgram(form =>
            {
                Install.Field<System.Windows.Forms.TabControl>(form, "tabControl").SelectedIndex = page;
                Application.DoEvents();
                check(form);
            });
        }

        /// <summary>Queues a device event for the current device and lets the window take it.</summary>
        static void DeviceEvent(_tortaNorForm form, int[] motion, uint pressed)
        {
            SiApp.SiSpwEvent_SpwData data = new SiApp.SiSpwEvent_SpwData();
            // A null motion array makes this a button event, so pressed carries the button mask
            // and the six motion values stay zero.
            data.type = (int)(motion != null ? SiApp.SiEventType.SI_MOTION_EVENT : SiApp.SiEventType.SI_BUTTON_EVENT);
            data.spwData.mData = motion ?? new int[6];
            data.spwData.bData.pressed = pressed;
            // The event waits in the queue under the current device's handle until the window
            // reads it. The message sent next is what makes the window drain that queue, so both
            // calls are needed.
            SiApp.QueueEvent(form.CurrentDevice.DevHdl, data);
            Install.Call(form, "WndProc", Message.Create(form.Handle, 0x0400, IntPtr.Zero, IntPtr.Zero));
        }

        static void Click(_tortaNorForm form, string button)
        {
            // PerformClick raises Click synchronously. DoEvents then handles any messages the
            // click posted before the test goes on.
            Install.Field<System.Windows.Forms.Button>(form, button).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Runs the action; returns the type name of the modal form it opened, closing it.</summary>
        static string ModalOf(Action action)
        {
            string seen = null;
            // A Windows Forms timer ticks on the UI thread, including inside the modal loop that
            // action enters. Polling every 50 ms lets it find and close the dialog so action can
            // return.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Takes the last open form that is both modal and visible. If nothing modal ever
                // appears, seen stays null and that is returned.
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (modal != null)
                {
                    seen = modal.GetType().Name;
                    modal.Close();
                }
            };
            timer.Start();
            // The timer is disposed even if action throws, so it cannot close a dialog opened by a
            // later step.
            try { action(); }
            finally { timer.Dispose(); }
            return seen;
        }

        static T[] All<T>(Control parent) where T : Control
        {
            // Collects matching direct children first, then recurses into every child. Each
            // control is therefore found once at any depth, shallowest level first.
            return parent.Controls.OfType<T>().Concat(parent.Controls.Cast<Control>().SelectMany(All<T>)).ToArray();
        }

        static string Axes(string file)
        {
            // Flattens each Axis element into input ID, input Min, a colon and output ID, joined
            // with semicolons. For example, input HIDMultiAxis_Y with Min -350 and output Mouse_X
            // gives "HIDMultiAxis_Y-350:Mouse_X". A file with no Axis elements gives "".
            return string.Join(";", System.Xml.Linq.XDocument.Load(file).Descendants("Axis").Select(a =>
                a.Element("Input").Element("ActionID").Value + a.Element("Input").Element("Min").Value + ":" + a.Element("Output").Element("ActionID").Value));
        }

        [Fact]
        public void Motion_SpeedIsSaved_CalibrateFlashesAndRezeroes_RestoreDefaultsResetsTheSpeed()
        {
            string messages = RunProgram(0, form =>
            {
                ScaleTrackBar speed = Install.Field<ScaleTrackBar>(form, "Speed_TrackBar");
                speed.Value = 150;
                // Setting Value does not raise the TrackBar's Scroll event, so OnScroll is invoked
                // directly to run the page's handler. The asserts show slider value 150 giving an
                // overall scale of 3.
                Install.Call(speed, "OnScroll", EventArgs.Empty);
                Assert.Equal(3.0, form.CurrentCfg.AppOverallScale.Value);
                Assert.True(form.ChangesMadeNotSaved);
                Click(form, "Apply_Button");
                // Apply writes the changed scale into the current profile's file. That file is
                // Desktop.xml, since no other profile is chosen.
                Assert.Contains("<OverallScale>3</OverallScale>", File.ReadAllText(userCfg + "Desktop.xml"));

                Click(form, "Calibrate_Button");
                SiApp.Device device = SiApp.Find(form.CurrentDevice.DevHdl);
                // Calibrate is expected to re-zero the current device exactly once and to set
                // every LED bit.
                Assert.Equal(1, device.Rezeroed);
                Assert.Equal(0xFFFFFFFF, device.LEDs);

                // The speed saved in this session goes back to the default, on the slider too.
                Click(form, "motionPage_RestoreDefaults_Button");
                Assert.Equal(1.0, form.CurrentCfg.AppOverallScale.Value);
                // A range is accepted because the slider position is derived back from scale 1.0
                // rather than set directly.
                Assert.InRange(speed.Value, 99, 100);
                // Restoring defaults takes the speed out of Desktop.xml and is expected to leave
                // Global_User.xml on disk.
                Assert.DoesNotContain("OverallScale", File.ReadAllText(userCfg + "Desktop.xml"));
                Assert.True(File.Exists(userCfg + "Global_User.xml"));
            });
            // Both calibration messages must appear, in this order, and no others.
            Assert.Equal("Calibrating: leave the device untouched.\nCalibration ended.\n", messages);
        }

        [Fact]
        public void AdvancedMotion_TypeActionOptionsAndKeystrokeHalvesAreSaved_UniteAndRestore()
        {
            RunProgram(1, form =>
            {
                ComboBox types = Install.Field<ComboBox>(form, "AdvancedMotion_AxisActionTypes_ComboBox");
                // The page opens on the App action type before any axis is chosen.
                Assert.Equal("App", types.SelectedValue);
                form.AdvancedMotion_SelectAxisTable.SelectAxis("HIDMultiAxis_Y");

                // Moving the focus inside the page keeps the chosen type and its actions.
                types.Focus();
                types.SelectedValue = "Mouse";
                Control details = Install.Field<Control>(form, "AdvancedMotion_TableLayoutPanel");
                // Searches the whole details panel recursively, because the radio buttons are
                // nested in layout containers.
                RadioButtonImage mouseX = All<RadioButtonImage>(details).Single(r => r.AxisAction.ID == "Mouse_X");
                mouseX.Focus();
                Assert.Equal("Mouse", types.SelectedValue);
                // Looked up again after the focus change, so the checks act on whatever control
                // shows Mouse_X now.
                mouseX = All<RadioButtonImage>(details).Single(r => r.AxisAction.ID == "Mouse_X");
                mouseX.Checked = true;
                All<CheckBox>(details).Single(c => c.Text == "Ctrl").Checked = true;
                All<CheckBox>(details).Single(c => c.Text == "Reverse").Checked = true;
                // Ctrl, Reverse and this threshold of 10 are checked in the saved file below as
                // Modifier, Reversed and Deadband.
                All<AxisThresholdTrackBar>(details).Single().Value = 10;

                // A key on each half of Rx splits it.
                form.AdvancedMotion_SelectAxisTable.SelectAxis("HIDMultiAxis_Rx");
                types.SelectedValue = "Keyboard";
                // Sends key A to the positive half's key box and key B to the negative half's. The
                // Keyboard type must already be chosen for these halves to apply.
                foreach (string half in new[] { "AdvancedMotion_PosHalfAxis_KeystrokeAxisParams", "AdvancedMotion_NegHalfAxis_KeystrokeAxisParams" })
                    Install.Call(Install.Field<TextBox>(Install.Field<KeystrokeAxisParams>(form, half), "keyTextBox"), "OnKeyDown",
                        new KeyEventArgs(half.Contains("Pos") ? Keys.A : Keys.B));
                Click(form, "Apply_Button");
            });
            string desktop = userCfg + "Desktop.xml";
            // Y is saved as one axis from Min -350 to Mouse_X. Rx is saved as two KB_Keystroke
            // axes with Min 0 and Min -512, one for each half.
            Assert.Equal("HIDMultiAxis_Y-350:Mouse_X;HIDMultiAxis_Rx0:KB_Keystroke;HIDMultiAxis_Rx-512:KB_Keystroke", Axes(desktop));
            string saved = File.ReadAllText(desktop);
            foreach (string part in new[] { "<Modifier>Control</Modifier>", "<Reversed>True</Reversed>", "<Deadband>10</Deadband>", "<Key>4</Key>", "<Key>5</Key>" })
                Assert.Contains(part, saved);

            // A second start reads Desktop.xml back, so this checks what was written rather than
            // state held in memory.
            RunProgram(1, form =>
            {
                // The split axis shows its keys again; an application action unites it.
                ComboBox types = Install.Field<ComboBox>(form, "AdvancedMotion_AxisActionTypes_ComboBox");
                form.AdvancedMotion_SelectAxisTable.SelectAxis("HIDMultiAxis_Rx");
                Assert.Equal("Keyboard", types.SelectedValue);
                Assert.Equal("A", Install.Field<TextBox>(Install.Field<KeystrokeAxisParams>(form, "AdvancedMotion_PosHalfAxis_KeystrokeAxisParams"), "keyTextBox").Text);
                // Its row shows the two halves, without the base profile's whole axis beside them.
                Assert.Equal(new[] { "KB_Keystroke", "KB_Keystroke" }, Install.Field<AxisAssignment>(form.AdvancedMotion_SelectAxisTable, "RxAxisAssignment").AxisList.Select(a => a.Output.ActionID.Value.Value));
                types.SelectedValue = "App";
                All<RadioButtonImage>(Install.Field<Control>(form, "AdvancedMotion_TableLayoutPanel")).Single(r => r.AxisAction.ID == "HIDMultiAxis_Ry").Checked = true;
                Click(form, "Apply_Button");
                // Choosing an App action joins Rx back into a single axis from Min -350 to
                // HIDMultiAxis_Ry. The Y mapping stays unchanged.
                Assert.Equal("HIDMultiAxis_Y-350:Mouse_X;HIDMultiAxis_Rx-350:HIDMultiAxis_Ry", Axes(desktop));

                Click(form, "AdvancedMotion_RestoreDefaults_Button");
                // After Restore Defaults no Axis element remains, so Axes returns an empty string.
                Assert.Equal("", Axes(desktop));
            });
        }

        [Fact]
        public void Buttons_PressSelects_UnlockFilterAssignMacrosAndRestore_AndAProgramsOwnButtonUI()
        {
            // The device section gives the default button bank a single read-only button,
            // HIDButton_2 mapped to Driver_Fit.
            const string device = "<Devices><Device><Name>SpaceNavigator</Name><VendorID>046D</VendorID><ProductID>C626</ProductID>"
                + "<ButtonBank Default=\"True\"><Name>STR_DEFAULT_BUTTONBANK</Name><ID>Default</ID><Button ReadOnly=\"true\"><Input><ActionID>HIDButton_2</ActionID></Input>"
                + "<Output><ActionID>Driver_Fit</ActionID></Output></Button></ButtonBank></Device></Devices>";
            // The {0} slot is filled with the device section here and with a ButtonUI section for
            // the second start below.
            const string profile = "<AppCfg Default=\"false\"><AppInfo><Name>STR_DESKTOP</Name><InheritsFrom>STR_DESKTOP</InheritsFrom>"
                + "<ExecutableName>explorer.exe</ExecutableName><Transport>S80</Transport><Grab>None</Grab></AppInfo>{0}</AppCfg>";
            File.WriteAllText(userCfg + "Desktop.xml", string.Format(profile, device));
            RunProgram(2, form =>
            {
                SelectButtonTable table = Install.Field<SelectButtonTable>(form, "Buttons_AssignedActions_Table");
                Label cantEdit = Install.Field<Label>(form, "Buttons_CantEditThis_Label");
                ComboBox types = Install.Field<ComboBox>(form, "Buttons_ButtonActionTypes_ComboBox");
                ListBox actions = Install.Field<ListBox>(form, "Buttons_ButtonActions_ListBox");
                // From the first showing on, the type box names the type of the listed actions.
                Assert.Equal("Driver", types.SelectedValue);
                Assert.All(actions.Items.Cast<ButtonAction>(), a => Assert.Equal("Driver", a.Type));
                // A button event with mask 2 is asserted to select HIDButton_2 in the table.
                DeviceEvent(form, null, 2);
                Assert.Equal("HIDButton_2", table.SelectedButtonID.Value);
                // The label shows because the button is read-only. It hides once the unlock button
                // is clicked.
                Assert.True(cantEdit.Visible);
                Click(form, "Buttons_UnlockReadOnlyButton");
                Assert.False(cantEdit.Visible);

                types.SelectedValue = "Keyboard";
                Assert.Equal(new[] { "Kbd_Escape", "Kbd_Alt", "Kbd_Shift", "Kbd_Control" }, actions.Items.Cast<ButtonAction>().Select(a => a.ID));
                // Choosing list row 1 assigns Kbd_Alt to the selected button straight away, as the
                // next assert shows.
                actions.SelectedIndex = 1;
                Assert.Equal("Kbd_Alt", table.SelectedItem.ButtonActionID.Value);

                // Managing macros leaves the button's action as it was; the list shows the macro.
                Control manage = Install.Field<Control>(form, "Buttons_ManageActions_Button");
                types.SelectedValue = "Macro";
                // The steps answer the dialogs in the order they open. The manage dialog adds an
                // entry, the add dialog names the macro Seq as a key sequence of C, and both are
                // confirmed.
                DialogTests.Modal(() => Click(form, "Buttons_ManageActions_Button"),
                    DialogTests.Step("ManageMacrosForm", f => { Install.Call(f, "Add_Button_Click", null, EventArgs.Empty); Install.Call(f, "OK_Button_Click", null, EventArgs.Empty); }),
                    DialogTests.Step("AddMacroForm", f =>
                    {
                        ((AddMacroForm)f).MacroName = "Seq";
                        MacroDetails details = Install.Field<MacroDetails>(f, "macroDetails");
                        Install.Field<RadioButton>(details, "sequenceRadioButton").Checked = true;
                        Install.Call(details, "Keys_TextBox_KeyDown", null, new KeyEventArgs(Keys.C));
                        Install.Field<System.Windows.Forms.Button>(f, "AddMacro_OK_Button").PerformClick();
                    }));
                Assert.Equal("Kbd_Alt", table.SelectedItem.ButtonActionID.Value);
                Assert.Equal(new[] { "Seq" }, actions.Items.Cast<ButtonAction>().Select(a => a.ID));

                // Launch applications are managed the same way, and one is given to button 1.
                Install.Call(All<Label>(table).First(l => l.Text == "L"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                types.SelectedValue = "DLL";
                Assert.Equal("Manage DLL functions...", manage.Text);
                // The DLL manage dialog only has to open. ModalOf closes it and returns its type
                // name.
                Assert.Equal("ManageLaunchDLLForm", ModalOf(() => Click(form, "Buttons_ManageActions_Button")));
                types.SelectedValue = "Exe";
                Assert.Equal("Manage applications...", manage.Text);
                // The file dialog opened by Browse is answered with /usr/bin/xmessage. The user
                // argument "hello" is set before OK.
                DialogTests.Modal(() => Click(form, "Buttons_ManageActions_Button"),
                    DialogTests.Step("ManageLaunchApplicationsForm", f => { Install.Call(f, "Add_Button_Click", null, EventArgs.Empty); Install.Call(f, "OK_Button_Click", null, EventArgs.Empty); }),
                    DialogTests.Step("AddLaunchApplicationForm", f =>
                    {
                        Install.Call(f, "BrowseToExecutable_Button_Click", null, EventArgs.Empty);
                        ((AddLaunchApplicationForm)f).LaunchApplicationDetails.ArgType = LaunchAppArgType.User;
                        ((AddLaunchApplicationForm)f).LaunchApplicationDetails.UserArg = "hello";
                        Install.Field<System.Windows.Forms.Button>(f, "OK_Button").PerformClick();
                    }),
                    DialogTests.ChooseFile("/usr/bin/xmessage"));
                Assert.Equal("HIDButton_1", table.SelectedButtonID.Value);
                // The user clicks the action's row, which the list shows selected already.
                Install.Call(actions, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Install.Call(actions, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.Equal("Exe_Run xmessage", table.SelectedItem.ButtonActionID.Value);

                Click(form, "Apply_Button");
                string saved = File.ReadAllText(userCfg + "Desktop.xml");
                // ReadOnly="False" is expected because the button was unlocked before it was
                // changed. The new application is saved with its path, argument and the derived ID
                // "Exe_Run xmessage".
                foreach (string part in new[] { "Kbd_Alt", "ReadOnly=\"False\"", "<Executable>/usr/bin/xmessage</Executable>", "<Arg>hello</Arg>", "<ActionID>Exe_Run xmessage</ActionID>" })
                    Assert.Contains(part, saved);
                // The profile read again from its file keeps the chosen type and its actions.
                Install.Call(form, "CfgFilesChanged", new object[] { null });
                Assert.Equal("Exe", types.SelectedValue);
                Assert.Equal(new[] { "Exe_Run xmessage" }, actions.Items.Cast<ButtonAction>().Select(a => a.ID));
                Click(form, "Buttons_RestoreDefaults_Button");
                // Restore Defaults drops the bank taken from the profile, so its name leaves
                // Desktop.xml.
                Assert.DoesNotContain("STR_DEFAULT_BUTTONBANK", File.ReadAllText(userCfg + "Desktop.xml"));

                // Each of the 15 buttons' rows can be scrolled to and chosen.
                Install.Field<ComboBox>(form, "CurrentDevice_ComboBox").SelectedIndex = 1;
                Application.DoEvents();
                Label last = All<Label>(table).Last();
                // Scrolls so the last row label's bottom edge is in view, then checks that the
                // whole label lies inside the table's visible area.
                table.AutoScrollPosition = new System.Drawing.Point(0, last.Bottom);
                Assert.True(table.RectangleToScreen(table.ClientRectangle).Contains(last.RectangleToScreen(last.ClientRectangle)));
                Install.Call(last, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                // Each row label's Tag is the item it stands for, so clicking the label selects
                // that exact object.
                Assert.Same(last.Tag, table.SelectedItem);
                // The next start (settings stay in memory) finds the first device again.
                Install.Field<ComboBox>(form, "CurrentDevice_ComboBox").SelectedIndex = 0;
            });

            // A profile with ButtonUI and UseAppUIText tells the page that the buttons are set in
            // the program itself.
            File.WriteAllText(userCfg + "Desktop.xml", string.Format(profile, "<ButtonUI><UseAppUIText>Set the buttons in the program.</UseAppUIText></ButtonUI>"));
            RunProgram(2, form =>
            {
                Assert.Equal("Set the buttons in the program.", Install.Field<Label>(form, "Buttons_CantEditThis_Label").Text);
                // With that text shown, the action panel is hidden and restoring defaults is
                // disabled.
                Assert.False(Install.Field<Control>(form, "Buttons_Actions_FlowLayoutPanel").Visible);
                Assert.False(Install.Field<Control>(form, "Buttons_RestoreDefaults_Button").Enabled);
            });
        }
    }
}
