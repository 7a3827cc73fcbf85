using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using _galdaZo;
using Xunit;

namespace Tests.GaldaZo
{
    public class PanelTests : IDisposable
    {
        readonly Install install = new Install();

        public void Dispose() { install.Dispose(); }

        _galdaZoForm Start()
        {
            _galdaZoForm form = new _galdaZoForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        static _galdaZoButton[] Buttons(Form form)
        {
            return form.Controls.OfType<_galdaZoButton>().ToArray();
        }

        string Write(string name, string text)
        {
            File.WriteAllText(install.Home + "galdaZo/" + name, text);
            return install.Home + "galdaZo/" + name;
        }

        [Fact]
        public void Start_ShowsEnabledAppletsInPositionOrderWithLabelsAndTooltips()
        {
            _galdaZoForm form = Start();

            _galdaZoButton[] buttons = Buttons(form);
            Assert.Equal(new[] { "Event Viewer", "Message", "Fonts" }, buttons.Select(b => b.Applet.Label));
            Assert.Equal(new[] { new Point(24, 72), new Point(120, 72), new Point(216, 72) }, buttons.Select(b => b.Location));
            Assert.Contains(form.Controls.OfType<Label>(), l => l.Text == "Message" && l.Location == new Point(120, 152));
            Assert.Equal("Shows a greeting", Install.Field<ToolTip>(form, "toolTip1").GetToolTip(buttons[1]));
            // Mono's ToolTip starts from the MouseEnter and MouseLeave events.
            int raised = 0;
            buttons[1].MouseEnter += delegate { raised++; };
            buttons[1].MouseLeave += delegate { raised++; };
            Install.Call(buttons[1], "OnMouseEnter", EventArgs.Empty);
            Install.Call(buttons[1], "OnMouseLeave", EventArgs.Empty);
            Assert.Equal(2, raised);
            Assert.Equal("Show at system startup", Install.Field<Label>(form, "ShowAtStartupLabel").Text);
        }

        [Fact]
        public void ShowAtStartupText_ComesFromTheCultureWithEnglishAsFallback()
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
            Assert.Equal("Beim Systemstart anzeigen", new ControlXml().ShowAtStartupText);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
            Assert.Equal("Show at system startup", new ControlXml().ShowAtStartupText);
        }

        [Fact]
        public void SecondStart_OpensNoSecondPanel()
        {
            Start();
            Type program = typeof(_galdaZoForm).Assembly.GetType("_galdaZo.Program");
            const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic;
            Thread second = new Thread(() => program.GetMethod("Main", flags).Invoke(null, null));
            second.IsBackground = true;
            second.Start();
            Assert.True(second.Join(TimeSpan.FromSeconds(20)), "the second start opened a panel");
        }

        [Fact]
        public void Click_StartsTheCommandWithItsArgumentsInItsWorkingDirectory()
        {
            string file = Write("Touch.xml", "<Applet><en-US><Label>Touch</Label><Icon>Message.png</Icon>" +
                "<IconSelected>Message_selected.png</IconSelected><ToolTip>t</ToolTip>" +
                "<Command>/usr/bin/touch</Command><Arguments>started</Arguments></en-US></Applet>");
            Applet applet = new Applet(new AppletXml(file), "Touch.xml", 1, install.Home + "galdaZo\\", true);
            _galdaZoForm form = Start();
            _galdaZoButton button = new _galdaZoButton(form, form.ControlFile, applet, 0, 0, 80, 80);

            Install.Call(button, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));

            for (int i = 0; i < 50 && !File.Exists(install.Home + "galdaZo/started"); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(install.Home + "galdaZo/started"));

