namespace _tortaNor
{
    partial class CfgDetails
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CfgDetails));
            this.GroupBox = new System.Windows.Forms.GroupBox();
            this.Executable_ReadOnlyLabel = new System.Windows.Forms.Label();
            this.Name_ReadOnlyLabel = new System.Windows.Forms.Label();
            this.Executable_TextBox = new System.Windows.Forms.TextBox();
            this.Executable_Label = new System.Windows.Forms.Label();
            this.Name_TextBox = new System.Windows.Forms.TextBox();
            this.Name_Label = new System.Windows.Forms.Label();
            this.GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.Executable_ReadOnlyLabel);
            this.GroupBox.Controls.Add(this.Name_ReadOnlyLabel);
            this.GroupBox.Controls.Add(this.Executable_TextBox);
            this.GroupBox.Controls.Add(this.Executable_Label);
            this.GroupBox.Controls.Add(this.Name_TextBox);
            this.GroupBox.Controls.Add(this.Name_Label);
            resources.ApplyResources(this.GroupBox, "GroupBox");
            this.GroupBox.Name = "GroupBox";
            this.GroupBox.TabStop = false;
            // 
            // Executable_ReadOnlyLabel
            // 
            resources.ApplyResources(this.Executable_ReadOnlyLabel, "Executable_ReadOnlyLabel");
            this.Executable_ReadOnlyLabel.Name = "Executable_ReadOnlyLabel";
            // 
            // Name_ReadOnlyLabel
            // 
            resources.ApplyResources(this.Name_ReadOnlyLabel, "Name_ReadOnlyLabel");
            this.Name_ReadOnlyLabel.Name = "Name_ReadOnlyLabel";
            // 
            // Executable_TextBox
            // 
            resources.ApplyResources(this.Executable_TextBox, "Executable_TextBox");
            this.Executable_TextBox.Name = "Executable_TextBox";
            this.Executable_TextBox.TextChanged += new System.EventHandler(this.Executable_TextBox_TextChanged);
            this.Executable_TextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Executable_TextBox_KeyUp);
            this.Executable_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Executable_TextBox_KeyPress);
            // 
            // Executable_Label
            // 
            resources.ApplyResources(this.Executable_Label, "Executable_Label");
            this.Executable_Label.Name = "Executable_Label";
            // 
            // Name_TextBox
            // 
            resources.ApplyResources(this.Name_TextBox, "Name_TextBox");
            this.Name_TextBox.Name = "Name_TextBox";
            // 
            // Name_Label
            // 
            resources.ApplyResources(this.Name_Label, "Name_Label");
            this.Name_Label.Name = "Name_Label";
            // 
            // CfgDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GroupBox);
            this.Name = "CfgDetails";
            this.GroupBox.ResumeLayout(false);
            this.GroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox GroupBox;
        public System.Windows.Forms.TextBox Executable_TextBox;
        private System.Windows.Forms.Label Executable_Label;
        public System.Windows.Forms.TextBox Name_TextBox;
        private System.Windows.Forms.Label Name_Label;
        private System.Windows.Forms.Label Name_ReadOnlyLabel;
        private System.Windows.Forms.Label Executable_ReadOnlyLabel;
    }
}
