namespace _tortaNor
{
	partial class ExeQualifiersForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExeQualifiersForm));
			this.ExeQualifiers_ClassNameTextBox = new System.Windows.Forms.TextBox();
			this.ExeQualifiers_TitleTextBox = new System.Windows.Forms.TextBox();
			this.ExeQualifiers_TitleAnywhereRadioButton = new System.Windows.Forms.RadioButton();
			this.ExeQualifiers_TitleStartsWithRadioButton = new System.Windows.Forms.RadioButton();
			this.ExeQualifiers_TitleEndsWithRadioButton = new System.Windows.Forms.RadioButton();
			this.ExeQualifiers_ExecutableName_Label = new System.Windows.Forms.Label();
			this.ExeQualifiers_OKButton = new System.Windows.Forms.Button();
			this.ExeQualifiers_CancelButton = new System.Windows.Forms.Button();
			this.ExeQualifiers_TitlePerfectMatchRadioButton = new System.Windows.Forms.RadioButton();
			this.ExeQualifiers_CaptionSubstringLocation_GroupBox = new System.Windows.Forms.GroupBox();
			this.ExeQualifiers_WindowClassNameCheckBox = new System.Windows.Forms.CheckBox();
			this.ExeQualifiers_WindowCaptionCheckBox = new System.Windows.Forms.CheckBox();
			this.ExeQualifiers_ExecutableNameTextBox = new System.Windows.Forms.TextBox();
			this.ExeQualifiers_CaptionSubstringLocation_GroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// ExeQualifiers_ClassNameTextBox
			// 
			resources.ApplyResources(this.ExeQualifiers_ClassNameTextBox, "ExeQualifiers_ClassNameTextBox");
			this.ExeQualifiers_ClassNameTextBox.Name = "ExeQualifiers_ClassNameTextBox";
			// 
			// ExeQualifiers_TitleTextBox
			// 
			resources.ApplyResources(this.ExeQualifiers_TitleTextBox, "ExeQualifiers_TitleTextBox");
			this.ExeQualifiers_TitleTextBox.Name = "ExeQualifiers_TitleTextBox";
			// 
			// ExeQualifiers_TitleAnywhereRadioButton
			// 
			resources.ApplyResources(this.ExeQualifiers_TitleAnywhereRadioButton, "ExeQualifiers_TitleAnywhereRadioButton");
			this.ExeQualifiers_TitleAnywhereRadioButton.Name = "ExeQualifiers_TitleAnywhereRadioButton";
			this.ExeQualifiers_TitleAnywhereRadioButton.TabStop = true;
			this.ExeQualifiers_TitleAnywhereRadioButton.UseVisualStyleBackColor = true;
			// 
			// ExeQualifiers_TitleStartsWithRadioButton
			// 
			resources.ApplyResources(this.ExeQualifiers_TitleStartsWithRadioButton, "ExeQualifiers_TitleStartsWithRadioButton");
			this.ExeQualifiers_TitleStartsWithRadioButton.Name = "ExeQualifiers_TitleStartsWithRadioButton";
			this.ExeQualifiers_TitleStartsWithRadioButton.TabStop = true;
			this.ExeQualifiers_TitleStartsWithRadioButton.UseVisualStyleBackColor = true;
			// 
			// ExeQualifiers_TitleEndsWithRadioButton
			// 
			resources.ApplyResources(this.ExeQualifiers_TitleEndsWithRadioButton, "ExeQualifiers_TitleEndsWithRadioButton");
			this.ExeQualifiers_TitleEndsWithRadioButton.Name = "ExeQualifiers_TitleEndsWithRadioButton";
			this.ExeQualifiers_TitleEndsWithRadioButton.TabStop = true;
			this.ExeQualifiers_TitleEndsWithRadioButton.UseVisualStyleBackColor = true;
			// 
			// ExeQualifiers_ExecutableName_Label
			// 
			resources.ApplyResources(this.ExeQualifiers_ExecutableName_Label, "ExeQualifiers_ExecutableName_Label");
			this.ExeQualifiers_ExecutableName_Label.Name = "ExeQualifiers_ExecutableName_Label";
			// 
			// ExeQualifiers_OKButton
			// 
			this.ExeQualifiers_OKButton.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.ExeQualifiers_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.ExeQualifiers_OKButton, "ExeQualifiers_OKButton");
			this.ExeQualifiers_OKButton.Name = "ExeQualifiers_OKButton";
			this.ExeQualifiers_OKButton.UseVisualStyleBackColor = true;
			// 
			// ExeQualifiers_CancelButton
			// 
			this.ExeQualifiers_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.ExeQualifiers_CancelButton, "ExeQualifiers_CancelButton");
			this.ExeQualifiers_CancelButton.Name = "ExeQualifiers_CancelButton";
			this.ExeQualifiers_CancelButton.UseVisualStyleBackColor = true;
			// 
			// ExeQualifiers_TitlePerfectMatchRadioButton
			// 
			resources.ApplyResources(this.ExeQualifiers_TitlePerfectMatchRadioButton, "ExeQualifiers_TitlePerfectMatchRadioButton");
			this.ExeQualifiers_TitlePerfectMatchRadioButton.Name = "ExeQualifiers_TitlePerfectMatchRadioButton";
			this.ExeQualifiers_TitlePerfectMatchRadioButton.TabStop = true;
			this.ExeQualifiers_TitlePerfectMatchRadioButton.UseVisualStyleBackColor = true;
			// 
			// ExeQualifiers_CaptionSubstringLocation_GroupBox
			// 
			this.ExeQualifiers_CaptionSubstringLocation_GroupBox.Controls.Add(this.ExeQualifiers_TitleEndsWithRadioButton);
			this.ExeQualifiers_CaptionSubstringLocation_GroupBox.Controls.Add(this.ExeQualifiers_TitlePerfectMatchRadioButton);
			this.ExeQualifiers_CaptionSubstringLocation_GroupBox.Controls.Add(this.ExeQualifiers_TitleAnywhereRadioButton);
			this.ExeQualifiers_CaptionSubstringLocation_GroupBox.Controls.Add(this.ExeQualifiers_TitleStartsWithRadioButton);
			resources.ApplyResources(this.ExeQualifiers_CaptionSubstringLocation_GroupBox, "ExeQualifiers_CaptionSubstringLocation_GroupBox");
			this.ExeQualifiers_CaptionSubstringLocation_GroupBox.Name = "ExeQualifiers_CaptionSubstringLocation_GroupBox";
			this.ExeQualifiers_CaptionSubstringLocation_GroupBox.TabStop = false;
			// 
			// ExeQualifiers_WindowClassNameCheckBox
			// 
			resources.ApplyResources(this.ExeQualifiers_WindowClassNameCheckBox, "ExeQualifiers_WindowClassNameCheckBox");
			this.ExeQualifiers_WindowClassNameCheckBox.Name = "ExeQualifiers_WindowClassNameCheckBox";
			this.ExeQualifiers_WindowClassNameCheckBox.UseVisualStyleBackColor = true;
			// 
			// ExeQualifiers_WindowCaptionCheckBox
			// 
			resources.ApplyResources(this.ExeQualifiers_WindowCaptionCheckBox, "ExeQualifiers_WindowCaptionCheckBox");
			this.ExeQualifiers_WindowCaptionCheckBox.Name = "ExeQualifiers_WindowCaptionCheckBox";
			this.ExeQualifiers_WindowCaptionCheckBox.UseVisualStyleBackColor = true;
			// 
			// ExeQualifiers_ExecutableNameTextBox
			// 
			resources.ApplyResources(this.ExeQualifiers_ExecutableNameTextBox, "ExeQualifiers_ExecutableNameTextBox");
			this.ExeQualifiers_ExecutableNameTextBox.Name = "ExeQualifiers_ExecutableNameTextBox";
			this.ExeQualifiers_ExecutableNameTextBox.ReadOnly = true;
			// 
			// ExeQualifiersForm
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.ExeQualifiers_WindowCaptionCheckBox);
			this.Controls.Add(this.ExeQualifiers_WindowClassNameCheckBox);
			this.Controls.Add(this.ExeQualifiers_CancelButton);
			this.Controls.Add(this.ExeQualifiers_OKButton);
			this.Controls.Add(this.ExeQualifiers_ExecutableNameTextBox);
			this.Controls.Add(this.ExeQualifiers_ExecutableName_Label);
			this.Controls.Add(this.ExeQualifiers_TitleTextBox);
			this.Controls.Add(this.ExeQualifiers_ClassNameTextBox);
			this.Controls.Add(this.ExeQualifiers_CaptionSubstringLocation_GroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExeQualifiersForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ExeQualifiers_CaptionSubstringLocation_GroupBox.ResumeLayout(false);
			this.ExeQualifiers_CaptionSubstringLocation_GroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TextBox ExeQualifiers_ClassNameTextBox;
		private System.Windows.Forms.TextBox ExeQualifiers_TitleTextBox;
		private System.Windows.Forms.RadioButton ExeQualifiers_TitleAnywhereRadioButton;
		private System.Windows.Forms.RadioButton ExeQualifiers_TitleStartsWithRadioButton;
		private System.Windows.Forms.RadioButton ExeQualifiers_TitleEndsWithRadioButton;
		private System.Windows.Forms.Label ExeQualifiers_ExecutableName_Label;
		private System.Windows.Forms.Button ExeQualifiers_OKButton;
		private System.Windows.Forms.Button ExeQualifiers_CancelButton;
		private System.Windows.Forms.RadioButton ExeQualifiers_TitlePerfectMatchRadioButton;
		private System.Windows.Forms.GroupBox ExeQualifiers_CaptionSubstringLocation_GroupBox;
		private System.Windows.Forms.CheckBox ExeQualifiers_WindowClassNameCheckBox;
		private System.Windows.Forms.CheckBox ExeQualifiers_WindowCaptionCheckBox;
		private System.Windows.Forms.TextBox ExeQualifiers_ExecutableNameTextBox;
	}
}