            // The right button opens the menu only: a command that cannot start shows no error.
            applet.Command = "/nonexistent/tool";
            Assert.Equal("", Install.MessagesOf(() => Install.Call(button, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0))));
        }

        [Fact]
        public void RegistryPrefixes_AreAppliedWhenTheAppletFileAsksForThem()
        {
            string file = Write("Prefixed.xml", "<Applet><en-US><Label>P</Label><Icon>i</Icon><IconSelected>s</IconSelected>" +
                "<ToolTip>t</ToolTip><Command>bin/tool</Command><Arguments>readme.txt</Arguments>" +
                "<HKLMSPathReg><Key>dravaNo\\obviRoWare</Key><Value>Home Directory</Value></HKLMSPathReg>" +
                "<ArgPrefixPathReg><Key>HKEY_LOCAL_MACHINE\\SOFTWARE\\dravaNo\\obviRoWare</Key><Value>Home Directory</Value></ArgPrefixPathReg>" +
                "</en-US></Applet>");
            Applet applet = new Applet(new AppletXml(file), "Prefixed.xml", 1, install.Home + "galdaZo\\", true);

            Assert.Equal(install.Home + "bin/tool", applet.Command);
            Assert.Equal(install.Home, applet.WorkingDirectory);
            Assert.Equal(install.Home + "readme.txt", applet.Arguments);
        }

        [Fact]
        public void DeleteApplet_DisablesSavesPerUserAndReloads()
        {
            _galdaZoForm form = Start();
            _galdaZoButton message = Buttons(form)[1];

            Install.Call(message.ContextMenuStrip, "OnItemClicked", new ToolStripItemClickedEventArgs(message.ContextMenuStrip.Items[0]));

            Assert.Equal(new[] { "Event Viewer", "Fonts" }, Buttons(form).Select(b => b.Applet.Label));
            Assert.Contains("<Name>Message.xml</Name><Position>2</Position><Enabled>False</Enabled>",
                File.ReadAllText(install.AppData + "/dravaNo/obviRoWare/galdaZo/galdaZo.xml").Replace(" ", "").Replace("\n", "").Replace("\r", ""));
            Assert.Equal(2, new ControlXml().NumberOfEnabledApplets());
        }

        [Fact]
        public void AddApplet_ReenablesTheChosenDisabledApplet()
        {
            _galdaZoForm form = Start();
            AddAppletForm dialog = new AddAppletForm(form, form.ControlFile);
            dialog.Show();
            ListBox list = dialog.Controls.OfType<ListBox>().Single();
            Assert.Equal(new object[] { "Window Info" }, list.Items.Cast<object>());
            Button ok = dialog.Controls.OfType<Button>().Single(b => b.Text == "OK");

            ok.PerformClick();
            Assert.Equal(3, Buttons(form).Length);

            dialog = new AddAppletForm(form, form.ControlFile);
            dialog.Show();
            dialog.Controls.OfType<ListBox>().Single().SelectedIndex = 0;
            dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            Assert.Equal("Window Info", Buttons(form)[3].Applet.Label);
            Assert.Equal(new Point(24, 184), Buttons(form)[3].Location);
            Assert.Equal(4, new ControlXml().NumberOfEnabledApplets());
        }

        [Fact]
        public void AddApplet_WithNineEnabledShowsTheMaximumMessage()
        {
            _galdaZoForm form = Start();
            form.ControlFile.AppletList.ForEach(a => a.Enabled = true);
            for (int i = 0; i < 5; i++)
                form.ControlFile.AppletList.Add(form.ControlFile.AppletList[0]);

            string shown = Install.MessagesOf(() => Install.Call(form, "_galdaZoContextMenuStrip_ItemClicked", form, null));

            Assert.Equal("The maximum number of icons has been reached\n", shown);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is AddAppletForm);
        }

        [Fact]
        public void ShowAtStartupBox_TogglesItsImageAndTheSavedFlag()
        {
            _galdaZoForm form = Start();
            PictureBox box = Install.Field<PictureBox>(form, "ShowAtStartupCheckBoxPictureBox");
            Image checkedImage = box.Image;

            Install.Call(box, "OnClick", EventArgs.Empty);

            Assert.NotSame(checkedImage, box.Image);
            Assert.False(new ControlXml().ShowAtStartup);
            Install.Call(box, "OnClick", EventArgs.Empty);
            Assert.True(new ControlXml().ShowAtStartup);
        }

        [Fact]
        public void Location_FollowsTheDragIsSavedOnCloseAndPulledBackOnScreen()
        {
            _galdaZoForm form = Start();
            form.Location = new Point(50, 40);
            Install.Call(form, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 5, 0));
            Install.Call(form, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 30, 25, 0));
            Install.Call(form, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 30, 25, 0));
            Assert.Equal(new Point(70, 60), form.Location);

            form.Close();
            _galdaZoForm next = new _galdaZoForm();
            Assert.Equal(new Point(70, 60), next.Location);

            Rectangle screen = Screen.PrimaryScreen.WorkingArea;
            next.Show();
            next.Location = new Point(screen.Right - 10, 40);
            next.Close();
            next = new _galdaZoForm();
            Assert.Equal(new Point(screen.Right - next.Width, 40), next.Location);
        }

        [Fact]
        public void MissingFilesAndElements_GiveTheirMessages()
        {
            File.Delete(install.Home + "galdaZo/galdaZo.xml");
            Assert.StartsWith("galdaZo:  Missing XML file:", Install.MessagesOf(() => new ControlXml()));

            // A control file that does not parse is reported, and the panel opens with no applets.
            File.WriteAllText(install.Home + "galdaZo/galdaZo.xml", "<Control><ShowAtStartup>True");
            _galdaZoForm form = null;
            Assert.StartsWith("galdaZo: Unexpected end of file", Install.MessagesOf(() => form = Start()));
            Assert.Empty(Buttons(form));

            string file = Write("Broken.xml", "<Applet><en-US><Label>B</Label></en-US></Applet>");
            Assert.StartsWith("AppletXml: Missing element:", Install.MessagesOf(() => new AppletXml(file)));
        }
    }
}
