/*
 * Exposes an Axis input deadband as ThresholdValue for a 0 to 100 slider; a changed value is
 * stored, marked ChangedNotSaved, and flagged on the owning form.
 */
using System;

namespace _tortaNor {
	public class AxisThresholdTrackBar : TrackBarTip0To100
	{
		public AxisThresholdTrackBar() : base()
		{
		}
		
		public void SetAxis(Axis axis) {
			this.Axis = axis;
		}

		public int ThresholdValue {
			get {
				try {
					return this.Axis.Input.Deadband.Value;
				} catch (Exception) {
					return 0;
				}
			}
			set {
				try {
					if (this.Axis.Input.Deadband.Value != value) {
						this.Axis.Input.Deadband.Value = value;
						this.Axis.Input.Deadband.State = CfgPropertyState.ChangedNotSaved;
						// Runs after the deadband is written, so a missing form still leaves the
						// new value stored.
						_tortaNorForm theForm = (_tortaNorForm)this.FindForm();
						theForm.ChangesMadeNotSaved = true;
					}
				} catch (Exception) {
				}
			}
		}

		private Axis axis;
		public Axis Axis {
			get { return this.axis; }
			set { this.axis = value; }
		}
	}
}
