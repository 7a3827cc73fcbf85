/*
 * Drives the real main window through three scenarios: the remote touch server settings on the
 * Touch page, the device, LED, debug-log and repair tools on the Tools page, and creating, saving
 * and deleting an application profile. Each test runs the program through FormTests.RunProgram,
 * finds controls by their private field names through Install.Field, and calls private handlers
 * through Install.Call. A renamed field or handler therefore breaks these tests only when they
 * run, not when they compile. Files are read back from disk after each Apply or Save, under
 * folders taken from the Install of the running test.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _tortaNor;
using Xunit;

namespace Tests.TortaNor
{
    /// <summary>
    /// The Touch and Tools pages and the profile-management page of the main window, started as
    /// Program.Main starts it and driven as the user drives it.
    /// </summary>
    public class TouchToolsProfileTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so each test gets its own
        /// Install, and Dispose releases it when that test ends.
        /// </summary>
        readonly Install install = new Install();

        /// <summary>
        /// Runs after every test, passing or failing, so one test's files do not reach the next.
        /// </summary>
        public void Dispose() { install.Dispose(); }


        /// <summary>
        /// Reads a control from the form by the name of its private field; the name must match the
        /// field exactly, or the lookup fails at run time.
        /// </summary>
        static T Control<T>(_tortaNorForm form, string name) { return Install.Field<T>(form, name); }

        /// <summary>
        /// Starts a program without the shell, waits for it to exit and returns only what it wrote
        /// to standard output; standard error is redirected but never returned.
        /// </summary>
        static string Output(string file, string arguments)
        {
            System.Diagnostics.Process process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        /// <summary>
        /// Calls the protected OnValidating directly, so the box's Validating handlers run as if
        /// focus had left it; the CancelEventArgs starts uncancelled.
        /// </summary>
        static void Validate(Control box)
        {
            Install.Call(box, "OnValidating", new CancelEventArgs());
        }

        [Fact]
        public void Touch_EnableNameShortPasswordRefusedRestoreDefaultsAndApplySaves()
        {
            // The server settings path is read from a private static field of
            // RemoteServerConfiguration, so the test deletes and reads the same file the program
            // writes.
            string server = (string)typeof(RemoteServerConfiguration).GetField("userXmlFileName", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // A first start, with no saved server settings: remote touch is off and has no
            // password until the user sets one.
            File.Delete(server);
            // The text RunProgram returns is compared below with the messages the run showed, each
            // ending in a newline.
            string refused = FormTests.RunProgram(form =>
            {
                Install.Field<System.Windows.Forms.TabControl>(form, "tabControl").SelectedTab = Control<TabPage>(form, "touchPage");
                CheckBox enable = Control<CheckBox>(form, "Touch_Enable_CheckBox");
                MaskedTextBox password = Control<MaskedTextBox>(form, "Touch_Password_MaskedTextBox");
                // Order of the expected values: Enable unchecked, empty password, password box
                // disabled, nothing waiting to be saved.
                Assert.Equal(new object[] { false, "", false, false }, new object[] { enable.Checked, password.Text, password.Enabled, form.ChangesMadeNotSaved });
                enable.Checked = true;
                // Apply with Enable on and no password is refused: it shows the too-short message
                // and writes no file, which the next line checks.
                Control<System.Windows.Forms.Button>(form, "Apply_Button").PerformClick();
                Assert.False(File.Exists(server));
                // Four characters pass the three-character minimum, so after validation this Apply
                // writes the file with Enable set.
                password.Text = "abcd";
                Validate(password);
                Control<System.Windows.Forms.Button>(form, "Apply_Button").PerformClick();
            });
            // Only the first Apply was refused, so the first run shows exactly one message.
            Assert.Equal("The Password must be 3 or more characters\n", refused);
            Assert.Contains("<Enable>True</Enable>", File.ReadAllText(server));
            string messages = FormTests.RunProgram(form =>
            {
                Install.Field<System.Windows.Forms.TabControl>(form, "tabControl").SelectedTab = Control<TabPage>(form, "touchPage");
                CheckBox enable = Control<CheckBox>(form, "Touch_Enable_CheckBox");
                TextBox name = Control<TextBox>(form, "Touch_ServerName_TextBox");
                MaskedTextBox password = Control<MaskedTextBox>(form, "Touch_Password_MaskedTextBox");
                // Enabled and saved: the next start shows the fields open, with nothing to save.
                Assert.Equal(new[] { true, true, true, false }, new[] { enable.Checked, name.Enabled, password.Enabled, form.ChangesMadeNotSaved });

                name.Text = "myserver";
                Validate(name);
                password.Text = "wxyz";
                Validate(password);
                // Two characters are below the minimum: validation shows the message again and
                // puts back the last accepted password, "wxyz", as the assert checks.
                password.Text = "ab";
                Validate(password);
                Assert.Equal("wxyz", password.Text);
                Control<System.Windows.Forms.Button>(form, "Apply_Button").PerformClick();
                string saved = File.ReadAllText(server);
                Assert.Contains("<Name>myserver</Name>", saved);
                Assert.Contains("<Password>wxyz</Password>", saved);
                // A save that cannot write (another holder of the file) keeps the edit pending,
                // and the next Apply writes it.
                password.Text = "efgh";
                Validate(password);
                // The file is held open for reading with only read sharing allowed, so the program
                // cannot open it for writing and this Apply fails with a message.
                using (new FileStream(server, FileMode.Open, FileAccess.Read, FileShare.Read))
                    Control<System.Windows.Forms.Button>(form, "Apply_Button").PerformClick();
                // After the failed write the configuration still counts as changed, which lets the
                // Apply two lines below write "efgh".
                Assert.True(Install.Field<RemoteServerConfiguration>(form, "remoteServerConfiguration").IsChanged);
                Control<System.Windows.Forms.Button>(form, "Apply_Button").PerformClick();
                Assert.Contains("<Password>efgh</Password>", File.ReadAllText(server));

                // Restore Defaults clears Enable and the password and gives the name some value
                // other than "myserver".
                Control<System.Windows.Forms.Button>(form, "Touch_RestoreDefaults_Button").PerformClick();
                Assert.Equal(new object[] { false, "" }, new object[] { enable.Checked, password.Text });
                Assert.NotEqual("myserver", name.Text);
                // Once defaults are applied, the saved file keeps none of the Enable, Name or
                // Password elements.
                Control<System.Windows.Forms.Button>(form, "Apply_Button").PerformClick();
                Assert.DoesNotContain("<Password>", File.ReadAllText(server));
                Assert.DoesNotContain("<Name>", File.ReadAllText(server));
                Assert.DoesNotContain("<Enable>", File.ReadAllText(server));
            });
            // The second run's messages, in order: the refusal of "ab", then the write failure
            // from the locked file.
            Assert.Equal("The Password must be 3 or more characters\nRemoteServerConfiguration.WriteXML: Failed to write file. Another process is using it?  Try to save again.\n", messages);
        }

        [Fact]
        public void Tools_VersionsLEDsOnScreenDisplayDebugLogAndRepair()
        {
            // The debug log and the global user configuration both sit under the test's AppData
            // folder, where the program keeps its settings.
            string log = Path.Combine(install.AppData, "dravaNo/obviRoWare/tortaNor.log");
            string global = Path.Combine(install.AppData, "dravaNo/obviRoWare/Cfg/Global_User.xml");
            FormTests.RunProgram(form =>
            {
                Install.Field<System.Windows.Forms.TabControl>(form, "tabControl").SelectedTab = Control<TabPage>(form, "toolsPage");
                // DoEvents lets queued window messages run, so the Tools page fills its labels
                // before they are read.
                Application.DoEvents();
                // The first device in the picker is expected to be a SpaceNavigator with firmware
                // 4.32, and both software versions are expected to read 1.0.0.
                Assert.Equal(new[] { "SpaceNavigator", "4.32", "1.0.0", "1.0.0" }, new[] { "Tools_YourDeviceValue_Label", "Tools_FirmwareVersionValue_Label", "Tools_obviRoWareVersionValue_Label", "Tools_obviRoWinCoreVersionValue_Label" }.Select(l => Control<Label>(form, l).Text));
                CheckBox osd = Control<CheckBox>(form, "Tools_OSDEnabled_CheckBox");
                // The on-screen display option stays hidden for the first device and appears only
                // once the SpaceMouse Pro at index 1 is chosen.
                Assert.False(osd.Visible);
                Control<ComboBox>(form, "CurrentDevice_ComboBox").SelectedIndex = 1;
                Application.DoEvents();
                Assert.Equal("SpaceMouse Pro", Control<Label>(form, "Tools_YourDeviceValue_Label").Text);
                Assert.True(osd.Visible);

                CheckBox leds = Control<CheckBox>(form, "Tools_LEDsEnabled_CheckBox");
                leds.Checked = false;
                // Unchecking LEDs sets the LEDs of both applications found by handle 1 and handle
                // 2 to 0, and checking them sets every bit, 0xffffffff.
                Assert.Equal(new uint[] { 0, 0 }, new[] { 1, 2 }.Select(h => SiApp.Find((IntPtr)h).LEDs));
                leds.Checked = true;
                Assert.Equal(new uint[] { 0xffffffff, 0xffffffff }, new[] { 1, 2 }.Select(h => SiApp.Find((IntPtr)h).LEDs));

                CheckBox debugLog = Control<CheckBox>(form, "Tools_DebugLog_CheckBox");
                debugLog.Checked = true;
                Control<System.Windows.Forms.Button>(form, "Apply_Button").PerformClick();
                // With the debug log on, Apply writes the log level as FFFFFFFF into
                // Global_User.xml.
                Assert.Contains("<LogLevel>FFFFFFFF</LogLevel>", File.ReadAllText(global));
                Log.Message("on\r\n");
                // While logging is on, a message is added to the end of the log file.
                Assert.EndsWith("on\r\n", File.ReadAllText(log));
                debugLog.Checked = false;
                Control<System.Windows.Forms.Button>(form, "Apply_Button").PerformClick();
                Log.Message("off\r\n");
                // After logging is turned off and applied, the file still ends with "on\r\n", so
                // the "off" message was not written.
                Assert.EndsWith("on\r\n", File.ReadAllText(log));

                // The help file is missing: help does nothing. Check for Updates and Repair start
                // the installed repair program (here one that notes each start).
                Install.Call(form, "_obviRoHelpButton_Click", null, EventArgs.Empty);
                string started = install.Home + "started";
                // A shell script named as the repair executable, so starting it appends "started"
                // to the marker file.
                File.WriteAllText(install.Home + "obviRoRepair.exe", "#!/bin/sh\necho started >> '" + started + "'\n");
                Install.Call(form, "CheckForUpdatesButton_Click", null, EventArgs.Empty);
                Install.Call(form, "RefreshInstallationButton_Click", null, EventArgs.Empty);
                // The started programs run on their own, so the test polls up to 50 times at 100
                // ms (about 5 seconds) until the marker holds two lines.
                for (int i = 0; i < 50 && (!File.Exists(started) || File.ReadAllLines(started).Length < 2); i++)
                    System.Threading.Thread.Sleep(100);
                // Exactly two lines: one start each from Check for Updates and from Repair.
                Assert.Equal(2, File.ReadAllLines(started).Length);
                // The next start (settings stay in memory) finds the first device again.
                Control<ComboBox>(form, "CurrentDevice_ComboBox").SelectedIndex = 0;
            });
        }

        [Fact]
        public void ProfileManagement_FinderBrowseQualifiersTransportSaveAndDelete()
        {
            // The user profile folder, where Save writes xmessage.xml and Delete removes it.
            string userCfg = Path.Combine(install.AppData, "dravaNo/obviRoWare/Cfg/");
            FormTests.RunProgram(form =>
            {
                // The profile manager is built on the main form, and New Profile switches that
                // form to its Profiles tab.
                ManageProfilesForm manage = new ManageProfilesForm(form);
                manage.Show();
                Install.Call(manage, "NewProfile_Button_Click", null, EventArgs.Empty);
                System.Windows.Forms.TabControl tabs = Install.Field<System.Windows.Forms.TabControl>(form, "tabControl");
                Assert.Equal("Profiles", tabs.SelectedTab.Text);

                // The finder tool dropped on an X program's window (one that names its process).
                System.Diagnostics.Process xmessage = System.Diagnostics.Process.Start("xmessage", "-geometry +0+0 finder");
                // The finally block kills xmessage even when an assert fails, so no window is left
                // open.
                try
                {
                    // xmessage may not have mapped its window yet, so xwininfo is asked up to 50
                    // times until the text after "Window id: " starts with "0x".
                    string window = "";
                    for (int i = 0; i < 50 && !window.StartsWith("0x"); i++)
                        window = Output("xwininfo", "-name xmessage").Split(new[] { "Window id: " }, StringSplitOptions.None).Last();
                    // Sets _NET_WM_PID on the window, a 32-bit cardinal holding xmessage's process
                    // id, which lets the finder get from the window to its process.
                    Output("xprop", "-id " + window.Split(' ')[0] + " -f _NET_WM_PID 32c -set _NET_WM_PID " + xmessage.Id);
                    PictureBox finder = Control<PictureBox>(form, "CfgMgt_FinderToolPictureBox");
                    // Released over the window left of the box, where Mono's e.Y comes as -1.
                    System.Drawing.Point box = finder.PointToScreen(System.Drawing.Point.Empty);
                    // The window was placed at +0+0, so screen point (5, 5) lies over it.
                    Cursor.Position = new System.Drawing.Point(5, 5);
                    // X is given relative to the finder box, 5 - box.X, so it points back to
                    // screen x 5, the same point as the cursor.
                    Install.Call(form, "CfgMgt_FinderToolPictureBox_MouseUp", finder, new MouseEventArgs(MouseButtons.Left, 1, 5 - box.X, -1, 0));
                    // The finder filled in the executable name from the process under the cursor.
                    Assert.Equal("xmessage", Control<TextBox>(form, "CfgMgt_ExecutableNameTextBox").Text);
                }
                finally { xmessage.Kill(); }

                // The Browse dialog runs modally while DialogTests picks /usr/bin/xmessage; the
                // name box gets "xmessage" and the profile name becomes "My xmessage cfg".
                DialogTests.Modal(() => Install.Call(form, "CfgMgt_BrowseToExecutableButton_Click", null, EventArgs.Empty), DialogTests.ChooseFile("/usr/bin/xmessage"));
                Assert.Equal("xmessage", Control<TextBox>(form, "CfgMgt_ExecutableNameTextBox").Text);
                Assert.Equal("My xmessage cfg", Control<TextBox>(form, "CfgMgt_CfgNameTextBox").Text);
                // In the qualifiers dialog the class name is set to "XMessage" and OK is pressed,
                // so Save writes the class name into the profile.
                DialogTests.Modal(() => Install.Call(form, "CfgMgt_QualifiersButton_Click", null, EventArgs.Empty), DialogTests.Step("ExeQualifiersForm", dialog =>
                {
                    ((ExeQualifiersForm)dialog).ClassName = "XMessage";
                    Install.Field<System.Windows.Forms.Button>(dialog, "ExeQualifiers_OKButton").PerformClick();
                }));
                // Transport index 1 is saved as KMJ, as the assert on the saved file shows.
                Control<ComboBox>(form, "CfgMgt_TransportComboBox").SelectedIndex = 1;
                CheckedListBox axes = Control<CheckedListBox>(form, "CfgMgt_AxisActionsCheckedListBox");
                // The ID of the axis action at index 1 is expected in the saved profile.
                axes.SetItemChecked(1, true);
                Install.Call(form, "CfgMgt_SaveButton_Click", null, EventArgs.Empty);

                // Save both adds the profile to cfgList and makes it the current profile: the same
                // CfgInfo object is found by executable name and is the current one.
                CfgInfo made = form.cfgList[form.cfgList.FindExecutableNameIndex("xmessage")];
                Assert.Same(made, form.CurrentCfg.CfgInfo);
                Assert.Equal("My xmessage cfg", made.DisplayName);
                string saved = File.ReadAllText(userCfg + "xmessage.xml");
                Assert.Contains("<Transport>KMJ</Transport>", saved);
                Assert.Contains("XMessage", saved);
                Assert.Contains(((AxisAction)axes.Items[1]).ID, saved);
                // The file watchers put the new profile in the picker.
                Install.Call(form, "CfgFilesChanged", new object[] { null });

                // The call to CfgFilesChanged above refreshes the picker, which now shows the new
                // profile by its display name.
                Assert.Equal("My xmessage cfg", Control<ComboBox>(form, "CurrentCfgName_ComboBox").Text);

                // Leaving the Profiles tab removes that tab, and Delete still works from here,
                // confirmed with Yes in the message box.
                tabs.SelectedIndex = 0;
                Assert.DoesNotContain(tabs.TabPages.Cast<TabPage>(), p => p.Text == "Profiles");
                DialogTests.Modal(() => Install.Call(form, "CfgMgt_DeleteButton_Click", null, EventArgs.Empty), DialogTests.Step("MessageBoxForm", box => box.DialogResult = DialogResult.Yes));
                // Deleting the profile removes its file from the user folder.
                Assert.False(File.Exists(userCfg + "xmessage.xml"));
            }, false);
        }
    }
}
