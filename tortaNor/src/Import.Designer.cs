namespace _tortaNor
{
	partial class Import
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Import));
			this.Conditions_Label = new System.Windows.Forms.Label();
			this.Browse_Button = new System.Windows.Forms.Button();
			this.Close_Button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Conditions_Label
			// 
			resources.ApplyResources(this.Conditions_Label, "Conditions_Label");
			this.Conditions_Label.Name = "Conditions_Label";
			// 
			// Browse_Button
			// 
			resources.ApplyResources(this.Browse_Button, "Browse_Button");
			this.Browse_Button.Name = "Browse_Button";
			this.Browse_Button.UseVisualStyleBackColor = true;
			this.Browse_Button.Click += new System.EventHandler(this.Browse_Button_Click);
			// 
			// Close_Button
			// 
			this.Close_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.Close_Button, "Close_Button");
			this.Close_Button.Name = "Close_Button";
			this.Close_Button.UseVisualStyleBackColor = true;
			// 
			// Import
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ControlBox = false;
			this.Controls.Add(this.Close_Button);
			this.Controls.Add(this.Browse_Button);
			this.Controls.Add(this.Conditions_Label);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Import";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label Conditions_Label;
		private System.Windows.Forms.Button Browse_Button;
		private System.Windows.Forms.Button Close_Button;
	}
}
