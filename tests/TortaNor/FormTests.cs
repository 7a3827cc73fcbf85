using System;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _tortaNor;
using Xunit;

namespace Tests.TortaNor
{
    /// <summary>
    /// The main window as the program starts it: Program.Main behind its one-copy check, on the
    /// shipped profiles and the SiApp stand-in's devices.
    /// </summary>
    public class FormTests : IDisposable
    {
        readonly Install install = new Install();

        public void Dispose() { install.Dispose(); }

        /// <summary>
        /// Runs Program.Main. Once the window has loaded a profile, check runs on it and the
        /// window is closed as the user closes it, without pending changes. Returns the texts of
        /// the message boxes shown, which are closed unless the check answers them itself.
        /// </summary>
        internal static string RunProgram(Action<_tortaNorForm> check, bool closeMessages = true)
        {
            Exception failure = null;
            int ticks = 0;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                _tortaNorForm form = Application.OpenForms.OfType<_tortaNorForm>().FirstOrDefault();
                bool loaded = form != null && form.CurrentCfg != null;
                if (!loaded && ++ticks < 200)
                    return;
                timer.Stop();
                try { Assert.True(loaded, "no window with a profile"); check(form); }
                catch (Exception e) { failure = e; }
                if (form != null)
                {
                    // Changes a check leaves pending are dropped, so that closing does not ask.
                    form.ChangesMadeNotSaved = false;
                    form.Close();
                }
                else
                    Application.ExitThread();
            };
            timer.Start();
            MethodInfo main = typeof(_tortaNorForm).Assembly.GetType("_tortaNor.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            string messages = "";
            if (closeMessages)
                messages = Install.MessagesOf(() => main.Invoke(null, null));
            else
                main.Invoke(null, null);
            timer.Dispose();
            if (failure != null)
                throw new Exception(failure.Message, failure);
            return messages;
        }

        /// <summary>No two visible controls of a container overlap, at any depth.</summary>
        static void AssertNoOverlap(Control container)
        {
            Control[] shown = container.Controls.Cast<Control>().Where(c => c.Visible).ToArray();
            foreach (Control control in shown)
            {
                Control other = shown.FirstOrDefault(o => o != control && o.Bounds.IntersectsWith(control.Bounds));
                Assert.True(other == null, control.Name + " overlaps " + (other == null ? "" : other.Name));
                AssertNoOverlap(control);
            }
        }

        [Fact]
        public void Start_ShowsEveryPage_AndClosingKeepsTabProfileAndPlaceForTheNextStart()
        {
            string messages = RunProgram(form =>
            {
                System.Windows.Forms.TabControl tabs = Install.Field<System.Windows.Forms.TabControl>(form, "tabControl");
                Assert.Equal(new[] { "Motion", "Advanced Motion", "Buttons", "Touch", "Tools" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                foreach (TabPage page in tabs.TabPages)
                {
                    tabs.SelectedTab = page;
                    Application.DoEvents();
                    Assert.True(page.Controls.Cast<Control>().Count(c => c.Visible) >= 2, page.Text);
                    AssertNoOverlap(page);
                }
                AssertNoOverlap(form);

                ComboBox profiles = Install.Field<ComboBox>(form, "CurrentCfgName_ComboBox");
                Assert.Contains("Desktop", profiles.Items.Cast<object>().Select(profiles.GetItemText));
                ComboBox devices = Install.Field<ComboBox>(form, "CurrentDevice_ComboBox");
                Assert.Equal(new[] { "SpaceNavigator", "SpaceMouse Pro" }, devices.Items.Cast<DeviceInfo>().Select(d => d.Name));
                Assert.Equal("SpaceNavigator", Install.Field<Label>(form, "Tools_YourDeviceValue_Label").Text);

                tabs.SelectedIndex = 2;
                form.Location = new Point(123, 45);
            });
            Assert.Equal("", messages);

            // The settings as the closing wrote them to their file.
            ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(_tortaNorForm).Assembly.GetType("_tortaNor.Properties.Settings").GetProperty("Default").GetValue(null);
            settings.Reload();
            Assert.Equal(2, settings["LastTab"]);
            Assert.Equal("STR_DESKTOP", settings["LastApp"]);
            RunProgram(form =>
            {
                Assert.Equal(2, Install.Field<System.Windows.Forms.TabControl>(form, "tabControl").SelectedIndex);
                Assert.Equal(new Point(123, 45), form.Location);
                Assert.Equal("STR_DESKTOP", form.CurrentCfg.CfgInfo.DisplayNameID);
            });
        }
    }
}
