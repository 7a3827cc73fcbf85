namespace _tortaNor
{
	partial class SelectAxisTable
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
			this.components = new System.ComponentModel.Container();
			this.axisAssignmentListBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.LabelAxis = new System.Windows.Forms.Label();
			this.labelFunction = new System.Windows.Forms.Label();
			this.XAxis = new System.Windows.Forms.PictureBox();
			this.YAxis = new System.Windows.Forms.PictureBox();
			this.ZAxis = new System.Windows.Forms.PictureBox();
			this.RxAxis = new System.Windows.Forms.PictureBox();
			this.RyAxis = new System.Windows.Forms.PictureBox();
			this.RzAxis = new System.Windows.Forms.PictureBox();
			this.XAxisAssignment = new _tortaNor.AxisAssignment();
			this.YAxisAssignment = new _tortaNor.AxisAssignment();
			this.ZAxisAssignment = new _tortaNor.AxisAssignment();
			this.RxAxisAssignment = new _tortaNor.AxisAssignment();
			this.RyAxisAssignment = new _tortaNor.AxisAssignment();
			this.RzAxisAssignment = new _tortaNor.AxisAssignment();
			((System.ComponentModel.ISupportInitialize)(this.axisAssignmentListBindingSource)).BeginInit();
			this.tableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.XAxis)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.YAxis)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ZAxis)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RxAxis)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RyAxis)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RzAxis)).BeginInit();
			this.SuspendLayout();
			// 
			// axisAssignmentListBindingSource
			// 
			this.axisAssignmentListBindingSource.DataSource = typeof(_tortaNor.AxisAssignmentList);
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.tableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
			this.tableLayoutPanel.ColumnCount = 2;
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
			this.tableLayoutPanel.Controls.Add(this.LabelAxis, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.labelFunction, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.XAxis, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.YAxis, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.ZAxis, 0, 3);
			this.tableLayoutPanel.Controls.Add(this.RxAxis, 0, 4);
			this.tableLayoutPanel.Controls.Add(this.RyAxis, 0, 5);
			this.tableLayoutPanel.Controls.Add(this.RzAxis, 0, 6);
			this.tableLayoutPanel.Controls.Add(this.XAxisAssignment, 1, 1);
			this.tableLayoutPanel.Controls.Add(this.YAxisAssignment, 1, 2);
			this.tableLayoutPanel.Controls.Add(this.ZAxisAssignment, 1, 3);
			this.tableLayoutPanel.Controls.Add(this.RxAxisAssignment, 1, 4);
			this.tableLayoutPanel.Controls.Add(this.RyAxisAssignment, 1, 5);
			this.tableLayoutPanel.Controls.Add(this.RzAxisAssignment, 1, 6);
			this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 7;
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel.Size = new System.Drawing.Size(196, 387);
			this.tableLayoutPanel.TabIndex = 0;
			// 
			// LabelAxis
			// 
			this.LabelAxis.AutoSize = true;
			this.LabelAxis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(83)))), ((int)(((byte)(82)))));
			this.LabelAxis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LabelAxis.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.LabelAxis.ForeColor = System.Drawing.Color.White;
			this.LabelAxis.Location = new System.Drawing.Point(1, 1);
			this.LabelAxis.Margin = new System.Windows.Forms.Padding(0);
			this.LabelAxis.Name = "LabelAxis";
			this.LabelAxis.Size = new System.Drawing.Size(77, 20);
			this.LabelAxis.TabIndex = 0;
			this.LabelAxis.Text = "Axis";
			this.LabelAxis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelFunction
			// 
			this.labelFunction.AutoSize = true;
			this.labelFunction.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(83)))), ((int)(((byte)(82)))));
			this.labelFunction.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelFunction.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.labelFunction.ForeColor = System.Drawing.Color.White;
			this.labelFunction.Location = new System.Drawing.Point(79, 1);
			this.labelFunction.Margin = new System.Windows.Forms.Padding(0);
			this.labelFunction.Name = "labelFunction";
			this.labelFunction.Size = new System.Drawing.Size(116, 20);
			this.labelFunction.TabIndex = 1;
			this.labelFunction.Text = "Function";
			this.labelFunction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// XAxis
			// 
			this.XAxis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(235)))), ((int)(((byte)(234)))));
			this.XAxis.BackgroundImage = global::_tortaNor.Properties.Resources.Icon_Pan_Horizontal;
			this.XAxis.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.XAxis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.XAxis.InitialImage = null;
			this.XAxis.Location = new System.Drawing.Point(1, 22);
			this.XAxis.Margin = new System.Windows.Forms.Padding(0);
			this.XAxis.Name = "XAxis";
			this.XAxis.Size = new System.Drawing.Size(77, 60);
			this.XAxis.TabIndex = 2;
			this.XAxis.TabStop = false;
			this.XAxis.Tag = "HIDMultiAxis_X";
			this.XAxis.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Axis_PictureBox_MouseClick);
			// 
			// YAxis
			// 
			this.YAxis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(235)))), ((int)(((byte)(234)))));
			this.YAxis.BackgroundImage = global::_tortaNor.Properties.Resources.Icon_Zoom;
			this.YAxis.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.YAxis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.YAxis.InitialImage = null;
			this.YAxis.Location = new System.Drawing.Point(1, 83);
			this.YAxis.Margin = new System.Windows.Forms.Padding(0);
			this.YAxis.Name = "YAxis";
			this.YAxis.Size = new System.Drawing.Size(77, 60);
			this.YAxis.TabIndex = 3;
			this.YAxis.TabStop = false;
			this.YAxis.Tag = "HIDMultiAxis_Y";
			this.YAxis.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Axis_PictureBox_MouseClick);
			// 
			// ZAxis
			// 
			this.ZAxis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(235)))), ((int)(((byte)(234)))));
			this.ZAxis.BackgroundImage = global::_tortaNor.Properties.Resources.Icon_Pan_Vertical;
			this.ZAxis.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.ZAxis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ZAxis.InitialImage = null;
			this.ZAxis.Location = new System.Drawing.Point(1, 144);
			this.ZAxis.Margin = new System.Windows.Forms.Padding(0);
			this.ZAxis.Name = "ZAxis";
			this.ZAxis.Size = new System.Drawing.Size(77, 60);
			this.ZAxis.TabIndex = 4;
			this.ZAxis.TabStop = false;
			this.ZAxis.Tag = "HIDMultiAxis_Z";
			this.ZAxis.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Axis_PictureBox_MouseClick);
			// 
			// RxAxis
			// 
			this.RxAxis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(235)))), ((int)(((byte)(234)))));
			this.RxAxis.BackgroundImage = global::_tortaNor.Properties.Resources.Icon_Tilt;
			this.RxAxis.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.RxAxis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RxAxis.InitialImage = null;
			this.RxAxis.Location = new System.Drawing.Point(1, 205);
			this.RxAxis.Margin = new System.Windows.Forms.Padding(0);
			this.RxAxis.Name = "RxAxis";
			this.RxAxis.Size = new System.Drawing.Size(77, 60);
			this.RxAxis.TabIndex = 5;
			this.RxAxis.TabStop = false;
			this.RxAxis.Tag = "HIDMultiAxis_Rx";
			this.RxAxis.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Axis_PictureBox_MouseClick);
			// 
			// RyAxis
			// 
			this.RyAxis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(235)))), ((int)(((byte)(234)))));
			this.RyAxis.BackgroundImage = global::_tortaNor.Properties.Resources.Icon_Roll;
			this.RyAxis.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.RyAxis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RyAxis.InitialImage = null;
			this.RyAxis.Location = new System.Drawing.Point(1, 266);
			this.RyAxis.Margin = new System.Windows.Forms.Padding(0);
			this.RyAxis.Name = "RyAxis";
			this.RyAxis.Size = new System.Drawing.Size(77, 60);
			this.RyAxis.TabIndex = 6;
			this.RyAxis.TabStop = false;
			this.RyAxis.Tag = "HIDMultiAxis_Ry";
			this.RyAxis.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Axis_PictureBox_MouseClick);
			// 
			// RzAxis
			// 
			this.RzAxis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(235)))), ((int)(((byte)(234)))));
			this.RzAxis.BackgroundImage = global::_tortaNor.Properties.Resources.Icon_Spin;
			this.RzAxis.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.RzAxis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RzAxis.InitialImage = null;
			this.RzAxis.Location = new System.Drawing.Point(1, 327);
			this.RzAxis.Margin = new System.Windows.Forms.Padding(0);
			this.RzAxis.Name = "RzAxis";
			this.RzAxis.Size = new System.Drawing.Size(77, 60);
			this.RzAxis.TabIndex = 7;
			this.RzAxis.TabStop = false;
			this.RzAxis.Tag = "HIDMultiAxis_Rz";
			this.RzAxis.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Axis_PictureBox_MouseClick);
			// 
			// XAxisAssignment
			// 
			this.XAxisAssignment.BackColor = System.Drawing.Color.Transparent;
			this.XAxisAssignment.Dock = System.Windows.Forms.DockStyle.Fill;
			this.XAxisAssignment.Location = new System.Drawing.Point(82, 25);
			this.XAxisAssignment.Name = "XAxisAssignment";
			this.XAxisAssignment.Size = new System.Drawing.Size(110, 54);
			this.XAxisAssignment.SplitAxisImage = global::_tortaNor.Properties.Resources.XSplit;
			this.XAxisAssignment.TabIndex = 8;
			// 
			// YAxisAssignment
			// 
			this.YAxisAssignment.BackColor = System.Drawing.Color.Transparent;
			this.YAxisAssignment.Dock = System.Windows.Forms.DockStyle.Fill;
			this.YAxisAssignment.Location = new System.Drawing.Point(82, 86);
			this.YAxisAssignment.Name = "YAxisAssignment";
			this.YAxisAssignment.Size = new System.Drawing.Size(110, 54);
			this.YAxisAssignment.SplitAxisImage = global::_tortaNor.Properties.Resources.YSplit;
			this.YAxisAssignment.TabIndex = 9;
			// 
			// ZAxisAssignment
			// 
			this.ZAxisAssignment.BackColor = System.Drawing.Color.Transparent;
			this.ZAxisAssignment.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ZAxisAssignment.Location = new System.Drawing.Point(82, 147);
			this.ZAxisAssignment.Name = "ZAxisAssignment";
			this.ZAxisAssignment.Size = new System.Drawing.Size(110, 54);
			this.ZAxisAssignment.SplitAxisImage = global::_tortaNor.Properties.Resources.ZSplit;
			this.ZAxisAssignment.TabIndex = 10;
			// 
			// RxAxisAssignment
			// 
			this.RxAxisAssignment.BackColor = System.Drawing.Color.Transparent;
			this.RxAxisAssignment.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RxAxisAssignment.Location = new System.Drawing.Point(82, 208);
			this.RxAxisAssignment.Name = "RxAxisAssignment";
			this.RxAxisAssignment.Size = new System.Drawing.Size(110, 54);
			this.RxAxisAssignment.SplitAxisImage = global::_tortaNor.Properties.Resources.RxSplit;
			this.RxAxisAssignment.TabIndex = 11;
			// 
			// RyAxisAssignment
			// 
			this.RyAxisAssignment.BackColor = System.Drawing.Color.Transparent;
			this.RyAxisAssignment.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RyAxisAssignment.Location = new System.Drawing.Point(82, 269);
			this.RyAxisAssignment.Name = "RyAxisAssignment";
			this.RyAxisAssignment.Size = new System.Drawing.Size(110, 54);
			this.RyAxisAssignment.SplitAxisImage = global::_tortaNor.Properties.Resources.RySplit;
			this.RyAxisAssignment.TabIndex = 12;
			// 
			// RzAxisAssignment
			// 
			this.RzAxisAssignment.BackColor = System.Drawing.Color.Transparent;
			this.RzAxisAssignment.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RzAxisAssignment.Location = new System.Drawing.Point(82, 330);
			this.RzAxisAssignment.Name = "RzAxisAssignment";
			this.RzAxisAssignment.Size = new System.Drawing.Size(110, 54);
			this.RzAxisAssignment.SplitAxisImage = global::_tortaNor.Properties.Resources.RzSplit;
			this.RzAxisAssignment.TabIndex = 13;
			// 
			// SelectAxisTable
			// 
			this.Controls.Add(this.tableLayoutPanel);
			this.Name = "SelectAxisTable";
			this.Size = new System.Drawing.Size(196, 387);
			((System.ComponentModel.ISupportInitialize)(this.axisAssignmentListBindingSource)).EndInit();
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.XAxis)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.YAxis)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ZAxis)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RxAxis)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RyAxis)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RzAxis)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.PictureBox XAxis;
		private System.Windows.Forms.PictureBox YAxis;
		private System.Windows.Forms.PictureBox ZAxis;
		private System.Windows.Forms.PictureBox RxAxis;
		private System.Windows.Forms.PictureBox RyAxis;
		private System.Windows.Forms.PictureBox RzAxis;
		private System.Windows.Forms.BindingSource axisAssignmentListBindingSource;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private System.Windows.Forms.Label LabelAxis;
		private System.Windows.Forms.Label labelFunction;
		private AxisAssignment XAxisAssignment;
		private AxisAssignment YAxisAssignment;
		private AxisAssignment ZAxisAssignment;
		private AxisAssignment RxAxisAssignment;
		private AxisAssignment RyAxisAssignment;
		private AxisAssignment RzAxisAssignment;
	}
}
