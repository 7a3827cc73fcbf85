namespace _tortaNor
{
    partial class MailDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailDialog));
            this.label2 = new System.Windows.Forms.Label();
            this.MailDialog_ToTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.MailDialog_SubjectTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.MailDialog_AttachmentTextBox = new System.Windows.Forms.TextBox();
            this.MailDialog_BodyTextBox = new System.Windows.Forms.TextBox();
            this.MailDialog_To3DxSupportButton = new System.Windows.Forms.Button();
            this.MailDialog_SendButton = new System.Windows.Forms.Button();
            this.MailDialog_CancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // MailDialog_ToTextBox
            // 
            resources.ApplyResources(this.MailDialog_ToTextBox, "MailDialog_ToTextBox");
            this.MailDialog_ToTextBox.Name = "MailDialog_ToTextBox";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // MailDialog_SubjectTextBox
            // 
            resources.ApplyResources(this.MailDialog_SubjectTextBox, "MailDialog_SubjectTextBox");
            this.MailDialog_SubjectTextBox.Name = "MailDialog_SubjectTextBox";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // MailDialog_AttachmentTextBox
            // 
            resources.ApplyResources(this.MailDialog_AttachmentTextBox, "MailDialog_AttachmentTextBox");
            this.MailDialog_AttachmentTextBox.Name = "MailDialog_AttachmentTextBox";
            this.MailDialog_AttachmentTextBox.ReadOnly = true;
            this.MailDialog_AttachmentTextBox.TabStop = false;
            // 
            // MailDialog_BodyTextBox
            // 
            resources.ApplyResources(this.MailDialog_BodyTextBox, "MailDialog_BodyTextBox");
            this.MailDialog_BodyTextBox.Name = "MailDialog_BodyTextBox";
            // 
            // MailDialog_To3DxSupportButton
            // 
            resources.ApplyResources(this.MailDialog_To3DxSupportButton, "MailDialog_To3DxSupportButton");
            this.MailDialog_To3DxSupportButton.Name = "MailDialog_To3DxSupportButton";
            this.MailDialog_To3DxSupportButton.UseVisualStyleBackColor = true;
            this.MailDialog_To3DxSupportButton.Click += new System.EventHandler(this.MailDialog_To3DxSupportButton_Click);
            // 
            // MailDialog_SendButton
            // 
            this.MailDialog_SendButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.MailDialog_SendButton, "MailDialog_SendButton");
            this.MailDialog_SendButton.Name = "MailDialog_SendButton";
            this.MailDialog_SendButton.UseVisualStyleBackColor = true;
            this.MailDialog_SendButton.Click += new System.EventHandler(this.MailDialog_SendButton_Click);
            // 
            // MailDialog_CancelButton
            // 
            this.MailDialog_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.MailDialog_CancelButton, "MailDialog_CancelButton");
            this.MailDialog_CancelButton.Name = "MailDialog_CancelButton";
            this.MailDialog_CancelButton.UseVisualStyleBackColor = true;
            // 
            // MailDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.MailDialog_CancelButton);
            this.Controls.Add(this.MailDialog_SendButton);
            this.Controls.Add(this.MailDialog_To3DxSupportButton);
            this.Controls.Add(this.MailDialog_BodyTextBox);
            this.Controls.Add(this.MailDialog_AttachmentTextBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.MailDialog_SubjectTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.MailDialog_ToTextBox);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MailDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox MailDialog_ToTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox MailDialog_SubjectTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox MailDialog_AttachmentTextBox;
        private System.Windows.Forms.TextBox MailDialog_BodyTextBox;
        private System.Windows.Forms.Button MailDialog_To3DxSupportButton;
        private System.Windows.Forms.Button MailDialog_SendButton;
        private System.Windows.Forms.Button MailDialog_CancelButton;
    }
}
