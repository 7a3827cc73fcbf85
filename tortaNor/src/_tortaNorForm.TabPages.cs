/*
 * Builds the contents of three tab pages of the main form and the finder tool's shared cursor and
 * point type. On the motion page, the layout method chosen for the current axis's mode empties a
 * two-row table, fills the top-left cell with one radio button per matching axis action, and puts
 * the shared option controls back in fixed cells. Choosing a button rewrites the form's current
 * axis and marks the configuration as changed. The buttons page sends a chosen action type to its
 * manage dialog, muting the action list's selection events meanwhile. The tools page shows device,
 * firmware and software versions and binds three check boxes to configuration properties.
 */
#region Using directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Xml.Schema;

using System.Windows.Forms;
using Microsoft.Win32;
using System.Globalization;
using System.Resources;


#endregion

namespace _tortaNor
{
	public partial class _tortaNorForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Tab page for per-axis motion settings. The layout methods read the current axis and
        /// configuration from the owning form, and they reuse the two option controls created once
        /// in the constructor.
        /// </summary>
        public class AdvancedMotionPage : TabPage
        {
            /// <summary>
            /// Created once and moved back into the table on each relayout. ClearActionsTable
            /// removes it from the table but does not dispose it, so its ActiveChanged subscription
            /// lasts for the life of the page.
            /// </summary>
            ActiveSpeedReverseDeadZone ActiveSpeedReverseDeadZone;

            /// <summary>
            /// Created once like the field above. Only the mouse layout places it in the table, but
            /// RBI_CheckedChanged enables and reinitialises it in every mode.
            /// </summary>
            AdditionalModifierKeys AdditionalModifierKeys;
            /// <summary>
            /// The ActiveChanged handler is attached here, once, and not in the layout methods.
            /// Reusing the same instance on every relayout therefore never stacks duplicate
            /// handlers.
            /// </summary>
            public AdvancedMotionPage()
            {
                ActiveSpeedReverseDeadZone = new ActiveSpeedReverseDeadZone();
                ActiveSpeedReverseDeadZone.ActiveChanged += new ActiveChangedEventHandler(ActiveSpeedReverseDeadZone_ActiveChanged);

                AdditionalModifierKeys = new AdditionalModifierKeys();
            }

