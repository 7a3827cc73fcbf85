/*
 * Collects a new macro's name and entry through one embedded MacroDetails control, which holds all
 * of the form's state. The constructor makes that control editable, hands it the caller's macro
 * table and clears its name. A FormClosing handler vetoes closing after OK while the control's
 * CheckName fails. The MacroName and MacroEntry properties read and write the control directly, so
 * callers read results from them after the dialog returns.
 */
namespace _tortaNor
{
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using _tortaNor.Properties;

    /// <summary>
    /// Form to add a new macro, using the macro edit control as much as possible.
    /// </summary>
    public class AddMacroForm : Form
    {
        /// <summary>
        /// Shadows the framework Button inside this class, so every new Button() in
        /// InitializeComponent creates this nested type.
        /// </summary>
        private class Button : System.Windows.Forms.Button { }
        private IContainer components;
        private Label AddMacro_AddMacro_Label;
        private Button AddMacro_OK_Button;
        private Button AddMacro_Cancel_Button;
        private MacroDetails macroDetails;
        private NoOutlineGroupBox AddMacrosGroupBox;
        private Label MacroDetailsLabel;

        #region constructors

        /// <summary>
        /// The initialiser for this form. Called only once each time the form starts.
        /// </summary>
        /// <param name="macroTable">The table of macros being edited.</param>
        public AddMacroForm(Hashtable macroTable)
        {
            // Must run first: it creates macroDetails and sets its MacroTable to null and
            // MacroName to empty, which the next lines then overwrite.
            this.InitializeComponent();
            this.macroDetails.ReadOnly = false;
            // The control gets the caller's own table object, not a copy, so CheckName sees the
            // macros currently being edited.
            this.macroDetails.MacroTable = macroTable;
            this.macroDetails.MacroName = "";
            // OK keeps the form open until the details control accepts the name.
            this.FormClosing += delegate(object sender, FormClosingEventArgs e) { e.Cancel = this.DialogResult == DialogResult.OK && !this.macroDetails.CheckName(); };
        }

        #endregion

        #region MacroName

        /// <summary>
        /// My get routine for the new macro's name. Just refers to the field data.
        /// </summary>
        public string MacroName
        {
            get { return this.macroDetails.MacroName; }
            set { this.macroDetails.MacroName = value; }
        }

        #endregion

        #region Macro Entry property

        /// <summary>
        /// My get routine to retrieve the new macro entry from the macro details control.
        /// </summary>
        public MacroEntry MacroEntry
        {
            get { return this.macroDetails.MacroEntry; }
            set { this.macroDetails.MacroEntry = value; }
        }

        #endregion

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddMacroForm));
            this.AddMacro_AddMacro_Label = new Label();
            this.AddMacro_OK_Button = new Button();
            this.AddMacro_Cancel_Button = new Button();
            this.AddMacrosGroupBox = new NoOutlineGroupBox();
            this.MacroDetailsLabel = new Label();
            this.macroDetails = new MacroDetails();
            this.AddMacrosGroupBox.SuspendLayout();
            this.SuspendLayout();

            // AddMacro_AddMacro_Label
            resources.ApplyResources(this.AddMacro_AddMacro_Label, "AddMacro_AddMacro_Label");
            this.AddMacro_AddMacro_Label.ForeColor = Color.FromArgb(0, 170, 230);
            this.AddMacro_AddMacro_Label.Name = "AddMacro_AddMacro_Label";

            // AddMacro_OK_Button
            this.AddMacro_OK_Button.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.AddMacro_OK_Button, "AddMacro_OK_Button");
            this.AddMacro_OK_Button.Name = "AddMacro_OK_Button";
            this.AddMacro_OK_Button.UseVisualStyleBackColor = true;

            // AddMacro_Cancel_Button
            this.AddMacro_Cancel_Button.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.AddMacro_Cancel_Button, "AddMacro_Cancel_Button");
            this.AddMacro_Cancel_Button.Name = "AddMacro_Cancel_Button";
            this.AddMacro_Cancel_Button.UseVisualStyleBackColor = true;

            // AddMacrosGroupBox
            this.AddMacrosGroupBox.Controls.Add(this.MacroDetailsLabel);
            this.AddMacrosGroupBox.Controls.Add(this.macroDetails);
            resources.ApplyResources(this.AddMacrosGroupBox, "AddMacrosGroupBox");
            this.AddMacrosGroupBox.Name = "AddMacrosGroupBox";
            this.AddMacrosGroupBox.TabStop = false;

            // MacroDetailsLabel
            resources.ApplyResources(this.MacroDetailsLabel, "MacroDetailsLabel");
            this.MacroDetailsLabel.ForeColor = Color.FromArgb(0, 170, 230);
            this.MacroDetailsLabel.Name = "MacroDetailsLabel";

            // macroDetails
            resources.ApplyResources(this.macroDetails, "macroDetails");
            this.macroDetails.MacroEntry = null;
            this.macroDetails.MacroName = "";
            this.macroDetails.MacroTable = null;
            this.macroDetails.Name = "macroDetails";

            // AddMacroForm
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.BackgroundImage = Resources.Background_NoLogo_png;
            this.CancelButton = this.AddMacro_Cancel_Button;
            this.ControlBox = false;
            this.Controls.Add(this.AddMacrosGroupBox);
            this.Controls.Add(this.AddMacro_Cancel_Button);
            this.Controls.Add(this.AddMacro_OK_Button);
            this.Controls.Add(this.AddMacro_AddMacro_Label);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddMacroForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.AddMacrosGroupBox.ResumeLayout(false);
            this.AddMacrosGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
