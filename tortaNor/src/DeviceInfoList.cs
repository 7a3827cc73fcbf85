/*
 * Builds a list of DeviceInfo entries by opening each device id the SiApp layer reports and
 * keeping only those whose info, name and port reads all succeed. Each kept entry holds its open
 * handle, and the handle of any rejected device is closed. A second constructor filters an
 * existing list down to named, unique entries, and a string indexer finds entries by Name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace _tortaNor
{
    public class DeviceInfoList: List<DeviceInfo>
    {
        public DeviceInfoList(IntPtr hwnd)
        {
            try
            {
                SiApp.SpwRetVal ret = SiApp.SiInitialize();
                if (ret != SiApp.SpwRetVal.SPW_NO_ERROR)
                {
                    Console.WriteLine(string.Format("SiApp.SiInitialize() error={0}", ret));
                }

                int spwid = 0;
                int numDevices = SiApp.SiGetNumDevices();
                Console.WriteLine(string.Format("{0} devices", numDevices));

                // The loop runs from 0 through numDevices inclusive, so with 2 devices it tries
                // ids 0, 1 and 2; any id whose SiOpen returns a zero handle is skipped.
                for (spwid = 0; spwid <= numDevices; spwid++)
                {
                    SiApp.SiOpenData openData = new SiApp.SiOpenData();
                    SiApp.SiOpenWinInit(ref openData, hwnd.ToInt32());
                    IntPtr handle = SiApp.SiOpen("tortaNor", spwid, IntPtr.Zero, 1, ref openData);
                    if (handle.ToInt32() == 0)
                    {
                        Console.WriteLine("ZERO devHdl from SiApp.SiOpen.  Skipping device.");
                        continue;
                    }

                    SiApp.SiDevInfo DevInfoStruct = new SiApp.SiDevInfo();

                    ret = SiApp.SiGetDeviceInfo(handle, ref DevInfoStruct);

                    if (ret == SiApp.SpwRetVal.SPW_NO_ERROR)
                    {
                        string deviceName;
                        ret = SiApp.SiGetDeviceName(handle, out deviceName);

                        if (ret == SiApp.SpwRetVal.SPW_NO_ERROR)
                        {
                            if (deviceName == "")
                            {
                                // An empty name becomes SI_BAD_VALUE, so the check below closes
                                // the handle instead of keeping the device.
                                ret = SiApp.SpwRetVal.SI_BAD_VALUE;
                            }
                            else
                            {
                                SiApp.SiDevPort devicePort = new SiApp.SiDevPort();
                                ret = SiApp.SiGetDevicePort(handle, ref devicePort);
                                if (ret == SiApp.SpwRetVal.SPW_NO_ERROR)
                                {
                                    Console.WriteLine("handle: {0}, deviceName: {1}, numButtons: {2}, portName: {3}\n", handle.ToString(), deviceName.ToString(), DevInfoStruct.numButtons.ToString(), devicePort.portName);
                                    this.Add(new DeviceInfo(deviceName, DevInfoStruct.numButtons, devicePort.portName, DevInfoStruct.majorVersion, DevInfoStruct.minorVersion, handle));
                                }
                            }
                        }
                    }

                    // Any failed step leaves ret set to an error and the handle is closed here; a
                    // device that reached Add keeps its handle open inside its DeviceInfo.
                    if (ret != SiApp.SpwRetVal.SPW_NO_ERROR)
                    {
                        SiApp.SiClose(handle);
                    }
                } // for loop
            }
            catch (Exception)
            {
                // Any exception during enumeration shows this message and asks the application to
                // exit; entries added before the failure stay in the list.
                MessageBox.Show("obviRoService needs to be (re)started.  All 3D mouse aware applications need to be stopped when restarting obviRoService.", "tortaNor");
                Application.Exit(new System.ComponentModel.CancelEventArgs());
            }
        }

        /// <summary>
        /// Skips entries named "Unknown device" and repeated names, so the first entry for each
        /// name wins; each copy is a new DeviceInfo sharing the same DevHdl.
        /// </summary>
        public DeviceInfoList(DeviceInfoList fullDeviceList)
        {
            foreach (DeviceInfo d in fullDeviceList)
                if (d.Name != "Unknown device" && this[d.Name] == null)
                    Add(new DeviceInfo(d.Name, d.NumberOfButtons, d.PortName,
                        d.FirmwareMajor, d.FirmwareMinor, d.DevHdl));
        }

        /// <summary>
        /// The getter returns the first entry with that Name, or null; the setter replaces every
        /// match and does nothing when none matches.
        /// </summary>
        public DeviceInfo this[string name]
        {
            get
            {
                foreach (DeviceInfo d in this)
                    if (d.Name == name)
                        return d;
                return null;
            }
            set
            {
                for (int i = 0; i < Count; i++)
                    if (this[i].Name == name) this[i] = value;
            }
        }
    }
}
