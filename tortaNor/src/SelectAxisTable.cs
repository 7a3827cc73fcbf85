/*
 * Shows six axis picture boxes, each tagged with an axis name, beside AxisAssignment controls in a
 * two-column table. Clicking a box makes it the selected axis, which recolors it and raises
 * SelectedAxisChanged with its tag. SetAxisLists fills each row's assignment control with the
 * device's axes whose input action ID equals that row's tag, and UpdateAxisLabels rebuilds the
 * list for one row. Lookups by name scan the table's PictureBox children and compare tags, so tags
 * must stay unique.
 */
using System;
using System.Drawing;
using System.Windows.Forms;



namespace _tortaNor
{
	public partial class SelectAxisTable : System.Windows.Forms.UserControl
	{
		#region Change Notification
		public delegate void SelectedAxisChangedEventHandler(object sender, SelectedAxisChangedEventArgs e);

		public event SelectedAxisChangedEventHandler SelectedAxisChanged;

		virtual protected void OnSelectedAxisChanged(SelectedAxisChangedEventArgs e)
		{
			// When turned off, the highlight and selection still change; only the notification is
			// withheld.
			if (!m_raiseSelectionChangedEvents)
				return;
			SelectedAxisChangedEventHandler evt = SelectedAxisChanged;
			if (evt != null)
				evt(this, e);
		}
		#endregion

		#region Properties
		private PictureBox m_selectedAxis;
		private PictureBox SelectedAxis
		{
			get
			{
				return m_selectedAxis;
			}
			set
			{
				// Assigning the box already selected does nothing, so no duplicate event;
				// assigning null clears the old highlight and raises nothing.
				if (m_selectedAxis != value)
				{
					if (m_selectedAxis != null)
						Highlight(m_selectedAxis, false);

					m_selectedAxis = value;

					if (m_selectedAxis != null)
					{
						Highlight(m_selectedAxis, true);
						OnSelectedAxisChanged(new SelectedAxisChangedEventArgs((string)(m_selectedAxis.Tag)));
					}
				}
			}
		}

		#region DataBinding
		public string ValueMember
		{
			get { return "HIDAxisID"; }
		}

		public string SelectedValue
		{
			get
			{
				if (m_selectedAxis == null)
					return null;

				return (string)(m_selectedAxis.Tag);
			}

			set
			{
				// A value that matches no tag leaves the current selection as it was.
				if ((m_selectedAxis == null) || ((string)m_selectedAxis.Tag != value))
				{
					foreach (Object control in tableLayoutPanel.Controls)
					{
						// The exact type test skips the header labels and AxisAssignment cells.
						if (control.GetType() == typeof(PictureBox))
						{
							PictureBox c = (PictureBox)control;
							if (value == (string)c.Tag)
							{
								SelectedAxis = c;
								break;
							}
						}
					}
				}
			}
		}
		#endregion // DataBinding

		private bool m_raiseSelectionChangedEvents = true;
		public bool RaiseSelectionChangedEvents { get { return m_raiseSelectionChangedEvents; } set { m_raiseSelectionChangedEvents = value; } }
		#endregion // Properties

		#region Constructor
		public SelectAxisTable()
		{
			InitializeComponent();

			// No handler can be attached yet, so the event raised here reaches nobody; it only
			// sets the initial highlight.
			SelectedAxis = XAxis;
		}
		#endregion // Constructor

		#region Interface
		public void SetAxisLists(Cfg cfg, DeviceInfo deviceInfo)
		{
			XAxisAssignment.AxisList = CreateAxisList(cfg, deviceInfo, "HIDMultiAxis_X");
			YAxisAssignment.AxisList = CreateAxisList(cfg, deviceInfo, "HIDMultiAxis_Y");
			ZAxisAssignment.AxisList = CreateAxisList(cfg, deviceInfo, "HIDMultiAxis_Z");
			RxAxisAssignment.AxisList = CreateAxisList(cfg, deviceInfo, "HIDMultiAxis_Rx");
			RyAxisAssignment.AxisList = CreateAxisList(cfg, deviceInfo, "HIDMultiAxis_Ry");
			RzAxisAssignment.AxisList = CreateAxisList(cfg, deviceInfo, "HIDMultiAxis_Rz");

			// Re-announces the current axis so listeners can reload against the fresh lists.
			if (m_selectedAxis != null)
				OnSelectedAxisChanged(new SelectedAxisChangedEventArgs((string)(m_selectedAxis.Tag)));
		}

