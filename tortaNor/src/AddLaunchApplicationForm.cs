namespace _tortaNor
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using _tortaNor.Properties;

    /// <summary>
    /// From within the config panel, the user presses the Add button found
    /// in the When I Launch An Application section of the small devices panel
    /// (there is another AddLaunchApplicationForm instance for this same
    /// button in the Advanced panel also).
    /// 
    /// That brings up this form AddLaunchApplicationForm with methods of
    /// adding an application to an simple applications launch.
    /// 
    ///   (A) The user can select a running application from a list.
    ///   
    ///   (B) The user can browse to select an executable.
    ///   
    ///   (C) The user can drag the mouse from the finder over another or same
    ///       application. This gets that applications executable filename.
    ///       
    /// All methods of adding fill in the fields in this form. Once the user is
    /// happy that a valid executable filename has been derived, they can change
    /// more details and then press OK. The field LaunchApplicationDetails returns
    /// these details to the calling function. It looks after adding to the big
    /// detailed table and also adding its name to the macro list array.
    /// </summary>
    public class AddLaunchApplicationForm : Form
    {
        private class Button : System.Windows.Forms.Button { }
        /// <summary>
        /// WindowFromPoint takes the point by value in screen coordinates, so the POINT struct
        /// below is marshalled field by field as two ints; the implicit conversion from Point lets
        /// callers pass a System.Drawing.Point directly.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr WindowFromPoint(POINT Point);

        /// <summary>
        /// Returns the thread id and writes the owning process id into lpdwProcessId. If hWnd is
        /// not a valid window the process id is left at zero, which the finder code then hands to
        /// Process.GetProcessById.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        /// <summary>
        /// Shared by every instance of this form, so one cursor object serves all finder drags.
        /// </summary>
        private static TargetCursor TargetCursor = new TargetCursor();
        private _tortaNorForm theForm;
        private RunningProcessList runningProcessList;

        private IContainer components;
        private Button OK_Button;
        private Button Cancel_Button;
        private Label AddLaunchApplication_Label;
        private Label OptionA_Label;
        private Label SelectARunningApplication_Label;
        private ListBox RunningApplications_ListBox;
        private Label BrowseToExecutable_Label;
        private Label OptionB_Label;
        private Button BrowseToExecutable_Button;
        private Label DragAndDrop_Label;
        private Label OptionC_Label;
        private PictureBox FinderTool_PictureBox;
        private LaunchApplicationDetails launchApplicationDetails;
        private Label ChangeDetailsLabel;
        private Label SelectApplicationLabel;
        private Label Step1_Label;
        private Label Step2_Label;
        private NoOutlineGroupBox AddLaunchApplicationGroupBox;
        private NoOutlineGroupBox AddLaunchApplicationsSelectApplicationGroupBox;

        /// <summary>
        /// The initialiser for this form. Called only once each time the form starts.
        /// </summary>
        /// <param name="theForm">The parent form. The main config panel.</param>
        /// <param name="dllOrExe">Are we adding a launch for an executable or a DLL function.</param>
        public AddLaunchApplicationForm(_tortaNorForm theForm, DLLorExe dllOrExe)
        {
            this.InitializeComponent();
            this.theForm = theForm;

            // The DLL path shows the function field and defaults its argument type to HIDID; the
            // exe path hides it and passes no argument.
            if (dllOrExe == DLLorExe.Exe)
            {
                this.launchApplicationDetails.ShowFunction = false;
                this.launchApplicationDetails.ArgType = LaunchAppArgType.None;
            }
            else
            {
                this.launchApplicationDetails.ShowFunction = true;
                this.launchApplicationDetails.ArgType = LaunchAppArgType.HIDID;
            }

            this.runningProcessList = new RunningProcessList();

            // We remove all bindings before setting up the datasource due to this being a bug in .Net.

            this.RunningApplications_ListBox.DataBindings.Clear();
            // ModuleName is what the user sees and FileName is the full path used for the launch,
            // so both names must match properties on RunningProcess.
            this.RunningApplications_ListBox.DisplayMember = "ModuleName";
            this.RunningApplications_ListBox.ValueMember = "FileName";
            // DataSource is assigned last, after DisplayMember and ValueMember, so the list is not
            // first filled using the default ToString text.
            this.RunningApplications_ListBox.DataSource = this.runningProcessList;
        }

        /// <summary>
        /// The details of the executable.
        /// </summary>
        public LaunchApplicationDetails LaunchApplicationDetails
        {
            get { return this.launchApplicationDetails; }
            set { this.launchApplicationDetails = value; }
        }

        /// <summary>
        /// The user wants to use a listbox provided section of the form to select an application.
        /// Get the Executable filename and populate the LaunchApplicationDetails.
        /// </summary>
        /// <param name="sender">Who called me.</param>
        /// <param name="e">Args I may need.</param>
        private void RunningApplications_ListBox_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            // SelectedItem is cast straight to RunningProcess. If the selection is cleared,
            // SelectedItem is null and this line throws, so any code that empties the list must
            // allow for that.
            string executableName = ((RunningProcess)this.RunningApplications_ListBox.SelectedItem).FileName;
            this.UseThisNewExeName(executableName);
        }

        /// <summary>
        /// Throw up the standard file browse form. When the user is done, get
        /// its new name (may be no name if nothing picked) and update the form.
        /// </summary>
        /// <param name="sender">Who called me.</param>
        /// <param name="e">Args I may need.</param>
        private void BrowseToExecutable_Button_Click(System.Object sender, System.EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Executable files (*.exe)|*.exe|All files (*.*)|*.*";

            // The dialog result is ignored. Cancel leaves FileName empty, so the length test below
            // is what stops a cancelled browse from changing the details.
            dialog.ShowDialog();
            if (dialog.FileName.Length > 0)
            {
                this.UseThisNewExeName(dialog.FileName);
            }
        }

        /// <summary>
        /// Method to set up the fields in this form given a new Exe name arrives.
        /// </summary>
        /// <param name="executableName">Full pathname of an Exe file to run.</param>
        private void UseThisNewExeName(string executableName)
        {
            this.launchApplicationDetails.FileName = executableName;
            // Only the file part goes into the default name, e.g. C:\Tools\app.exe gives "Run
            // app.exe". The user can still edit it before pressing OK.
            this.launchApplicationDetails.LaunchName = "Run " + Path.GetFileName(executableName);
        }

        /// <summary>
        /// User depressed left mouse button over Finder in organise area. We set the mouse to
        /// be a target.
        /// </summary>
        /// <param name="sender">Who called me.</param>
        /// <param name="e">Args i may need.</param>
        private void FinderTool_PictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            // The target cursor is applied to the whole form, not just the picture box, so it
            // stays visible while the mouse is held down and dragged away.
            this.Cursor = TargetCursor.Cursor;
            this.FinderTool_PictureBox.Image = Resources.FinderBackground;
        }

        /// <summary>
        /// User released left mouse button over Finder in organise area. We reset the mouse
        /// back to the standard cursor, ask Windows for the window under the cross hairs, get its
        /// process and from there its exe name, then tell our application.
        /// </summary>
        /// <param name="sender">Who called me.</param>
        /// <param name="e">Args i may need.</param>
        private void FinderTool_PictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            // Cursor and image are restored first, before the lookup, so a failed lookup below
            // does not leave the drag cursor showing.
            this.Cursor = Cursors.Default;
            this.FinderTool_PictureBox.Image = Resources.Finder;

            uint pID = 0;
            IntPtr windowAtCrossover = IntPtr.Zero;
            Point aPoint = Point.Empty;
            try
            {
                // The mouse was captured on MouseDown, so the release can lie far outside the
                // box; the pointer's screen position locates the window the user released over
                // (under Mono a release left of the box comes with e.Y = -1).
                aPoint = Control.MousePosition;
                windowAtCrossover = WindowFromPoint(aPoint);
                GetWindowThreadProcessId(windowAtCrossover, out pID);
                // Each step in this chain can throw, for example with an access error for a
                // protected process or when the process has already exited. The catch below
                // reports the pid, window handle and point so the user can see which step failed.
                Process aProcess = Process.GetProcessById((int)pID);
                string fullExecutable = aProcess.MainModule.FileName;
                string executableName = Path.GetFileName(fullExecutable);
                // Dropping the finder back onto this tool itself is ignored, so the tool cannot
                // add a launch action for its own exe. The comparison is ordinal on the file name
                // only.
                if (executableName.CompareTo("tortaNor.exe") != 0)
                {
                    this.UseThisNewExeName(fullExecutable);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error (" + ex.Message +") opening process with PID " + pID + " hWnd = " + windowAtCrossover + " at " + aPoint, "tortaNor");
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddLaunchApplicationForm));
            this.OK_Button = new Button();
            this.Cancel_Button = new Button();
            this.AddLaunchApplication_Label = new Label();
            this.OptionA_Label = new Label();
            this.SelectARunningApplication_Label = new Label();
            this.RunningApplications_ListBox = new ListBox();
            this.BrowseToExecutable_Label = new Label();
            this.OptionB_Label = new Label();
            this.BrowseToExecutable_Button = new Button();
            this.DragAndDrop_Label = new Label();
            this.OptionC_Label = new Label();
            this.FinderTool_PictureBox = new PictureBox();
            this.ChangeDetailsLabel = new Label();
            this.SelectApplicationLabel = new Label();
            this.Step1_Label = new Label();
            this.Step2_Label = new Label();
            this.AddLaunchApplicationGroupBox = new NoOutlineGroupBox();
            this.launchApplicationDetails = new LaunchApplicationDetails();
            this.AddLaunchApplicationsSelectApplicationGroupBox = new NoOutlineGroupBox();
            ((ISupportInitialize)this.FinderTool_PictureBox).BeginInit();
            this.AddLaunchApplicationGroupBox.SuspendLayout();
            this.AddLaunchApplicationsSelectApplicationGroupBox.SuspendLayout();
            this.SuspendLayout();

            // OK_Button
            this.OK_Button.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.OK_Button, "OK_Button");
            this.OK_Button.Name = "OK_Button";
            this.OK_Button.UseVisualStyleBackColor = true;

            // Cancel_Button
            this.Cancel_Button.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.Cancel_Button, "Cancel_Button");
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.UseVisualStyleBackColor = true;

            // AddLaunchApplication_Label
            resources.ApplyResources(this.AddLaunchApplication_Label, "AddLaunchApplication_Label");
            this.AddLaunchApplication_Label.ForeColor = Color.FromArgb(0, 170, 230);
            this.AddLaunchApplication_Label.Name = "AddLaunchApplication_Label";

            // OptionA_Label
            resources.ApplyResources(this.OptionA_Label, "OptionA_Label");
            this.OptionA_Label.ForeColor = Color.FromArgb(0, 170, 230);
            this.OptionA_Label.Name = "OptionA_Label";

            // SelectARunningApplication_Label
            resources.ApplyResources(this.SelectARunningApplication_Label, "SelectARunningApplication_Label");
            this.SelectARunningApplication_Label.Name = "SelectARunningApplication_Label";

            // RunningApplications_ListBox
            this.RunningApplications_ListBox.FormattingEnabled = true;
            resources.ApplyResources(this.RunningApplications_ListBox, "RunningApplications_ListBox");
            this.RunningApplications_ListBox.Name = "RunningApplications_ListBox";
            this.RunningApplications_ListBox.Sorted = true;
            this.RunningApplications_ListBox.SelectedIndexChanged += new EventHandler(this.RunningApplications_ListBox_SelectedIndexChanged);

            // BrowseToExecutable_Label
            resources.ApplyResources(this.BrowseToExecutable_Label, "BrowseToExecutable_Label");
            this.BrowseToExecutable_Label.Name = "BrowseToExecutable_Label";

            // OptionB_Label
            resources.ApplyResources(this.OptionB_Label, "OptionB_Label");
            this.OptionB_Label.ForeColor = Color.FromArgb(0, 170, 230);
            this.OptionB_Label.Name = "OptionB_Label";

            // BrowseToExecutable_Button
            resources.ApplyResources(this.BrowseToExecutable_Button, "BrowseToExecutable_Button");
            this.BrowseToExecutable_Button.Name = "BrowseToExecutable_Button";
            this.BrowseToExecutable_Button.UseVisualStyleBackColor = true;
            this.BrowseToExecutable_Button.Click += new EventHandler(this.BrowseToExecutable_Button_Click);

            // DragAndDrop_Label
            this.DragAndDrop_Label.BackColor = Color.FromArgb(239, 239, 239);
            resources.ApplyResources(this.DragAndDrop_Label, "DragAndDrop_Label");
            this.DragAndDrop_Label.Name = "DragAndDrop_Label";

            // OptionC_Label
            resources.ApplyResources(this.OptionC_Label, "OptionC_Label");
            this.OptionC_Label.ForeColor = Color.FromArgb(0, 170, 230);
            this.OptionC_Label.Name = "OptionC_Label";

            // FinderTool_PictureBox
            this.FinderTool_PictureBox.Image = Resources.Finder;
            resources.ApplyResources(this.FinderTool_PictureBox, "FinderTool_PictureBox");
            this.FinderTool_PictureBox.Name = "FinderTool_PictureBox";
            this.FinderTool_PictureBox.TabStop = false;
            this.FinderTool_PictureBox.MouseDown += new MouseEventHandler(this.FinderTool_PictureBox_MouseDown);
            this.FinderTool_PictureBox.MouseUp += new MouseEventHandler(this.FinderTool_PictureBox_MouseUp);

            // ChangeDetailsLabel
            resources.ApplyResources(this.ChangeDetailsLabel, "ChangeDetailsLabel");
            this.ChangeDetailsLabel.Name = "ChangeDetailsLabel";

            // SelectApplicationLabel
            resources.ApplyResources(this.SelectApplicationLabel, "SelectApplicationLabel");
            this.SelectApplicationLabel.Name = "SelectApplicationLabel";

            // Step1_Label
            resources.ApplyResources(this.Step1_Label, "Step1_Label");
            this.Step1_Label.ForeColor = Color.FromArgb(0, 170, 230);
            this.Step1_Label.Name = "Step1_Label";

            // Step2_Label
            resources.ApplyResources(this.Step2_Label, "Step2_Label");
            this.Step2_Label.ForeColor = Color.FromArgb(0, 170, 230);
            this.Step2_Label.Name = "Step2_Label";

            // AddLaunchApplicationGroupBox
            this.AddLaunchApplicationGroupBox.Controls.Add(this.launchApplicationDetails);
            this.AddLaunchApplicationGroupBox.Controls.Add(this.ChangeDetailsLabel);
            this.AddLaunchApplicationGroupBox.Controls.Add(this.SelectApplicationLabel);
            this.AddLaunchApplicationGroupBox.Controls.Add(this.Step1_Label);
            this.AddLaunchApplicationGroupBox.Controls.Add(this.Step2_Label);
            this.AddLaunchApplicationGroupBox.Controls.Add(this.AddLaunchApplicationsSelectApplicationGroupBox);
            resources.ApplyResources(this.AddLaunchApplicationGroupBox, "AddLaunchApplicationGroupBox");
            this.AddLaunchApplicationGroupBox.Name = "AddLaunchApplicationGroupBox";
            this.AddLaunchApplicationGroupBox.TabStop = false;

            // launchApplicationDetails
            this.launchApplicationDetails.ArgType = LaunchAppArgType.None;
            this.launchApplicationDetails.FileName = "";
            this.launchApplicationDetails.FunctionName = "";
            this.launchApplicationDetails.LaunchName = "";
            resources.ApplyResources(this.launchApplicationDetails, "launchApplicationDetails");
            this.launchApplicationDetails.Name = "launchApplicationDetails";
            this.launchApplicationDetails.UserArg = "";

            // AddLaunchApplicationsSelectApplicationGroupBox
            this.AddLaunchApplicationsSelectApplicationGroupBox.BackColor = Color.FromArgb(239, 239, 239);
            this.AddLaunchApplicationsSelectApplicationGroupBox.Controls.Add(this.FinderTool_PictureBox);
            this.AddLaunchApplicationsSelectApplicationGroupBox.Controls.Add(this.OptionC_Label);
            this.AddLaunchApplicationsSelectApplicationGroupBox.Controls.Add(this.BrowseToExecutable_Button);
            this.AddLaunchApplicationsSelectApplicationGroupBox.Controls.Add(this.BrowseToExecutable_Label);
            this.AddLaunchApplicationsSelectApplicationGroupBox.Controls.Add(this.OptionB_Label);
            this.AddLaunchApplicationsSelectApplicationGroupBox.Controls.Add(this.DragAndDrop_Label);
            this.AddLaunchApplicationsSelectApplicationGroupBox.Controls.Add(this.RunningApplications_ListBox);
            this.AddLaunchApplicationsSelectApplicationGroupBox.Controls.Add(this.SelectARunningApplication_Label);
            this.AddLaunchApplicationsSelectApplicationGroupBox.Controls.Add(this.OptionA_Label);
            resources.ApplyResources(this.AddLaunchApplicationsSelectApplicationGroupBox, "AddLaunchApplicationsSelectApplicationGroupBox");
            this.AddLaunchApplicationsSelectApplicationGroupBox.Name = "AddLaunchApplicationsSelectApplicationGroupBox";
            this.AddLaunchApplicationsSelectApplicationGroupBox.TabStop = false;

            // AddLaunchApplicationForm
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.BackgroundImage = Resources.Background_NoLogo_png;
            this.ControlBox = false;
            this.Controls.Add(this.AddLaunchApplication_Label);
            this.Controls.Add(this.OK_Button);
            this.Controls.Add(this.Cancel_Button);
            this.Controls.Add(this.AddLaunchApplicationGroupBox);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddLaunchApplicationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            ((ISupportInitialize)this.FinderTool_PictureBox).EndInit();
            this.AddLaunchApplicationGroupBox.ResumeLayout(false);
            this.AddLaunchApplicationGroupBox.PerformLayout();
            this.AddLaunchApplicationsSelectApplicationGroupBox.ResumeLayout(false);
            this.AddLaunchApplicationsSelectApplicationGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// A point structure passed to the Win32 library.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            /// <summary>
            /// The X member
            /// </summary> 
            public int X;

            /// <summary>
            /// The Y member
            /// </summary> 
            public int Y;

            /// <summary>
            /// The constructors for this struct.
            /// </summary>
            /// <param name="x">The X to use.</param>
            /// <param name="y">The Y to use.</param> 
            public POINT(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }

            /// <summary>
            /// Turn a POINT into a Point.
            /// </summary>
            /// <param name="p">The initialiser.</param>
            /// <returns>The Point.</returns>
            public static implicit operator System.Drawing.Point(POINT p)
            {
                return new System.Drawing.Point(p.X, p.Y);
            }

            /// <summary>
            /// Turn a Point into a POINT.
            /// </summary>
            /// <param name="p">The initialiser.</param>
            /// <returns>The POINT, to be used in DLL lookup.</returns>
            public static implicit operator POINT(System.Drawing.Point p)
            {
                return new POINT(p.X, p.Y);
            }
        }


    }
}