            /// <summary>
            /// Expects the form's current configuration and device to be set already. Both are
            /// passed on to the axis selection table, which builds its lists from them.
            /// </summary>
            public void LoadGUIFromCfg(_tortaNorForm theForm)
            {
                theForm.AdvancedMotion_SelectAxisTable.SetAxisLists(theForm.CurrentCfg, theForm.CurrentDevice);
                // Cell painting is hooked here, so the grey bottom row only appears after the
                // configuration has been loaded into the page. The hook of an earlier load is
                // taken off first, so that one stays.
                theForm.AdvancedMotion_TableLayoutPanel.CellPaint -= new TableLayoutCellPaintEventHandler(OnCellPaint);
                theForm.AdvancedMotion_TableLayoutPanel.CellPaint += new TableLayoutCellPaintEventHandler(OnCellPaint);
            }
            /// <summary>
            /// App-mode layout. Unlike the sibling layout methods, it gets the form as an argument
            /// instead of calling FindForm. Only the visibility and spacing changes are inside the
            /// try block; an exception there is shown in a message box and the table is still
            /// rebuilt below.
            /// </summary>
            internal void LayoutAxisActions_App(_tortaNorForm theForm)
            {
                try
                {
                    theForm.AdvancedMotion_TableLayoutPanel.Visible = true;
                    theForm.AdvancedMotion_TableLayoutPanel.Margin = new Padding(1, 1, 1, 1);
                    theForm.AdvancedMotion_TableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
                    theForm.AdvancedMotion_DetailsGroupBox.Visible = true;
                    theForm.AdvancedMotion_DetailsGroupBox.Padding = new Padding(1, 0, 1, 2);

                    theForm.AdvancedMotion_PosHalfAxis_KeystrokeAxisParams.Visible = false;
                    theForm.AdvancedMotion_NegHalfAxis_KeystrokeAxisParams.Visible = false;
                }
                catch (Exception exp)
                {
                    MessageBox.Show("Exception is: " + exp.ToString(), "tortaNor");
                }
                // Layout is suspended while rows, columns and controls change, so the table is
                // arranged once, at the ResumeLayout near the end, and not after each step.
                theForm.AdvancedMotion_TableLayoutPanel.SuspendLayout();
                theForm.AdvancedMotion_TableLayoutPanel.RowCount = 2;
                theForm.AdvancedMotion_TableLayoutPanel.ColumnCount = 2;
                theForm.AdvancedMotion_TableLayoutPanel.RowStyles.Clear();
                // The rows are percentages of the table height. With a 400-pixel table, the action
                // list row gets 260 pixels and the option row gets 140.
                theForm.AdvancedMotion_TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 65F));
                theForm.AdvancedMotion_TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 35F));

                theForm.AdvancedMotion_TableLayoutPanel.ColumnStyles.Clear();
                // The action column gets 55% of the width and the second column 45%. In this mode
                // the second column of the top row stays empty, because only the flow panel and
                // the spanning option control are added.
                theForm.AdvancedMotion_TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55F));
                theForm.AdvancedMotion_TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45F));

                // A new flow panel is built on each layout. The previous one is disposed, together
                // with its radio buttons, by ClearActionsTable.
                FlowLayoutPanel actionsFlowPanel = new FlowLayoutPanel();
                actionsFlowPanel.SuspendLayout();
                actionsFlowPanel.Dock = DockStyle.Fill;
                actionsFlowPanel.FlowDirection = FlowDirection.TopDown;
                // A top-down flow with wrapping off keeps every action in a single column, however
                // many there are.
                actionsFlowPanel.WrapContents = false;
                actionsFlowPanel.Margin = new Padding(5, 0, 0, 0);

                // The table is cleared before the flow panel is added, so the panel becomes
                // Controls[0]. ClearActionsTable relies on that position on the next relayout to
                // find the panel and dispose it.
                ClearActionsTable(theForm.AdvancedMotion_TableLayoutPanel);
                theForm.AdvancedMotion_TableLayoutPanel.Controls.Add(actionsFlowPanel, 0, 0);
                theForm.AdvancedMotion_TableLayoutPanel.SetColumnSpan(actionsFlowPanel, 1);

                Axis axis = theForm.CurrentAxis;

                // Becomes true only if one listed action matches the current output. If none
                // matches, the option controls stay disabled until the user picks an action.
                bool enableAxisOptions = false;

                // The current axis decides which group is listed. A translation axis lists only
                // the actions whose ID forms a translation axis, and any other axis lists only the
                // actions whose ID forms a rotation axis.
                if (Axis.IsTranslation(axis))
                {
                    foreach (AxisAction axisAction in theForm.CurrentCfg.AxisActionsList)
                    {
                        // A temporary axis is built from the action's ID. It is used only for the
                        // translation/rotation test and for reading its output action ID.
                        Axis tAxis = new Axis(new HIDAxisID(axisAction.ID), CfgPropertyState.Missing);
                        if (Axis.IsTranslation(tAxis))
                        {

                            var buttonR = new RadioButtonImage();
                            buttonR.Margin = new Padding(0, 0, 0, 1);
                            buttonR.AxisAction = axisAction;

                            // In this mode the match compares the temporary axis's output action
                            // ID with the current axis's output action ID. It does not compare the
                            // action ID itself, unlike the other modes.
                            buttonR.Checked = tAxis.Output.ActionID.Value.Value == axis.Output.ActionID.Value.Value;
                            if (buttonR.Checked)
                            {
                                enableAxisOptions = true;
                            }

                            // The handler is attached after Checked is set, so the initial checked
                            // state does not run RBI_CheckedChanged and does not mark the
                            // configuration as changed.
                            buttonR.CheckedChanged += RBI_CheckedChanged;

                            actionsFlowPanel.Controls.Add(buttonR);
                        }
                    }
                }
                else
                {
                    foreach (AxisAction axisAction in theForm.CurrentCfg.AxisActionsList)
                    {
                        Axis tAxis = new Axis(new HIDAxisID(axisAction.ID), CfgPropertyState.Missing);
                        if (Axis.IsRotation(tAxis))
                        {
                            var buttonR = new RadioButtonImage();
                            buttonR.Margin = new Padding(0, 0, 0, 1);
                            buttonR.AxisAction = axisAction;

                            buttonR.Checked = tAxis.Output.ActionID.Value.Value == axis.Output.ActionID.Value.Value;
                            if (buttonR.Checked)
                            {
                                enableAxisOptions = true;
                            }

                            buttonR.CheckedChanged += RBI_CheckedChanged;

                            actionsFlowPanel.Controls.Add(buttonR);
                        }
                    }
                }

                // ResumeLayout(false) applies the pending settings without forcing an immediate
                // layout of the panel. The panel is laid out when the enclosing table lays out.
                actionsFlowPanel.ResumeLayout(false);

                // The shared option control is pointed at the current axis. It is enabled only
                // when a listed action matched.
                ActiveSpeedReverseDeadZone.Axis = axis;
                ActiveSpeedReverseDeadZone.Enabled = enableAxisOptions;
                // The control goes in row 1, column 0, and spans both columns. That is the row
                // OnCellPaint fills in grey.
                theForm.AdvancedMotion_TableLayoutPanel.Controls.Add(ActiveSpeedReverseDeadZone, 0, 1);
                theForm.AdvancedMotion_TableLayoutPanel.SetColumnSpan(ActiveSpeedReverseDeadZone, 2);

                // ResumeLayout ends the suspension begun above. PerformLayout then forces the
                // table to arrange the new controls at once.
                theForm.AdvancedMotion_TableLayoutPanel.ResumeLayout();
                theForm.AdvancedMotion_TableLayoutPanel.PerformLayout();



            }
            /// <summary>
            /// Runs when a user selects an action button. It writes the button's action into the
            /// form's current axis and enables the option controls.
            /// </summary>
            void RBI_CheckedChanged(object sender, EventArgs e)
            {
                RadioButtonImage button = (RadioButtonImage)sender;
                // Unchecking a button also raises CheckedChanged. Returning here makes only the
                // newly checked button update the axis.
                if (button.Checked == false)
                {
                    return;
                }
                // The cast assumes the page sits inside a _tortaNorForm. If the page has no
                // parent form, the next line throws.
                _tortaNorForm frm = (_tortaNorForm)FindForm();
                // The current axis is replaced by what UniteAxis returns for its input action ID.
                // The output action is then set on that returned axis, not on the one it replaces.
                frm.CurrentAxis = frm.UniteAxis(frm.CurrentAxis.Input.ActionID, true, true);
                frm.CurrentAxis.Output.ActionID.Value.Value = button.AxisAction.ID;
                // Marking the property ChangedNotSaved and setting the form-wide flag records the
                // new selection as an unsaved change.
                frm.CurrentAxis.Output.ActionID.State = CfgPropertyState.ChangedNotSaved;
                frm.ChangesMadeNotSaved = true;

                // A pick always enables both option controls, even if the layout left them
                // disabled because nothing matched before.
                ActiveSpeedReverseDeadZone.Enabled = true;
                AdditionalModifierKeys.Enabled = true;

                AdditionalModifierKeys.Init(frm.CurrentAxis);
                frm.AdvancedMotion_SelectAxisTable.UpdateAxisLabels(frm, frm.CurrentAxis);
            }
            /// <summary>
            /// Keyboard mode does not use the action table. It hides the table and details box and
            /// shows the two half-axis keystroke editors instead.
            /// </summary>
            internal void LayoutAxisActions_Keyboard()
            {
                _tortaNorForm frm = (_tortaNorForm)FindForm();
                frm.AdvancedMotion_TableLayoutPanel.Visible = false;
                frm.AdvancedMotion_DetailsGroupBox.Visible = false;
                frm.AdvancedMotion_PosHalfAxis_KeystrokeAxisParams.Visible = true;
                frm.AdvancedMotion_NegHalfAxis_KeystrokeAxisParams.Visible = true;
                // Called before the two half-axis properties are read on the next lines. Each
                // editor then gets one of them.
                frm.FindHalfAxes();
                frm.AdvancedMotion_PosHalfAxis_KeystrokeAxisParams.SetAxis(frm.CurrentPosHalfAxis);
                frm.AdvancedMotion_NegHalfAxis_KeystrokeAxisParams.SetAxis(frm.CurrentNegHalfAxis);
            }

            /// <summary>
            /// Mouse-mode layout. It follows the same sequence as the other modes, but it also
            /// places the modifier-key control in the top-right cell.
            /// </summary>
            internal void LayoutAxisActions_Mouse()
            {
                _tortaNorForm frm = (_tortaNorForm)FindForm();
                frm.AdvancedMotion_TableLayoutPanel.Visible = true;
                frm.AdvancedMotion_TableLayoutPanel.Margin = new Padding(1, 1, 1, 1);
                frm.AdvancedMotion_TableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
                frm.AdvancedMotion_DetailsGroupBox.Visible = true;
                frm.AdvancedMotion_DetailsGroupBox.Padding = new Padding(1, 0, 1, 2);
                frm.AdvancedMotion_PosHalfAxis_KeystrokeAxisParams.Visible = false;
                frm.AdvancedMotion_NegHalfAxis_KeystrokeAxisParams.Visible = false;

                frm.AdvancedMotion_TableLayoutPanel.SuspendLayout();
                frm.AdvancedMotion_TableLayoutPanel.RowCount = 2;
                frm.AdvancedMotion_TableLayoutPanel.ColumnCount = 2;
                frm.AdvancedMotion_TableLayoutPanel.RowStyles.Clear();
                frm.AdvancedMotion_TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 65F));
                frm.AdvancedMotion_TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 35F));

                frm.AdvancedMotion_TableLayoutPanel.ColumnStyles.Clear();
                frm.AdvancedMotion_TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55F));
                frm.AdvancedMotion_TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45F));

                FlowLayoutPanel actionsFlowPanel = new FlowLayoutPanel();
                actionsFlowPanel.SuspendLayout();
                actionsFlowPanel.Dock = DockStyle.Fill;
                actionsFlowPanel.FlowDirection = FlowDirection.TopDown;
                actionsFlowPanel.WrapContents = false;
                actionsFlowPanel.Margin = new Padding(5, 0, 0, 0);

                ClearActionsTable(frm.AdvancedMotion_TableLayoutPanel);
                frm.AdvancedMotion_TableLayoutPanel.Controls.Add(actionsFlowPanel, 0, 0);
                frm.AdvancedMotion_TableLayoutPanel.SetColumnSpan(actionsFlowPanel, 1);

                Axis axis = frm.CurrentAxis;

                bool enableAxisOptions = false;


                foreach (AxisAction axisAction in frm.CurrentCfg.AxisActionsList)
                {
                    // The type filter is an exact, case-sensitive string comparison. For example,
                    // an action whose Type is "mouse" would not be listed.
                    if (axisAction.Type != "Mouse")
                        continue;


                    var buttonR = new RadioButtonImage();
                    buttonR.Margin = new Padding(0, 0, 0, 1);
                    buttonR.AxisAction = axisAction;
                    // Here an action counts as selected when its own ID equals the current axis's
                    // output action ID.
                    buttonR.Checked = axisAction.ID == axis.Output.ActionID.Value.Value;
                    if (buttonR.Checked)
                    {
                        enableAxisOptions = true;
                    }
                    buttonR.CheckedChanged += RBI_CheckedChanged;
                    actionsFlowPanel.Controls.Add(buttonR);

                }
                actionsFlowPanel.ResumeLayout(false);

                // The modifier-key control is initialised with the current axis before it is
                // placed at column 1, row 0, beside the action list.
                AdditionalModifierKeys.Init(axis);
                AdditionalModifierKeys.Enabled = enableAxisOptions;
                frm.AdvancedMotion_TableLayoutPanel.Controls.Add(AdditionalModifierKeys, 1, 0);

                ActiveSpeedReverseDeadZone.Axis = axis;
                ActiveSpeedReverseDeadZone.Enabled = enableAxisOptions;
                frm.AdvancedMotion_TableLayoutPanel.Controls.Add(ActiveSpeedReverseDeadZone, 0, 1);
                frm.AdvancedMotion_TableLayoutPanel.SetColumnSpan(ActiveSpeedReverseDeadZone, 2);

                frm.AdvancedMotion_TableLayoutPanel.ResumeLayout();
                frm.AdvancedMotion_TableLayoutPanel.PerformLayout();

            }

            /// <summary>
            /// Joystick-mode layout. It is the same as the DLL and Exe modes, except that the
            /// columns are split 60/40 instead of 55/45.
            /// </summary>
            internal void LayoutAxisActions_Joystick()
            {
                _tortaNorForm frm = (_tortaNorForm)FindForm();
                frm.AdvancedMotion_TableLayoutPanel.Visible = true;
                frm.AdvancedMotion_TableLayoutPanel.Margin = new Padding(1, 1, 1, 1);
                frm.AdvancedMotion_TableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
                frm.AdvancedMotion_DetailsGroupBox.Visible = true;
                frm.AdvancedMotion_DetailsGroupBox.Padding = new Padding(1, 0, 1, 2);
                frm.AdvancedMotion_PosHalfAxis_KeystrokeAxisParams.Visible = false;
                frm.AdvancedMotion_NegHalfAxis_KeystrokeAxisParams.Visible = false;

                frm.AdvancedMotion_TableLayoutPanel.SuspendLayout();
                frm.AdvancedMotion_TableLayoutPanel.RowCount = 2;
                frm.AdvancedMotion_TableLayoutPanel.ColumnCount = 2;
                frm.AdvancedMotion_TableLayoutPanel.RowStyles.Clear();
                frm.AdvancedMotion_TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 65F));
                frm.AdvancedMotion_TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 35F));

                frm.AdvancedMotion_TableLayoutPanel.ColumnStyles.Clear();
                frm.AdvancedMotion_TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
                frm.AdvancedMotion_TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));

                FlowLayoutPanel actionsFlowPanel = new FlowLayoutPanel();
                actionsFlowPanel.SuspendLayout();
                actionsFlowPanel.Dock = DockStyle.Fill;
                actionsFlowPanel.FlowDirection = FlowDirection.TopDown;
                actionsFlowPanel.WrapContents = false;
                actionsFlowPanel.Margin = new Padding(5, 0, 0, 0);

                ClearActionsTable(frm.AdvancedMotion_TableLayoutPanel);
                frm.AdvancedMotion_TableLayoutPanel.Controls.Add(actionsFlowPanel, 0, 0);
                frm.AdvancedMotion_TableLayoutPanel.SetColumnSpan(actionsFlowPanel, 1);

                Axis axis = frm.CurrentAxis;

                bool enableAxisOptions = false;


                foreach (AxisAction axisAction in frm.CurrentCfg.AxisActionsList)
                {
                    if (axisAction.Type != "Joystick")
                        continue;


                    var buttonR = new RadioButtonImage();
                    buttonR.AxisAction = axisAction;
                    buttonR.Margin = new Padding(0, 0, 0, 1);
                    // The button is added to the panel before Checked is set. The handler is still
                    // attached last, so the initial check raises nothing in this page.
                    actionsFlowPanel.Controls.Add(buttonR);

                    buttonR.Checked = axisAction.ID == axis.Output.ActionID.Value.Value;
                    if (buttonR.Checked)
                    {
                        enableAxisOptions = true;
                    }
                    buttonR.CheckedChanged += RBI_CheckedChanged;
                }
                actionsFlowPanel.ResumeLayout(false);

                ActiveSpeedReverseDeadZone.Axis = axis;
                ActiveSpeedReverseDeadZone.Enabled = enableAxisOptions;
                frm.AdvancedMotion_TableLayoutPanel.Controls.Add(ActiveSpeedReverseDeadZone, 0, 1);
                frm.AdvancedMotion_TableLayoutPanel.SetColumnSpan(ActiveSpeedReverseDeadZone, 2);

                frm.AdvancedMotion_TableLayoutPanel.ResumeLayout();
                frm.AdvancedMotion_TableLayoutPanel.PerformLayout();

            }

            /// <summary>
            /// DLL-mode layout. It lists only the actions whose Type is exactly "DLL" and marks the
            /// one matching the current output action ID.
            /// </summary>
            internal void LayoutAxisActions_DLL()
            {
                _tortaNorForm frm = (_tortaNorForm)FindForm();
                frm.AdvancedMotion_TableLayoutPanel.Visible = true;
                frm.AdvancedMotion_TableLayoutPanel.Margin = new Padding(1, 1, 1, 1);
                frm.AdvancedMotion_TableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
                frm.AdvancedMotion_DetailsGroupBox.Visible = true;
                frm.AdvancedMotion_DetailsGroupBox.Padding = new Padding(1, 0, 1, 2);
                frm.AdvancedMotion_PosHalfAxis_KeystrokeAxisParams.Visible = false;
                frm.AdvancedMotion_NegHalfAxis_KeystrokeAxisParams.Visible = false;

                frm.AdvancedMotion_TableLayoutPanel.SuspendLayout();
                frm.AdvancedMotion_TableLayoutPanel.RowCount = 2;
                frm.AdvancedMotion_TableLayoutPanel.ColumnCount = 2;
                frm.AdvancedMotion_TableLayoutPanel.RowStyles.Clear();
                frm.AdvancedMotion_TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 65F));
                frm.AdvancedMotion_TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 35F));

                frm.AdvancedMotion_TableLayoutPanel.ColumnStyles.Clear();
                frm.AdvancedMotion_TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55F));
                frm.AdvancedMotion_TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45F));

                FlowLayoutPanel actionsFlowPanel = new FlowLayoutPanel();
                actionsFlowPanel.SuspendLayout();
                actionsFlowPanel.Dock = DockStyle.Fill;
                actionsFlowPanel.FlowDirection = FlowDirection.TopDown;
                actionsFlowPanel.WrapContents = false;
                actionsFlowPanel.Margin = new Padding(5, 0, 0, 0);

                ClearActionsTable(frm.AdvancedMotion_TableLayoutPanel);
                frm.AdvancedMotion_TableLayoutPanel.Controls.Add(actionsFlowPanel, 0, 0);
                frm.AdvancedMotion_TableLayoutPanel.SetColumnSpan(actionsFlowPanel, 1);

                Axis axis = frm.CurrentAxis;

                bool enableAxisOptions = false;


                foreach (AxisAction axisAction in frm.CurrentCfg.AxisActionsList)
                {
                    if (axisAction.Type != "DLL")
                        continue;


                    var buttonR = new RadioButtonImage();
                    buttonR.AxisAction = axisAction;
                    buttonR.Margin = new Padding(0, 0, 0, 1);
                    actionsFlowPanel.Controls.Add(buttonR);

                    buttonR.Checked = axisAction.ID == axis.Output.ActionID.Value.Value;
                    if (buttonR.Checked)
                    {
                        enableAxisOptions = true;
                    }
                    buttonR.CheckedChanged += RBI_CheckedChanged;
                }
                actionsFlowPanel.ResumeLayout(false);

                ActiveSpeedReverseDeadZone.Axis = axis;
                ActiveSpeedReverseDeadZone.Enabled = enableAxisOptions;
                frm.AdvancedMotion_TableLayoutPanel.Controls.Add(ActiveSpeedReverseDeadZone, 0, 1);
                frm.AdvancedMotion_TableLayoutPanel.SetColumnSpan(ActiveSpeedReverseDeadZone, 2);

                frm.AdvancedMotion_TableLayoutPanel.ResumeLayout();
                frm.AdvancedMotion_TableLayoutPanel.PerformLayout();

            }

            /// <summary>
            /// Exe-mode layout. It lists only the actions whose Type is exactly "Exe", with the
            /// same selection and enabling rule as the DLL mode.
            /// </summary>
            internal void LayoutAxisActions_Exe()
            {
                _tortaNorForm frm = (_tortaNorForm)FindForm();
                frm.AdvancedMotion_TableLayoutPanel.Visible = true;
                frm.AdvancedMotion_TableLayoutPanel.Margin = new Padding(1, 1, 1, 1);
                frm.AdvancedMotion_TableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
                frm.AdvancedMotion_DetailsGroupBox.Visible = true;
                frm.AdvancedMotion_DetailsGroupBox.Padding = new Padding(1, 0, 1, 2);
                frm.AdvancedMotion_PosHalfAxis_KeystrokeAxisParams.Visible = false;
                frm.AdvancedMotion_NegHalfAxis_KeystrokeAxisParams.Visible = false;

                frm.AdvancedMotion_TableLayoutPanel.SuspendLayout();
                frm.AdvancedMotion_TableLayoutPanel.RowCount = 2;
                frm.AdvancedMotion_TableLayoutPanel.ColumnCount = 2;
                frm.AdvancedMotion_TableLayoutPanel.RowStyles.Clear();
                frm.AdvancedMotion_TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 65F));
                frm.AdvancedMotion_TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 35F));

                frm.AdvancedMotion_TableLayoutPanel.ColumnStyles.Clear();
                frm.AdvancedMotion_TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55F));
                frm.AdvancedMotion_TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45F));

                FlowLayoutPanel actionsFlowPanel = new FlowLayoutPanel();
                actionsFlowPanel.SuspendLayout();
                actionsFlowPanel.Dock = DockStyle.Fill;
                actionsFlowPanel.FlowDirection = FlowDirection.TopDown;
                actionsFlowPanel.WrapContents = false;
                actionsFlowPanel.Margin = new Padding(5, 0, 0, 0);

                ClearActionsTable(frm.AdvancedMotion_TableLayoutPanel);
                frm.AdvancedMotion_TableLayoutPanel.Controls.Add(actionsFlowPanel, 0, 0);
                frm.AdvancedMotion_TableLayoutPanel.SetColumnSpan(actionsFlowPanel, 1);

                Axis axis = frm.CurrentAxis;

                bool enableAxisOptions = false;


                foreach (AxisAction axisAction in frm.CurrentCfg.AxisActionsList)
                {
                    if (axisAction.Type != "Exe")
                        continue;


                    var buttonR = new RadioButtonImage();
                    buttonR.AxisAction = axisAction;
                    buttonR.Margin = new Padding(0, 0, 0, 1);
                    actionsFlowPanel.Controls.Add(buttonR);

                    buttonR.Checked = axisAction.ID == axis.Output.ActionID.Value.Value;
                    if (buttonR.Checked)
                    {
                        enableAxisOptions = true;
                    }
                    buttonR.CheckedChanged += RBI_CheckedChanged;
                }
                actionsFlowPanel.ResumeLayout(false);

                ActiveSpeedReverseDeadZone.Axis = axis;
                ActiveSpeedReverseDeadZone.Enabled = enableAxisOptions;
                frm.AdvancedMotion_TableLayoutPanel.Controls.Add(ActiveSpeedReverseDeadZone, 0, 1);
                frm.AdvancedMotion_TableLayoutPanel.SetColumnSpan(ActiveSpeedReverseDeadZone, 2);

                frm.AdvancedMotion_TableLayoutPanel.ResumeLayout();
                frm.AdvancedMotion_TableLayoutPanel.PerformLayout();


            }

            #region Events Handlers AdvancedMotionPage

            public void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e)
            {
            }

            /// <summary>
            /// Clears the table for a new layout. The previous flow panel, always added first, is
            /// disposed with its buttons; the shared option controls are kept.
            /// </summary>
            static void ClearActionsTable(TableLayoutPanel table)
            {
                // On an empty table this is null. The type test below then fails and nothing is
                // disposed.
                Control oldActionsFlowPanel = (table.Controls.Count > 0) ? table.Controls[0] : null;
                // Controls.Clear removes the children without disposing them. That is why the
                // shared option controls can be added again afterwards.
                table.Controls.Clear();
                if (oldActionsFlowPanel is FlowLayoutPanel)
                    oldActionsFlowPanel.Dispose();
            }

            /// <summary>
            /// Hooked to the table's CellPaint by LoadGUIFromCfg. It runs once for each cell on
            /// every repaint of the table.
            /// </summary>
            void OnCellPaint(object sender, TableLayoutCellPaintEventArgs e)
            {

                // Row indexes start at 0, so row 1 is the lower 35% row, which holds the option
                // control.
                if (e.Row == 1)
                {
                    // A new brush is made and disposed for each painted cell, so no brush is held
                    // between paints.
                    SolidBrush b = new SolidBrush(Color.FromArgb(239,239,239));
                    e.Graphics.FillRectangle(b, e.CellBounds);
                    b.Dispose();
                }

            }


            /// <summary>
            /// Passes the axis carried by the option control's event to UpdateAxisLabels, so the
            /// axis selection table shows the change.
            /// </summary>
            void ActiveSpeedReverseDeadZone_ActiveChanged(object sender, ActiveChangedEventArgs e)
            {
                    UpdateAxisLabels(e.Axis);
            }

            /// <summary>
            /// Refreshes the axis selection table's labels for the given axis.
            /// </summary>
            internal void UpdateAxisLabels(Axis axis)
            {
                _tortaNorForm frm = (_tortaNorForm)FindForm();
                // FindForm is null when the page is not on a form. In that case the labels are
                // left alone, instead of throwing as the cast in other methods does.
                if (frm != null)
                {
                    frm.AdvancedMotion_SelectAxisTable.UpdateAxisLabels(frm, axis);
                }
            }


            #endregion
        }

        public partial class ButtonsPage : TabPage
        {
            /// <summary>
            /// Set in the click handler. The Exe and DLL helpers pass it to their dialogs, so they
            /// must run only after the click handler has stored it.
            /// </summary>
            _tortaNorForm theForm;
            private ToolTip AssignedAction_ToolTip;
            public ButtonsPage()
            {
                AssignedAction_ToolTip = new ToolTip();
            }

            #region Event Handlers ButtonsPage

            /// <summary>
            /// Opens the manage dialog for the action type picked in the combo box. If nothing is
            /// picked, it returns before changing anything.
            /// </summary>
            public void Buttons_ManageActions_Button_Click(object sender, System.EventArgs e)
            {
                theForm = (_tortaNorForm)FindForm();
                ButtonAction selectedAction = (ButtonAction)theForm.Buttons_ButtonActionTypes_ComboBox.SelectedItem;
                if (selectedAction == null)
                {
                    return;
                }
                bool autoRefreshLists = false;
                // The action list changes under the dialogs; its selection events are muted
                // meanwhile, so that no button is given the row that then happens to be selected.
                bool raiseChanges = theForm.Buttons_ButtonActions_ListBox.RaiseSelectionChangedEvents;
                theForm.Buttons_ButtonActions_ListBox.RaiseSelectionChangedEvents = false;
                // A type string that matches no case opens no dialog. The saved event setting is
                // still restored below.
                switch (selectedAction.Type)
                {
                    case "Driver":
                        Manage_ButtonActions_Driver();
                        break;
                    case "Driver_Other":
                        Manage_ButtonActions_Driver_Other();
                        break;
                    case "App":
                        Manage_ButtonActions_App();
                        break;
                    case "Keyboard":
                        Manage_ButtonActions_Keyboard();
                        break;
                    case "Macro":
                        // Only the macro dialog reports back. Its result later decides whether the
                        // configuration is flagged as changed.
                        autoRefreshLists = Manage_ButtonActions_Macro(theForm.CurrentCfg);
                        break;
                    case "Mouse":
                        Manage_ButtonActions_Mouse();
                        break;
                    case "Joystick":
                        Manage_ButtonActions_Joystick();
                        break;
                    case "DLL":
                        Manage_ButtonActions_DLL(theForm.CurrentCfg);
                        break;
                    case "Exe":
                        Manage_ButtonActions_Exe(theForm.CurrentCfg);
                        break;
                    case "BRASATRA":
                        Manage_ButtonActions_BRASATRA();
                        break;
                    case "V3DCMD":
                        Manage_ButtonActions_V3DCMD();
                        break;
                    case "AppCommand":
                        Manage_ButtonActions_AppCommand();
                        break;
                }
                // The saved setting is restored, not forced to true, so events stay off if they
                // were off before the click.
                theForm.Buttons_ButtonActions_ListBox.RaiseSelectionChangedEvents = raiseChanges;
                // The list shows the selected button's action again.
                theForm.Buttons_AssignedActions_Table_SelectedValueChanged(theForm.Buttons_AssignedActions_Table, EventArgs.Empty);
                // Only an accepted macro dialog flags the configuration as changed. For the other
                // types, this handler does not set the flag.
                if (autoRefreshLists)
                {
                    theForm.ChangesMadeNotSaved = true;
                }
            }


            /// <summary>
            /// Shows the application manager modally. On OK it saves the user configuration if
            /// there is one.
            /// </summary>
            void Manage_ButtonActions_Exe(Cfg currentCfg)
            {
                ManageLaunchApplicationsForm manageLaunchApplicationsForm = new ManageLaunchApplicationsForm(theForm, currentCfg, DLLorExe.Exe, AxisOrButton.Button);
                if (manageLaunchApplicationsForm.ShowDialog() == DialogResult.OK)
                {
                    if (currentCfg.AppUserCfg != null)
                        currentCfg.AppUserCfg.Save();
                }
                // A form shown with ShowDialog is only hidden when it closes, so it is disposed
                // here whatever the result.
                manageLaunchApplicationsForm.Dispose();
            }

            /// <summary>
            /// Same sequence as the Exe helper, but it opens the DLL manager in DLL mode for a
            /// button.
            /// </summary>
            void Manage_ButtonActions_DLL(Cfg currentCfg)
            {
                ManageLaunchDLLForm manageLaunchDLLForm = new ManageLaunchDLLForm(theForm, currentCfg, DLLorExe.DLL, AxisOrButton.Button);
                if(manageLaunchDLLForm.ShowDialog() == DialogResult.OK)
                {
                    if (currentCfg.AppUserCfg != null)
                        currentCfg.AppUserCfg.Save();
                }
                manageLaunchDLLForm.Dispose();
            }

            /// <summary>
            /// Returns true only when the macro dialog ends with OK. In that case the button action
            /// list has already been rebuilt from the configuration.
            /// </summary>
            private bool Manage_ButtonActions_Macro(Cfg currentCfg)
            {
                ManageMacrosForm manageMacrosForm = new ManageMacrosForm(currentCfg);
                if (manageMacrosForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The list is rebuilt before returning true, so the caller's list refresh sees
                    // any macros added or removed in the dialog.
                    currentCfg.RefreshButtonActionsList();
                    return true;
                }
                return false;
            }



            #endregion
        }

        #region Finder tool and Tools page

        /// <summary>
        /// A single instance is created with the form type and shared by all instances of the form.
        /// </summary>
        private static TargetCursor TargetCursor = new TargetCursor();
        /// <summary>
        /// Two-int point with implicit conversions to and from System.Drawing.Point. Either type
        /// can be used where the other is expected, with no explicit cast.
        /// </summary>
        public struct POINT
        {
            public int X;
            public int Y;

            public POINT(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }

            /// <summary>
            /// Both types store X and Y as int, so converting either way copies them unchanged. For
            /// example, POINT(10, -4) becomes Point(10, -4).
            /// </summary>
            public static implicit operator Point(POINT p)
            {
                return new Point(p.X, p.Y);
            }

            public static implicit operator POINT(Point p)
            {
                return new POINT(p.X, p.Y);
            }
        }
        /// <summary>
        /// Tab page that shows device and software versions and holds the tool option check boxes.
        /// </summary>
        public class ToolsPage : TabPage
        {
            public ToolsPage()
            {
            }
            public void DeviceGroupBox_OnPaint(object sender, PaintEventArgs e)
            {
            }
            public void SoftwareInformationGroupBox_OnPaint(object sender, PaintEventArgs e)
            {
            }
            /// <summary>
            /// Fills the labels first and the bindings last. When there is no configuration, the
            /// labels are still filled and the method returns before touching the bindings.
            /// </summary>
            public void LoadGUIFromCfg()
            {
                _tortaNorForm theForm = (_tortaNorForm)this.FindForm();
                // With no device, the else branch shows fixed text and hides the OSD check box. It
                // is also hidden when the device reports no on-screen display.
                if ((theForm.CurrentDevice != null))
                {
                    if (theForm.CurrentDevice.OnScreenDisplay)
                    {
                        theForm.Tools_OSDEnabled_CheckBox.Show();
                    }
                    else
                    {
                        theForm.Tools_OSDEnabled_CheckBox.Hide();
                    }
                    theForm.Tools_YourDeviceValue_Label.Text = theForm.CurrentDevice.Name;
                    // The minor number is always padded to at least two digits. For example, major
                    // 2 and minor 5 give "2.05", and minor 12 gives "2.12".
                    string minor = theForm.CurrentDevice.FirmwareMinor.ToString("D2", CultureInfo.InvariantCulture);
                    theForm.Tools_FirmwareVersionValue_Label.Text = (theForm.CurrentDevice.FirmwareMajor + ("." + minor));
                }
                else
                {
                    theForm.Tools_OSDEnabled_CheckBox.Hide();
                    theForm.Tools_YourDeviceValue_Label.Text = "No Device";
                    theForm.Tools_FirmwareVersionValue_Label.Text = "0.0";
                }
                theForm.Tools_obviRoWareVersionValue_Label.Text = theForm.GetobviRoWareVersion();
                // Registry.GetValue returns the default "" when the value is missing, and null
                // when the key itself is missing. The ?? turns that null into "" before ToString.
                theForm.Tools_obviRoWinCoreVersionValue_Label.Text = (Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\dravaNo\\obviRoWare", "Version", "") ?? "").ToString();
                if ((theForm.CurrentCfg == null))
                {
                    return;
                }
                // Each binding is cleared before it is added again. Adding a second binding for
                // the same Checked property would throw when this method runs again.
                theForm.Tools_LEDsEnabled_CheckBox.DataBindings.Clear();
                // OnPropertyChanged writes each click straight to the configuration's Value
                // property, instead of waiting for validation. Formatting is turned off, so no
                // format conversion is applied.
                theForm.Tools_LEDsEnabled_CheckBox.DataBindings.Add("Checked", theForm.CurrentCfg.LEDsEnabled, "Value", false, DataSourceUpdateMode.OnPropertyChanged);
                theForm.Tools_OSDEnabled_CheckBox.DataBindings.Clear();
                theForm.Tools_OSDEnabled_CheckBox.DataBindings.Add("Checked", theForm.CurrentCfg.OSDEnabled, "Value", false, DataSourceUpdateMode.OnPropertyChanged);

                theForm.Tools_DebugLog_CheckBox.DataBindings.Clear();
                // Unlike the two check boxes above, the debug log box binds to the log level's
                // SetToSomeValue property instead of Value.
                theForm.Tools_DebugLog_CheckBox.DataBindings.Add("Checked", theForm.CurrentCfg.LogLevel, "SetToSomeValue", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }
        #endregion
    }
}
