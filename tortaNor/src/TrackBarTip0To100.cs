/*
 * A TrackBar fixed to 0 to 100 and starting at 0, whose tooltip shows the raw integer position
 * after scrolling or a mouse press, but not on hover.
 */
using System;
using System.Windows.Forms;

namespace _tortaNor {

	public class TrackBarTip0To100 : System.Windows.Forms.TrackBar
	{
		private System.Windows.Forms.ToolTip toolTip;
		private System.ComponentModel.IContainer components;

		public TrackBarTip0To100():base()
		{
			this.InitializeComponent();
			this.toolTip.AutomaticDelay = 100;

			Minimum = 0;
			Maximum = 100;
			// Steps are 1 and 10, and the ticks follow the large step.
			SmallChange = Maximum / 100;
			LargeChange = Maximum / 10;
			TickFrequency = LargeChange;
			Value = Minimum;
		}

		protected override void OnScroll(EventArgs e)
		{
			base.OnScroll (e);
			this.toolTip.SetToolTip(this, Value.ToString());
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			this.toolTip.SetToolTip(this, Value.ToString());
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();

			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
