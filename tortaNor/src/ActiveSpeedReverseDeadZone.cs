/*
 * Edits the Active, Reverse, Speed and Dead zone options of one axis. Setting Axis fills the
 * controls with m_loading raised, so the change handlers that fire meanwhile write nothing back.
 * After that each user change goes straight into the axis, and the check boxes also mark the
 * option ChangedNotSaved and flag the form as having unsaved changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace _tortaNor
{
	/// <summary>
	/// The options of the current axis: active, speed, reverse and dead zone. Setting Axis loads
	/// them; the user's changes go into the axis as ChangedNotSaved. Switching Active raises
	/// ActiveChanged, so that the axis table can redraw the axis.
	/// </summary>
	public class ActiveSpeedReverseDeadZone : UserControl
	{
		public event ActiveChangedEventHandler ActiveChanged;

		private Axis m_axis;
		/// <summary>
		/// True while Axis fills the controls; every change handler returns early while it is set.
		/// </summary>
		private bool m_loading;
		private CheckBox activeCheckBox = new CheckBox();
		private CheckBox reverseCheckBox = new CheckBox();
		private AxisScaleTrackBar speedTrackBar = new AxisScaleTrackBar();
		private AxisThresholdTrackBar deadZoneTrackBar = new AxisThresholdTrackBar();

		public ActiveSpeedReverseDeadZone()
		{
			Size = new Size(340, 100);
			activeCheckBox.Text = "Active";
			activeCheckBox.SetBounds(4, 4, 100, 24);
			reverseCheckBox.Text = "Reverse";
			reverseCheckBox.SetBounds(4, 34, 100, 24);
			AddSlider("Speed", speedTrackBar, 4);
			AddSlider("Dead zone", deadZoneTrackBar, 50);
			Controls.AddRange(new Control[] { activeCheckBox, reverseCheckBox });
			activeCheckBox.CheckedChanged += new EventHandler(Active_CheckBox_CheckedChanged);
			reverseCheckBox.CheckedChanged += new EventHandler(Reverse_CheckBox_CheckedChanged);
			// Each slider's new position is written into the axis through ScaleValue or
			// ThresholdValue, except while the axis is being loaded.
			speedTrackBar.ValueChanged += delegate { if (!m_loading) speedTrackBar.ScaleValue = speedTrackBar.Value; };
			deadZoneTrackBar.ValueChanged += delegate { if (!m_loading) deadZoneTrackBar.ThresholdValue = deadZoneTrackBar.Value; };
		}

		private void AddSlider(string text, TrackBar trackBar, int y)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(104, y + 8, 64, 17);
			trackBar.SetBounds(170, y, 166, 45);
			trackBar.TickStyle = TickStyle.None;
			Controls.Add(label);
			Controls.Add(trackBar);
		}

		public Axis Axis
		{
			get { return m_axis; }
			set
			{
				m_axis = value;
				if (value == null)
					return;
				m_loading = true;
				activeCheckBox.Checked = value.Enabled.Value;
				reverseCheckBox.Checked = value.Output.Reversed.Value;
				speedTrackBar.SetAxis(value);
				int speed = speedTrackBar.ScaleValue;
				deadZoneTrackBar.SetAxis(value);
				// The threshold is clamped into the slider's range before use, because
				// TrackBar.Value throws for values outside Minimum to Maximum.
				deadZoneTrackBar.Value = Math.Max(deadZoneTrackBar.Minimum, Math.Min(deadZoneTrackBar.Maximum, deadZoneTrackBar.ThresholdValue));
				m_loading = false;
			}
		}

		private void MarkChanged()
		{
			// FindForm returns null while the control is not on a form; then only the axis records
			// the change.
			_tortaNorForm theForm = FindForm() as _tortaNorForm;
			if (theForm != null)
				theForm.ChangesMadeNotSaved = true;
		}

		private void Active_CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (m_loading || m_axis == null)
				return;
			m_axis.Enabled.Value = activeCheckBox.Checked;
			m_axis.Enabled.State = CfgPropertyState.ChangedNotSaved;
			MarkChanged();
			// The handler is copied first, so a listener removed between the null test and the
			// call cannot cause a null call.
			ActiveChangedEventHandler evt = ActiveChanged;
			if (evt != null)
				evt(this, new ActiveChangedEventArgs(m_axis));
		}

		private void Reverse_CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (m_loading || m_axis == null)
				return;
			m_axis.Output.Reversed.Value = reverseCheckBox.Checked;
			m_axis.Output.Reversed.State = CfgPropertyState.ChangedNotSaved;
			MarkChanged();
		}
	}
}
