namespace _tortaNor
{
	partial class Export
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Export));
			this.UserConfigurations_Label = new System.Windows.Forms.Label();
			this.UserCfgs_ListBox = new System.Windows.Forms.ListBox();
			this.SaveToFile_Button = new System.Windows.Forms.Button();
			this.Instructions_Label = new System.Windows.Forms.Label();
			this.Close_Button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// UserConfigurations_Label
			// 
			resources.ApplyResources(this.UserConfigurations_Label, "UserConfigurations_Label");
			this.UserConfigurations_Label.Name = "UserConfigurations_Label";
			// 
			// UserCfgs_ListBox
			// 
			this.UserCfgs_ListBox.FormattingEnabled = true;
			resources.ApplyResources(this.UserCfgs_ListBox, "UserCfgs_ListBox");
			this.UserCfgs_ListBox.Name = "UserCfgs_ListBox";
			// 
			// SaveToFile_Button
			// 
			resources.ApplyResources(this.SaveToFile_Button, "SaveToFile_Button");
			this.SaveToFile_Button.Name = "SaveToFile_Button";
			this.SaveToFile_Button.UseVisualStyleBackColor = true;
			this.SaveToFile_Button.Click += new System.EventHandler(this.SaveToFile_Button_Click);
			// 
			// Instructions_Label
			// 
			resources.ApplyResources(this.Instructions_Label, "Instructions_Label");
			this.Instructions_Label.Name = "Instructions_Label";
			// 
			// Close_Button
			// 
			this.Close_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.Close_Button, "Close_Button");
			this.Close_Button.Name = "Close_Button";
			this.Close_Button.UseVisualStyleBackColor = true;
			// 
			// Export
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ControlBox = false;
			this.Controls.Add(this.Close_Button);
			this.Controls.Add(this.Instructions_Label);
			this.Controls.Add(this.SaveToFile_Button);
			this.Controls.Add(this.UserCfgs_ListBox);
			this.Controls.Add(this.UserConfigurations_Label);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Export";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label UserConfigurations_Label;
		private System.Windows.Forms.ListBox UserCfgs_ListBox;
		private System.Windows.Forms.Button SaveToFile_Button;
		private System.Windows.Forms.Label Instructions_Label;
		private System.Windows.Forms.Button Close_Button;
	}
}
