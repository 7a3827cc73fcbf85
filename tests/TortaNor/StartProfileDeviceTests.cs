/*
 * Runs the whole program to check how it picks its start profile from the command line and saved
 * settings, that only one copy runs, how the profile list behaves, how devices become current,
 * OK/Apply/Cancel, window dragging and the profile file watchers. Each test begins with reset
 * application settings and two user profiles, Gimp and Blender. Blender carries an overall scale
 * of 3. Device input is queued per handle and read when a message reaches WndProc. Command lines
 * are swapped through the Mono runtime, and second copies run as separate mono processes.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using _tortaNor;
using Xunit;

namespace Tests.TortaNor
{
    /// <summary>
    /// The main window's start, profile list, devices, OK/Apply/Cancel, dragging and file
    /// watchers, run as Program.Main runs it, on the shipped profiles and two user profiles.
    /// </summary>
    public class StartProfileDeviceTests : IDisposable
    {
        readonly Install install = new Install();
        readonly string userCfg;
        /// <summary>
        /// The program's settings object, reached by reflection. It is reset before and after every
        /// test so saved choices such as LastApp or LastCurrentDevice do not carry over between
        /// tests.
        /// </summary>
        readonly ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(_tortaNorForm).Assembly.GetType("_tortaNor.Properties.Settings").GetProperty("Default").GetValue(null);

        /// <summary>Sets the command line that Environment.GetCommandLineArgs returns.</summary>
        [DllImport("__Internal")]
        static extern int mono_runtime_set_main_args(int argc, string[] argv);

        public StartProfileDeviceTests()
        {
            settings.Reset();
            userCfg = Path.Combine(install.AppData, "dravaNo/obviRoWare/Cfg/");
            Directory.CreateDirectory(userCfg);
            WriteProfile("Gimp", "");
            WriteProfile("Blender", "<Settings><OverallScale>3</OverallScale></Settings>");
        }

        public void Dispose()
        {
            settings.Reset();
            install.Dispose();
        }

        void WriteProfile(string name, string settingsXml)
        {
            // Writes a minimal user profile whose executable name is the lowercased name plus
            // ".exe", for example gimp.exe. settingsXml is added after AppInfo.
            File.WriteAllText(userCfg + name + ".xml", "<AppCfg Default='false'><AppInfo><Name>" + name + "</Name><ExecutableName>" + name.ToLower() + ".exe</ExecutableName><Transport>S80</Transport></AppInfo>" + settingsXml + "</AppCfg>");
        }


        /// <summary>Runs the program with these command-line arguments after its own name.</summary>
        static string RunWith(string[] arguments, Action<_tortaNorForm> check)
        {
            string[] before = Environment.GetCommandLineArgs();
            // The first entry must be the program's own path, because GetCommandLineArgs includes
            // it and the arguments follow it.
            string[] args = new[] { typeof(_tortaNorForm).Assembly.Location }.Concat(arguments).ToArray();
            mono_runtime_set_main_args(args.Length, args);
            try { return FormTests.RunProgram(check); }
            finally { mono_runtime_set_main_args(before.Length, before); }
        }

        static Process StartCopy(string arguments)
        {
            // The assembly path is quoted so a path with spaces stays one argument.
            // UseShellExecute is false so mono is started directly.
            return Process.Start(new ProcessStartInfo("mono", "\"" + typeof(_tortaNorForm).Assembly.Location + "\" " + arguments) { UseShellExecute = false });
        }

        static void AssertExits(Process copy)
        {
            bool exited = copy.WaitForExit(30000);
            if (!exited)
                copy.Kill();
            Assert.True(exited, "the copy stayed open");
        }

        /// <summary>Lets the window handle its messages until done holds, for 15 s at most.</summary>
        static void WaitFor(Func<bool> done)
        {
            // 300 rounds of 50 ms give the 15 s limit. DoEvents lets file watcher updates that
            // reach the UI thread be handled between checks.
            for (int i = 0; i < 300 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            // Checks once more, so a condition that came true on the last round still passes.
            Assert.True(done());
        }

        static ComboBox Profiles(_tortaNorForm form)
        {
            return Install.Field<ComboBox>(form, "CurrentCfgName_ComboBox");
        }

        static void ChooseProfile(_tortaNorForm form, string displayNameID)
        {
            // Selects the list element that CfgNameList finds for this display name ID, which
            // raises the combo box's selection handling.
            Profiles(form).SelectedItem = form.CfgNameList.GetSelectedItem(displayNameID, form.cfgList);
        }

        [Fact]
        public void Start_LastAppOrExeNameOrLastViewedProfile_SwitchesAndOneCopyOnly()
        {
            // With no arguments, LastApp is expected to win over the last viewed profile.
            settings["LastApp"] = "Gimp";
            settings["LastCfg1"] = "Blender";
            RunWith(new string[0], form =>
            {
                Assert.Equal("Gimp", form.CurrentCfg.CfgInfo.DisplayNameID);
                // A second start while this copy runs exits without a window.
                AssertExits(StartCopy(""));
            });

            // The executable name is matched although its case differs from blender.exe.
            RunWith(new[] { "-exeName", "BLENDER.EXE", "-advanced", "-resizable" }, form =>
            {
                Assert.Equal("Blender", form.CurrentCfg.CfgInfo.DisplayNameID);
                Assert.True(form.AutoScroll);
                // A push on the cap selects its axis in the Advanced Motion table.
                Queue(form.CurrentDevice, (int)SiApp.SiEventType.SI_MOTION_EVENT, 0, 0, 0, 400);
                Deliver(form);
                Assert.Equal("HIDMultiAxis_Y", form.AdvancedMotion_SelectAxisTable.SelectedValue);
            });

            // With arguments but no profile named, LastApp is passed over for the last viewed one.
            settings["LastApp"] = "Gimp";
            settings["LastCfg1"] = "Blender";
            RunWith(new[] { "-resizable" }, form => Assert.Equal("Blender", form.CurrentCfg.CfgInfo.DisplayNameID));

            // Started with no window open, a copy given -prime must still exit by itself.
            AssertExits(StartCopy("-prime"));
        }

        [Fact]
        public void ProfileList_ShowAllRow_AsksBeforeLeavingChanges_AndLoadsTheChosenProfile()
        {
            string messages = FormTests.RunProgram(form =>
            {
                ComboBox profiles = Profiles(form);
                Func<string[]> rows = () => profiles.Items.Cast<CategorizedListElement>().Select(e => e.DisplayNameID).ToArray();
                string[] groups = { "STR_LAST_VIEWED_PROFILES", "STR_DESKTOP", "STR_RUNNING_APPLICATION_PROFILES", "STR_SHOW_ALL_PROFILES" };
                // Opening the list, after the watchers added a profile, loads none.
                WriteProfile("Atom", "");
                // The profile written while the program runs only shows up once a watcher has
                // added it to cfgList.
                WaitFor(() => form.cfgList.FindDisplayNameIDCfgInfo("Atom") != null);
                Install.Call(profiles, "OnDropDown", EventArgs.Empty);
                Assert.Equal("STR_DESKTOP", form.CurrentCfg.CfgInfo.DisplayNameID);
                Assert.Equal("STR_DESKTOP", ((CategorizedListElement)profiles.SelectedItem).DisplayNameID);
                // Four group rows come first, then every profile, including Atom. Opening the list
                // does not change the current profile.
                Assert.Equal(groups.Concat(new[] { "Atom", "Blender", "STR_DESKTOP", "Gimp" }), rows());
                // The "show all" row folds the full list away and keeps the current profile chosen.
                ChooseProfile(form, "STR_SHOW_ALL_PROFILES");
                Assert.Equal(groups, rows());
                Assert.Equal("STR_DESKTOP", ((CategorizedListElement)profiles.SelectedItem).DisplayNameID);

                int desktopSpeed = Install.Field<ScaleTrackBar>(form, "Speed_TrackBar").Value;
                // While changes are pending, choosing another profile asks first. The current Cfg
                // object and the list's selection then stay on the desktop profile.
                form.ChangesMadeNotSaved = true;
                Cfg changed = form.CurrentCfg;
                ChooseProfile(form, "Blender");
                Assert.Same(changed, form.CurrentCfg);
                Assert.Equal("STR_DESKTOP", ((CategorizedListElement)profiles.SelectedItem).DisplayNameID);

                form.ChangesMadeNotSaved = false;
                ChooseProfile(form, "Blender");
                Assert.Equal("Blender", form.CurrentCfg.CfgInfo.DisplayNameID);
                Assert.Equal("Blender", ((CategorizedListElement)profiles.SelectedItem).DisplayNameID);
                // Blender's overall scale of 3 moves the speed slider away from the desktop value.
                // Loading Blender also records it as LastCfg1.
                Assert.NotEqual(desktopSpeed, Install.Field<ScaleTrackBar>(form, "Speed_TrackBar").Value);
                Assert.Equal("Blender", settings["LastCfg1"]);
            });
            // Only the first choice of Blender raised the pending-changes question.
            Assert.Equal("Changes are pending.  Do you want to save them?\n", messages);
        }

        static void Queue(DeviceInfo device, int type, uint pressed, params int[] motion)
        {
            SiApp.SiSpwEvent_SpwData spwEvent = new SiApp.SiSpwEvent_SpwData { type = type };
            spwEvent.spwData.bData.pressed = pressed;
            // Any motion values are padded with zeros and cut to six. For example, 200, 0, 150
            // becomes 200, 0, 150, 0, 0, 0.
            spwEvent.spwData.mData = motion.Concat(new int[6]).Take(6).ToArray();
            SiApp.QueueEvent(device.DevHdl, spwEvent);
        }

        /// <summary>A window message, at which the window takes the devices' queued events.</summary>
        static void Deliver(_tortaNorForm form)
        {
            Install.Call(form, "WndProc", Message.Create(form.Handle, 0x0400, IntPtr.Zero, IntPtr.Zero));
        }

        [Fact]
        public void Devices_PickedOrPushedHardOrButtonPressed_BecomeCurrent_AndTheLastIsKept()
        {
            FormTests.RunProgram(form =>
            {
                Install.Field<System.Windows.Forms.TabControl>(form, "tabControl").SelectedTab = Install.Field<TabPage>(form, "toolsPage");
                Label device = Install.Field<Label>(form, "Tools_YourDeviceValue_Label");
                DeviceInfoList devices = Install.Field<DeviceInfoList>(form, "DeviceInfoList");
                // The Tools page names the device that is current at start.
                Assert.Equal("SpaceNavigator", device.Text);

                Install.Field<ComboBox>(form, "CurrentDevice_ComboBox").SelectedIndex = 1;
                Assert.Equal("SpaceMouse Pro", form.CurrentDevice.Name);
                Assert.Equal("SpaceMouse Pro", device.Text);

                // A push of 150 on the third axis of a device that is not current leaves
                // SpaceMouse Pro current. The same push with 200 makes SpaceNavigator current.
                Queue(devices["SpaceNavigator"], (int)SiApp.SiEventType.SI_MOTION_EVENT, 0, 200, 0, 150);
                Deliver(form);
                Assert.Equal("SpaceMouse Pro", form.CurrentDevice.Name);
                Queue(devices["SpaceNavigator"], (int)SiApp.SiEventType.SI_MOTION_EVENT, 0, 200, 0, 200);
                Deliver(form);
                Assert.Equal("SpaceNavigator", form.CurrentDevice.Name);
                Assert.Equal("SpaceNavigator", device.Text);

                // A button event, mask 1 << 4, from the other device also makes it current.
                Queue(devices["SpaceMouse Pro"], (int)SiApp.SiEventType.SI_BUTTON_EVENT, 1 << 4);
                Deliver(form);
                Assert.Equal("SpaceMouse Pro", form.CurrentDevice.Name);
            });
            // Reload reads back what the program saved, so the last current device is checked as
            // stored.
            settings.Reload();
            Assert.Equal("SpaceMouse Pro", settings["LastCurrentDevice"]);

            // With one device there is no selector; that device is still the current one, and a
            // push on it is taken without an error.
            string oneDevice = Path.Combine(install.AppData, "OneDevice.txt");
            // Points SIAPP_DEVICES at a list with a single device. The finally block clears the
            // variable so other tests see the default devices.
            File.WriteAllText(oneDevice, "SpaceNavigator|2|USB\\VID_046D&PID_C626|4|32\n");
            Environment.SetEnvironmentVariable("SIAPP_DEVICES", oneDevice);
            try
            {
                string current = null;
                string messages = FormTests.RunProgram(form =>
                {
                    Queue(Install.Field<DeviceInfoList>(form, "DeviceInfoList")[0], (int)SiApp.SiEventType.SI_MOTION_EVENT, 0, 0, 0, 400);
                    Deliver(form);
                    current = form.CurrentDevice == null ? null : form.CurrentDevice.Name;
                });
                // No message was shown when the motion came from the only device.
                Assert.Equal("", messages);
                Assert.Equal("SpaceNavigator", current);
            }
            finally { Environment.SetEnvironmentVariable("SIAPP_DEVICES", null); }
        }

        [Fact]
        public void ApplyAndOK_SaveProfileAndGlobalSettings_CancelAsksFirst()
        {
            bool stillOpen = false;
            string messages = FormTests.RunProgram(form =>
            {
                Install.Field<System.Windows.Forms.TabControl>(form, "tabControl").SelectedTab = Install.Field<TabPage>(form, "toolsPage");
                // Turning LEDs off is a global setting. It marks changes pending but is only
                // written to Global_User.xml by Apply.
                Install.Field<CheckBox>(form, "Tools_LEDsEnabled_CheckBox").Checked = false;
                Assert.True(form.ChangesMadeNotSaved);
                Install.Field<System.Windows.Forms.Button>(form, "Cancel_Button").PerformClick();
                Application.DoEvents();
                // Cancel with pending changes asks first and leaves the window open. The asserts
                // afterwards expect exactly one such question.
                stillOpen = !form.IsDisposed && form.Visible;
                Assert.False(File.Exists(userCfg + "Global_User.xml"));

                Install.Field<System.Windows.Forms.Button>(form, "Apply_Button").PerformClick();
                Assert.False(form.ChangesMadeNotSaved);
                Assert.Contains("<LEDsEnabled>False</LEDsEnabled>", File.ReadAllText(userCfg + "Global_User.xml"));

                ScaleTrackBar speed = Install.Field<ScaleTrackBar>(form, "Speed_TrackBar");
                speed.Value = speed.Maximum;
                // Calls the page's scroll handler directly, since setting Value does not raise
                // Scroll.
                Install.Field<_tortaNorForm.MotionPage>(form, "motionPage").Speed_TrackBar_Scroll(speed, EventArgs.Empty);
                Assert.True(form.ChangesMadeNotSaved);
                Install.Field<System.Windows.Forms.Button>(form, "OK_Button").PerformClick();
                // OK saves the speed to Desktop.xml. The assert after the run then shows that OK
                // also closed the window.
                Assert.Contains("<OverallScale>", File.ReadAllText(userCfg + "Desktop.xml"));
            });
            Assert.True(stillOpen);
            Assert.Equal("Changes are pending.  Do you want to save them?\n", messages);
            Assert.Empty(Application.OpenForms.OfType<_tortaNorForm>());
        }

        [Fact]
        public void Drag_OnTheWindowItselfMovesIt()
        {
            FormTests.RunProgram(form =>
            {
                Point start = form.Location;
                // Standard Windows messages go to WndProc with lParam packed as (y << 16) | x.
                // wParam 1 means the left button is held during down and move, and 0 is used for
                // the up message.
                Action<int, int, int> at = (x, y, msg) => Install.Call(form, "WndProc", Message.Create(form.Handle, msg, new IntPtr(msg == 0x0202 ? 0 : 1), new IntPtr((y << 16) | x)));
                at(10, 600, 0x0201);
                at(60, 640, 0x0200);
                at(60, 640, 0x0202);
                // Pressing at (10,600) and moving to (60,640) moves the window by (50,40).
                Assert.Equal(start + new Size(50, 40), form.Location);
                at(60, 640, 0x0200);
                // A move after the button is released leaves the window where it is.
                Assert.Equal(start + new Size(50, 40), form.Location);
            });
        }

        [Fact]
        public void FileWatchers_PickUpProfilesCreatedChangedAndDeletedOnDisk()
        {
            // Blender is removed before start, so it can only be listed through the create
            // watcher.
            File.Delete(userCfg + "Blender.xml");
            FormTests.RunProgram(form =>
            {
                Func<string, bool> listed = id => form.cfgList.FindDisplayNameIDCfgInfo(id) != null;
                Assert.False(listed("Blender"));
                WriteProfile("Blender", "");
                WaitFor(() => listed("Blender"));

                ChooseProfile(form, "Gimp");
                WriteProfile("Gimp", "<Settings><OverallScale>3</OverallScale></Settings>");
                // Rewriting the current Gimp profile reloads it from disk, bringing its overall
                // scale of 3.
                WaitFor(() => form.CurrentCfg.AppOverallScale.Value == 3);

                // A profile with unsaved changes is not reloaded from its file.
                form.ChangesMadeNotSaved = true;
                Cfg changed = form.CurrentCfg;
                File.Delete(userCfg + "Blender.xml");
                WaitFor(() => !listed("Blender"));
                // The deleted profile leaves the list, but the current profile, which has unsaved
                // changes, keeps the same Cfg object.
                Assert.Same(changed, form.CurrentCfg);
            });
        }
    }
}
