namespace _tortaNor
{
    partial class BatteryStatus
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.LevelPictureBox = new System.Windows.Forms.PictureBox();
            this.LevelLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.LevelPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // LevelPictureBox
            // 
            this.LevelPictureBox.Location = new System.Drawing.Point(4, 2);
            this.LevelPictureBox.Name = "LevelPictureBox";
            this.LevelPictureBox.Size = new System.Drawing.Size(26, 17);
            this.LevelPictureBox.TabIndex = 0;
            this.LevelPictureBox.TabStop = false;
            // 
            // LevelLabel
            // 
            this.LevelLabel.AutoSize = true;
            this.LevelLabel.Location = new System.Drawing.Point(36, 3);
            this.LevelLabel.Name = "LevelLabel";
            this.LevelLabel.Size = new System.Drawing.Size(35, 13);
            this.LevelLabel.TabIndex = 1;
            this.LevelLabel.Text = "label1";
            // 
            // BatteryStatus
            // 
            this.Controls.Add(this.LevelLabel);
            this.Controls.Add(this.LevelPictureBox);
            this.Name = "BatteryStatus";
            this.Size = new System.Drawing.Size(85, 22);
            ((System.ComponentModel.ISupportInitialize)(this.LevelPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox LevelPictureBox;
        private System.Windows.Forms.Label LevelLabel;
    }
}
