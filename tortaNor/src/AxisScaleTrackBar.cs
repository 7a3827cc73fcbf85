/*
 * Binds a TrackBarTip slider to an Axis output scale: reading ScaleValue moves the slider to the
 * scale, and writing copies the slider's mapped value back and flags unsaved changes.
 */
using System;

namespace _tortaNor {
	public class AxisScaleTrackBar: TrackBarTip
	{
		public AxisScaleTrackBar() :base()
		{
		}
		
		public void SetAxis(Axis axis) {
			this.Axis = axis;
		}
		
		public int ScaleValue {
			get {
				// Any exception, such as an unset Axis, yields 0.
				try {
					base.TrackBarValue = this.Axis.Output.Scale.Value;
					return Value;
				} catch (Exception) {
					return 0;
				}
			}
			set {
				try {
					if (this.Axis.Output.Scale.Value == TrackBarValue) {
						return;
					}
					_tortaNorForm theForm = (_tortaNorForm)this.FindForm();
					if (theForm == null) {
						return;
					}
					theForm.ChangesMadeNotSaved = true;
					this.Axis.Output.Scale.Value = TrackBarValue;
					this.Axis.Output.Scale.State = CfgPropertyState.ChangedNotSaved;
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
