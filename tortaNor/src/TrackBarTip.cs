/*
 * A TrackBar whose integer position maps to a real value through two linear halves. The lower half
 * covers DomainMin to 1 and the upper half covers 1 to DomainMax, so 1 sits at mid-scale.
 * TrackBarValue converts both ways, and a tooltip shows the mapped value on scroll, mouse down and
 * hover.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

namespace _tortaNor {

	public class TrackBarTip : System.Windows.Forms.TrackBar 
	{
		private System.Windows.Forms.ToolTip toolTip;
		private System.ComponentModel.IContainer components;

		private double domainMin;
		public double DomainMin {
			get { return this.domainMin; }
			set { this.domainMin = value; }
		}

		private double domainMax;
		public double DomainMax {
			get { return this.domainMax; }
			set { this.domainMax = value; }
		}

		public TrackBarTip():base()
		{
			this.DomainMin = 0.01;
			this.DomainMax = 5;
			this.InitializeComponent();
			this.toolTip.AutomaticDelay = 100;

			// The defaults give positions 1 to 200, steps of 5 and 25, ticks every 25, and a
			// starting position of 99, whose mapped value is about 0.99.
			Maximum = 200;
			Minimum = 1;
			SmallChange = Maximum / 40;
			LargeChange = Maximum / 8;
			TickFrequency = LargeChange;
			Value = (Maximum - Minimum) / 2;
		}

		public TrackBarTip(int min, int max, double domainMin, double domainMax):base()
		{
			this.DomainMin = domainMin;
			this.DomainMax = domainMax;
			this.InitializeComponent();
			toolTip.AutomaticDelay = 100;

			Maximum = max;
			Minimum = min;
			SmallChange = Maximum / 40;
			LargeChange = Maximum / 8;
			TickFrequency = LargeChange;
			Value = (Maximum - Minimum) / 2;
		}

		public double TrackBarValue
		{
			get
			{
				// semiMax is half the span; with 1 to 200 it is 100. So position 50 reads 0.01 +
				// 0.99 * 0.5 = 0.505, and position 150 reads 1 + 4 * 0.5 = 3.
				int semiMax = (Maximum - Minimum + 1)/2;
				if (Value <= semiMax)
				{
					double ratio = (double)Value/(double)semiMax;
					return DomainMin + (1 - DomainMin) * ratio;
				}
				else
				{
					double ratio = ((double)Value - (double)semiMax) / semiMax;
					return 1 + (DomainMax - 1) * ratio;
				}
			}
			set
			{
				int semiMax = (Maximum - Minimum + 1)/2;
				// Values below DomainMin are raised to it, so they land on position 1.
				if (value < DomainMin)
				{
					value = DomainMin;
				}
				if ((value >= DomainMin) && (value <= 1))
				{
					// Inverse of the lower half. The truncated position is forced to at least 1,
					// so DomainMin itself lands on 1, which reads back as 0.0199 with the
					// defaults.
					int newValue = (int)(((value - DomainMin)/(1 - DomainMin))*semiMax);
					if (newValue <= 0) {
						newValue = 1;
					}
					Value = newValue;
				}
				else
				{
					// Values above DomainMax are clamped.
					if (value > DomainMax)    
					{
						value = DomainMax;
					}
					// Inverse of the upper half, truncated: 3.0 gives (2 / 4) * 100 + 100 = 150.
					Value = (int)(((value - 1)/(DomainMax - 1))*(semiMax)) + semiMax;
				}
			}
		}

		protected override void OnScroll(EventArgs e)
		{
			base.OnScroll (e);
			DisplayToolTipText ();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			DisplayToolTipText ();
		}

		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover (e);
			DisplayToolTipText ();
		}

		private void DisplayToolTipText ()
		{
			this.toolTip.SetToolTip(this, TrackBarValue.ToString("0.00", CultureInfo.InvariantCulture));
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
