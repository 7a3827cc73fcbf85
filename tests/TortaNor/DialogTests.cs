/*
 * Checks the panel's dialogs by running them as a user would. Modal drives the dialogs: a WinForms
 * timer ticks on the UI thread while a modal loop pumps messages, picks the topmost visible form,
 * and hands it to the next step whose name matches the form's type name. The Step, ChooseFile and
 * Click helpers build those steps. Each test then checks the effect on the Cfg model, the saved
 * XML files under the user's Cfg folder, or the message boxes that Install.MessagesOf reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _tortaNor;
using Xunit;

namespace Tests.TortaNor
{
    /// <summary>
    /// The controls and dialogs of 004, opened under Xvfb and driven in code as the user drives
    /// them: each modal dialog that opens is filled in and closed by the next step.
    /// </summary>
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test and calls Dispose after it, so every test
        /// works on its own Install.
        /// </summary>
        readonly Install install = new Install();
        /// <summary>
        /// The path ends in a slash, so the tests append file names directly, as in userCfg +
        /// "Desktop.xml".
        /// </summary>
        readonly string userCfg;

        public DialogTests()
        {
            // The user profile folder under the install's AppData. The tests write profiles here
            // and read back what the dialogs save.
            userCfg = Path.Combine(install.AppData, "dravaNo/obviRoWare/Cfg/");
            // The folder has to exist before a test writes a profile into it or a save writes
            // Desktop.xml.
            Directory.CreateDirectory(userCfg);
        }

        public void Dispose() { install.Dispose(); }

        /// <summary>
        /// Opens the STR_DESKTOP profile from a fresh CfgList and makes the device listed as
        /// "SpaceNavigator" current. This is the state the management dialogs expect from their
        /// Cfg.
        /// </summary>
        static Cfg Desktop()
        {
            Cfg cfg = new Cfg(new CfgList(new Cfg(null)).FindDisplayNameIDCfgInfo("STR_DESKTOP"));
            cfg.CurrentDevice = new DeviceInfoList(IntPtr.Zero)["SpaceNavigator"];
            return cfg;
        }

        /// <summary>
        /// Runs the action; each modal form it opens goes, in turn, to the step that names its
        /// type. A step may open the next form itself.
        /// </summary>
        internal static void Modal(Action action, params Tuple<string, Action<Form>>[] steps)
        {
            // The index of the next step to run. At the end it must equal steps.Length, or some
            // expected form never came up.
            int next = 0;
            // The form that a step has been queued for or is still working on. It stays set until
            // that step returns.
            Form busy = null;
            // A System.Windows.Forms.Timer ticks only while messages are pumped on this thread,
            // and a modal ShowDialog loop pumps them, so ticks keep coming while action is blocked
            // in a dialog.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Only the form on top is filled in, once the step before is done with it; the
                // step runs after the tick, so that a modal form it opens does not stop the timer.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                // busy matters when two steps name the same form. In the launch test, step one
                // browses from AddLaunchApplicationForm and step three clicks its OK. Without
                // busy, a tick arriving before step one runs would hand the same form to step
                // three early.
                if (next < steps.Length && form != null && form != busy && form.GetType().Name == steps[next].Item1)
                {
                    Action<Form> step = steps[next++].Item2;
                    busy = form;
                    // BeginInvoke queues the step to run after this Tick returns. If the step
                    // shows a modal form, its loop then pumps further ticks. busy is cleared only
                    // when the step returns, including after any dialog it opened has closed.
                    form.BeginInvoke((Action)(() => { step(form); busy = null; }));
                }
            };
            timer.Start();
            // Disposing the timer in finally stops it even when action throws, so no tick reaches
            // a later test.
            try { action(); }
            finally { timer.Dispose(); }
            // Fails when fewer steps ran than were given, such as when a form never appeared or
            // its type name did not match.
            Assert.Equal(steps.Length, next);
        }

        internal static Tuple<string, Action<Form>> Step(string form, Action<Form> action)
        {
            return Tuple.Create(form, action);
        }

        /// <summary>Types the path into the open or save file dialog and accepts it.</summary>
        internal static Tuple<string, Action<Form>> ChooseFile(string path)
        {
            // "DialogForm" is the type name of the form that the platform's open and save file
            // dialogs show. The form keeps its FileDialog in the private field "owner".
            return Step("DialogForm", form =>
            {
                object dialog = form.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                // Reads a private field of FileDialog from that dialog object. The file name box
                // and the open/save button are found this way.
                Func<string, object> field = name => typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                ((ComboBox)field("fileNameComboBox")).Text = path;
                ((System.Windows.Forms.Button)field("openSaveButton")).PerformClick();
            });
        }

        internal static Tuple<string, Action<Form>> Click(string form, string button)
        {
            // Clicks the button held in the named field of the form. The step waits until a form
            // of that type name is on top.
            return Step(form, f => Install.Field<System.Windows.Forms.Button>(f, button).PerformClick());
        }

        [Fact]
        public void LaunchApplication_BrowsedExeIsAddedToTheExeActionsAndOKWithoutFileIsRefused()
        {
            // An empty file is enough, because the dialog only needs the path to exist.
            string exe = install.Home + "tool.exe";
            File.WriteAllText(exe, "");
            Cfg cfg = Desktop();
            ManageLaunchApplicationsForm manage = new ManageLaunchApplicationsForm(null, cfg, DLLorExe.Exe, AxisOrButton.Button);
            manage.Show();
            // Add opens AddLaunchApplicationForm. Its browse handler opens the file dialog, which
            // ChooseFile fills in. After the dialog closes and the browse step returns, OK accepts
            // the form.
            Modal(() => Install.Call(manage, "Add_Button_Click", null, EventArgs.Empty),
                Step("AddLaunchApplicationForm", f => Install.Call(f, "BrowseToExecutable_Button_Click", null, EventArgs.Empty)),
                ChooseFile(exe),
                Click("AddLaunchApplicationForm", "OK_Button"));
            // A second Add followed by OK with no file browsed. The refusal shows up as a message
            // box text.
            string shown = Install.MessagesOf(() => Modal(() => Install.Call(manage, "Add_Button_Click", null, EventArgs.Empty),
                Click("AddLaunchApplicationForm", "OK_Button")));
            // MessagesOf ends each text with a newline, so this one string means exactly one
            // message was shown.
            Assert.Equal("No file was chosen, so no action was added.\n", shown);
            Install.Call(manage, "OK_Button_Click", null, EventArgs.Empty);
            Assert.Equal(DialogResult.OK, manage.DialogResult);
            // Single also proves that the refused second Add created no action.
            ExeButtonAction action = cfg.AppUserCfg.buttonActionList.OfType<ExeButtonAction>().Single();
            // The name is built from the executable's file name, and no argument is set.
            Assert.Equal(new[] { "Exe", "Run tool.exe", "" }, new[] { action.Type, action.Name, action.Arg });
            Assert.EndsWith("tool.exe", action.Executable);
            // The new action is also offered among the button actions, matched by its ID.
            Assert.Contains(cfg.ButtonActionsList, a => a.ID == action.ID);
            Install.Call(cfg.AppUserCfg, "Save");
            // Saving AppUserCfg writes the action into the user's Desktop.xml.
            Assert.Contains("tool.exe", File.ReadAllText(userCfg + "Desktop.xml"));

            // Remove takes it out again.
            manage = new ManageLaunchApplicationsForm(null, cfg, DLLorExe.Exe, AxisOrButton.Button);
            // A new form lists the actions from cfg, so the saved action is the only row and it is
            // at index 0.
            manage.Show();
            Install.Field<ListView>(manage, "Actions_ListView").Items[0].Selected = true;
            Install.Call(manage, "Remove_Button_Click", null, EventArgs.Empty);
            Install.Call(manage, "OK_Button_Click", null, EventArgs.Empty);
            // OK after Remove drops the action from both the user's list and the offered button
            // actions.
            Assert.Empty(cfg.AppUserCfg.buttonActionList.OfType<ExeButtonAction>());
            Assert.DoesNotContain(cfg.ButtonActionsList, a => a.ID == action.ID);
        }

        [Fact]
        public void Macros_AddKeystrokeAndSequenceRefuseDuplicateDelete()
        {
            Cfg cfg = Desktop();
            ManageMacrosForm manage = new ManageMacrosForm(cfg);
            manage.Show();
            // Builds a step for AddMacroForm. It sets the macro name and the sequence radio
            // button, feeds one key down and key up of C to the details control's handlers, and
            // presses OK.
            Func<string, bool, Action<Form>> fill = (name, sequence) => f =>
            {
                MacroDetails details = Install.Field<MacroDetails>(f, "macroDetails");
                ((AddMacroForm)f).MacroName = name;
                Install.Field<RadioButton>(details, "sequenceRadioButton").Checked = sequence;
                Install.Call(details, "Keys_TextBox_KeyDown", null, new KeyEventArgs(Keys.C));
                Install.Call(details, "Keys_TextBox_KeyUp", null, new KeyEventArgs(Keys.C));
                Install.Field<System.Windows.Forms.Button>(f, "AddMacro_OK_Button").PerformClick();
            };
            Action add = () => Install.Call(manage, "Add_Button_Click", null, EventArgs.Empty);
            // "Copy" is added as a single keystroke and "Seq" as a sequence.
            Modal(add, Step("AddMacroForm", fill("Copy", false)));
            Modal(add, Step("AddMacroForm", fill("Seq", true)));
            // Reusing "Copy" is refused with a message, but AddMacroForm stays open. The second
            // step, named for the same form, only runs once the fill step has returned from the
            // message box, and then cancels.
            string shown = Install.MessagesOf(() => Modal(add, Step("AddMacroForm", fill("Copy", true)), Click("AddMacroForm", "AddMacro_Cancel_Button")));
            Assert.Equal("Enter a unique macro name.\n", shown);
            ListView list = Install.Field<ListView>(manage, "Macros_ListView");
            // Only the two unique macros are listed, in the order they were added.
            Assert.Equal(new[] { "Copy", "Seq" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            list.Items[0].Selected = true;
            Install.Call(manage, "Delete_Button_Click", null, EventArgs.Empty);
            Install.Call(manage, "OK_Button_Click", null, EventArgs.Empty);
            // Rebuilds ButtonActionsList from the macro table, so the deleted macro is gone before
            // the check below.
            cfg.RefreshButtonActionsList();

            MacroEntry seq = (MacroEntry)cfg.AppUserCfg.macroTable["Seq"];
            Assert.Single(cfg.AppUserCfg.macroTable);
            // The recorded sequence holds the C key's down and up as a press and a release of the
            // same usage ID.
            Assert.Equal("KeyPress 6 KeyRelease 6", string.Join(" ", seq.SequenceList.List.Select(e => e.Type + " " + e.UsageID)));
            Assert.DoesNotContain(cfg.ButtonActionsList, a => a.ID == "Copy");
        }

        [Fact]
        public void Profiles_EachListedOnceAndOnlyShownBySelecting_ExportImportSupportMailAndEditedDetailsSaved()
        {
            // The user's copy of the shipped Desktop, and a profile of another program.
            File.WriteAllText(userCfg + "Desktop.xml", "<AppCfg Default='false'><AppInfo><Name>STR_DESKTOP</Name><ExecutableName>explorer.exe</ExecutableName><Transport>S80</Transport></AppInfo></AppCfg>");
            // A profile for another program. Its module name is "xclock", which is how it is
            // listed, exported and matched.
            File.WriteAllText(userCfg + "xclock.xml", "<AppCfg Default='false'><AppInfo><Name>Clock Profile</Name><ExecutableName>xclock</ExecutableName><Transport>S80</Transport></AppInfo></AppCfg>");
            FormTests.RunProgram(panel =>
            {
                ManageProfilesForm profiles = new ManageProfilesForm(panel);
                profiles.Show();
                ListBox list = Install.Field<ListBox>(profiles, "Profiles_ListBox");
                // Each listed CfgInfo becomes a pair of display name and module name, so
                // duplicates or a changed order show up in the array.
                Func<string[]> shown = () => list.Items.Cast<CfgInfo>().SelectMany(c => new[] { c.DisplayName, c.CfgSignature.ModuleName }).ToArray();
                string[] profilesShown = { "Clock Profile", "xclock", "Desktop", "explorer.exe" };
                // Desktop appears once, even though the user's copy and the shipped default both
                // exist.
                Assert.Equal(profilesShown, shown());
                list.SelectedIndex = 1;
                // Changing the selection back and forth must not add or reorder items.
                list.SelectedIndex = 0;
                Assert.Equal(profilesShown, shown());
                CfgDetails details = Install.Field<CfgDetails>(profiles, "cfgDetails");
                // The details are shown now that an item has been selected. Index 0 is the xclock
                // profile.
                Assert.True(Install.Field<TextBox>(details, "Name_TextBox").Visible);
                Assert.Equal("xclock", Install.Field<TextBox>(details, "Executable_TextBox").Text);

                string exported = install.Home + "exported.xml";
                // Export's save button opens a file dialog, ChooseFile names the target, and
                // Close_Button ends the export form.
                Modal(() => Install.Call(profiles, "Export_Button_Click", null, EventArgs.Empty),
                    Step("Export", f => Install.Call(f, "SaveToFile_Button_Click", null, EventArgs.Empty)),
                    ChooseFile(exported),
                    Click("Export", "Close_Button"));
                // The exported file is a byte-for-byte copy of the profile's file.
                Assert.Equal(File.ReadAllText(userCfg + "xclock.xml"), File.ReadAllText(exported));

                string other = install.Home + "Other.xml";
                File.WriteAllText(other, "<AppCfg/>");
                // Import copies the chosen file into the user Cfg folder under its own file name.
                Modal(() => Install.Call(profiles, "Import_Button_Click", null, EventArgs.Empty),
                    Step("Import", f => Install.Call(f, "Browse_Button_Click", null, EventArgs.Empty)),
                    ChooseFile(other),
                    Click("Import", "Close_Button"));
                Assert.Equal("<AppCfg/>", File.ReadAllText(userCfg + "Other.xml"));

                MailDialog mail = null;
                // The button on the mail dialog fills in the recipient. Send is still pressed, so
                // the flow past the failed mailto: open is covered.
                Modal(() => Install.Call(profiles, "Mail_Button_Click", null, EventArgs.Empty), Step("MailDialog", f =>
                {
                    mail = (MailDialog)f;
                    Install.Field<System.Windows.Forms.Button>(f, "MailDialog_To3DxSupportButton").PerformClick();
                    // Mono cannot open the mailto: link; the program goes on.
                    Install.Field<System.Windows.Forms.Button>(f, "MailDialog_SendButton").PerformClick();
                }));
                // The subject is "Profile " followed by the selected profile's display name.
                Assert.Equal(new[] { "support@devicevendor.example", "Profile Clock Profile" }, new[] { mail.To, mail.Subject });
                Assert.Contains("Clock Profile", mail.Body);
                // The attachment is the selected profile's own file.
                Assert.EndsWith("xclock.xml", Install.Field<TextBox>(mail, "MailDialog_AttachmentTextBox").Text);
                profiles.Close();

                // A user profile's name and executable edited in the dialog go to its own file when it closes.
                string desktop = File.ReadAllText(userCfg + "Desktop.xml");
                // Opened through the panel's own button, so closing the dialog goes through the
                // panel's handling.
                Modal(() => Install.Call(panel, "ManageProfiles_Button_Click", null, EventArgs.Empty), Step("ManageProfilesForm", f =>
                {
                    CfgDetails edited = Install.Field<CfgDetails>(f, "cfgDetails");
                    Install.Field<TextBox>(edited, "Name_TextBox").Text = "Clock B";
                    Install.Field<TextBox>(edited, "Executable_TextBox").Text = "oclock";
                    ((Form)f).CancelButton.PerformClick();
                }));
                string clock = File.ReadAllText(userCfg + "xclock.xml");
                Assert.Contains("<Name>Clock B</Name>", clock);
                Assert.Contains("<ExecutableName>oclock</ExecutableName>", clock);
                // Only the edited profile's file changed.
                Assert.Equal(desktop, File.ReadAllText(userCfg + "Desktop.xml"));
                // With a null argument, the panel re-reads the profile files. The imported bare
                // profile is not among the filtered names.
                Install.Call(panel, "CfgFilesChanged", new object[] { null });
                Assert.Equal(new[] { "Clock B", "Desktop" }, panel.cfgList.FilteredList.Select(c => c.DisplayName));
            });
        }

        [Fact]
        public void WindowQualifiers_ComeBackToTheCaller()
        {
            // Starts with an empty class name and a caption matched in full. An empty class name
            // leaves its check box unchecked.
            ExeQualifiersForm qualifiers = new ExeQualifiersForm("gedit.exe", "", "Untitled", WindowCaptionSearch.PerfectMatch);
            Assert.False(qualifiers.ClassNameChecked);
            DialogResult result = DialogResult.None;
            // ShowDialog blocks inside the action, and its result is kept for the assertion below.
            Modal(() => result = qualifiers.ShowDialog(), Step("ExeQualifiersForm", f =>
            {
                Install.Field<TextBox>(f, "ExeQualifiers_TitleTextBox").Text = "Notes";
                Install.Field<RadioButton>(f, "ExeQualifiers_TitleEndsWithRadioButton").Checked = true;
                Install.Field<System.Windows.Forms.Button>(f, "ExeQualifiers_OKButton").PerformClick();
            }));
            Assert.Equal(DialogResult.OK, result);
            // The executable name comes back unchanged, and the caption is the one typed in the
            // dialog.
            Assert.Equal(new[] { "gedit.exe", "Notes" }, new[] { qualifiers.ExeName, qualifiers.Caption });
            Assert.True(qualifiers.CaptionChecked);
            // The radio button chosen in the dialog comes back as the caption search mode.
            Assert.Equal(WindowCaptionSearch.EndsWith, qualifiers.CaptionSearch);
        }

        [Fact]
        public void AxisAndButtonTables_RaiseTheSelectedIdAndSelectBySettingIt()
        {
            SelectAxisTable axes = new SelectAxisTable();
            List<string> axisEvents = new List<string>();
            axes.SelectedAxisChanged += (s, e) => axisEvents.Add(e.AxisName);
            // SelectAxis, setting SelectedValue and a picture box click each raise
            // SelectedAxisChanged once, in that order.
            axes.SelectAxis("HIDMultiAxis_Ry");
            axes.SelectedValue = "HIDMultiAxis_Z";
            // The RzAxis picture box is passed as the sender, and the handler takes the axis from
            // it.
            Install.Call(axes, "Axis_PictureBox_MouseClick", Install.Field<PictureBox>(axes, "RzAxis"), null);
            Assert.Equal(new[] { "HIDMultiAxis_Ry", "HIDMultiAxis_Z", "HIDMultiAxis_Rz" }, axisEvents);
            Assert.Equal("HIDMultiAxis_Rz", axes.SelectedValue);

            // The panel's last selected button is selected when the table is bound.
            object settings = typeof(Cfg).Assembly.GetType("_tortaNor.Properties.Settings").GetProperty("Default").GetValue(null);
            // Written through reflection into the settings' Default instance. Binding the table
            // reads it back.
            settings.GetType().GetProperty("LastButtonActionID").SetValue(settings, "HIDButton_2");
            Cfg cfg = Desktop();
            SelectButtonTable buttons = new SelectButtonTable();
            List<string> buttonEvents = new List<string>();
            int valueEvents = 0;
            buttons.ButtonSelectionChanged += (s, e) => buttonEvents.Add(e.ButtonID.Value);
            buttons.SelectedValueChanged += (s, e) => valueEvents++;
            // Binding selects HIDButton_2 from the setting, which raises the first
            // ButtonSelectionChanged.
            buttons.DataSource = cfg.ButtonAssignmentList;
            // The label of the HIDButton_2 row, found by the ButtonAssignmentInfo in its Tag.
            Label row = Install.Field<TableLayoutPanel>(buttons, "tableLayoutPanel").Controls.OfType<Label>()
                .First(l => l.Tag != null && ((ButtonAssignmentInfo)l.Tag).ButtonID.Value == "HIDButton_2");
            // The order is binding to 2, then setting 1, then clicking the row of 2.
            buttons.SelectedButtonID = new HIDButtonID("HIDButton_1");
            Install.Call(buttons, "Row_MouseClick", row, null);
            Assert.Equal(new[] { "HIDButton_2", "HIDButton_1", "HIDButton_2" }, buttonEvents);
            // SelectedItem is the very object in the bound list, not a copy.
            Assert.Same(cfg.ButtonAssignmentList[new HIDButtonID("HIDButton_2")], buttons.SelectedItem);
            buttons.SelectedItem.Assignment = "Run tool.exe";
            buttons.RaiseSelectionChangedEvents = false;
            buttons.SelectedItem.Assignment = "Run other.exe";
            // Counts every SelectedValueChanged raised by binding, the selections, the click and
            // both assignment changes, including the one made after RaiseSelectionChangedEvents
            // was set to false.
            Assert.Equal(4, valueEvents);
        }
    }
}
