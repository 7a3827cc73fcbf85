namespace _tortaNor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using _tortaNor.Properties;

    /// <summary>
    /// This is both the form manager _and_ the form itself for the Add Launch DLL form. It is
    /// used in the Advanced Actions Panel, When I Launch A Dialog/When I Switch To Mode Edit.
    /// </summary>
    public class AddLaunchDLLForm : Form
    {
        private class Button : System.Windows.Forms.Button { }
        private static TargetCursor TargetCursor = new TargetCursor();

        private _tortaNorForm theForm;

        private IContainer components;
        private Button OK_Button;
        private Button Cancel_Button;
        private Label AddLaunchDLL_Label;
        private Label BrowseToExecutable_Label;
        private Button BrowseToExecutable_Button;
        private LaunchDLLDetails launchDLLDetails;
        private Label Description_Label;
        private Label ChangeDetailsLabel;
        private Label SelectDLLLabel;
        private Label Step1_Label;
        private Label Step2_Label;
        private NoOutlineGroupBox AddLaunchDLLSelectDLLGroupBox;
        private NoOutlineGroupBox AddLaunchDLLGroupBox;

        /// <summary>
        /// This initialiser is called when the FORM is started up.
        /// </summary>
        /// <param name="theForm">A reference to the device config form. Needed for my allows references to parent's form fields.</param>
        /// <param name="dllOrExe">Are we dealing with a DLL or exe.</param>
        public AddLaunchDLLForm(_tortaNorForm theForm, DLLorExe dllOrExe)
        {
            this.InitializeComponent();
            // Kept only so the parent config form can be reached later; this form never reads it
            // itself.
            this.theForm = theForm;

            // Both branches exist so the same details control works for exe and DLL launches. This
            // form is normally opened for DLLs, where the function name and argument type are
            // shown.
            if (dllOrExe == DLLorExe.Exe)
            {
                // You don't need functions names or args if you are dealing with exe's.
                this.launchDLLDetails.ShowFunction = false;
                this.launchDLLDetails.ArgType = LaunchAppArgType.None;
            }
            else
            {
                // You need function names and args if you are dealing with DLL's.
                this.launchDLLDetails.ShowFunction = true;
                this.launchDLLDetails.ArgType = LaunchAppArgType.HIDID;
            }
        }

        /// <summary>
        /// My public get method to return the populated details of a launch dll command.
        /// </summary>
        public LaunchDLLDetails LaunchDLLDetails
        {
            get { return this.launchDLLDetails; }
            set { this.launchDLLDetails = value; }
        }

        /// <summary>
        /// User depressed the Browse... search button in new DLL launch form. Search for the DLL.
        /// </summary>
        /// <param name="sender">Who called me.</param>
        /// <param name="e">Args i may need.</param>
        private void BrowseToExecutable_Button_Click(System.Object sender, System.EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "DLL files (*.dll)|*.dll|All files (*.*)|*.*";

            // The result is not checked. A cancelled dialog leaves FileName empty, and the length
            // test is what keeps the current details unchanged.
            dialog.ShowDialog();
            if (dialog.FileName.Length > 0)
            {
                this.UseThisNewExeName(dialog.FileName);
            }
        }

        /// <summary>
        /// Support routine. Used by Browse ...
        /// </summary>
        /// <param name="executableName">The full path name of our target DLL.</param>
        private void UseThisNewExeName(string executableName)
        {
            this.launchDLLDetails.FileName = executableName;
            // The suffix marks the entry as a DLL call, e.g. C:\Libs\hid.dll gives "Run hid.dll
            // Function".
            this.launchDLLDetails.LaunchName = "Run " + Path.GetFileName(executableName) + " Function";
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddLaunchDLLForm));
            this.OK_Button = new Button();
            this.Cancel_Button = new Button();
            this.AddLaunchDLL_Label = new Label();
            this.BrowseToExecutable_Label = new Label();
            this.BrowseToExecutable_Button = new Button();
            this.launchDLLDetails = new LaunchDLLDetails();
            this.Description_Label = new Label();
            this.ChangeDetailsLabel = new Label();
            this.SelectDLLLabel = new Label();
            this.Step1_Label = new Label();
            this.Step2_Label = new Label();
            this.AddLaunchDLLSelectDLLGroupBox = new NoOutlineGroupBox();
            this.AddLaunchDLLGroupBox = new NoOutlineGroupBox();
            this.AddLaunchDLLSelectDLLGroupBox.SuspendLayout();
            this.AddLaunchDLLGroupBox.SuspendLayout();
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

            // AddLaunchDLL_Label
            resources.ApplyResources(this.AddLaunchDLL_Label, "AddLaunchDLL_Label");
            this.AddLaunchDLL_Label.ForeColor = Color.FromArgb(0, 170, 230);
            this.AddLaunchDLL_Label.Name = "AddLaunchDLL_Label";

            // BrowseToExecutable_Label
            resources.ApplyResources(this.BrowseToExecutable_Label, "BrowseToExecutable_Label");
            this.BrowseToExecutable_Label.ForeColor = Color.FromArgb(0, 170, 230);
            this.BrowseToExecutable_Label.Name = "BrowseToExecutable_Label";

            // BrowseToExecutable_Button
            resources.ApplyResources(this.BrowseToExecutable_Button, "BrowseToExecutable_Button");
            this.BrowseToExecutable_Button.Name = "BrowseToExecutable_Button";
            this.BrowseToExecutable_Button.UseVisualStyleBackColor = true;
            this.BrowseToExecutable_Button.Click += new EventHandler(this.BrowseToExecutable_Button_Click);

            // launchDLLDetails
            this.launchDLLDetails.ArgType = LaunchAppArgType.None;
            this.launchDLLDetails.FileName = "";
            this.launchDLLDetails.FunctionName = "";
            this.launchDLLDetails.LaunchName = "";
            resources.ApplyResources(this.launchDLLDetails, "launchDLLDetails");
            this.launchDLLDetails.Name = "launchDLLDetails";
            this.launchDLLDetails.UserArg = "";

            // Description_Label
            resources.ApplyResources(this.Description_Label, "Description_Label");
            this.Description_Label.Name = "Description_Label";

            // ChangeDetailsLabel
            resources.ApplyResources(this.ChangeDetailsLabel, "ChangeDetailsLabel");
            this.ChangeDetailsLabel.Name = "ChangeDetailsLabel";

            // SelectDLLLabel
            resources.ApplyResources(this.SelectDLLLabel, "SelectDLLLabel");
            this.SelectDLLLabel.Name = "SelectDLLLabel";

            // Step1_Label
            resources.ApplyResources(this.Step1_Label, "Step1_Label");
            this.Step1_Label.ForeColor = Color.FromArgb(0, 170, 230);
            this.Step1_Label.Name = "Step1_Label";

            // Step2_Label
            resources.ApplyResources(this.Step2_Label, "Step2_Label");
            this.Step2_Label.ForeColor = Color.FromArgb(0, 170, 230);
            this.Step2_Label.Name = "Step2_Label";

            // AddLaunchDLLSelectDLLGroupBox
            this.AddLaunchDLLSelectDLLGroupBox.BackColor = Color.FromArgb(239, 239, 239);
            this.AddLaunchDLLSelectDLLGroupBox.Controls.Add(this.BrowseToExecutable_Button);
            this.AddLaunchDLLSelectDLLGroupBox.Controls.Add(this.BrowseToExecutable_Label);
            resources.ApplyResources(this.AddLaunchDLLSelectDLLGroupBox, "AddLaunchDLLSelectDLLGroupBox");
            this.AddLaunchDLLSelectDLLGroupBox.Name = "AddLaunchDLLSelectDLLGroupBox";
            this.AddLaunchDLLSelectDLLGroupBox.TabStop = false;

            // AddLaunchDLLGroupBox
            this.AddLaunchDLLGroupBox.Controls.Add(this.AddLaunchDLLSelectDLLGroupBox);
            this.AddLaunchDLLGroupBox.Controls.Add(this.ChangeDetailsLabel);
            this.AddLaunchDLLGroupBox.Controls.Add(this.SelectDLLLabel);
            this.AddLaunchDLLGroupBox.Controls.Add(this.Step1_Label);
            this.AddLaunchDLLGroupBox.Controls.Add(this.Step2_Label);
            this.AddLaunchDLLGroupBox.Controls.Add(this.Description_Label);
            this.AddLaunchDLLGroupBox.Controls.Add(this.launchDLLDetails);
            resources.ApplyResources(this.AddLaunchDLLGroupBox, "AddLaunchDLLGroupBox");
            this.AddLaunchDLLGroupBox.Name = "AddLaunchDLLGroupBox";
            this.AddLaunchDLLGroupBox.TabStop = false;

            // AddLaunchDLLForm
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.BackgroundImage = Resources.Background_NoLogo_png;
            this.ControlBox = false;
            this.Controls.Add(this.AddLaunchDLLGroupBox);
            this.Controls.Add(this.AddLaunchDLL_Label);
            this.Controls.Add(this.OK_Button);
            this.Controls.Add(this.Cancel_Button);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddLaunchDLLForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.AddLaunchDLLSelectDLLGroupBox.ResumeLayout(false);
            this.AddLaunchDLLSelectDLLGroupBox.PerformLayout();
            this.AddLaunchDLLGroupBox.ResumeLayout(false);
            this.AddLaunchDLLGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