		private static AxisList CreateAxisList(Cfg cfg, DeviceInfo deviceInfo, string axisName)
		{
			AxisList axisList = new AxisList();

			// Any exception here, such as a device name missing from the list, is swallowed,
			// leaving whatever axes were collected so far.
			try
			{
				Device device = cfg.FullDeviceList[deviceInfo.Name];
				foreach (Axis axis in device.AxisList)
				{
					if (axis.Input.ActionID.Value.Value == axisName)
						axisList.Add(axis);
				}
			}
			catch { }

			// Make sure there is at least one item
			if (axisList.Count == 0)
				axisList.Add(new Axis(new HIDAxisID(axisName), CfgPropertyState.Unknown));

			return axisList;
		}

		public void SelectAxis(string axisName)
		{
			foreach (Object control in tableLayoutPanel.Controls)
			{
				if (control.GetType() == typeof(PictureBox))
				{
					PictureBox c = (PictureBox)control;

					if (axisName == (string)c.Tag)
					{
						SelectedAxis = c;
						break;
					}
				}
			}
		}

		public void UpdateAxisLabels(_tortaNorForm theForm, Axis axisToRedraw)
		{
			if (theForm.CurrentCfg == null)
				return;

			string deviceName;
			// The device is chosen in order: current device, then the settings device, then the
			// first device in the full list.
			if (theForm.CurrentDevice != null)
				deviceName = theForm.CurrentDevice.Name;
			else
			{
				Device settingsDevice = theForm.CurrentCfg.FullDeviceList.SettingsDevice;
				if (settingsDevice != null)
					deviceName = settingsDevice.Name;
				else
					deviceName = theForm.CurrentCfg.FullDeviceList[0].Name;
			}

			AxisList al = new AxisList();
			foreach (Axis axis in theForm.CurrentCfg.FullDeviceList[deviceName].AxisList)
			{
				// Keeps every axis of that device bound to the same action as the axis being
				// redrawn.
				if (axis.Input.ActionID.Value.Value == axisToRedraw.Input.ActionID.Value.Value)
				{
					al.Add(axis);
				}
			}

			AxisAssignment axisAssignment = AxisNameToAxisAssignment(axisToRedraw.Input.ActionID.Value.Value);
			axisAssignment.AxisList = al;
		}
		#endregion // Interface

		#region Utilities
		/// <summary>
		/// Maps an axis name to the assignment control in the same row by comparing against each
		/// picture box tag; returns null when none matches.
		/// </summary>
		private AxisAssignment AxisNameToAxisAssignment(string axisName)
		{
			if (axisName == (string)XAxis.Tag)
				return XAxisAssignment;

			if (axisName == (string)YAxis.Tag)
				return YAxisAssignment;

			if (axisName == (string)ZAxis.Tag)
				return ZAxisAssignment;

			if (axisName == (string)RxAxis.Tag)
				return RxAxisAssignment;

			if (axisName == (string)RyAxis.Tag)
				return RyAxisAssignment;

			if (axisName == (string)RzAxis.Tag)
				return RzAxisAssignment;

			return null;
		}

		/// <summary>
		/// Builds a header label with the same colors, docking and alignment as the designer's Axis
		/// and Function labels.
		/// </summary>
		private Label CreateColumnLabel(string label, Font verdanaFont)
		{
			Label theLabel = new Label();
			theLabel.Text = label;
			theLabel.Font = verdanaFont;
			theLabel.ForeColor = Color.White;
			theLabel.BackColor = Color.FromArgb(81, 83, 82);
			theLabel.Dock = DockStyle.Fill;
			theLabel.Margin = new Padding(0);
			theLabel.TextAlign = ContentAlignment.MiddleCenter;

			return theLabel;
		}

		private void Highlight(PictureBox axis, bool highlighted)
		{
			// The selected color is (0,170,231); the unselected color matches the background the
			// designer gives every axis box.
			axis.BackColor = highlighted ? Color.FromArgb(0, 170, 231) : Color.FromArgb(233, 235, 234);
		}
		#endregion // Utilities




		private void Axis_PictureBox_MouseClick(object sender, MouseEventArgs e)
		{
			PictureBox control = (PictureBox)sender;
			if (control != null)
			{
				SelectedAxis = control;
			}
		}




	}
}
