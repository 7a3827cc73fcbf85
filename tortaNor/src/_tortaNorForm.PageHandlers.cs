/*
 * Event handlers for the form's pages. They fill and filter the button and axis action lists when
 * the configuration changes, write user choices back into the current configuration and set
 * ChangesMadeNotSaved, and move the form while the left mouse button is held. A configuration
 * change runs from Buttons_CfgChanged into the action-list binding, the action-type combo box and
 * the assigned-actions table. Choosing a button in the table selects its action in the list, and
 * choosing an action in the list writes its ID back into the selected assignment. Handlers that
 * move a selection from code switch RaiseSelectionChangedEvents off around the change and then
 * restore the saved value, so the paired handlers do not call each other in a loop.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using Microsoft.Win32;

using _tortaNor.Properties;

namespace _tortaNor
{
	public partial class _tortaNorForm : Form
	{
		/// <summary>
		/// Draws the hot drop-down button element at a fixed 50 by 50 rectangle at (10, 50) on the
		/// given graphics. The IsElementDefined check comes first because constructing a
		/// VisualStyleRenderer for an element the current style lacks throws an ArgumentException;
		/// in that case only a console message is written.
		/// </summary>
		public void DrawVisualStyleElement_ComboBox_DropDownButton2( PaintEventArgs e )
		{
			if( VisualStyleRenderer.IsElementDefined( VisualStyleElement.ComboBox.DropDownButton.Hot ) )
			{
				VisualStyleRenderer renderer = new VisualStyleRenderer( VisualStyleElement.ComboBox.DropDownButton.Hot );
				Rectangle bounds = new Rectangle( 10, 50, 50, 50 );
				renderer.DrawBackground( e.Graphics, bounds );
			}
			else
			{
				Console.WriteLine( "VisualStyleElement.ComboBox.DropDownButton is not defined in the current visual style." );
			}
		}

		// Motion Tab
		private void motionPage_Paint( object sender, PaintEventArgs e )
		{
			// Painting of the motion page is handed to motionDetails.
			motionDetails.OnPaint( sender, e );
		}
		/// <summary>
		/// Both tools group boxes pass their painting on to toolsPage.
		/// </summary>
		private void Tools_Device_GroupBox_Paint( object sender, PaintEventArgs e )
		{
			toolsPage.DeviceGroupBox_OnPaint( sender, e );
		}
		private void Tools_SoftwareInformation_GroupBox_Paint( object sender, PaintEventArgs e )
		{
			toolsPage.SoftwareInformationGroupBox_OnPaint( sender, e );
		}

		private void _tortaNorForm_MouseDown( object sender, MouseEventArgs e )
		{
			if( e.Button == MouseButtons.Left )
			{
				// Dragging starts only if the form holds mouse capture. The press point is kept in
				// client coordinates as the fixed grab point.
				m_bIsDragging = this.Capture;
				m_mouseDownLocation = e.Location;
			}
		}

		private void _tortaNorForm_MouseMove( object sender, MouseEventArgs e )
		{
			if( m_bIsDragging )
			{
				// Shifts the form by the cursor's offset from the grab point, so the grab point
				// stays under the cursor. Example: pressed at (100, 20) and now at (105, 18), the
				// form moves by (5, -2). The client position then returns to about (100, 20), so
				// the next move starts from zero again.
				this.Location += ( ( Size )e.Location - ( Size )m_mouseDownLocation );
			}
		}

		private void _tortaNorForm_MouseUp( object sender, MouseEventArgs e )
		{
			if( e.Button == MouseButtons.Left )
			{
				// Only a left release ends the drag, which matches the left press that began it.
				m_bIsDragging = false;
			}
		}

		private void buttonsPage_Enter( object sender, EventArgs e )
		{
			Trace.WriteLine( "_tortaNorForm.buttonsPage_Enter" );
		}

		private void buttonsPage_Leave( object sender, EventArgs e )
		{
		}

		private void Buttons_CfgChanged( object sender, CurrentDataEventArgs e )
		{
			// A null configuration leaves every control on the page as it was.
			if( e.Cfg == null )
			{
				return;
			}
			Trace.WriteLine( "Buttons_CfgChanged()" );

			bool savedState = Buttons_ButtonActions_ListBox.RaiseSelectionChangedEvents;
			// Selection events stay off while the list's data source is replaced, so the rebinding
			// is not taken as a user choosing an action and rewriting the selected button's
			// assignment.
			Buttons_ButtonActions_ListBox.RaiseSelectionChangedEvents = false;

			buttonActionsListViewBindingSource.DataSource = new ButtonActionsListView( e.Cfg.ButtonActionsList );

			Buttons_ButtonActionTypes_ComboBox_Fill( e.Cfg );
		
			// The use-app-UI setting is looked up across the app user, app default and base
			// configurations. Any value that is not the shipping default locks the page for
			// editing.
			StringWithState displayUseAppUI = e.Cfg.GetBestButtonInfo_UseAppUI( e.Cfg.AppUserCfg, e.Cfg.AppDefCfg, e.Cfg.BaseCfg );
			if( displayUseAppUI != null && displayUseAppUI.State != CfgPropertyState.ShippingDefault )
			{
				// The localized text is shown, and the raw value becomes the label's tag.
				// Buttons_HideUseAppUIText and Buttons_CheckForReadOnlyButton read that tag to
				// tell this message apart from the read-only one.
				Buttons_ShowCantEditThisText( e.Cfg.LocalizeString( displayUseAppUI.Value ), displayUseAppUI.Value );

				Buttons_Step1_Label.Hide();
				Buttons_SelectButton_Label.Hide();
				Buttons_Step2_Label.Hide();
				Buttons_SelectFunction_Label.Hide();

				Buttons_RestoreDefaults_Button.Enabled = false;

			}
			else
			{
				Buttons_HideCantEditThisText();

				Buttons_Step1_Label.Show();
				Buttons_SelectButton_Label.Show();
				Buttons_Step2_Label.Show();
				Buttons_SelectFunction_Label.Show();

				Buttons_RestoreDefaults_Button.Enabled = true;
			}

			Buttons_ButtonActions_ListBox.RaiseSelectionChangedEvents = savedState;

			// Runs after the selection flag is restored, so the assigned-actions table is rebound
			// for the new configuration.
			Buttons_DeviceInfoChanged( sender, e );
		}

		private void Buttons_DeviceInfoChanged( object sender, CurrentDataEventArgs e )
		{
			if( e.Cfg != null )
			{
				// The assignments table is bound directly to the configuration's list. A null
				// configuration keeps the previous binding.
				Buttons_AssignedActions_Table.DataSource = e.Cfg.ButtonAssignmentList;
			}
		}

		private void Buttons_ButtonActions_ListBox_SelectedIndexChanged( object sender, EventArgs e )
		{
			System.Windows.Forms.ListBox listBox = ( System.Windows.Forms.ListBox )sender;
			if( listBox == null )
			{
				return;
			}

			// first check to see if this happened because the list of possible actions change
			// as you switch from overall setting to individual button settings,
			// in this case the change is long and will break the configuration for this button
			// in that case just return

			ButtonAssignmentInfo buttonAssignmentInfo = Buttons_AssignedActions_Table.SelectedItem;
			// With no button selected in the table, there is no assignment to change.
			if( buttonAssignmentInfo == null )
			{
				return;
			}
			// A read-only button keeps its action until Buttons_UnlockReadOnly_Button_Click clears
			// the flag.
			if( buttonAssignmentInfo.Button.ReadOnly.Value == true )
			{
				return;
			}

			string selectedValue = ( string )listBox.SelectedValue;
			if( selectedValue == null )
			{
				return;
			}
			// Reselecting the action the button already has changes nothing and does not set the
			// dirty flag.
			if( selectedValue == buttonAssignmentInfo.ButtonActionID.Value )
			{
				return;
			}

			OutputAction selectedItem = ( OutputAction )listBox.SelectedItem;
			if( selectedItem == null )
			{
				return;
			}
			// SelectedItem and SelectedValue can disagree while the list is being refiltered. The
			// assignment is written only when both name the same action.
			if( selectedItem.ID != selectedValue )
			{
				return;
			}

			// do not want things called recursively
			bool old = Buttons_AssignedActions_Table.RaiseSelectionChangedEvents;
			Buttons_AssignedActions_Table.RaiseSelectionChangedEvents = false;

			// Writing into the selected item can raise the table's selection events, which would
			// select an action in this list again. That is why those events are off here.
			Buttons_AssignedActions_Table.SelectedItem.ButtonActionID = new ButtonActionID( selectedItem.ID );
			Buttons_AssignedActions_Table.SelectedItem.Assignment = selectedItem.LocalizedName;

			Buttons_AssignedActions_Table.RaiseSelectionChangedEvents = old;

			ChangesMadeNotSaved = true;
		}

		private void Buttons_ButtonActionTypes_ComboBox_Fill( Cfg cfg )
		{
			// Builds a list that keeps one action for each distinct Type, namely the first one
			// met, in the order of the configuration's action list. The combo box uses this list
			// to offer action types.
			ButtonActionsList buttonActionsList = new ButtonActionsList();

			foreach( ButtonAction action in cfg.ButtonActionsList )
			{
				if( !OutputActionTypeInList( buttonActionsList, action ) )
				{
					buttonActionsList.Add( action );
				}
			}
			// Macro, Exe and DLL entries are added when missing, so these types can be chosen even
			// when the configuration holds no action of that type. Their ID and name are never
			// shown.
			foreach( string type in new string[] { "Macro", "Exe", "DLL" } )
			{ // throw in place holder for unmatched Macro, Exe and DLL actions, which are managed
				ButtonAction action = new ButtonAction( "ignored", "ignored", type );
				// The localized type name is set because this is the text the combo box displays.
				action.LocalizedType = cfg.LocalizeTypeName( action );
				if( !OutputActionTypeInList( buttonActionsList, action ) )
				{
					buttonActionsList.Add( action );
				}
			}
			// The type chosen before stays chosen, so that it and the filtered action list agree.
			// Else the box shows the list's position; Mono leaves it empty after the list is replaced.
			object selectedType = Buttons_ButtonActionTypes_ComboBox.SelectedValue;
			buttonActionTypesListBindingSource.DataSource = buttonActionsList;
			if( selectedType != null )
			{
				Buttons_ButtonActionTypes_ComboBox.SelectedValue = selectedType;
			}
			// The saved type may be missing from the new list, or nothing was chosen before. In
			// either case the index falls back to the binding source's current position.
			if( Buttons_ButtonActionTypes_ComboBox.SelectedIndex < 0 )
			{
				Buttons_ButtonActionTypes_ComboBox.SelectedIndex = buttonActionTypesListBindingSource.Position;
			}
		}

		private bool OutputActionTypeInList( IList list, OutputAction action )
		{
			// Linear scan that compares only Type, so a list with several actions of one type
			// still answers after the first match.
			foreach( OutputAction x in list )
			{
				if( x.Type == action.Type )
				{
					return true;
				}
			}

			return false;
		}

		private void Buttons_ButtonActionTypes_ComboBox_SelectedValueChanged( object sender, EventArgs e )
		{
			ComboBox comboBox = ( ComboBox )sender;
			if( comboBox == null )
			{
				return;
			}

			string selectedValue = ( string )comboBox.SelectedValue;
			if( selectedValue == null )
			{
				return;
			}



			// do not want things called recursively
			bool old = Buttons_ButtonActions_ListBox.RaiseSelectionChangedEvents;
			Buttons_ButtonActions_ListBox.RaiseSelectionChangedEvents = false;

			BindingSource source = ( BindingSource )Buttons_ButtonActions_ListBox.DataSource;
			// A non-empty type limits the action list to that type. Example: "Macro" gives the
			// filter Type = 'Macro'. An empty value clears the filter and shows every action.
			if( selectedValue.Length > 0 )
			{
				source.Filter = "Type = '" + selectedValue + "'";
			}
			else
			{
				source.Filter = null;
			}

			// Sneak the Buttons_AssignedActions_Table call in because there is no SelectionChangedEvent for Filtering
			// what a hack
			if( Buttons_AssignedActions_Table != null && Buttons_AssignedActions_Table.SelectedItem != null )
			{
				// Changing the filter does not raise a selection event. The selected button's
				// action ID is therefore looked up again, so the list highlight follows the
				// assignment inside the filtered rows.
				int position = buttonActionsListViewBindingSource.Find( "ID", Buttons_AssignedActions_Table.SelectedItem.ButtonActionID.Value );
				if( buttonActionsListViewBindingSource.Position != position )
				{
					buttonActionsListViewBindingSource.Position = position;
				}
			}

			Buttons_ButtonActions_ListBox.RaiseSelectionChangedEvents = old;

			// Only Macro, Exe and DLL map to a localization key for the manage button. Any other
			// type hides the button.
			string manageText = selectedValue == "Macro" ? "STR_MANAGE_MACROS" : selectedValue == "Exe" ? "STR_MANAGE_APPLICATIONS"
				: selectedValue == "DLL" ? "STR_MANAGE_DLL_FUNCTIONS" : null;
			if( manageText != null )
			{
				Buttons_ManageActions_Button.Show();
				Buttons_ManageActions_Button.Text = CurrentCfg.LocalizeString( manageText );
			}
			else
			{
				Buttons_ManageActions_Button.Hide();
			}
		}

		/// <summary>
		/// Shows the Buttons_CantEditThis_Label and Buttons_UnlockReadOnlyButton
		/// </summary>
		/// <param name="useThisText">The text to display.</param>
		/// <param name="tag">The tag = the type of text being displayed</param>
		public void Buttons_ShowCantEditThisText( string useThisText, string tag )
		{
			// The action panel and type combo box are hidden while the message is shown, so
			// nothing can be assigned.
			Buttons_Actions_FlowLayoutPanel.Hide();
			Buttons_ButtonActionTypes_ComboBox.Hide();
			// The tag records which message is showing. Buttons_HideUseAppUIText and
			// Buttons_CheckForReadOnlyButton decide what to do from it.
			Buttons_CantEditThis_Label.Tag = tag;
			Buttons_CantEditThis_Label.Text = useThisText;
			Buttons_CantEditThis_Label.Show();

			// Only the read-only message offers the unlock button. A use-app-UI message cannot be
			// unlocked from here.
			if( tag == "STR_READONLY_BUTTON" )
			{
				Buttons_UnlockReadOnlyButton.Show();
			}
			else
			{
				Buttons_UnlockReadOnlyButton.Hide();
			}
		}

		/// <summary>
		/// Hides the Buttons_CantEditThis_Label.
		/// </summary>
		public void Buttons_HideCantEditThisText()
		{
			// Clearing the tag lets Buttons_CheckForReadOnlyButton act again on the next button
			// selection.
			Buttons_CantEditThis_Label.Tag = null;
			Buttons_CantEditThis_Label.Hide();
			Buttons_UnlockReadOnlyButton.Hide();
			Buttons_ButtonActionTypes_ComboBox.Show();
			Buttons_Actions_FlowLayoutPanel.Show();
		}

		/// <summary>
		/// Hides the Buttons_CantEditThis_Label.
		/// </summary>
		public void Buttons_HideUseAppUIText()
		{
			// Clears only a use-app-UI message. No message, or the read-only message, leaves the
			// label as it is. Unlike Buttons_HideCantEditThisText, it does not touch the combo
			// box, the action panel or the unlock button.
			if( ( Buttons_CantEditThis_Label.Tag == null ) || ( ( string )Buttons_CantEditThis_Label.Tag == "STR_READONLY_BUTTON" ) )
			{
				return; // Don't remove the ButtonReadOnly Message
			}
			Buttons_CantEditThis_Label.Tag = null;
			Buttons_CantEditThis_Label.Hide();
		}

		private void Buttons_AssignedActions_Table_SelectedValueChanged( object sender, EventArgs e )
		{
			SelectButtonTable selectButtonTable = ( SelectButtonTable )sender;
			if( selectButtonTable == null )
			{
				return;
			}
			if( selectButtonTable.SelectedItem == null )
			{
				return;
			}

			// CurrentButton is updated before the read-only check so that both look at the same
			// selection.
			CurrentButton = selectButtonTable.SelectedItem;
			Buttons_CheckForReadOnlyButton( CurrentButton );

			// Linear search for the action whose ID equals the button's assigned ID. If none
			// matches, the list selection stays as it was.
			foreach( ButtonAction x in CurrentCfg.ButtonActionsList )
			{
				if( x.ID == CurrentButton.ButtonActionID.Value )
				{
					Buttons_ButtonActions_ListBox_SelectAction( x );
					break;
				}
			}
		}

		private void Buttons_AssignedActions_Table_ButtonSelectionChanged( object sender, ButtonSelectionChangedEventArgs e )
		{
			SelectButtonTable selectButtonTable = ( SelectButtonTable )sender;
			if( selectButtonTable == null )
			{
				return;
			}
			if( selectButtonTable.SelectedItem == null )
			{
				return;
			}

			// The device picture is rebuilt from the device image plus an overlay for the selected
			// button. Without a current device, the picture is left unchanged.
			if( CurrentDevice != null )
			{
				Buttons_Device_PictureBox.BackgroundImage = CurrentDevice.GetImage();
				Buttons_Device_PictureBox.Image = CurrentDevice.GetButtonOverlayImage( selectButtonTable.SelectedButtonID );
			}
		}


		private void Buttons_HandleButtonPress( int buttonPressed )
		{
			// The pressed button's number is turned into a HID button ID. Setting it on the table
			// selects that row, and the table's selection handlers then update the action list and
			// the picture.
			Buttons_AssignedActions_Table.SelectedButtonID = HIDButtonID_Helper.ButtonNumberToHIDButtonID( buttonPressed );
		}

		private void Buttons_UnlockReadOnly_Button_Click( object sender, EventArgs e )
		{
			ButtonAssignmentInfo buttonAssignmentInfo = Buttons_AssignedActions_Table.SelectedItem;
			if( buttonAssignmentInfo != null )
			{
				// The flag is cleared and marked ChangedNotSaved, so it is written on the next
				// save.
				buttonAssignmentInfo.Button.ReadOnly.Value = false;
				buttonAssignmentInfo.Button.ReadOnly.State = CfgPropertyState.ChangedNotSaved;
				ChangesMadeNotSaved = true;
				// Running the selection handler again repeats the read-only check. That check now
				// hides the message and shows the combo box and the action list.
				Buttons_AssignedActions_Table_SelectedValueChanged( Buttons_AssignedActions_Table, new EventArgs() );
			}

			// set the focus back to the main page
			buttonsPage.Focus();
		}

		private void Buttons_RestoreDefaults_Button_Click( object sender, EventArgs e )
		{
			// When the app user configuration has an entry for the current device, only that
			// device's button banks are cleared and saved. In every other case
			// RestoreButtonDefaults is used.
			if( CurrentCfg.AppUserCfg != null )
			{
				Device device = CurrentCfg.AppUserCfg.DeviceList[CurrentDevice.Name];
				if( device != null )
				{
					device.ButtonBankList.Clear();
					CurrentCfg.AppUserCfg.Save();
					return;
				}
			}

			CurrentCfg.RestoreButtonDefaults();
		}

		private void Buttons_ManageActions_Button_Click( object sender, EventArgs e )
		{
			buttonsPage.Buttons_ManageActions_Button_Click( sender, e );
		}

		private void Buttons_CheckForReadOnlyButton( ButtonAssignmentInfo buttonAssignmentInfo )
		{
			// The check runs only when no message is shown or the read-only message is shown. A
			// use-app-UI message stays in place whatever button is chosen.
			if( buttonAssignmentInfo != null &&
				( Buttons_CantEditThis_Label.Tag == null || ( string )Buttons_CantEditThis_Label.Tag == "STR_READONLY_BUTTON" ) )
			{
				if( buttonAssignmentInfo.Button.ReadOnly.Value == true )
				{
					string text = CurrentCfg.LocalizeString( "STR_READONLY_BUTTON" );
					Buttons_ShowCantEditThisText( text, "STR_READONLY_BUTTON" );
				}
				else
				{
					Buttons_HideCantEditThisText();
				}
			}
		}

		private void Buttons_ButtonActions_ListBox_SelectAction( ButtonAction action )
		{
			// Find returns the row index of the action with this ID in the bound, possibly
			// filtered, list.
			int actionPosition = buttonActionsListViewBindingSource.Find( "ID", action.ID );

			// The position is moved only when it differs, with events off, so selecting from code
			// does not write the action back into the assignment.
			if( buttonActionsListViewBindingSource.Position != actionPosition )
			{
				// do not want up calls to the selection changed event

				bool old = Buttons_ButtonActions_ListBox.RaiseSelectionChangedEvents;
				Buttons_ButtonActions_ListBox.RaiseSelectionChangedEvents = false;

				buttonActionsListViewBindingSource.Position = actionPosition;

				Buttons_ButtonActions_ListBox.RaiseSelectionChangedEvents = old;
			}
		}

		private void motionPageDefaultMotionButton_Click( object sender, EventArgs e )
		{
			CurrentCfg.Deadband.State = CfgPropertyState.FromDefaultCfg;
			// The deadband comes from the global default scaled by DEADBAND_TRACKBAR_SCALE into
			// trackbar units. Its state is marked as coming from the default configuration.
			CurrentCfg.Deadband.Value = CurrentCfg.GlobalDefCfg.Deadband.Value * DEADBAND_TRACKBAR_SCALE;
			// The global user deadband is marked Missing before that configuration is saved.
			CurrentCfg.GlobalUserCfg.Deadband.State = CfgPropertyState.Missing;
			CurrentCfg.GlobalUserCfg.Save();

			CurrentCfg.AppOverallScale = CurrentCfg.Reset_AppOverallScale( CurrentCfg.AppOverallScale );

			CurrentCfg.AxisFilter = CurrentCfg.ResetAxisFilter( CurrentDevice, CurrentCfg.AxisFilter );
			// The scale and axis filter are reset first, and the page is reloaded last so that it
			// shows all three reset values.
			motionPage.LoadGUIFromCfg();
		}

		/// <summary>
		/// The page reloads from the configuration each time it is entered.
		/// </summary>
		private void motionPage_Enter( object sender, EventArgs e )
		{
			motionPage.LoadGUIFromCfg();
		}

		private void AdvancedMotion_SelectAxisTable_SelectedAxisChanged( object sender, SelectedAxisChangedEventArgs e )
		{
			// Collects every axis of the current device whose input action ID matches the chosen
			// axis name.
			AxisList axisList = new AxisList();
			try
			{
				foreach( Axis axis in CurrentCfg.FullDeviceList[CurrentDevice.Name].AxisList )
				{
					if( axis.Input.ActionID.Value.Value == e.AxisName )
					{
						axisList.Add( axis );
					}
				}
			}
			catch { }

			if( axisList.Count == 0 )
			{
				Console.WriteLine( "AdvancedMotion_SelectAxisTable_AxisSelectionChanged: nothing in list for " + e.AxisName );
				return;
			}

			// SelectBest picks one axis from the matches. Its action ID is stored in the settings
			// as the last chosen axis.
			CurrentAxis = axisList.SelectBest();

			AdvancedMotion_SelectCurrentAction( axisList );

			Settings.Default.LastAxisActionID = CurrentAxis.Input.ActionID.Value.Value;
		}

		// Mono raises Enter again each time the focus moves inside the page; the page is loaded
		// once each time it is entered.
		private bool advancedMotionPageEntered;

		/// <summary>
		/// The flag is set on Enter and cleared on Leave, so the load runs once for each visit to
		/// the page.
		/// </summary>
		private void advancedMotionPage_Enter( object sender, EventArgs e )
		{
			if( advancedMotionPageEntered )
			{
				return;
			}
			advancedMotionPageEntered = true;
			advancedMotionPage.LoadGUIFromCfg( this );
		}

		private void advancedMotionPage_Leave( object sender, EventArgs e )
		{
			advancedMotionPageEntered = false;
		}

		private void AdvancedMotion_AxisActionTypes_ComboBox_Fill( Cfg cfg )
		{
			// Same one-entry-per-type scheme as the button type list, but with no placeholder
			// types added.
			AxisActionsList axisActionsList = new AxisActionsList();

			foreach( AxisAction action in cfg.AxisActionsList )
			{
				if( !OutputActionTypeInList( axisActionsList, action ) )
				{
					axisActionsList.Add( action );
				}
			}
			axisActionTypesListBindingSource.DataSource = axisActionsList;
			// The box shows the list's position; Mono leaves it empty after the list is replaced.
			AdvancedMotion_AxisActionTypes_ComboBox.SelectedIndex = axisActionTypesListBindingSource.Position;
		}

		private void AdvancedMotion_CfgChanged( object sender, CurrentDataEventArgs e )
		{
			if( e.Cfg == null )
			{
				return;
			}
			Trace.WriteLine( "AdvancedMotion_CfgChanged()" );

			// The type list is refilled before the device handler runs, which currently does
			// nothing.
			AdvancedMotion_AxisActionTypes_ComboBox_Fill( e.Cfg );

			AdvancedMotion_DeviceInfoChanged( sender, e );
		}

		private void AdvancedMotion_DeviceInfoChanged( object sender, CurrentDataEventArgs e )
		{
		}

		private void AdvancedMotion_AxisActionTypes_ComboBox_SelectedValueChanged( object sender, EventArgs e )
		{
			ComboBox comboBox = ( ComboBox )sender;

			// A cleared selection, for example while the list is rebound, does not switch type.
			if( comboBox.SelectedIndex < 0 )
			{
				return;
			}

			string selectedValue = ( string )comboBox.SelectedValue;
			if( selectedValue == null )
			{
				return;
			}

			AdvancedMotion_SwitchToType( selectedValue );
		}

		private void AdvancedMotion_RestoreDefaults_Button_Click( object sender, EventArgs e )
		{
			// With an app user configuration, only a device entry found by name is cleared and
			// saved, which ends the handler. Without an app user configuration, the page is
			// reloaded from the current configuration instead.
			if( CurrentCfg.AppUserCfg != null )
			{
				DeviceList deviceList = CurrentCfg.AppUserCfg.DeviceList;
				if( deviceList.Count > 0 )
				{
					Device device = deviceList[CurrentDevice.Name];
					if( device != null )
					{
						device.AxisList.Clear();
						CurrentCfg.AppUserCfg.Save();
						return;
					}
				}
			}
			else
			{
				advancedMotionPage.LoadGUIFromCfg( this );
			}
		}

		private void Touch_Enable_CheckBox_CheckedChanged( object sender, EventArgs e )
		{
			CheckBox enableCheckBox = ( CheckBox )sender;
			if( enableCheckBox != null )
			{
				// WriteValue pushes the check state into the bound configuration at once, so
				// IsChanged below already reflects it.
				enableCheckBox.DataBindings[0].WriteValue();
				// OR-ing keeps the dirty flag set if it was set before. Unchecking never clears
				// it.
				ChangesMadeNotSaved |= remoteServerConfiguration.IsChanged;

				// The server name and password controls are usable only while remote touch is
				// enabled.
				Touch_ServerName_Label.Enabled = Touch_ServerName_TextBox.Enabled =
					Touch_Password_Label.Enabled = Touch_Password_MaskedTextBox.Enabled = enableCheckBox.Checked;
			}
		}

		private void Touch_ServerName_TextBox_TextChanged( object sender, EventArgs e )
		{
			TextBox textBox = ( TextBox )sender;
			if( textBox != null )
			{
				try
				{
					// The bound configuration is reached through the box's first binding. Every
					// edit that differs from the stored name marks the form dirty.
					BindingSource bindingSource = ( BindingSource )textBox.DataBindings[0].DataSource;
					RemoteServerConfiguration remoteServerConfiguration = ( RemoteServerConfiguration )bindingSource.DataSource;
					if( textBox.Text != remoteServerConfiguration.ServiceName )
					{
						ChangesMadeNotSaved = true;
					}
				}
				catch( SystemException )
				{
					return; // Quite Visual Studio from adding any ridiculous exception messages.
				}
			}
		}

		private void Touch_Password_MaskedTextBox_TextChanged( object sender, EventArgs e )
		{
			MaskedTextBox passwordMaskedTextBox = ( MaskedTextBox )sender;
			if( passwordMaskedTextBox != null )
			{
				try
				{
					BindingSource bindingSource = ( BindingSource )passwordMaskedTextBox.DataBindings[0].DataSource;
					RemoteServerConfiguration remoteServerConfiguration = ( RemoteServerConfiguration )bindingSource.DataSource;
					// Same check as the server name box, against the stored password.
					if( passwordMaskedTextBox.Text != remoteServerConfiguration.Password )
					{
						ChangesMadeNotSaved = true;
					}
				}
				catch( SystemException )
				{
					return; // Quite Visual Studio from adding any ridiculous exception messages.
				}
			}
		}

		private void Touch_ServerName_TextBox_Validating( object sender, System.ComponentModel.CancelEventArgs e )
		{
			TextBox textBox = ( TextBox )sender;
			Console.WriteLine( "Touch_ServerName_TextBox_Validating.  Text is " + textBox.Text );
			// An empty name puts the stored name back, shows a message, and cancels validation so
			// that focus stays in the box.
			if( textBox.Text.Length == 0 )
			{
				textBox.Text = remoteServerConfiguration.ServiceName;
				MessageBox.Show( "A ServerName must be specified", "tortaNor" );
				e.Cancel = true;
			}
		}

		private void Touch_Password_MaskedTextBox_Validating( object sender, System.ComponentModel.CancelEventArgs e )
		{
			MaskedTextBox textBox = ( MaskedTextBox )sender;
			Console.WriteLine( "Touch_Password_MaskedTextBox_Validating" );
			// While remote touch is enabled, a password shorter than 3 characters puts the stored
			// one back and keeps focus in the box.
			if( Touch_Enable_CheckBox.Checked && textBox.Text.Length < 3 )
			{
				textBox.Text = remoteServerConfiguration.Password;
				MessageBox.Show( "The Password must be 3 or more characters", "tortaNor" );
				e.Cancel = true;
			}
		}

		private void Touch_RestoreDefaults_Button_Click( object sender, EventArgs e )
		{
			// SetDefault resets the remote server configuration in place. The bindings are then
			// refreshed so the boxes show the new values.
			remoteServerConfiguration.SetDefault();
			// The bound boxes show the defaults (Mono does not refresh them on PropertyChanged).
			remoteServerConfigurationBindingSource.ResetBindings( false );
			return;
		}

		private void DebugLogCheckBox_CheckedChanged( object sender, EventArgs e )
		{
			CheckBox debugLogCheckBox = ( CheckBox )sender;

			// do not replace perfectly good extra saving done by different boxes
			if( CurrentCfg.LogLevel.SetToSomeValue == debugLogCheckBox.Checked )
			{
				return;
			}
			// The new value is marked ChangedNotSaved, so the next save writes it.
			CurrentCfg.LogLevel = new UIntWithState( debugLogCheckBox.Checked ? 0xffffffff : 0x0, CfgPropertyState.ChangedNotSaved );

			// set the dirty bit
			ChangesMadeNotSaved = true;
		}

		private void Tools_OSDEnabled_CheckBox_CheckedChanged( object sender, EventArgs e )
		{
			CheckBox checkBox = ( CheckBox )sender;

			// Equal values return early, so loading the box from the configuration does not mark
			// the form dirty.
			if( CurrentCfg.OSDEnabled.Value == checkBox.Checked )
			{
				return;
			}
			CurrentCfg.OSDEnabled = new BoolWithState( checkBox.Checked, CfgPropertyState.ChangedNotSaved );

			// set the dirty bit
			ChangesMadeNotSaved = true;
		}

		private void LEDsCheckBox_CheckedChanged( object sender, EventArgs e )
		{
			CheckBox checkBox = ( CheckBox )sender;

			if( CurrentCfg.LEDsEnabled.Value == checkBox.Checked )
			{
				return;
			}
			CurrentCfg.LEDsEnabled = new BoolWithState( checkBox.Checked, CfgPropertyState.ChangedNotSaved );

			// set the dirty bit. Hmmm, another call needs to be made to actually do the job.
			// You could put this following statement in an else clause for the "if", but that would
			// cause _SiSetLEDs to be called once for each device that has an LED.  That's a waste.
			ChangesMadeNotSaved = true;

			// Now iterate and call it once per device.
			foreach( DeviceInfo deviceInfo in DeviceInfoList )
			{
				// The same value is sent to every device handle in DeviceInfoList, so the change
				// takes effect at once and not only at the next save.
				SiApp.SiSetLEDs( deviceInfo.DevHdl, checkBox.Checked ? 0xffffffff : 0x0 );
			}
		}

		private void toolsPage_Enter( object sender, EventArgs e )
		{
			toolsPage.LoadGUIFromCfg();
		}

		private void _obviRoHelpButton_Click( object sender, EventArgs e )
		{
			// The help path is the registry home directory, then the UI culture name, then the
			// file name. Example: culture de-DE gives the home directory followed by
			// de-DE\obviRoWare.chm. The home directory value is joined as it is, without adding a
			// separator.
			string _obviRoHelpPath = Registry.GetValue(
				"HKEY_LOCAL_MACHINE\\SOFTWARE\\dravaNo\\obviRoWare",
				"Home Directory",
				string.Empty ).ToString()
				+ System.Threading.Thread.CurrentThread.CurrentUICulture.ToString()
				+ "\\"
				+ "obviRoWare.chm";

			// The en-US file is used when no file exists for the current UI culture.
			if( !System.IO.File.Exists( _obviRoHelpPath ) ) // Not found, go to the default English Version
			{
				_obviRoHelpPath = Registry.GetValue(
				"HKEY_LOCAL_MACHINE\\SOFTWARE\\dravaNo\\obviRoWare",
				"Home Directory",
				string.Empty ).ToString()
				+ "en-US\\"
				+ "obviRoWare.chm";
			}

			try
			{
				// Process.Start opens the file with its associated program. Any failure is
				// ignored, so the click then does nothing.
				System.Diagnostics.Process.Start( _obviRoHelpPath );
			}
			catch( Exception )
			{
			}
		}

		private void TechSupportButton_Click( object sender, EventArgs e )
		{
			// The support page is opened through the shell, which uses the default browser.
			System.Diagnostics.Process.Start( "http://www.devicemaker.example/support/" );
		}

		private void CheckForUpdatesButton_Click( object sender, EventArgs e )
		{
			// Starts obviRoRepair.exe from the registry home directory. The refresh button below
			// starts the same program.
			System.Diagnostics.Process.Start( Registry.GetValue(
				"HKEY_LOCAL_MACHINE\\SOFTWARE\\dravaNo\\obviRoWare",
				"Home Directory",
				string.Empty ).ToString()
				+ "obviRoRepair.exe" );
		}

		private void RefreshInstallationButton_Click( object sender, EventArgs e )
		{
			System.Diagnostics.Process.Start( Registry.GetValue(
				"HKEY_LOCAL_MACHINE\\SOFTWARE\\dravaNo\\obviRoWare",
				"Home Directory",
				string.Empty ).ToString()
				+ "obviRoRepair.exe" );
		}

		private void Tools_RestoreDefaults_Button_Click( object sender, EventArgs e )
		{
		}

		private void AdvancedMotion_SelectAxisTable_Paint( object sender, PaintEventArgs e )
		{
		}

		protected override void Dispose( bool disposing )
		{
			// The designer's components container is disposed only on an explicit Dispose. The
			// base class releases the form itself in both cases.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
	}
}
