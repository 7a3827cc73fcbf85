/*
 * Shows a bound ButtonAssignmentList as a two-column grid of labels: a header row, then one row
 * per item. Each data label carries its item in Tag, so a click leads back to Select, which
 * recolours the rows, stores the button ID in the settings and raises the events. The list's
 * ListChanged event either updates one row's text or rebuilds the whole grid. Rebuild tries to
 * keep the current selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace _tortaNor
{
	/// <summary>
	/// The button counterpart of SelectAxisTable: one row per button of the bound
	/// ButtonAssignmentList, showing the button's name and its assigned function. Selecting a row
	/// raises ButtonSelectionChanged and SelectedValueChanged; a change of the selected item's
	/// assignment raises SelectedValueChanged again.
	/// </summary>
	public class SelectButtonTable : UserControl
	{
		#region Change Notification
		public delegate void ButtonSelectionChangedEventHandler(object sender, ButtonSelectionChangedEventArgs e);

		public event ButtonSelectionChangedEventHandler ButtonSelectionChanged;
		public event EventHandler SelectedValueChanged;

		/// <summary>
		/// buttonChanged is false when only the selected item's assignment changed; then only
		/// SelectedValueChanged fires. Nothing is raised while no item is selected or while events
		/// are switched off. The handlers are copied to locals before the null check.
		/// </summary>
		private void OnSelectionChanged(bool buttonChanged)
		{
			if (!m_raiseSelectionChangedEvents || m_selectedItem == null)
				return;
			ButtonSelectionChangedEventHandler buttonEvt = ButtonSelectionChanged;
			if (buttonChanged && buttonEvt != null)
				buttonEvt(this, new ButtonSelectionChangedEventArgs(m_selectedItem.ButtonID));
			EventHandler valueEvt = SelectedValueChanged;
			if (valueEvt != null)
				valueEvt(this, EventArgs.Empty);
		}
		#endregion

		private TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
		private ButtonAssignmentList m_dataSource;
		private ButtonAssignmentInfo m_selectedItem;

		/// <summary>
		/// When this is false, the selection and the stored setting still change, but no event is
		/// raised.
		/// </summary>
		private bool m_raiseSelectionChangedEvents = true;
		public bool RaiseSelectionChangedEvents { get { return m_raiseSelectionChangedEvents; } set { m_raiseSelectionChangedEvents = value; } }

		public SelectButtonTable()
		{
			// The table grows with its rows and this control scrolls it: Mono shows no scroll bar
			// for a TableLayoutPanel's own AutoScroll.
			tableLayoutPanel.Dock = DockStyle.Top;
			tableLayoutPanel.AutoSize = true;
			AutoScroll = true;
			tableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
			tableLayoutPanel.ColumnCount = 2;
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
			Controls.Add(tableLayoutPanel);
			Size = new Size(196, 387);
			// Without a data source this builds only the header row.
			Rebuild();
		}

		#region Properties
		/// <summary>
		/// Binding a new list rebuilds the rows and selects the button selected before, else the
		/// last selected button of the settings, else the first one; null leaves no row.
		/// </summary>
		public ButtonAssignmentList DataSource
		{
			get { return m_dataSource; }
			set
			{
				// Unsubscribing detaches the old list so its changes no longer rebuild this table.
				// A newly created delegate removes the old one because delegates compare equal by
				// target and method.
				if (m_dataSource != null)
					m_dataSource.ListChanged -= new ListChangedEventHandler(DataSource_ListChanged);
				m_dataSource = value;
				if (m_dataSource != null)
					m_dataSource.ListChanged += new ListChangedEventHandler(DataSource_ListChanged);
				Rebuild();
			}
		}

		public ButtonAssignmentInfo SelectedItem
		{
			get { return m_selectedItem; }
		}

		public HIDButtonID SelectedButtonID
		{
			get { return m_selectedItem == null ? null : m_selectedItem.ButtonID; }
			// An ID matching no item leads to Select(null). That clears the highlight, but raises
			// no event, because OnSelectionChanged returns when nothing is selected.
			set { Select(value == null ? null : Find(value.Value)); }
		}
		#endregion

		#region Rows
		/// <summary>
		/// A linear search by ButtonID.Value that returns the first match; it returns null when no
		/// list is bound.
		/// </summary>
		private ButtonAssignmentInfo Find(string buttonID)
		{
			if (m_dataSource != null)
				foreach (ButtonAssignmentInfo item in m_dataSource)
					if (item.ButtonID.Value == buttonID)
						return item;
			return null;
		}

		private void Rebuild()
		{
			// The ID to keep is read before the selection is cleared. Clearing it ensures that
			// Select below does not return early for the same item, which would leave the newly
			// made labels uncoloured.
			string keep = m_selectedItem != null ? m_selectedItem.ButtonID.Value : Properties.Settings.Default.LastButtonActionID;
			m_selectedItem = null;
			tableLayoutPanel.SuspendLayout();
			tableLayoutPanel.Controls.Clear();
			tableLayoutPanel.RowStyles.Clear();
			// Row 0 is the header. Each item is placed at the current RowCount, which is then
			// incremented, so the first item lands in row 1 and RowCount becomes 2.
			tableLayoutPanel.RowCount = 1;
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanel.Controls.Add(CreateLabel("Button", null, true), 0, 0);
			tableLayoutPanel.Controls.Add(CreateLabel("Function", null, true), 1, 0);
			if (m_dataSource != null)
				foreach (ButtonAssignmentInfo item in m_dataSource)
				{
					tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
					tableLayoutPanel.Controls.Add(CreateLabel(item.ButtonName, item, false), 0, tableLayoutPanel.RowCount);
					tableLayoutPanel.Controls.Add(CreateLabel(item.Assignment, item, false), 1, tableLayoutPanel.RowCount++);
				}
			tableLayoutPanel.ResumeLayout();

			// If the kept ID is no longer in the list, the first item is selected; an empty or
			// missing list selects nothing.
			ButtonAssignmentInfo selected = Find(keep);
			if (selected == null && m_dataSource != null && m_dataSource.Count > 0)
				selected = m_dataSource[0];
			Select(selected);
		}

		private Label CreateLabel(string text, ButtonAssignmentInfo item, bool header)
		{
			Label label = new Label();
			label.Text = text;
			// Header labels get a null Tag, so Select and DataSource_ListChanged skip them.
			label.Tag = item;
			label.Dock = DockStyle.Fill;
			label.Margin = new Padding(0);
			label.TextAlign = header ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
			if (header)
			{
				label.ForeColor = Color.White;
				label.BackColor = Color.FromArgb(81, 83, 82);
			}
			else
			{
				label.BackColor = Color.FromArgb(233, 235, 234);
				// Only data labels react to clicks.
				label.MouseClick += new MouseEventHandler(Row_MouseClick);
			}
			return label;
		}

		private void Select(ButtonAssignmentInfo item)
		{
			// Clicking the row that is already selected does nothing and raises no event.
			if (item == m_selectedItem)
				return;
			foreach (Control control in tableLayoutPanel.Controls)
				if (control.Tag != null)
					control.BackColor = control.Tag == item ? Color.FromArgb(0, 170, 231) : Color.FromArgb(233, 235, 234);
			m_selectedItem = item;
			if (item != null)
				Properties.Settings.Default.LastButtonActionID = item.ButtonID.Value;
			OnSelectionChanged(true);
		}

		/// <summary>
		/// A change of one item's property updates its row; any other change rebuilds the rows.
		/// </summary>
		private void DataSource_ListChanged(object sender, ListChangedEventArgs e)
		{
			// Resets, additions, deletions, moves, and item changes without a property descriptor
			// all rebuild the grid.
			if (e.ListChangedType != ListChangedType.ItemChanged || e.PropertyDescriptor == null)
			{
				Rebuild();
				return;
			}
			ButtonAssignmentInfo item = m_dataSource[e.NewIndex];
			foreach (Control control in tableLayoutPanel.Controls)
				if (control.Tag == item)
					control.Text = tableLayoutPanel.GetColumn(control) == 0 ? item.ButtonName : item.Assignment;
			if (item == m_selectedItem)
				OnSelectionChanged(false);
		}

		private void Row_MouseClick(object sender, MouseEventArgs e)
		{
			// The sender is the clicked label, and its Tag is the item of that row.
			Select((ButtonAssignmentInfo)((Control)sender).Tag);
		}
		#endregion
	}
}
