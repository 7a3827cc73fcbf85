/*
 * Enumerates the attached devices, picks the current one and sets the tab layout by how many there
 * are. It then reads device events from the window message loop. Motion and button events from a
 * device other than the current one can make that device current through the device combo box,
 * whose SelectedIndexChanged handler sets CurrentDevice and reloads the GUI from the cfg. When the
 * form is first shown, the cfg list is built and the last device, tab and cfg are restored from
 * user settings and command-line switches. Pending edits are tracked by ChangesMadeNotSaved, which
 * the OK, Cancel, Apply and closing paths check or clear before exit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace _tortaNor
{
    public partial class _tortaNorForm : Form
    {
        /// <summary>
        /// Called from the Shown handler and again after a device change event. It rebuilds
        /// DeviceInfoList from the window handle and then chooses one of three layouts by device
        /// count.
        /// </summary>
        private void GetDeviceListAndSetCurrentDevice()
        {
            // Each call replaces the list object, so DeviceInfo entries from an earlier call are
            // no longer polled by WndProc.
            this.DeviceInfoList = new DeviceInfoList(this.Handle);
            if (this.DeviceInfoList.Count == 0)
            {
                // With no device the form can't work, so the user is told and an exit is
                // requested. The method then returns without touching the tabs.
                MessageBox.Show("obviRoService needs to be (re)started.  All 3D mouse aware applications need to be stopped when restarting obviRoService.", "tortaNor");
                // The CancelEventArgs overload lets open forms veto the exit through FormClosing,
                // where pending changes are still offered for saving.
                Application.Exit(new CancelEventArgs());
            }
            else if (this.DeviceInfoList.Count == 1)
            {
                // With a single device there is nothing to choose, so the selector and the
                // per-device motion and button tabs are hidden. The hidden selector still holds
                // the device, which makes it the current device as with several devices.
                CurrentDevice_ComboBox.Hide();
                // The combo box is bound to a new list built from DeviceInfoList, not to
                // DeviceInfoList itself, so replacing DeviceInfoList later doesn't change what is
                // shown until this runs again.
                UniqueDeviceInfoList = new DeviceInfoList(DeviceInfoList);
                deviceInfoListBindingSource.DataSource = UniqueDeviceInfoList;

                // suspend the tab control layout so that we can add/remove tabs 
                // atomically after changing the CurrentDevice combobox entries
                tabControl.SuspendLayout();
                // The selected page is remembered so the user can stay on it if it survives the
                // rearrangement below.
                TabPage guiPreChangeActiveTab = tabControl.SelectedTab;

                // remove the tabs that we do not need
                if (tabControl.TabPages.Contains(motionPage))
                {
                    tabControl.TabPages.Remove(motionPage);
                }
                if (tabControl.TabPages.Contains(advancedMotionPage))
                {
                    tabControl.TabPages.Remove(advancedMotionPage);
                }
                if (tabControl.TabPages.Contains(buttonsPage))
                {
                    tabControl.TabPages.Remove(buttonsPage);
                }
                // The touch page appears only when RemoteServerConfiguration reports the server
                // installed. In this layout it goes first, because the three device pages that
                // would precede it were removed.
                if (RemoteServerConfiguration.IsServerInstalled)
                {
                    if (!tabControl.TabPages.Contains(touchPage))
                    {
                        tabControl.TabPages.Insert(0, touchPage);
                    }
                }
                else if (tabControl.TabPages.Contains(touchPage))
                {
                    tabControl.TabPages.Remove(touchPage);
                }
                // The tools page is appended last in both layouts, and only when missing, so
                // repeated calls never add it twice.
                if (!tabControl.TabPages.Contains(toolsPage))
                {
                    tabControl.TabPages.Add(toolsPage);
                }
                
                // attempt to set the Active tab to what is was before we made the new tab layout
                if (tabControl.TabPages.Contains(guiPreChangeActiveTab))
                {
                    // Assigning only when the page differs avoids another selection change for the
                    // same page. If the remembered page was removed, the tab control keeps the
                    // selection it chose itself.
                    if(tabControl.SelectedTab != guiPreChangeActiveTab)
                    {
                        tabControl.SelectedTab = guiPreChangeActiveTab;
                    }
                }

                // resume the tab control layout
                tabControl.ResumeLayout();
            }
            else // DeviceInfoList.Count >= 2
            {
                // With several devices the combo box is shown and bound. The selection is chosen
                // in three steps: the device already selected there, then the name saved in
                // LastCurrentDevice, then the first entry.
                UniqueDeviceInfoList = new DeviceInfoList(DeviceInfoList);

                int selected_index = -1;
                // Devices are matched by Name, not by object, because the old DeviceInfo objects
                // belong to the list that was just replaced. Example: after a reconnect the
                // selected device's name is found at index 1 of the new list, so index 1 stays
                // selected.
                DeviceInfo CurrentDevice = (DeviceInfo)CurrentDevice_ComboBox.SelectedItem;

                if ( (CurrentDevice != null)
                        && (CurrentDevice.Name != "") )
                {
                    for (int i = 0; i < UniqueDeviceInfoList.Count; i++)
                    {
                        if (CurrentDevice.Name == UniqueDeviceInfoList[i].Name)
                        {
                            selected_index = i;
                            break;
                        }
                    }
                }
                // The saved setting is consulted only when the combo box had no usable selection
                // or its device is no longer present.
                if ( (selected_index == -1)
                        && (Properties.Settings.Default.LastCurrentDevice != null)
                        && (Properties.Settings.Default.LastCurrentDevice != "") )
                {
                    for (int i = 0; i < UniqueDeviceInfoList.Count; i++)
                    {
                        if (Properties.Settings.Default.LastCurrentDevice == UniqueDeviceInfoList[i].Name)
                        {
                            selected_index = i;
                            break;
                        }
                    }
                }
                if (selected_index == -1)
                {
                    // Falling back to the first device means Position is never set to -1.
                    selected_index = 0;
                }

                CurrentDevice_ComboBox.Show();
                deviceInfoListBindingSource.DataSource = UniqueDeviceInfoList;
                // The combo box follows the binding source's Position. Assigning it only when it
                // differs avoids a needless position change.
                if(deviceInfoListBindingSource.Position != selected_index)
                {
                    deviceInfoListBindingSource.Position = selected_index;
                }

                // the current device is supposed to remain the same across GUI 
                // changes like adding/removing tabs, but sometimes it changes
                // nevertheless, so the EvenHandler CurrentDevice_ComboBox_SelectedIndexChanged()
                // checks if the device really has changed and if so it calls 
                // LoadGUIFromCfg(), which updates all Cfg GUI members

                // suspend the tab control layout so that we can add/remove tabs 
                // atomically after changing the CurrentDevice combobox entries
                tabControl.SuspendLayout();
                TabPage guiPreChangeActiveTab = tabControl.SelectedTab;

                
                // add the tabs that we need
                if (!tabControl.TabPages.Contains(motionPage))
                {
                    // Pages are inserted at fixed indexes 0, 1, 2 and then 3, in that order, so
                    // each lands behind the one before it. Putting touch at index 3 relies on
                    // motion, advanced motion and buttons already being present, which the three
                    // checks before it ensure.
                    tabControl.TabPages.Insert(0, motionPage);
                }
                if (!tabControl.TabPages.Contains(advancedMotionPage))
                {
                    tabControl.TabPages.Insert(1, advancedMotionPage);
                }
                if (!tabControl.TabPages.Contains(buttonsPage))
                {
                    tabControl.TabPages.Insert(2, buttonsPage);
                }
                if (RemoteServerConfiguration.IsServerInstalled)
                {
                    if (!tabControl.TabPages.Contains(touchPage))
                    {
                        tabControl.TabPages.Insert(3, touchPage);
                    }
                }
                else if (tabControl.TabPages.Contains(touchPage))
                {
                    // If the server has been uninstalled since the last layout, the touch page is
                    // dropped here.
                    tabControl.TabPages.Remove(touchPage);
                }
                if (!tabControl.TabPages.Contains(toolsPage))
                {
                    tabControl.TabPages.Add(toolsPage);
                }
                
                // attempt to set the Active tab to what is was before we made the new tab layout
                if (tabControl.TabPages.Contains(guiPreChangeActiveTab))
                {
                    // This is the same restore as in the single-device layout, so the user keeps
                    // the current page across a reconnect whenever that page still exists.
                    if(tabControl.SelectedTab != guiPreChangeActiveTab)
                    {
                        tabControl.SelectedTab = guiPreChangeActiveTab;
                    }
                }

                // resume the tab control layout
                tabControl.ResumeLayout();
            }
        }

        /// <summary>
        /// Overrides the window procedure so that device events delivered as window messages are
        /// read for every device before default processing runs. Paint and erase-background
        /// messages skip the device polling, and erase also records the area being erased in
        /// ClipRectangle.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            const int WM_PAINT = 0x000F;
            const int WM_ERASEBKGND = 0x0014;

            bool handled = false;

            // For WM_ERASEBKGND the WParam is the device context handle. Its clip box is read
            // before default erasing so ClipRectangle holds the area about to be erased.
            if (m.Msg == WM_ERASEBKGND)
            {
                try
                {
                    NativeMethods.RECT rectClip;
                    NativeMethods.GetClipBox(m.WParam, out rectClip);

                    // RECT holds the four edges, while Rectangle wants a position and size.
                    // Example: left 10, top 20, right 110 and bottom 70 give a 100 by 50 rectangle
                    // at (10, 20).
                    ClipRectangle = new Rectangle(rectClip.left, rectClip.top, rectClip.right - rectClip.left, rectClip.bottom - rectClip.top);
                    base.WndProc(ref m);
                }
                catch (Exception exception)
                {
                    // Exceptions from default handling are shown rather than rethrown, so the
                    // message loop keeps running.
                    MessageBox.Show("base.WndProc: Exception: " + exception.Message, "tortaNor");
                }
            }
            else if (m.Msg == WM_PAINT)
            {
                try
                {
                    base.WndProc(ref m);
                }
                catch (Exception exception)
                {
                    MessageBox.Show("base.WndProc: Exception: " + exception.Message, "tortaNor");
                }
            }
            else
            {
                try
                {
                    // Polling is skipped until the device list exists and has entries, for example
                    // for messages that arrive before the Shown handler has run.
                    if ((DeviceInfoList != null) && (DeviceInfoList.Count > 0))
                    {
                        // for all other windows msg do the device processing instead.
                        SiApp.SiGetEventData EventData = new SiApp.SiGetEventData();

                        // test and retrieve an event if we have one ready
                        SiApp.SiGetEventWinInit(ref EventData, m.Msg, m.WParam, m.LParam);

                        // Interpret SiApp SiEvent then,
                        // Depending on what message was received, 
                        // we need to test for valid handle we have
                        foreach (DeviceInfo deviceInfo in DeviceInfoList)
                        {
                            // Each device gets its own unmanaged 5124-byte buffer for the event.
                            // The finally at the bottom of the loop frees it on every way out,
                            // the early return on a device change and an exception included.
                            IntPtr _3DRetEvt = Marshal.AllocHGlobal(5124);
                            try
                            {
                            // The event data set up once from this message is offered to each
                            // device handle in turn. Only an SI_IS_EVENT result for a handle leads
                            // on to decoding that device's buffer.
                            if (SiApp.SiGetEvent(deviceInfo.DevHdl, 0, ref EventData, _3DRetEvt) == SiApp.SpwRetVal.SI_IS_EVENT)
                            {
                                // The buffer is read first as the type-only struct to learn the
                                // event type. It is then read again below as the struct that
                                // belongs to that type.
                                SiApp.SiSpwEvent_JustType e1 = (SiApp.SiSpwEvent_JustType)Marshal.PtrToStructure(_3DRetEvt, typeof(SiApp.SiSpwEvent_JustType));
                                // A break in this switch leaves only the switch, not the foreach,
                                // so the remaining devices are still checked for the same message.
                                switch (e1.type)
                                {
                                    case (int)SiApp.SiEventType.SI_MOTION_EVENT:
                                        {
                                            SiApp.SiSpwEvent_SpwData e2 = (SiApp.SiSpwEvent_SpwData)Marshal.PtrToStructure(_3DRetEvt, typeof(SiApp.SiSpwEvent_SpwData));
                                            // Motion from a device that isn't current can make it
                                            // current, but only for motion that is nonzero and
                                            // large enough. Events from the current device skip
                                            // this block.
                                            if (CurrentDevice.Name != deviceInfo.Name)
                                            {
                                                // do not adjust the current device if there is no motion
                                                if ((e2.spwData.mData[0] == 0)
                                                        && (e2.spwData.mData[1] == 0)
                                                        && (e2.spwData.mData[2] == 0)
                                                        && (e2.spwData.mData[3] == 0)
                                                        && (e2.spwData.mData[4] == 0)
                                                        && (e2.spwData.mData[5] == 0))
                                                {
                                                    break;
                                                }

                                                // only adjust the current device if the motion vector is above some threshold
                                                int magnitude = (int)Math.Sqrt( e2.spwData.mData[0]*e2.spwData.mData[0]
                                                        + e2.spwData.mData[1]*e2.spwData.mData[1]
                                                        + e2.spwData.mData[2]*e2.spwData.mData[2]
                                                        + e2.spwData.mData[3]*e2.spwData.mData[3]
                                                        + e2.spwData.mData[4]*e2.spwData.mData[4]
                                                        + e2.spwData.mData[5]*e2.spwData.mData[5] );
                                                // magnitude is the integer part of the length of the
                                                // six-value vector. Example: values 200, 0, 150, 0,
                                                // 0, 0 give sqrt(62500) = 250, which isn't above
                                                // 250, so the device isn't switched and the event is
                                                // dropped.
                                                if (magnitude <= 250)
                                                {
                                                    break;
                                                }
                                                // After the switch, the same event goes on to axis
                                                // selection below.
                                                AdjustCurrentDevice(deviceInfo);
                                            }

                                            // This zero test also covers the current device, whose
                                            // events bypassed the block above.
                                            if ((e2.spwData.mData[0] == 0)
                                                    && (e2.spwData.mData[1] == 0)
                                                    && (e2.spwData.mData[2] == 0)
                                                    && (e2.spwData.mData[3] == 0)
                                                    && (e2.spwData.mData[4] == 0)
                                                    && (e2.spwData.mData[5] == 0))
                                            {
                                                break;
                                            }

                                            // Finds the value with the largest absolute size. On a
                                            // tie the lower index wins, because only a strictly
                                            // greater value replaces the current one. Example:
                                            // 120, -300, 0, 300, 0, 0 picks index 1 with 300.
                                            int dofIndex = 0;
                                            int largestMotionValue = Math.Abs( e2.spwData.mData[0] );
                                            for(int i=1; i<6; i++)
                                            {
                                                if (Math.Abs(e2.spwData.mData[i]) > largestMotionValue)
                                                {
                                                    largestMotionValue = Math.Abs(e2.spwData.mData[i]);
                                                    dofIndex = i;
                                                }
                                            }
                                            // Exactly 250 passes this test, whereas the device
                                            // switch above needs more than 250.
                                            if (largestMotionValue < 250)
                                            {
                                                break;
                                            }

                                            string motion_axis = "HIDMultiAxis_X";
                                            // The index order is X, Z, Y, Rx, Rz, Ry, so index 1
                                            // maps to Z and index 2 to Y, not the other way round.
                                            switch (dofIndex)
                                            {
                                                case 0:
                                                    motion_axis = "HIDMultiAxis_X";
                                                    break;

                                                case 1:
                                                    motion_axis = "HIDMultiAxis_Z";
                                                    break;

                                                case 2:
                                                    motion_axis = "HIDMultiAxis_Y";
                                                    break;

                                                case 3:
                                                    motion_axis = "HIDMultiAxis_Rx";
                                                    break;

                                                case 4:
                                                    motion_axis = "HIDMultiAxis_Rz";
                                                    break;

                                                case 5:
                                                    motion_axis = "HIDMultiAxis_Ry";
                                                    break;
                                            }

                                            // The axis table follows device motion only when
                                            // AdvancedFeatures is set, which the -advanced switch
                                            // does in the Shown handler.
                                            if (AdvancedFeatures)
                                            {
                                                AdvancedMotion_SelectAxisTable.SelectAxis(motion_axis);
                                            }
                                        }
                                        break;

                                    case (int)SiApp.SiEventType.SI_BUTTON_EVENT:
                                        {
                                            SiApp.SiSpwEvent_SpwData e2 = (SiApp.SiSpwEvent_SpwData)Marshal.PtrToStructure(_3DRetEvt, typeof(SiApp.SiSpwEvent_SpwData));
                                            // Any button event makes its device current, with no
                                            // threshold, unlike motion.
                                            AdjustCurrentDevice(deviceInfo);

                                            // A result of zero or less is taken as no pressed
                                            // button, so only presses reach
                                            // Buttons_HandleButtonPress.
                                            int button_num = SiApp.SiButtonPressed(ref e2);
                                            if (button_num > 0)
                                            {
                                                Buttons_HandleButtonPress(button_num);
                                            }
                                        }
                                        break;

                                    case (int)SiApp.SiEventType.SI_DEVICE_CHANGE_EVENT:
                                        {
                                            SiApp.SiSpwEvent_DeviceChange e2 = (SiApp.SiSpwEvent_DeviceChange)Marshal.PtrToStructure(_3DRetEvt, typeof(SiApp.SiSpwEvent_DeviceChange));
                                            // Any type other than SI_HOTPLUG_CONNECT is logged as
                                            // a disconnect.
                                            String change_type = (e2.deviceChangeEventData.type == (int)SiApp.SiConnectionType.SI_HOTPLUG_CONNECT) ? "Connect" : "Disconnect";

                                            Console.WriteLine("Device Change Event: {0} device: {1}", change_type, e2.deviceChangeEventData.portName.name);

                                            // The open devices are closed first. The list, the
                                            // combo box and the tabs are then rebuilt by the same
                                            // routine used at start-up.
                                            CloseAllDevices();
                                            GetDeviceListAndSetCurrentDevice();

							                // The finally below releases the buffer on this
							                // return. CloseAllDevices and
							                // GetDeviceListAndSetCurrentDevice have replaced
							                // DeviceInfoList, so the foreach must not keep
							                // iterating over the old list.
                                            // we have received a device change event from the driver, which means that we have to update the lists of available devices
                                            return;
                                        }

                                    // Sync events need no action here.
                                    case (int)SiApp.SiEventType.SI_SYNC_EVENT:
                                        break;

                                    default:
                                        Console.WriteLine("Unhandled SiApp.SiEventType = {0}", (SiApp.SiEventType)e1.type);
                                        break;
                                }
                            }
                            }
                            finally
                            {
							Marshal.FreeHGlobal( _3DRetEvt );
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    // A failure while polling is shown, and default processing for the message
                    // still runs below.
                    MessageBox.Show("WndProc: Exception: " + exception.Message, "tortaNor");
                }

                if (!handled)
                {
                    try
                    {
                        base.WndProc(ref m);
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show("base.WndProc: Exception: " + exception.Message, "tortaNor");
                    }
                }
            }
        }

        /// <summary>
        /// Makes deviceInfo current by selecting its entry in the device combo box, whose
        /// SelectedIndexChanged handler sets CurrentDevice and reloads the GUI. Nothing happens
        /// when the names already match or the name is Unknown device.
        /// </summary>
        private void AdjustCurrentDevice(DeviceInfo deviceInfo)
        {
            if ((CurrentDevice.Name != deviceInfo.Name) && (deviceInfo.Name != "Unknown device"))
            {
                // The entry is looked up by name in the bound list, so the index found belongs to
                // the object the combo box holds, not to the polled DeviceInfoList entry.
                DeviceInfo newDeviceInfo = UniqueDeviceInfoList[deviceInfo.Name];

                // adjust this combobox which changes
                CurrentDevice_ComboBox.SelectedIndex = UniqueDeviceInfoList.FindIndex(new Predicate<DeviceInfo>(newDeviceInfo.Equals));
                // and calls: LoadGUIFromCfg();
            }
        }

        /// <summary>
        /// A null cfg is ignored, leaving the current cfg and GUI as they were. Otherwise a new Cfg
        /// is built from the info and the whole GUI is refreshed from it.
        /// </summary>
        private void LoadNewCurrentCfg(CfgInfo cfgToLoad)
        {
            if (cfgToLoad != null)
            {
                CurrentCfg = new Cfg(cfgToLoad);
                LoadGUIFromCfg();
            }
        }

        /// <summary>
        /// Saves the cfg and the remote server configuration without closing. Clearing the pending
        /// flag keeps the later close paths from prompting again.
        /// </summary>
        private void applyButton_Click(object sender, EventArgs e)
        {
            CurrentCfg.SaveAll(toolStripStatusLabel);
            remoteServerConfiguration.Save();
            ChangesMadeNotSaved = false;
        }

        /// <summary>
        /// Runs when the form closes, including through Application.Exit from OK, Cancel and
        /// start-up. Cancel in the prompt keeps the form open; otherwise the user settings are
        /// saved and SiTerminate is called last.
        /// </summary>
        private void _tortaNorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!CheckForChangesAndContinue())
            {
                e.Cancel = true;
            }
            else
            {
                SaveSettings();
                SiApp.SiTerminate();
            }
        }

        /// <summary>
        /// Stores where the user was: the cfg shown, the current device, the tab and the window
        /// position. All of them are written in one Save call.
        /// </summary>
        private void SaveSettings()
        {
            if (CurrentCfgName_ComboBox.SelectedItem != null)
            {
                // Category header entries carry no cfg, so LastApp is updated only when a cfg
                // entry is selected.
                if (((CategorizedListElement)CurrentCfgName_ComboBox.SelectedItem).EntryType == CategorizedListEntryType.CfgName)
                {
                    CfgInfo info = ((CategorizedListElement)CurrentCfgName_ComboBox.SelectedItem).CfgInfo;
                    if (info != null)
                    {
                        Properties.Settings.Default.LastApp = info.DisplayNameID;
                    }
                }
            }

            if (CurrentDevice != null)
            {
                Properties.Settings.Default.LastCurrentDevice = CurrentDevice.Name;
            }

            // The Shown handler reads this index back to reopen the same tab.
            Properties.Settings.Default.LastTab = tabControl.SelectedIndex;
            Properties.Settings.Default.Location = this.Location;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Saves only when something is pending, then clears the flag before the exit so that
        /// FormClosing passes without a prompt.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            if (ChangesMadeNotSaved)
            {
                CurrentCfg.SaveAll(toolStripStatusLabel);
                remoteServerConfiguration.Save();
                ChangesMadeNotSaved = false;
            }

            Application.Exit(new CancelEventArgs());
        }

        /// <summary>
        /// Cancel in the prompt keeps the form open. Yes or No clear the flag, so the FormClosing
        /// raised by the exit passes without a second prompt.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            if (!CheckForChangesAndContinue())
            {
                return;
            }

            Application.Exit(new CancelEventArgs());
        }

        // returns true if no pending changes or if (yes to saving) or (no to not saving) changes,
        //    return false if (cancel)
        private bool CheckForChangesAndContinue()
        {
            // No skips saving but still clears the flag, so the unsaved edits stop counting as
            // pending.
            if (ChangesMadeNotSaved)
            {
                DialogResult response = MessageBox.Show("Changes are pending.  Do you want to save them?", "Save Changes", MessageBoxButtons.YesNoCancel);
                if (response == DialogResult.Yes)
                {
                    CurrentCfg.SaveAll(toolStripStatusLabel);
                    remoteServerConfiguration.Save();
                }
                else if (response == DialogResult.Cancel)
                {
                    return false;
                }

                ChangesMadeNotSaved = false;
            }

            return true;
        }

        /// <summary>
        /// Start-up sequence, run when the form is shown. The device list is built before
        /// CurrentDevice is read from the combo box, and the cfg list before any cfg is chosen.
        /// </summary>
        private void _tortaNorForm_Shown(object sender, EventArgs e)
        {
            this.GetDeviceListAndSetCurrentDevice();
            // In the single-device layout the hidden combo box still holds the device, so
            // CurrentDevice is set in every layout that has devices.
            CurrentDevice = (DeviceInfo)CurrentDevice_ComboBox.SelectedItem;

            // Restores the tab index saved by SaveSettings. The index refers to the tab order that
            // was in place when it was saved.
            tabControl.SelectedIndex = Properties.Settings.Default.LastTab;

            tabControl.Show();
            tabControl.Focus();

            // File events come in three groups: appdata files, appdata cfg files and default cfg
            // files. Each group reports changed, created, deleted and renamed files, and each
            // event is routed to its own handler on this form.
            fileSystemWatchers = new FSWatchers(this);
            fileSystemWatchers.AppdataFileChanged += OnAppdataFileChanged;
            fileSystemWatchers.AppdataFileCreated += OnAppdataFileCreated;
            fileSystemWatchers.AppdataFileDeleted += OnAppdataFileDeleted;
            fileSystemWatchers.AppdataFileRenamed += OnAppdataFileRenamed;

            fileSystemWatchers.AppdataCfgFileChanged += OnAppdataCfgFileChanged;
            fileSystemWatchers.AppdataCfgFileCreated += OnAppdataCfgFileCreated;
            fileSystemWatchers.AppdataCfgFileDeleted += OnAppdataCfgFileDeleted;
            fileSystemWatchers.AppdataCfgFileRenamed += OnAppdataCfgFileRenamed;

            fileSystemWatchers.DefaultFileChanged += OnDefaultCfgFileChanged;
            fileSystemWatchers.DefaultFileCreated += OnDefaultCfgFileCreated;
            fileSystemWatchers.DefaultFileDeleted += OnDefaultCfgFileDeleted;
            fileSystemWatchers.DefaultFileRenamed += OnDefaultCfgFileRenamed;

            cfgList = new CfgList(new Cfg(null));

            //prevent event handler from being called
            bool raiseChanges = CurrentCfgName_ComboBox.RaiseSelectionChangedEvents;
            // Selection events are off while the data source is set, so binding alone doesn't load
            // a cfg before one is chosen below. The earlier setting is restored rather than forced
            // on.
            CurrentCfgName_ComboBox.RaiseSelectionChangedEvents = false;
            CfgNameList = new CategorizedList(cfgList);
            categorizedListBindingSource.DataSource = CfgNameList;
            //allow event handler to be called
            CurrentCfgName_ComboBox.RaiseSelectionChangedEvents = raiseChanges;
            // Only the first four devices are compared with LastCurrentDevice. The checks run in
            // order, so if two names match, the later index wins. If none matched and nothing is
            // selected, the first device is taken.
            if (UniqueDeviceInfoList != null)
            {
                if ( (UniqueDeviceInfoList.Count >= 1)
                        && (Properties.Settings.Default.LastCurrentDevice == UniqueDeviceInfoList[0].Name) )
                {
                    CurrentDevice_ComboBox.SelectedIndex = 0;
                }
                if ( (UniqueDeviceInfoList.Count >= 2)
                        && (Properties.Settings.Default.LastCurrentDevice == UniqueDeviceInfoList[1].Name) )
                {
                    CurrentDevice_ComboBox.SelectedIndex = 1;
                }
                if ( (UniqueDeviceInfoList.Count >= 3)
                        && (Properties.Settings.Default.LastCurrentDevice == UniqueDeviceInfoList[2].Name) )
                {
                    CurrentDevice_ComboBox.SelectedIndex = 2;
                }
                if ( (UniqueDeviceInfoList.Count >= 4)
                        && (Properties.Settings.Default.LastCurrentDevice == UniqueDeviceInfoList[3].Name) )
                {
                    CurrentDevice_ComboBox.SelectedIndex = 3;
                }
                if (CurrentDevice_ComboBox.SelectedIndex == -1)
                {
                    CurrentDevice_ComboBox.SelectedIndex = 0;
                }
            }

            // Empty saved action IDs are given default values before the settings are used.
            if (Properties.Settings.Default.LastAxisActionID.Length == 0)
            {
                Properties.Settings.Default.LastAxisActionID = "HIDMultiAxis_X";
            }
            if (Properties.Settings.Default.LastButtonActionID.Length == 0)
            {
                Properties.Settings.Default.LastButtonActionID = "HIDButton_1";
            }

            CfgInfo cfgToLoad = null;
            // GetCommandLineArgs puts the program path first, so args.Length > 1 means at least
            // one real argument. Switches are matched ignoring case. A value switch needs one more
            // argument after it: for exe, -exeName, foo.exe, i is 1 and 3 - 1 = 2, so foo.exe is
            // taken.
            string[] args = Environment.GetCommandLineArgs();
            string exeName = "";
            int i = 0;
            foreach (string arg in args)
            {
                if(String.Compare( arg, "-prime", true) == 0)
                {
                    // -prime requests an exit through Application.Exit, which FormClosing can veto
                    // like the other exit paths.
                    Application.Exit(new CancelEventArgs());
                }
                else if (String.Compare(arg, "-advanced", true) == 0)
                {
                    AdvancedFeatures = true;
                }
                else if (String.Compare(arg, "-resizable", true) == 0)
                {
                    // AutoScroll lets the form scroll when it is made smaller than its content.
                    AutoScroll = true;
                }
                else if( (String.Compare(arg, "-exeName", true) == 0)
                    && ( (args.Length - i) >= 2 ) )
                {
                    exeName = args[i+1];
                }
                else if( (String.Compare(arg, "-devName", true) == 0)
                    && ( (args.Length - i) >= 2 ) )
                {
                    String devName = args[i+1];
                }
                else if( (String.Compare(arg, "-HWND", true) == 0)
                    && ( (args.Length - i) >= 2 ) )
                {
                    String hwnd = args[i+1];
                }
                
                i++;
            }

            // Each step of the cfg choice is tried only if nothing was found so far. With
            // arguments, the cfg whose module name matches -exeName is tried; without arguments,
            // the cfg matching LastApp. Then come LastCfg1, the first running process,
            // STR_DESKTOP, and finally the first cfg in the list.
            foreach (CfgInfo cfg in cfgList.FilteredList)
            {
                // When any argument is given, the LastApp match is not tried, even without
                // -exeName.
                if (args.Length > 1)
                {
                    if ( (exeName.Length > 0)
                            && (String.Compare(exeName, cfg.CfgSignature.ModuleName, true) == 0) )
                    {
                        cfgToLoad = cfg;
                        break;
                    }
                }
                else if (String.Compare(cfg.DisplayNameID, Properties.Settings.Default.LastApp, true) == 0)
                {
                    cfgToLoad = cfg;
                    break;
                }
            }
            if (cfgToLoad == null)
            {
                if (Properties.Settings.Default.LastCfg1.Length > 0)
                {
                    CfgInfo cfg = cfgList.FindDisplayNameIDCfgInfo(Properties.Settings.Default.LastCfg1);
                    if (cfg != null)
                    {
                        cfgToLoad = cfg;
                    }
                }
            }
            if (cfgToLoad == null)
            {
                if (CfgNameList.FirstRunningProcess != null)
                {
                    CfgInfo cfg = cfgList.FindDisplayNameIDCfgInfo(CfgNameList.FirstRunningProcess.DisplayNameID);
                    if (cfg != null)
                    {
                        cfgToLoad = cfg;
                    }
                }
            }
            if (cfgToLoad == null)
            {
                CfgInfo cfg = cfgList.FindDisplayNameIDCfgInfo("STR_DESKTOP");
                if (cfg != null)
                {
                    cfgToLoad = cfg;
                }
            }

            if (cfgToLoad == null)
            {
                if (cfgList.Count > 0)
                {
                    cfgToLoad = cfgList.GetFirstCfgInfo();		// just pick a valid app
                }
                else
                {
                    // With no cfgs at all the user is told and an exit is requested. cfgToLoad
                    // stays null, so nothing is selected below.
                    MessageBox.Show("No cfgs found", "tortaNor");
                    Application.Exit();
                }
            }

            if (cfgToLoad != null)
            {
                CategorizedList categorizedList = (CategorizedList)categorizedListBindingSource.DataSource;
                if (categorizedList != null)
                {
                    // The cfg is applied by selecting its entry in the combo box. The combo box's
                    // selection handler then loads it through LoadNewCurrentCfg.
                    CategorizedListElement selectedItem = categorizedList.GetSelectedItem( cfgToLoad, cfgList );

                    if (selectedItem != null)
                    {
                        CurrentCfgName_ComboBox.SelectedItem = selectedItem;
                    }
                }
            }
        }

        /// <summary>
        /// Owner-draw sizing: each entry is as tall as its display name in the form font plus one
        /// pixel, and as wide as the combo box. A negative index means there is no item to measure.
        /// </summary>
        private void CurrentCfgName_ComboBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (e.Index < 0)
            {
                return;
            }

            ComboBox comboBox = (ComboBox)sender;
            CategorizedList  categorizedList = (CategorizedList)categorizedListBindingSource.DataSource;
            CategorizedListElement item = categorizedList[e.Index];
            SizeF sizef = e.Graphics.MeasureString( item.DisplayName, this.Font);
            e.ItemHeight = (int) sizef.Height+1;
            e.ItemWidth = comboBox.Width;
        }

        private void CurrentCfgName_ComboBox_DrawItem(object sender, DrawItemEventArgs e) 
        {
            if (e.Index == -1)
            {
                return;
            }

            e.DrawBackground();
            Font font;
            // Text that doesn't fit on one line is cut with an ellipsis instead of wrapping.
            StringFormat stringFormat = new StringFormat(StringFormatFlags.NoWrap);
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            CategorizedList categorizedList = (CategorizedList)categorizedListBindingSource.DataSource;
            CategorizedListElement item = categorizedList[e.Index];
            switch (item.EntryType)
            {
                // Category headers are drawn in italics. The show-all entry uses a colored brush
                // that turns white when the item has focus.
                case CategorizedListEntryType.CategoryName:
                    font = new Font(this.Font, FontStyle.Italic);
                    if (item.DisplayNameID == "STR_SHOW_ALL_PROFILES")
                    {
                        e.Graphics.DrawString(item.DisplayName, font, 
                                (e.State & DrawItemState.Focus) == DrawItemState.Focus ? new SolidBrush(Color.FromArgb(255, 255, 255)) : new SolidBrush(Color.FromArgb(0, 170, 230)), 
                                new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height), 
                                stringFormat);
                    }
                    else
                    {
                        e.Graphics.DrawString( item.DisplayName, font, Brushes.Black, 
                                new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height), 
                                stringFormat);
                    }
                    break;

                case CategorizedListEntryType.CfgName:
                    // Default cfgs are drawn in regular weight and all other cfgs in bold. The
                    // five leading spaces indent each cfg beneath its header.
                    if (item.CfgInfo.DefaultFlag)
                    {
                        font = new Font(this.Font, FontStyle.Regular);
                    }
                    else
                    {
                        font = new Font(this.Font, FontStyle.Bold);
                    }
                    e.Graphics.DrawString( "     " + item.DisplayName, font, Brushes.Black, 
                            new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height), 
                            stringFormat);		// leave room for list lines
                    break;

                default:
                    break;
            }
        }

        private void CurrentCfgName_ComboBox_DropDown(object sender, EventArgs e)
        {
            Trace.WriteLine("CurrentCfgName_ComboBox_DropDown");
            // Opening the list never changes the current cfg: the current cfg is selected in the
            // rebuilt list again.
            RebuildCfgNameList();
            SelectCurrentCfgInComboBox();
        }

        private void CurrentCfgName_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Trace.WriteLine("CurrentCfgName_ComboBox_SelectedIndexChanged");
            CfgNameComboBox comboBox = (CfgNameComboBox)sender;
            CategorizedListElement selectedItem = (CategorizedListElement)comboBox.SelectedItem;
            // Header entries carry no cfg and are ignored here; the SelectedValueChanged handler
            // deals with them.
            if (selectedItem == null)
            {
                return;
            }

            CfgInfo cfgToLoad = selectedItem.CfgInfo;
            if (cfgToLoad == null)
            {
                return;
            }
            // Changes still pending here were kept by Cancel in SelectedValueChanged, which put the
            // selection back on the current cfg: it is not reloaded over them.
            if (ChangesMadeNotSaved && cfgToLoad.DisplayNameID == CurrentCfg.CfgInfo.DisplayNameID)
            {
                return;
            }
            LoadNewCurrentCfg(cfgToLoad);
            
            // Focus moves to the tabs only when the list is closed, so choosing while the list is
            // open leaves the combo box in use.
            if (!comboBox.DroppedDown)
            {
                tabControl.Select();	// select the tab control instead of the combo box
            }
        }


		// this method makes sure that the selected item didn't change because of InsertItem or SelectItem
        private void CurrentCfgName_ComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            Trace.WriteLine("CurrentCfgName_ComboBox_SelectedValueChanged");
            CfgNameComboBox comboBox = (CfgNameComboBox)sender;
            CategorizedListElement userSelectedItem = (CategorizedListElement)comboBox.SelectedItem;

            // A null selection falls back to the entry of the current cfg.
            if (userSelectedItem == null)
            {
                userSelectedItem = CfgNameList.GetSelectedItem(CurrentCfg.CfgInfo, cfgList);
            }

            if (userSelectedItem == null)
            {
                return;
            }

            if (userSelectedItem.EntryType == CategorizedListEntryType.CategoryName)
            {
                // The show-all entry toggles AllProfilesShown, rebuilds the list and puts the
                // selection back on the current cfg. It then reopens the list so the user can pick
                // from the changed set. BeginUpdate and EndUpdate keep the rebuild from being
                // drawn step by step.
                if (userSelectedItem.DisplayNameID == "STR_SHOW_ALL_PROFILES")
                {
                    //prevent event handler from being called
                    comboBox.BeginUpdate();
                    bool raiseChanges = comboBox.RaiseSelectionChangedEvents;
                    comboBox.RaiseSelectionChangedEvents = false;
                    CfgNameList.AllProfilesShown = !CfgNameList.AllProfilesShown;
                    CfgNameList.RebuildList(cfgList);
                    comboBox.SelectedItem = CfgNameList.GetSelectedItem(CurrentCfg.CfgInfo, cfgList);
                    //allow event handler to be called
                    comboBox.RaiseSelectionChangedEvents = raiseChanges;
                    comboBox.DroppedDown = true;
                    comboBox.EndUpdate();
                }
                else
                {
                    //prevent event handler from being called
                    bool raiseChanges = comboBox.RaiseSelectionChangedEvents;
                    // Any other header can't be chosen, so the selection returns to the current
                    // cfg.
                    comboBox.RaiseSelectionChangedEvents = false;
                    CategorizedListElement itemToSelect = CfgNameList.GetSelectedItem(CurrentCfg.CfgInfo, cfgList);
                    comboBox.SelectedItem = itemToSelect;
                    //allow event handler to be called
                    comboBox.RaiseSelectionChangedEvents = raiseChanges;
                }
            }
            else if (userSelectedItem.EntryType == CategorizedListEntryType.CfgName)
            {
                //prevent event handler from being called
                bool raiseChanges = comboBox.RaiseSelectionChangedEvents;
                comboBox.RaiseSelectionChangedEvents = false;
                // Switching cfgs first settles pending changes. Cancel puts the selection back on
                // the current cfg and drops the switch.
                if (!CheckForChangesAndContinue())
                {
                    CategorizedListElement itemToSelect = CfgNameList.GetSelectedItem(CurrentCfg.CfgInfo, cfgList);
                    comboBox.SelectedItem = itemToSelect;

                    //allow event handler to be called
                    comboBox.RaiseSelectionChangedEvents = raiseChanges;
                }
                else
                {
                    CfgInfo cfgInfo = userSelectedItem.CfgInfo;
                    if (cfgInfo != null)
                    {
                        // The chosen cfg is recorded as last viewed before the rebuild. The
                        // selection is then set to its entry in the rebuilt list.
                        CfgNameList.UpdateLastViewedCfg(cfgInfo);
                    }
                    CfgNameList.RebuildList(cfgList);
                    comboBox.SelectedItem = CfgNameList.GetSelectedItem(cfgInfo, cfgList);

                    //allow event handler to be called
                    comboBox.RaiseSelectionChangedEvents = raiseChanges;
                }
            }
        }

        /// <summary>
        /// Only a real change of device reloads the GUI, so re-selecting the same device during tab
        /// or list changes costs nothing. A cleared selection, index -1, is ignored.
        /// </summary>
        private void CurrentDevice_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ( (CurrentDevice_ComboBox.SelectedIndex > -1)
                    && ( CurrentDevice != UniqueDeviceInfoList[CurrentDevice_ComboBox.SelectedIndex] ) )
            {
                CurrentDevice = UniqueDeviceInfoList[CurrentDevice_ComboBox.SelectedIndex];
                LoadGUIFromCfg();
            }
        }

        /// <summary>
        /// Each entry is drawn as the device's small image only, scaled to the item height with its
        /// aspect ratio kept.
        /// </summary>
        private void CurrentDevice_ComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
            {
                return;
            }

            ComboBox comboBox = (ComboBox)sender;
            DeviceInfo deviceInfo = UniqueDeviceInfoList[e.Index];
            
            e.DrawBackground();
            SizeF imageSizeF = deviceInfo.GetSmallImage().PhysicalDimension;
            Rectangle imageRectangle = new Rectangle( e.Bounds.Location, e.Bounds.Size);
            // Example: a 64 by 32 image in a 16-pixel item gives (64*16 + 31) / 32 = 32.97, which
            // the cast makes 32.
            imageRectangle.Width = (int)(((imageSizeF.Width*(imageRectangle.Height))+imageSizeF.Height-1)/imageSizeF.Height);
            e.Graphics.DrawImage(deviceInfo.GetSmallImage(), imageRectangle);
        }

        private void CurrentDevice_ComboBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (e.Index < 0)
                return;

            ComboBox comboBox = (ComboBox)sender;
            if (comboBox == null)
                return;
            
            DeviceInfo deviceInfo = UniqueDeviceInfoList[e.Index];
            e.ItemHeight = comboBox.ItemHeight;

            // The width is scaled to the item height as in DrawItem. For a 64x32 image and a
            // 16-pixel item, this gives 64*16/32 = 32.
            e.ItemWidth = (deviceInfo.GetSmallImage().Width * e.ItemHeight) / deviceInfo.GetSmallImage().Height;
			Console.WriteLine( "CurrentDevice_ComboBox_MeasureItem: Height=" + e.ItemHeight + " Width= " + e.ItemWidth + " for e.Index:" + e.Index );
		}

        /// <summary>
        /// Calibrates the current device. After a warning it flashes the LEDs four times, calls
        /// SiRezero, flashes four more times and then sets the LEDs from the cfg. With no current
        /// device nothing happens.
        /// </summary>
        private void Calibrate_Button_Click(object sender, EventArgs e)
        {
            if (CurrentDevice != null)
            {
                MessageBox.Show(Properties.Resources.CalibrationStart, Properties.Resources.DeviceCalibration, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Each flash is 250 ms off and 250 ms on, on the UI thread, so each loop takes two
                // seconds and the form doesn't handle messages meanwhile.
                for (int i = 0; i < 4; i++)
                {
                    SiApp.SiSetLEDs(CurrentDevice.DevHdl, 0x0);
                    System.Threading.Thread.Sleep(250);
                    SiApp.SiSetLEDs(CurrentDevice.DevHdl, 0xffffffff);
                    System.Threading.Thread.Sleep(250);
                }
                SiApp.SiRezero(CurrentDevice.DevHdl);			// Sets zero position.
                for (int i = 0; i < 4; i++)
                {
                    SiApp.SiSetLEDs(CurrentDevice.DevHdl, 0x0);
                    System.Threading.Thread.Sleep(250);
                    SiApp.SiSetLEDs(CurrentDevice.DevHdl, 0xffffffff);
                    System.Threading.Thread.Sleep(250);
                }

                // The flashing ends with the LEDs on, so they are set back according to the cfg's
                // LEDsEnabled value.
                SiApp.SiSetLEDs(CurrentDevice.DevHdl, CurrentCfg.LEDsEnabled.Value ? 0xFFFFFFFF : 0x0);
                MessageBox.Show(Properties.Resources.CalibrationEnded, Properties.Resources.DeviceCalibration, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void AdvancedMotion_SelectAxis_ListBox_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void AdvancedMotion_NegHalfAxis_KeystrokeAxisParams_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Painting of the advanced motion page is passed on to the page's own OnPaint.
        /// </summary>
        private void advancedMotionPage_Paint(object sender, PaintEventArgs e)
        {
            advancedMotionPage.OnPaint(sender, e);
        }

        private void AdvancedMotion_SelectAxis_ListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {

        }

        private void AdvancedMotion_SelectAxis_ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {

        }

        private void _tortaNorForm_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
