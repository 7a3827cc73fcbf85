using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace _tortaNor
{
    /// <summary>
    /// Represents a configuration's internal "full" state that is presented to the user's app.
    /// </summary>
    public class Cfg
    {

        /// <summary>
        /// The CfgInfo sourced from a this Cfg
        /// </summary>
        private CfgInfo cfgInfo;

        /// <summary>
        /// The obviRoLanguage-Default.xml element.
        /// </summary>
        private LanguageDefCfg languageDefCfg;

        /// <summary>
        /// The obviRoLanguage.xml element.
        /// </summary>
        private LanguageUserCfg languageUserCfg;

        /// <summary>
        /// The obviRoBase.xml element.
        /// </summary>
        private BaseCfg baseCfg;

        /// <summary>
        /// The Global-Default.xml element.
        /// </summary>
        private GlobalDefCfg globalDefCfg;

        /// <summary>
        /// The Global.xml element.
        /// </summary>
        private GlobalUserCfg globalUserCfg;

        /// <summary>
        /// The App-Default.xml element, if it exists.
        /// Note that App-Default.xml is optional.
        /// </summary>
        private AppDefCfg appDefCfg;

        /// <summary>
        /// The App.xml element, if it exists.
        /// </summary>
        private AppUserCfg m_appUserCfg;

        /// <summary>
        /// The "full" AppOverallScale property.
        /// </summary>
        private DoubleWithState appOverallScale;

        /// <summary>
        /// The "full" OverallScale property.
        /// </summary>
        private DoubleWithState overallScale;

        /// <summary>
        /// The "full" DeadBand property.
        /// </summary>
        private DoubleWithState deadband;

        /// <summary>
        /// The "full" ResponseCurve property.
        /// </summary>
        private DoubleWithState responseCurve;

        /// <summary>
        /// The "full" SystrayIcon property.
        /// </summary>
        private BoolWithState systrayIcon;

        /// <summary>
        /// The "full" LogLevel property.
        /// </summary>
        private UIntWithState logLevel;

        /// <summary>
        /// The "full" LEDsEnabled property.
        /// </summary>
        private BoolWithState ledsEnabled;

        /// <summary>
        /// The "full" OSDEnabled property.
        /// </summary>
        private BoolWithState osdEnabled;

        /// <summary>
        /// The DeviceBinding of the current device.
        /// </summary>
        private DeviceBinding m_deviceBinding;

        /// <summary>
        /// A List of DeviceBindings, one per device.
        /// </summary>
        private DeviceBindingList m_deviceBindingList =
            new DeviceBindingList();

        /// <summary>
        /// A list of all available AxisActions.
        /// </summary>
        private AxisActionsList m_axisActionsList =
            new AxisActionsList();

        /// <summary>
        /// A list of all available ButtonActions.
        /// </summary>
        private ButtonActionsList m_buttonActionsList =
            new ButtonActionsList();

        /// <summary>
        /// The "full" device info of the current device.
        /// NOTE: Some devices, e.g. the SpaceExplorer, are just a physical device 
        /// on the bus as far as the HID subsystem is concerned. In this class,
        /// e.g. within a DeviceBinding instance, it's a device with 6 virtual 
        /// axis devices.
        /// </summary>
        private DeviceInfo m_currentDevice;

        /// <summary>
        /// The list of all known device in all cfg files, both user config and default config.
        /// </summary>
        public DeviceList FullDeviceList;

        /// <summary>
        /// Creates a PresentCfg instance from an AppCfg segment of the CfgList.
        /// </summary>
        /// <param name="appInfo">AppInfo of the current app.</param>
        public Cfg(CfgInfo appInfo)
        {
            // The language user cfg is built on a default language cfg created in the same
            // expression, so the language default field is set before the user cfg uses it.
            languageUserCfg = new LanguageUserCfg(languageDefCfg = new LanguageDefCfg());
            baseCfg = new BaseCfg();
            globalDefCfg = new GlobalDefCfg();
            globalUserCfg = new GlobalUserCfg();
            // Without CfgInfo the object holds only global and base settings. SaveApp returns
            // early in that case, so no app file is ever written.
            if (appInfo == null)
            {
                appDefCfg = null;
                m_appUserCfg = null;
                CfgInfo = null;
            }
            else
            {
                CfgInfo = appInfo;
                // A default-flagged CfgInfo loads only the default app file. The user app file
                // stays null until SaveApp or CreateAppUserCfg creates one.
                if (appInfo.DefaultFlag == true)
                {
                    appDefCfg = new AppDefCfg(appInfo);
                }
                // A user CfgInfo may carry its own default CfgInfo. When it does, both app layers
                // are loaded so that unset user values fall back to the default.
                if (appInfo.DefaultFlag == false)
                {
                    m_appUserCfg = new AppUserCfg(appInfo);
                    // fall back to defaults
                    if (appInfo.DefaultCfg != null)
                    {
                        appDefCfg = new AppDefCfg(appInfo.DefaultCfg);
                    }
                }
            }
            // The order matters. The device list must exist before ExtractFullCfg walks it, and
            // the action lists are built last because they localize names through the language cfg
            // set above.
            FillFullDeviceList(m_appUserCfg, appDefCfg, baseCfg);
            ExtractFullCfg();
            CreateBindingLists();
        }

        /// <summary>
        /// Fills FullDeviceList with the device entries from the specified cfg files.
        /// </summary>
        /// <param name="appUserCfg">Device entries to fill from</param>
        /// <param name="appDefCfg">Device entries to fill from</param>
        /// <param name="baseCfg">Device entries to fill from</param>
        public void FillFullDeviceList(AppUserCfg appUserCfg, AppDefCfg appDefCfg,
            BaseCfg baseCfg)
        {
            FullDeviceList = new DeviceList();

            // baseCfg Device entries
            if (baseCfg != null)
            {
                foreach (Device baseCfgDevice in baseCfg.DeviceList)
                {
                    // The name lookup returns null for an unknown device, and that is the only
                    // test against adding a duplicate.
                    if (FullDeviceList[baseCfgDevice.Name] == null)
                    {
                        FullDeviceList.Add(new Device(baseCfgDevice.Name,
                            baseCfgDevice.VendorID, baseCfgDevice.ProductID, 
                            baseCfgDevice.AxisFilter,
                            baseCfgDevice.Grab, 
                            baseCfgDevice.CurrentButtonBank,
                            CfgPropertyState.FromBaseCfg));
                    }
                }
            }

            // appDefCfg Device entries
            if (appDefCfg != null)
            {
                foreach (Device appDefCfgDevice in appDefCfg.DeviceList)
                {
                    if (FullDeviceList[appDefCfgDevice.Name] == null)
                    {
                        FullDeviceList.Add(new Device(appDefCfgDevice.Name,
                            appDefCfgDevice.VendorID, appDefCfgDevice.ProductID,
                            appDefCfgDevice.AxisFilter,
                            appDefCfgDevice.Grab, 
                            appDefCfgDevice.CurrentButtonBank,
                            CfgPropertyState.FromDefaultCfg));
                    }
                }
            }

            // appUserCfg Device entries
            if (appUserCfg != null)
            {
                foreach (Device appUserCfgDevice in appUserCfg.DeviceList)
                {
                    if (FullDeviceList[appUserCfgDevice.Name] == null)
                    {
                        FullDeviceList.Add(new Device(appUserCfgDevice.Name, 
                            appUserCfgDevice.VendorID, appUserCfgDevice.ProductID,
                            appUserCfgDevice.AxisFilter,
                            appUserCfgDevice.Grab, 
                            appUserCfgDevice.CurrentButtonBank,
                            CfgPropertyState.FromUserCfg));
                    }
                }
            }
        }

        /// <summary>
        /// Fills FullAxisList with the axis entries from the specified cfg files.
        /// </summary>
        /// <param name="appUserCfg">Device entries to fill from</param>
        /// <param name="appDefCfg">Device entries to fill from</param>
        /// <param name="baseCfg">Device entries to fill from</param>
        public void FillFullAxisList(Device device, AppUserCfg appUserCfg, AppDefCfg appDefCfg,
            BaseCfg baseCfg)
        {
            // The list is replaced rather than appended to, so a second call rebuilds it from
            // scratch.
            device.AxisList = new AxisList();

            // appUserCfg AxisList entries
            if (appUserCfg != null)
            {
                Device dev = appUserCfg.DeviceList[device.Name];
                if (dev != null)
                {
                    foreach (Axis appUserCfgAxis in dev.AxisList.List)
                    {
                        // Select matches by axis identity, not by reference, so the same axis from
                        // a less specific file is not added twice.
                        if (device.AxisList.Select(appUserCfgAxis) == null)
                        {
                            device.AxisList.Add(new Axis(appUserCfgAxis,
                                CfgPropertyState.FromUserCfg));
                        }
                    }
                }
            }

            // appDefCfg AxisList entries
            if (appDefCfg != null)
            {
                Device dev = appDefCfg.DeviceList[device.Name];
                if (dev != null)
                {
                    foreach (Axis appDefCfgAxis in dev.AxisList.List)
                    {
                        if (device.AxisList.Select(appDefCfgAxis) == null)
                        {
                            device.AxisList.Add(new Axis(appDefCfgAxis,
                                CfgPropertyState.FromDefaultCfg));
                        }
                    }
                }
            }

            // baseCfg AxisList entries
            if (baseCfg != null)
            {
                Device dev = baseCfg.DeviceList[device.Name];
                if (dev != null)
                {
                    foreach (Axis baseCfgAxis in dev.AxisList.List)
                    {
                        if (device.AxisList.Select(baseCfgAxis) == null)
                        {
                            device.AxisList.Add(new Axis(baseCfgAxis,
                                CfgPropertyState.FromBaseCfg));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills FullButtonList with the button entries from the specified cfg files.
        /// </summary>
        /// <param name="appUserCfg">Button entries to fill from</param>
        /// <param name="appDefCfg">Button entries to fill from</param>
        /// <param name="baseCfg">Button entries to fill from</param>
        public void FillFullButtonList(Device device, AppUserCfg appUserCfg, AppDefCfg appDefCfg,
            BaseCfg baseCfg)
        {
            // The list is replaced rather than appended to, so RestoreButtonDefaults can call this
            // again without piling up duplicates.
            device.ButtonList = new ButtonList();

            // baseCfg ButtonList entries
            if (baseCfg != null)
            {
                Device dev = baseCfg.DeviceList[device.Name];
                if (dev != null)
                {
                    // Buttons from every bank are merged into one flat list. A button that appears
                    // in several banks keeps only its first occurrence.
                    foreach (ButtonBank bank in dev.ButtonBankList.List)
                    {
                        ButtonList buttonList = bank.ButtonList;
                        // A bank may have no button list, and it is skipped so the inner loop
                        // never walks null.
                        if (buttonList != null)
                        {
                            foreach (Button baseCfgButton in buttonList.List)
                            {
                                if (device.ButtonList.Select(baseCfgButton) == null)
                                {
                                    device.ButtonList.Add(new Button(baseCfgButton,
                                        CfgPropertyState.FromBaseCfg));
                                }
                            }
                        }
                    }
                }
            }

            // appDefCfg ButtonList entries
            if (appDefCfg != null)
            {
                Device dev = appDefCfg.DeviceList[device.Name];
                if (dev != null)
                {
                    foreach (ButtonBank bank in dev.ButtonBankList.List)
                    {
                        ButtonList buttonList = bank.ButtonList;
                        if (buttonList != null)
                        {
                            foreach (Button appDefCfgButton in buttonList.List)
                            {
                                if (device.ButtonList.Select(appDefCfgButton) == null)
                                {
                                    device.ButtonList.Add(new Button(appDefCfgButton,
                                        CfgPropertyState.FromDefaultCfg));
                                }
                            }
                        }
                    }
                }
            }

            // appUserCfg ButtonList entries
            if (appUserCfg != null)
            {
                Device dev = appUserCfg.DeviceList[device.Name];
                if (dev != null)
                {
                    foreach (ButtonBank bank in dev.ButtonBankList.List)
                    {
                        ButtonList buttonList = bank.ButtonList;
                        if (buttonList != null)
                        {
                            foreach (Button appUserCfgbutton in buttonList.List)
                            {
                                if (device.ButtonList.Select(appUserCfgbutton) == null)
                                {
                                    device.ButtonList.Add(new Button(appUserCfgbutton,
                                        CfgPropertyState.FromUserCfg));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reuses the binding already made for this device, so switching back to a device keeps its
        /// unsaved edits. A new binding is created only the first time a device is seen.
        /// </summary>
        private void CreateDeviceBindings()
        {
            // A null device leaves the previous binding in place.
            if (m_currentDevice == null)
            {
                return;
            }

            m_deviceBinding = m_deviceBindingList[m_currentDevice];
            if (m_deviceBinding == null)
            {
                m_deviceBinding = new DeviceBinding(this,  m_currentDevice);
                m_deviceBindingList.Add(m_deviceBinding);
            }
        }

        /// <summary>
        /// Extracts/merges the properties of all cfg sources.
        /// </summary>
        private void ExtractFullCfg()
        {
            // global overall scale
            OverallScale = GetBestOverallScale(GlobalUserCfg, GlobalDefCfg);

            // global Deadband
            Deadband = GetBestDeadband(GlobalUserCfg, GlobalDefCfg);
            // The multiplier is 1, so the stored deadband goes to the editor unchanged;
            // SaveDeadband divides by the same factor, so the two must always match.
            Deadband.Value *= _tortaNorForm.DEADBAND_TRACKBAR_SCALE;

            // response curve
            ResponseCurve = GetBestResponseCurve(GlobalUserCfg, GlobalDefCfg);
            // The editor works with ten times the stored response curve. For example, a stored 0.5
            // is shown as 5.0, and SaveResponseCurve divides by 10 to write 0.5 back. Change both
            // places together.
            ResponseCurve.Value *= _tortaNorForm.RESPONSE_CURVE_TRACKBAR_SCALE;

            // systray icon, on/off
            SystrayIcon = GetBestSystrayIcon(GlobalUserCfg, GlobalDefCfg);

            // LEDsEnabled, on/off
            LEDsEnabled = GetBestLEDsOn(GlobalUserCfg, GlobalDefCfg);

            // OSDEnabled, on/off
            OSDEnabled = GetBestOSDEnabled(GlobalUserCfg, GlobalDefCfg);

            // LogLevel
            LogLevel = GetBestLogLevel(GlobalUserCfg, GlobalDefCfg);

            // app overall scale
            AppOverallScale = GetBestAppOverallScale(m_appUserCfg, AppDefCfg);

            // foreach device ...
            foreach (Device device in FullDeviceList)
            {
                // axis filter
                device.AxisFilter = GetBestAxisFilter(device.Name, m_appUserCfg, 
                    AppDefCfg, BaseCfg);

                // grab
                device.Grab = GetBestGrab(device.Name, m_appUserCfg, AppDefCfg, 
                    BaseCfg);

                // currentButtonBank
                device.CurrentButtonBank = GetBestCurrentButtonBank(device.Name,
                    m_appUserCfg, AppDefCfg, BaseCfg);
                // Console trace of the resolved bank per device. It has no effect on the merge.
                Console.WriteLine("*** Device " + device.Name + " CurrentButtonBank=" +
                    device.CurrentButtonBank);

                // fill AxisList with all possible Axis elements, then fill each Axis element
                // with overriding properties in order of User, Default, and Base.
                FillFullAxisList(device, m_appUserCfg, AppDefCfg, BaseCfg);
                // The per-property fill must run after the list is built, because it writes into
                // the Axis objects the list holds.
                foreach (Axis axis in device.AxisList.List)
                {
                    FillAxis(device, axis);
                }

                // fill ButtonList with all possible Button elements, then fill each Button element
                // with overridding properties in order of Base, Default, and User.
                FillFullButtonList(device, m_appUserCfg, AppDefCfg, BaseCfg);
                // The button fill likewise relies on the list built just above.
                foreach (Button button in device.ButtonList.List)
                {
                    FillButton(device, button);
                }
            }
        }

        /// <summary>
        /// Returns overall scale property from global cfg property sources.
        /// </summary>
        /// <returns>A new DoubleWithState instance.</returns>
        private DoubleWithState GetBestOverallScale(GlobalUserCfg userCfg, GlobalDefCfg defCfg)
        {
            if (userCfg.OverallScale.State == CfgPropertyState.FromUserCfg)
            {
                return new DoubleWithState(userCfg.OverallScale);
            }
            return new DoubleWithState(defCfg.OverallScale);
        }

        /// <summary>
        /// Returns the deadband property from global cfg property sources.
        /// </summary>
        /// <param name="userCfg">User Cfg</param>
        /// <param name="defCfg">Def Cfg</param>
        /// <returns>A new DoubleWithState instance.</returns>
        private DoubleWithState GetBestDeadband(GlobalUserCfg userCfg, GlobalDefCfg defCfg)
        {
            if (userCfg.Deadband.State == CfgPropertyState.FromUserCfg)
            {
                return new DoubleWithState(userCfg.Deadband);
            }
            return new DoubleWithState(defCfg.Deadband);
        }

        /// <summary>
        /// Returns the response curve property from global cfg property sources.
        /// </summary>
        /// <param name="userCfg">User Cfg</param>
        /// <param name="defCfg">Def Cfg</param>
        /// <returns>A new DoubleWithState instance.</returns>
        private DoubleWithState GetBestResponseCurve(GlobalUserCfg userCfg, GlobalDefCfg defCfg)
        {
            if (userCfg.ResponseCurve.State == CfgPropertyState.FromUserCfg)
            {
                return new DoubleWithState(userCfg.ResponseCurve);
            }
            return new DoubleWithState(defCfg.ResponseCurve);
        }

        /// <summary>
        /// Returns the systray icon present property from global cfg property sources.
        /// </summary>
        /// <param name="userCfg">User Cfg</param>
        /// <param name="defCfg">Def Cfg</param>
        /// <returns>A new BoolWithState instance.</returns>
        private BoolWithState GetBestSystrayIcon(GlobalUserCfg userCfg, GlobalDefCfg defCfg)
        {
            if (userCfg.SystrayIcon.State == CfgPropertyState.FromUserCfg)
            {
                return new BoolWithState(userCfg.SystrayIcon);
            }
            return new BoolWithState(defCfg.SystrayIcon);
        }

        /// <summary>
        /// Returns the LEDsEnabled property from global cfg property sources.
        /// </summary>
        /// <param name="userCfg">User cfg.</param>
        /// <param name="defCfg">Default cfg.</param>
        /// <returns></returns>
        private BoolWithState GetBestLEDsOn(GlobalUserCfg userCfg, GlobalDefCfg defCfg)
        {
            if (userCfg.LEDsEnabled.State == CfgPropertyState.FromUserCfg)
            {
                return new BoolWithState(userCfg.LEDsEnabled);
            }
            return new BoolWithState(defCfg.LEDsEnabled);
        }

        /// <summary>
        /// Returns the OSDEnabled property from global cfg property sources.
        /// </summary>
        /// <param name="userCfg">User cfg.</param>
        /// <param name="defCfg">Default cfg.</param>
        /// <returns></returns>
        private BoolWithState GetBestOSDEnabled(GlobalUserCfg userCfg, GlobalDefCfg defCfg)
        {
            if (userCfg.OSDEnabled.State == CfgPropertyState.FromUserCfg)
            {
                return new BoolWithState(userCfg.OSDEnabled);
            }
            return new BoolWithState(defCfg.OSDEnabled);
        }
        
        /// <summary>
        /// Returns the LogLevel property.
        /// </summary>
        /// <param name="userCfg">User config.</param>
        /// <param name="defCfg">Def config.</param>
        /// <returns>The LogLevel whose state is FromUserCfg, else the LogLevel from defCfg.</returns>
        private UIntWithState GetBestLogLevel(GlobalUserCfg userCfg, GlobalDefCfg defCfg)
        {
            if (userCfg.LogLevel.State == CfgPropertyState.FromUserCfg)
            {
                return new UIntWithState(userCfg.LogLevel);
            }
            return new UIntWithState(defCfg.LogLevel);
        }
        
        /// <summary>
        /// Returns the best app overall scale value from the specified cfg sources.
        /// </summary>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <returns></returns>
        private DoubleWithState GetBestAppOverallScale(AppUserCfg userCfg, AppDefCfg defCfg)
        {
            // check app User cfg first ...
            if (userCfg != null)
            {
                if (userCfg.AppOverallScale.State == CfgPropertyState.FromUserCfg)
                {
                    return new DoubleWithState(userCfg.AppOverallScale);
                }
            }
            
            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                if (defCfg.AppOverallScale.State == CfgPropertyState.FromDefaultCfg)
                {
                    return new DoubleWithState(defCfg.AppOverallScale);
                }
            }
            
            // live with a default that isn't written back
            return new DoubleWithState(1.0, CfgPropertyState.Missing);
        }

        /// <summary>
        /// Returns the best axis filter value from the specified cfg sources.
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        /// <returns></returns>
        private AxisFilterWithState GetBestAxisFilter(string deviceName, 
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device deviceElement = userCfg.DeviceList[deviceName];
                if (deviceElement != null)
                {
                    if (deviceElement.AxisFilter.State == CfgPropertyState.FromUserCfg)
                    {
                        return new AxisFilterWithState(deviceElement.AxisFilter);
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device deviceElement = defCfg.DeviceList[deviceName];
                if (deviceElement != null)
                {
                    if (deviceElement.AxisFilter.State == CfgPropertyState.FromDefaultCfg)
                    {
                        return new AxisFilterWithState(deviceElement.AxisFilter);
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device device = baseCfg.DeviceList[deviceName];
                if (device != null)
                {
                    if (device.AxisFilter.State == CfgPropertyState.FromBaseCfg)
                    {
                        return new AxisFilterWithState(device.AxisFilter);
                    }
                }
            }

            throw new Exception("No AxisFilter element for device " + deviceName);
        }

        /// <summary>
        /// Returns the best grab value from the specified cfg sources.
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        /// <returns></returns>
        private Grab GetBestGrab(string deviceName, AppUserCfg userCfg, 
            AppDefCfg defCfg, BaseCfg baseCfg)
        {
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device deviceElement = userCfg.DeviceList[deviceName];
                if (deviceElement != null)
                {
                    // Grab.None is treated as "not set" in the user and default layers, so those
                    // layers cannot force None over a lower layer.
                    if (deviceElement.Grab != Grab.None)
                    {
                        return deviceElement.Grab;
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device deviceElement = defCfg.DeviceList[deviceName];
                if (deviceElement != null)
                {
                    if (deviceElement.Grab != Grab.None)
                    {
                        return deviceElement.Grab;
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device device = baseCfg.DeviceList[deviceName];
                if (device != null)
                {
                    // The base layer returns its Grab even when it is None, and no state is
                    // checked here.
                    return device.Grab;
                }
            }

            // None is returned only when no layer knows the device.
            return Grab.None;
        }

        /// <summary>
        /// Returns the best current button bank from the specified cfg sources.
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        /// <returns></returns>
        private ButtonBankName GetBestCurrentButtonBank(string deviceName, AppUserCfg userCfg, 
            AppDefCfg defCfg, BaseCfg baseCfg)
        {
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device deviceElement = userCfg.DeviceList[deviceName];
                if (deviceElement != null)
                {
                    if (deviceElement.CurrentButtonBank.State == CfgPropertyState.FromUserCfg)
                    {
                        return new ButtonBankName(deviceElement.CurrentButtonBank);
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device deviceElement = defCfg.DeviceList[deviceName];
                if (deviceElement != null)
                {
                    if (deviceElement.CurrentButtonBank.State == CfgPropertyState.FromDefaultCfg)
                    {
                        return new ButtonBankName(
                            deviceElement.CurrentButtonBank);
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device device = baseCfg.DeviceList[deviceName];
                if (device != null)
                {
                    if (device.CurrentButtonBank.State == CfgPropertyState.FromBaseCfg)
                    {
                        return new ButtonBankName(
                            device.CurrentButtonBank);
                    }
                }
            }

            throw new Exception("No CurrentButtonBank element for device " + 
                deviceName);
        }
        
        /// <summary>
        /// Fills device.AxisList[] with the best axis property values from the specified cfg sources.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="axis"></param>
        private void FillAxis(Device device, Axis axis)
        {
            GetBestEnabled(device.Name, axis, m_appUserCfg, AppDefCfg, BaseCfg);
            GetBestInputActionID(device.Name, axis, m_appUserCfg, AppDefCfg, BaseCfg);
            GetBestInputDeadband(device.Name, axis, m_appUserCfg, AppDefCfg, BaseCfg);
            GetBestInputMin(device.Name, axis, m_appUserCfg, AppDefCfg, BaseCfg);
            GetBestInputMax(device.Name, axis, m_appUserCfg, AppDefCfg, BaseCfg);
            GetBestOutputActionID(device.Name, axis, m_appUserCfg, AppDefCfg, BaseCfg);
            GetBestOutputScale(device.Name, axis, m_appUserCfg, AppDefCfg, BaseCfg);
            GetBestOutputMin(device.Name, axis, m_appUserCfg, AppDefCfg, BaseCfg);
            GetBestOutputMax(device.Name, axis, m_appUserCfg, AppDefCfg, BaseCfg);
            GetBestOutputReversed(device.Name, axis, m_appUserCfg, AppDefCfg, BaseCfg);
            GetBestOutputRepeatStyle(device.Name, axis, m_appUserCfg, AppDefCfg, BaseCfg);
            GetBestOutputMaxEventRate(device.Name, axis, m_appUserCfg, AppDefCfg, BaseCfg);
            GetBestOutputModifiers(device.Name, axis, m_appUserCfg, AppDefCfg, BaseCfg);
            GetBestOutputKeystroke(device.Name, axis, m_appUserCfg, AppDefCfg, BaseCfg);
        }

        /// <summary>
        /// Fills device.ButtonList[] with the best button property values from the 
        /// specified cfg sources.
        /// </summary>
        /// <param name="device">Device which owns button</param>
        /// <param name="button">Button instance</param>
        public void FillButton(Device device, Button button)
        {
            // These read the bank named by each layer's CurrentButtonBank, not the merged one. A
            // button outside that bank keeps the values it was built with in FillFullButtonList.
            GetBestButtonAttributes(device, button, m_appUserCfg, AppDefCfg, BaseCfg);
            GetBestButtonOutputActionID(device, button, m_appUserCfg, AppDefCfg, BaseCfg);
            GetBestButtonOutputNameID(device, button, m_appUserCfg, AppDefCfg, BaseCfg);
        }

        /// <summary>
        /// Returns the best Enabled property of the Axis from the specified cfg sources.
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="targetAxis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private void GetBestEnabled(string deviceName, Axis targetAxis, 
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            // Gives the axis a usable Enabled of true in Missing state, so later reads never see
            // null when no layer sets it.
            if (targetAxis.Enabled == null)
            {
                targetAxis.Enabled = new Enabled(true, CfgPropertyState.Missing);
            }

            // check app User cfg first ...
            if (userCfg != null)
            {
                Device dev = userCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Enabled.State == CfgPropertyState.FromUserCfg)
                        {
                            // Cloned so that editing the merged axis does not change the file
                            // object. The Save methods compare against the file's value to detect
                            // changes.
                            targetAxis.Enabled = (Enabled) axis.Enabled.Clone();
                            return;
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device dev = defCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Enabled.State == CfgPropertyState.FromDefaultCfg)
                        {
                            targetAxis.Enabled = (Enabled) axis.Enabled.Clone();
                            return;
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device dev = baseCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Enabled.State == CfgPropertyState.FromBaseCfg)
                        {
                            // The base layer does not return early because it is the last one. If
                            // no layer matches, the axis keeps what it had.
                            targetAxis.Enabled = (Enabled) axis.Enabled.Clone();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the best input.actionID property of the Axis from the specified cfg sources.
        /// </summary>
        /// <param name="targetAxis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private void GetBestInputActionID(string deviceName, Axis targetAxis,
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device dev = userCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Input.ActionID.State == CfgPropertyState.FromUserCfg)
                        {
                            targetAxis.Input.ActionID =
                                (AxisInputActionID) axis.Input.ActionID.Clone();
                            return;
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device dev = defCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Input.ActionID.State == CfgPropertyState.FromDefaultCfg)
                        {
                            targetAxis.Input.ActionID =
                                (AxisInputActionID) axis.Input.ActionID.Clone();
                            return;
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device dev = baseCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Input.ActionID.State == CfgPropertyState.FromBaseCfg)
                        {
                            targetAxis.Input.ActionID =
                                (AxisInputActionID) axis.Input.ActionID.Clone();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the best input.deadband property of the Axis from the specified cfg sources.
        /// </summary>
        /// <param name="targetAxis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private void GetBestInputDeadband(string deviceName, Axis targetAxis, 
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            // Missing sub-properties are created empty first, so the Clone assignments and the
            // later state checks never dereference null.
            if (targetAxis.Input.Deadband == null)
            {
                targetAxis.Input.Deadband = new InputDeadband();
            }
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device dev = userCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Input.Deadband.State == CfgPropertyState.FromUserCfg)
                        {
                            targetAxis.Input.Deadband = (InputDeadband) axis.Input.Deadband.Clone();
                            return;
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device dev = defCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Input.Deadband.State == CfgPropertyState.FromDefaultCfg)
                        {
                            targetAxis.Input.Deadband = (InputDeadband) axis.Input.Deadband.Clone();
                            return;
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device dev = baseCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Input.Deadband.State == CfgPropertyState.FromBaseCfg)
                        {
                            targetAxis.Input.Deadband = (InputDeadband) axis.Input.Deadband.Clone();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the best input.min property of the Axis from the specified cfg sources.
        /// </summary>
        /// <param name="targetAxis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private void GetBestInputMin(string deviceName, Axis targetAxis, AppUserCfg userCfg,
            AppDefCfg defCfg, BaseCfg baseCfg)
        {
            if (targetAxis.Input.Min == null)
            {
                targetAxis.Input.Min = new InputMin();
            }
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device dev = userCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Input.Min.State == CfgPropertyState.FromUserCfg)
                        {
                            targetAxis.Input.Min = (InputMin) axis.Input.Min.Clone();
                            return;
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device dev = defCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Input.Min.State == CfgPropertyState.FromDefaultCfg)
                        {
                            targetAxis.Input.Min = (InputMin) axis.Input.Min.Clone();
                            return;
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device dev = baseCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Input.Min.State == CfgPropertyState.FromBaseCfg)
                        {
                            targetAxis.Input.Min = (InputMin) axis.Input.Min.Clone();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the best input.max property of the Axis from the specified cfg sources.
        /// </summary>
        /// <param name="targetAxis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private void GetBestInputMax(string deviceName, Axis targetAxis, AppUserCfg userCfg, 
            AppDefCfg defCfg, BaseCfg baseCfg)
        {
            if (targetAxis.Input.Max == null)
            {
                targetAxis.Input.Max = new InputMax();
            }
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device dev = userCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Input.Max.State == CfgPropertyState.FromUserCfg)
                        {
                            targetAxis.Input.Max = (InputMax) axis.Input.Max.Clone();
                            return;
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device dev = defCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Input.Max.State == CfgPropertyState.FromDefaultCfg)
                        {
                            targetAxis.Input.Max = (InputMax) axis.Input.Max.Clone();
                            return;
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device dev = baseCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Input.Max.State == CfgPropertyState.FromBaseCfg)
                        {
                            targetAxis.Input.Max = (InputMax) axis.Input.Max.Clone();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the best output.actionID property of the Axis from the specified cfg sources.
        /// </summary>
        /// <param name="targetAxis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private void GetBestOutputActionID(string deviceName, Axis targetAxis, 
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device dev = userCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.ActionID.State == CfgPropertyState.FromUserCfg)
                        {
                            targetAxis.Output.ActionID =
                                (AxisOutputActionID) axis.Output.ActionID.Clone();
                            return;
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device dev = defCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.ActionID.State == CfgPropertyState.FromDefaultCfg)
                        {
                            targetAxis.Output.ActionID =
                                (AxisOutputActionID) axis.Output.ActionID.Clone();
                            return;
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device dev = baseCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.ActionID.State == CfgPropertyState.FromBaseCfg)
                        {
                            targetAxis.Output.ActionID =
                                (AxisOutputActionID) axis.Output.ActionID.Clone();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the best output.scale property of the Axis from the specified cfg sources.
        /// </summary>
        /// <param name="targetAxis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private void GetBestOutputScale(string deviceName, Axis targetAxis, AppUserCfg userCfg,
            AppDefCfg defCfg, BaseCfg baseCfg)
        {
            if (targetAxis.Output.Scale == null)
            {
                targetAxis.Output.Scale = new OutputScale();
            }
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device dev = userCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.Scale.State == CfgPropertyState.FromUserCfg)
                        {
                            targetAxis.Output.Scale = (OutputScale) axis.Output.Scale.Clone();
                            return;
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device dev = defCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.Scale.State == CfgPropertyState.FromDefaultCfg)
                        {
                            targetAxis.Output.Scale = (OutputScale) axis.Output.Scale.Clone();
                            return;
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device dev = baseCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.Scale.State == CfgPropertyState.FromBaseCfg)
                        {
                            targetAxis.Output.Scale = (OutputScale) axis.Output.Scale.Clone();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the best output.reversed property of the Axis from the specified cfg sources.
        /// </summary>
        /// <param name="targetAxis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private void GetBestOutputReversed(string deviceName, Axis targetAxis,
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            if (targetAxis.Output.Reversed == null)
            {
                targetAxis.Output.Reversed = new OutputReversed();
            }
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device dev = userCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.Reversed.State == CfgPropertyState.FromUserCfg)
                        {
                            targetAxis.Output.Reversed = 
                                (OutputReversed) axis.Output.Reversed.Clone();
                            return;
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device dev = defCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.Reversed.State == CfgPropertyState.FromDefaultCfg)
                        {
                            targetAxis.Output.Reversed = (OutputReversed) axis.Output.Reversed.Clone();
                            return;
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device dev = baseCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.Reversed.State == CfgPropertyState.FromBaseCfg)
                        {
                            targetAxis.Output.Reversed = (OutputReversed) axis.Output.Reversed.Clone();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the best output.min property of the Axis from the specified cfg sources.
        /// </summary>
        /// <param name="targetAxis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private void GetBestOutputMin(string deviceName, Axis targetAxis,
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            if (targetAxis.Output.Min == null)
            {
                targetAxis.Output.Min = new OutputMin();
            }
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device dev = userCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.Min.State == CfgPropertyState.FromUserCfg)
                        {
                            targetAxis.Output.Min = (OutputMin) axis.Output.Min.Clone();
                            return;
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device dev = defCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.Min.State == CfgPropertyState.FromDefaultCfg)
                        {
                            targetAxis.Output.Min = (OutputMin) axis.Output.Min.Clone();
                            return;
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device dev = baseCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.Min.State == CfgPropertyState.FromBaseCfg)
                        {
                            targetAxis.Output.Min = (OutputMin) axis.Output.Min.Clone();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the best output.max property of the Axis from the specified cfg sources.
        /// </summary>
        /// <param name="targetAxis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private void GetBestOutputMax(string deviceName, Axis targetAxis, AppUserCfg userCfg,
            AppDefCfg defCfg, BaseCfg baseCfg)
        {
            if (targetAxis.Output.Max == null)
            {
                targetAxis.Output.Max = new OutputMax();
            }
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device dev = userCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.Max.State == CfgPropertyState.FromUserCfg)
                        {
                            targetAxis.Output.Max = (OutputMax) axis.Output.Max.Clone();
                            return;
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device dev = defCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.Max.State == CfgPropertyState.FromDefaultCfg)
                        {
                            targetAxis.Output.Max = (OutputMax) axis.Output.Max.Clone();
                            return;
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device dev = baseCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.Max.State == CfgPropertyState.FromBaseCfg)
                        {
                            targetAxis.Output.Max = (OutputMax) axis.Output.Max.Clone();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the best output.repeat_style property of the Axis from the specified 
        /// cfg sources.
        /// </summary>
        /// <param name="targetAxis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private void GetBestOutputRepeatStyle(string deviceName, Axis targetAxis,
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            if (targetAxis.Output.RepeatStyle == null)
            {
                targetAxis.Output.RepeatStyle = new OutputRepeatStyle();
            }
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device dev = userCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.RepeatStyle.State == CfgPropertyState.FromUserCfg)
                        {
                            targetAxis.Output.RepeatStyle =
                                (OutputRepeatStyle) axis.Output.RepeatStyle.Clone();
                            return;
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device dev = defCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.RepeatStyle.State == CfgPropertyState.FromDefaultCfg)
                        {
                            targetAxis.Output.RepeatStyle =
                                (OutputRepeatStyle) axis.Output.RepeatStyle.Clone();
                            return;
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device dev = baseCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.RepeatStyle.State == CfgPropertyState.FromBaseCfg)
                        {
                            targetAxis.Output.RepeatStyle =
                                (OutputRepeatStyle) axis.Output.RepeatStyle.Clone();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the best output.maxEventRate property of the Axis from the specified 
        /// cfg sources.
        /// </summary>
        /// <param name="targetAxis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private void GetBestOutputMaxEventRate(string deviceName, Axis targetAxis, 
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            if (targetAxis.Output.MaxEventRate == null)
            {
                targetAxis.Output.MaxEventRate = new OutputMaxEventRate();
            }
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device dev = userCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.MaxEventRate.State == CfgPropertyState.FromUserCfg)
                        {
                            targetAxis.Output.MaxEventRate =
                                (OutputMaxEventRate) axis.Output.MaxEventRate.Clone();
                            return;
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device dev = defCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.MaxEventRate.State == CfgPropertyState.FromDefaultCfg)
                        {
                            targetAxis.Output.MaxEventRate =
                                (OutputMaxEventRate) axis.Output.MaxEventRate.Clone();
                            return;
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device dev = baseCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.MaxEventRate.State == CfgPropertyState.FromBaseCfg)
                        {
                            targetAxis.Output.MaxEventRate =
                                (OutputMaxEventRate) axis.Output.MaxEventRate.Clone();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the best output.modifiers property of the Axis from the specified 
        /// cfg sources.
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="targetAxis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private void GetBestOutputModifiers(string deviceName, Axis targetAxis,
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device dev = userCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.ModifierMask.State == CfgPropertyState.FromUserCfg)
                        {
                            targetAxis.Output.ModifierMask =
                                (OutputModifierMask) axis.Output.ModifierMask.Clone();
                            return;
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device dev = defCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.ModifierMask.State == CfgPropertyState.FromDefaultCfg)
                        {
                            targetAxis.Output.ModifierMask =
                                (OutputModifierMask) axis.Output.ModifierMask.Clone();
                            return;
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device dev = baseCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.ModifierMask.State == CfgPropertyState.FromBaseCfg)
                        {
                            targetAxis.Output.ModifierMask =
                                (OutputModifierMask) axis.Output.ModifierMask.Clone();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the best output.keystroke property of the Axis from the specified 
        /// cfg sources.
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="targetAxis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private void GetBestOutputKeystroke(string deviceName, Axis targetAxis, AppUserCfg userCfg,
            AppDefCfg defCfg, BaseCfg baseCfg)
        {
            if (targetAxis.Output.Keystroke == null)
            {
                targetAxis.Output.Keystroke = new OutputKeystroke();
            }
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device dev = userCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.Keystroke.State == CfgPropertyState.FromUserCfg)
                        {
                            targetAxis.Output.Keystroke =
                                (OutputKeystroke) axis.Output.Keystroke.Clone();
                            return;
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device dev = defCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.Keystroke.State == CfgPropertyState.FromDefaultCfg)
                        {
                            targetAxis.Output.Keystroke =
                                (OutputKeystroke) axis.Output.Keystroke.Clone();
                            return;
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device dev = baseCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    Axis axis = dev.AxisList.Select(targetAxis);
                    if (axis != null)
                    {
                        if (axis.Output.Keystroke.State == CfgPropertyState.FromBaseCfg)
                        {
                            targetAxis.Output.Keystroke =
                                (OutputKeystroke) axis.Output.Keystroke.Clone();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the best button from the specified cfg sources.
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="targetButton"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        public bool GetBestButton(string deviceName, Button targetButton,
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device dev = userCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    ButtonBank buttonBank = dev.ButtonBankList.SelectCurrent(
                        dev.CurrentButtonBank);
                    if (buttonBank != null)
                    {
                        Button button = buttonBank.ButtonList.Select(targetButton);
                        if (button != null)
                        {
                            if (button.Input.ActionID.State == CfgPropertyState.FromUserCfg)
                            {
                                // Copies are assigned, so the caller's button does not share
                                // objects with the file.
                                targetButton.Output.ActionID = (ButtonOutputActionID) button.Output.ActionID.Clone();
                                targetButton.ReadOnly = (BoolWithState) button.ReadOnly.Clone();
                                targetButton.Hidden = (BoolWithState) button.Hidden.Clone();
                                return true;
                            }
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device dev = defCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    ButtonBank buttonBank = dev.ButtonBankList.SelectCurrent(
                        dev.CurrentButtonBank);
                    if (buttonBank != null)
                    {
                        Button button = buttonBank.ButtonList.Select(targetButton);
                        if (button != null)
                        {
                            if (button.Input.ActionID.State == CfgPropertyState.FromDefaultCfg)
                            {
                                targetButton.Output.ActionID = (ButtonOutputActionID) button.Output.ActionID.Clone();
                                targetButton.ReadOnly = (BoolWithState) button.ReadOnly.Clone();
                                targetButton.Hidden = (BoolWithState) button.Hidden.Clone();
                                return true;
                            }
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device dev = baseCfg.DeviceList[deviceName];
                if (dev != null)
                {
                    ButtonBank buttonBank = dev.ButtonBankList.SelectCurrent(
                        dev.CurrentButtonBank);
                    if (buttonBank != null)
                    {
                        Button button = buttonBank.ButtonList.Select(targetButton);
                        if (button != null)
                        {
                            if (button.Input.ActionID.State == CfgPropertyState.FromBaseCfg)
                            {
                                targetButton.Output.ActionID = (ButtonOutputActionID) button.Output.ActionID.Clone();
                                targetButton.ReadOnly = (BoolWithState) button.ReadOnly.Clone();
                                targetButton.Hidden = (BoolWithState) button.Hidden.Clone();
                                return true;
                            }
                        }
                    }
                }
            }

            // False means no layer had the button in its current bank. Both Save*Button methods
            // throw in that case.
            return false;
        }

        /// <summary>
        /// Returns a new ButtonActionIDList with the items from list a and list b.
        /// </summary>
        /// <param name="a">Would be a list of ButtonActionID from user config,
        /// sorted by button name.</param>
        /// <param name="b">Would be a list of ButtonActionID from default config,
        /// sorted by button name.</param>
        /// <returns>A list of the ButtonActionIDs from list a followed by those
        /// from list b.</returns>
        public ButtonActionIDList ConcatenateButtonActionIDLists(
            ButtonActionIDList a, ButtonActionIDList b)
        {
            ButtonActionIDList newList = new ButtonActionIDList("Concatenated List");
            if (a != null)
            {
                foreach (ButtonActionID id in a.List)
                {
                    newList.Add(id);
                }
            }
            if (b != null)
            {
                foreach (ButtonActionID id in b.List)
                {
                    newList.Add(id);
                }
            }
            return newList;
        }

        /// <summary>
        /// Returns the best action name from the specified cfg sources.
        /// </summary>
        /// <param name="buttonActionID"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        public string GetBestButtonActionName(ButtonActionID buttonActionID,
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg,
            LanguageUserCfg languageUserCfg)
        {
            // check app User cfg first ...
            if (userCfg != null)
            {
                MacroEntry macroEntry = (MacroEntry) userCfg.macroTable[buttonActionID.Value];
                if (macroEntry  != null)
                {
                    return macroEntry.ID;
                }
                ButtonAction ba = userCfg.buttonActionList.Select(buttonActionID.Value);
                if (ba != null)
                {
                    return ba.Name;
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                ButtonAction ba = defCfg.buttonActionList.Select(buttonActionID.Value);
                if (ba != null)
                {
                    return ba.Name;
                }
            }

            // if all else fails, use base button actions ...
            if (baseCfg != null)
            {
                ButtonAction ba = baseCfg.buttonActionList.Select(buttonActionID.Value);
                if (ba != null)
                {
                    return ba.Name;
                }
            }

            // This fixed English fallback is not localized.
            return "Missing Button Action Name";
        }

        /// <summary>
        /// Returns the non-missing Button.buttonInfo.useAppUI prop
        /// based on userCfg, then defCfg, and finally baseCfg props.
        /// </summary>
        /// <param name="userCfg">app level user Cfg</param>
        /// <param name="defCfg">app level default cfg</param>
        /// <param name="baseCfg">device level base cfg</param>
        /// <returns>The property if found, else null.</returns>
        public StringWithState GetBestButtonInfo_UseAppUI(AppUserCfg userCfg, 
            AppDefCfg defCfg, BaseCfg baseCfg)
        {
            // A layer counts when its state is anything but Missing, so a value in ChangedNotSaved
            // state also wins. The file object itself is returned, not a copy.
            if (userCfg != null && userCfg.ButtonUI != null)
            {
                if (userCfg.ButtonUI.UseAppUI.State != CfgPropertyState.Missing)
                {
                    return userCfg.ButtonUI.UseAppUI;
                }
            }

            if (defCfg != null && defCfg.ButtonUI != null)
            {
                if (defCfg.ButtonUI.UseAppUI.State != CfgPropertyState.Missing)
                {
                    return defCfg.ButtonUI.UseAppUI;
                }
            }

            if (baseCfg != null && baseCfg.ButtonUI != null)
            {
                if (baseCfg.ButtonUI.UseAppUI.State != CfgPropertyState.Missing)
                {
                    return baseCfg.ButtonUI.UseAppUI;
                }
            }

            // not found, so use return null, which makes
            // caller see this property never changed
            return null;
        }

        /// <summary>
        /// Returns the best output.actionID property of the Button from the specified 
        /// cfg sources.
        /// </summary>
        /// <param name="targetButton"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private bool GetBestButtonOutputActionID(Device device, Button targetButton,
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device userCfgDevice = userCfg.DeviceList[device.Name];
                if (userCfgDevice != null)
                {
                    ButtonBank bank = userCfgDevice.ButtonBankList.SelectCurrent(
                        userCfgDevice.CurrentButtonBank);
                    if (bank != null)
                    {
                        Button userCfgButton = bank.ButtonList.Select(targetButton);
                        if (userCfgButton != null)
                        {
                            if (userCfgButton.Output.ActionID.State == CfgPropertyState.FromUserCfg)
                            {
                                // Unlike the axis fills, the file's object is assigned directly,
                                // so later edits to the merged button's ActionID also change the
                                // layer object.
                                targetButton.Output.ActionID = userCfgButton.Output.ActionID;
                                return true;
                            }
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device defCfgDevice = defCfg.DeviceList[device.Name];
                if (defCfgDevice != null)
                {
                    ButtonBank bank = defCfgDevice.ButtonBankList.SelectCurrent(
                        defCfgDevice.CurrentButtonBank);
                    if (bank != null)
                    {
                        Button defCfgButton = bank.ButtonList.Select(targetButton);
                        if (defCfgButton != null)
                        {
                            if (defCfgButton.Output.ActionID.State == CfgPropertyState.FromDefaultCfg)
                            {
                                targetButton.Output.ActionID = defCfgButton.Output.ActionID;
                                return true;
                            }
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device baseCfgDevice = baseCfg.DeviceList[device.Name];
                if (baseCfgDevice != null)
                {
                    ButtonBank bank = baseCfgDevice.ButtonBankList.SelectCurrent(
                        baseCfgDevice.CurrentButtonBank);
                    if (bank != null)
                    {
                        Button baseCfgButton = bank.ButtonList.Select( targetButton);
                        if (baseCfgButton != null)
                        {
                            if (baseCfgButton.Output.ActionID.State == CfgPropertyState.FromBaseCfg)
                            {
                                targetButton.Output.ActionID = baseCfgButton.Output.ActionID;
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the best nameID property of the Button from the specified 
        /// cfg sources.
        /// </summary>
        /// <param name="targetButton"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private bool GetBestButtonOutputNameID(Device device, Button targetButton,
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device userCfgDevice = userCfg.DeviceList[device.Name];
                if (userCfgDevice != null)
                {
                    ButtonBank bank = userCfgDevice.ButtonBankList.SelectCurrent(
                        userCfgDevice.CurrentButtonBank);
                    if (bank != null)
                    {
                        Button userCfgButton = bank.ButtonList.Select(targetButton);
                        if (userCfgButton != null)
                        {
                            if (userCfgButton.Output.NameID.State == CfgPropertyState.FromUserCfg)
                            {
                                targetButton.Output.NameID = userCfgButton.Output.NameID;
                                return true;
                            }
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device defCfgDevice = defCfg.DeviceList[device.Name];
                if (defCfgDevice != null)
                {
                    ButtonBank bank = defCfgDevice.ButtonBankList.SelectCurrent(
                        defCfgDevice.CurrentButtonBank);
                    if (bank != null)
                    {
                        Button defCfgButton = bank.ButtonList.Select(targetButton);
                        if (defCfgButton != null)
                        {
                            if (defCfgButton.Output.NameID.State == CfgPropertyState.FromDefaultCfg)
                            {
                                targetButton.Output.NameID = defCfgButton.Output.NameID;
                                return true;
                            }
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device baseCfgDevice = baseCfg.DeviceList[device.Name];
                if (baseCfgDevice != null)
                {
                    ButtonBank bank = baseCfgDevice.ButtonBankList.SelectCurrent(
                        baseCfgDevice.CurrentButtonBank);
                    if (bank != null)
                    {
                        Button baseCfgButton = bank.ButtonList.Select( targetButton);
                        if (baseCfgButton != null)
                        {
                            if (baseCfgButton.Output.NameID.State == CfgPropertyState.FromBaseCfg)
                            {
                                targetButton.Output.NameID = baseCfgButton.Output.NameID;
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Returns the best property of the Button from the specified 
        /// cfg sources, including ReadOnly and Hidden.
        /// </summary>
        /// <param name="targetButton"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private bool GetBestButtonAttributes(Device device, Button targetButton,
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            // ReadOnly and Hidden are each resolved, like the other button properties; the result
            // tells whether either of them was found.
            if (GetBestButtonAttribute_ReadOnly(device, targetButton,
                userCfg, defCfg, baseCfg) == true)
            {
                GetBestButtonAttribute_Hidden(device, targetButton,
                    userCfg, defCfg, baseCfg);
                return true;
            }
            else if (GetBestButtonAttribute_Hidden(device, targetButton,
                userCfg, defCfg, baseCfg) == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the best ReadOnly property of the Button from the specified 
        /// cfg sources.
        /// </summary>
        /// <param name="targetButton"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private bool GetBestButtonAttribute_ReadOnly(Device device, Button targetButton,
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device userCfgDevice = userCfg.DeviceList[device.Name];
                if (userCfgDevice != null)
                {
                    ButtonBank bank = userCfgDevice.ButtonBankList.SelectCurrent(
                        userCfgDevice.CurrentButtonBank);
                    if (bank != null)
                    {
                        Button userCfgButton = bank.ButtonList.Select(targetButton);
                        if (userCfgButton != null)
                        {
                            if (userCfgButton.ReadOnly.State == CfgPropertyState.FromUserCfg)
                            {
                                targetButton.ReadOnly = userCfgButton.ReadOnly;
                                return true;
                            }
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device defCfgDevice = defCfg.DeviceList[device.Name];
                if (defCfgDevice != null)
                {
                    ButtonBank bank = defCfgDevice.ButtonBankList.SelectCurrent(
                        defCfgDevice.CurrentButtonBank);
                    if (bank != null)
                    {
                        Button defCfgButton = bank.ButtonList.Select( targetButton);
                        if (defCfgButton != null)
                        {
                            if (defCfgButton.ReadOnly.State == CfgPropertyState.FromDefaultCfg)
                            {
                                targetButton.ReadOnly = defCfgButton.ReadOnly;
                                return true;
                            }
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device baseCfgDevice = baseCfg.DeviceList[device.Name];
                if (baseCfgDevice != null)
                {
                    ButtonBank bank = baseCfgDevice.ButtonBankList.SelectCurrent(
                        baseCfgDevice.CurrentButtonBank);
                    if (bank != null)
                    {
                        Button baseCfgButton = bank.ButtonList.Select( targetButton);
                        if (baseCfgButton != null)
                        {
                            if (baseCfgButton.ReadOnly.State == CfgPropertyState.FromBaseCfg)
                            {
                                targetButton.ReadOnly = baseCfgButton.ReadOnly;
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the best Hidden property of the Button from the specified 
        /// cfg sources.
        /// </summary>
        /// <param name="targetButton"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        private bool GetBestButtonAttribute_Hidden(Device device, Button targetButton,
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            // check app User cfg first ...
            if (userCfg != null)
            {
                Device userCfgDevice = userCfg.DeviceList[device.Name];
                if (userCfgDevice != null)
                {
                    ButtonBank bank = userCfgDevice.ButtonBankList.SelectCurrent(
                        userCfgDevice.CurrentButtonBank);
                    if (bank != null)
                    {
                        Button userCfgButton = bank.ButtonList.Select(targetButton);
                        if (userCfgButton != null)
                        {
                            if (userCfgButton.Hidden.State == CfgPropertyState.FromUserCfg)
                            {
                                targetButton.Hidden = userCfgButton.Hidden;
                                return true;
                            }
                        }
                    }
                }
            }

            // if App User cfg doesn't known the device, check defaults ...
            if (defCfg != null)
            {
                Device defCfgDevice = defCfg.DeviceList[device.Name];
                if (defCfgDevice != null)
                {
                    ButtonBank bank = defCfgDevice.ButtonBankList.SelectCurrent(
                        defCfgDevice.CurrentButtonBank);
                    if (bank != null)
                    {
                        Button defCfgButton = bank.ButtonList.Select( targetButton);
                        if (defCfgButton != null)
                        {
                            if (defCfgButton.Hidden.State == CfgPropertyState.FromDefaultCfg)
                            {
                                targetButton.Hidden = defCfgButton.Hidden;
                                return true;
                            }
                        }
                    }
                }
            }

            // if all else fails, use base properties ...
            if (baseCfg != null)
            {
                Device baseCfgDevice = baseCfg.DeviceList[device.Name];
                if (baseCfgDevice != null)
                {
                    ButtonBank bank = baseCfgDevice.ButtonBankList.SelectCurrent(
                        baseCfgDevice.CurrentButtonBank);
                    if (bank != null)
                    {
                        Button baseCfgButton = bank.ButtonList.Select( targetButton);
                        if (baseCfgButton != null)
                        {
                            if (baseCfgButton.Hidden.State == CfgPropertyState.FromBaseCfg)
                            {
                                targetButton.Hidden = baseCfgButton.Hidden;
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Fills the axis and button action lists from the specified cfg sources.
        /// </summary>
        private void CreateBindingLists()
        {
            CreateAxisActionsList();
            CreateButtonActionsList();
        }

        /// <summary>
        /// Fills the AxisActionsList with all the actions from the specified cfg sources. 
        /// </summary>
        private void CreateAxisActionsList()
        {
            // The list is rebuilt from scratch. Base actions are localized first, even when they
            // are not added later, because other code can reach them through BaseCfg.
            m_axisActionsList = new AxisActionsList();

            // localize the base cfg actions
            foreach (AxisAction axisAction in baseCfg.axisActionList)
            {
                axisAction.LocalizedName = LocalizeString(axisAction.Name);
                axisAction.LocalizedType = LocalizeTypeName(axisAction);
            }

            // User app actions are always added, with no duplicate check among themselves.
            if (m_appUserCfg != null) 
            {    
                // add all action contained in App user cfg
                foreach (AxisAction axisAction in m_appUserCfg.axisActionList)
                {
                    axisAction.LocalizedName = LocalizeString(axisAction.Name);
                    axisAction.LocalizedType = LocalizeTypeName(axisAction);
                    AxisActionsList.Add(axisAction);
                }
            }

            // fall back to defaults, avoiding duplicates
            int previousAxisActionsListSize = AxisActionsList.Count;
            if (appDefCfg != null)
            {
                // add all action contained in App default cfg
                foreach (AxisAction axisAction in appDefCfg.axisActionList)
                {
                    // Contains relies on the list's own equality for AxisAction, so a default
                    // action equal to a user one is not added again.
                    if (!AxisActionsList.Contains(axisAction))
                    {
                        axisAction.LocalizedName = LocalizeString(axisAction.Name);
                        axisAction.LocalizedType = LocalizeTypeName(axisAction);
                        AxisActionsList.Add(axisAction);
                    }
                }
            }

            // fall back to base cfg, avoiding duplicates
            if (AxisActionsList.Count == previousAxisActionsListSize)
            {
                // add all action contained in Base App cfg
                foreach (AxisAction axisAction in baseCfg.axisActionList)
                {
                    if (!AxisActionsList.Contains(axisAction))
                    {
                        // No localization is done here because the first loop already set the
                        // names on these same base objects.
                        AxisActionsList.Add(axisAction);
                    }
                }
            }
        }

        /// <summary>
        /// Resets the buttonActionsList and recreates it.
        /// </summary>
        public void RefreshButtonActionsList()
        {
            // Events are off while the list is cleared and refilled, so a bound control is not
            // redrawn for every item. ResetBindings then sends a single refresh.
            m_buttonActionsList.RaiseListChangedEvents = false;
            m_buttonActionsList.Clear();
            CreateButtonActionsList();
            m_buttonActionsList.RaiseListChangedEvents = true;
            m_buttonActionsList.ResetBindings();
        }

        /// <summary>
        /// Creates a list of ButtonAction.
        /// </summary>
        private void CreateButtonActionsList()
        {
            // localize the base cfg actions
            foreach (ButtonAction buttonAction in baseCfg.buttonActionList)
            {
                buttonAction.LocalizedName = LocalizeString(buttonAction.Name);
                buttonAction.LocalizedType = LocalizeTypeName(buttonAction);
            }

            if (m_appUserCfg != null)
            {
                // add all Buttons contained in App user cfg
                foreach (ButtonAction buttonAction in m_appUserCfg.buttonActionList)
                {
                    buttonAction.LocalizedName = LocalizeString(buttonAction.Name);
                    buttonAction.LocalizedType = LocalizeTypeName(buttonAction);
                    ButtonActionsList.Add(buttonAction);
                }

                // add all Macros contained in App user cfg
                if (m_appUserCfg.macroTable.Count > 0)
                {
                    foreach (System.Collections.DictionaryEntry entry in 
                        m_appUserCfg.macroTable)
                    {
                        MacroEntry macroEntry = (MacroEntry) entry.Value;
                        ButtonAction tmpButtonAction;
                        tmpButtonAction = new ButtonAction(
                            macroEntry.ID, // name
                            macroEntry.ID, // id                                
                            MacroActionType(macroEntry));

                        tmpButtonAction.LocalizedName = LocalizeString(
                            tmpButtonAction.Name);                        
                        tmpButtonAction.LocalizedType = LocalizeTypeName(
                            tmpButtonAction);
                        ButtonActionsList.Add( tmpButtonAction );
                    }
                }
            }

            // fall back to defaults, avoiding duplicates
            int previousButtonActionsListSize = ButtonActionsList.Count;
            if (AppDefCfg != null)
            {
                // add all Buttons contained in App default cfg
                foreach (ButtonAction buttonAction in appDefCfg.buttonActionList)
                {
                    if (!ButtonActionsList.Contains(buttonAction))
                    {
                        buttonAction.LocalizedName = LocalizeString(buttonAction.Name);
                        buttonAction.LocalizedType = LocalizeTypeName(buttonAction);
                        ButtonActionsList.Add(buttonAction);
                    }
                }
            }

            // fall back to base cfg, avoiding duplicates
            if (ButtonActionsList.Count == previousButtonActionsListSize)
            {
                // add all Buttons contained in Base App cfg
                foreach (ButtonAction buttonAction in baseCfg.buttonActionList)
                {
                    if (!ButtonActionsList.Contains(buttonAction))
                    {
                        ButtonActionsList.Add(buttonAction);
                    }
                }
            }

            // always append the language cfg's macros
            if (LanguageUserCfg != null)
            {
                if (LanguageUserCfg.MacroTable.Count > 0)
                {
                    foreach (System.Collections.DictionaryEntry entry in
                        LanguageUserCfg.MacroTable)
                    {
                        MacroEntry macroEntry = (MacroEntry)entry.Value;
                        ButtonAction tmpButtonAction;
                        tmpButtonAction = new ButtonAction(
                            macroEntry.ID, // name
                            macroEntry.ID, // id                                
                            MacroActionType(macroEntry));

                        tmpButtonAction.LocalizedName = LocalizeString(
                            tmpButtonAction.Name);
                        tmpButtonAction.LocalizedType = LocalizeTypeName(
                            tmpButtonAction);
                        ButtonActionsList.Add(tmpButtonAction);
                    }
                }
            }
        }

        /// <summary>
        /// Returns one of three options to the GUI
        /// for display as a MacroEntry type.
        /// </summary>
        /// <param name="macroEntry"></param>
        /// <returns></returns>
        private string MacroActionType(MacroEntry macroEntry)
        {
            // Maps the macro type to the type string that LocalizeTypeName(ButtonAction) knows.
            // Keyboard and Macro have cases there, but Unknown falls to its default case.
            if (macroEntry.Type == MacroType.KeyStroke)
            {
                return "Keyboard";
            }
            else if (macroEntry.Type == MacroType.Sequence)
            {
                return "Macro";
            }
            return "Unknown";
        }           

        /// <summary>
        /// Returns the locale-based translation of the given key,
        /// or the key itself if the translation wasn't found.
        /// </summary>
        /// <param name="key">the english string to be translated into
        /// the current locale</param>
        /// <returns>the localized string</returns>
        public string LocalizeString(string key)
        {
            // An untranslated key falls back to the key itself, so the editor always has some
            // text. The miss is logged to the console.
            if (languageUserCfg.StringTable[key] == null)
            {
                Console.WriteLine("tortaNor:Cfg::LocalizeString: untranslated string: {0}", key);
                return key;
            }
            return languageUserCfg.StringTable[key].ToString();
        }

        /// <summary>
        /// Returns the localized version of the type name for the
        /// specified customized axis action
        /// </summary>
        /// <param name="axisAction"></param>
        /// <returns></returns>
        public string LocalizeTypeName(AxisAction axisAction)
        {
            switch (axisAction.Type)
            {                
                case "App":                    
                    return LocalizeString("STR_AXISACTION_TYPE_APP");                    
                case "Mouse":
                    return LocalizeString("STR_AXISACTION_TYPE_MOUSE");                    
                case "Joystick":
                    return LocalizeString("STR_AXISACTION_TYPE_JOYSTICK");                    
                case "Keyboard":
                    return LocalizeString("STR_AXISACTION_TYPE_KEYBOARD");                    
                case "DLL":
                    return LocalizeString("STR_AXISACTION_TYPE_DLL");                    
                case "Exe":
                    return LocalizeString("STR_AXISACTION_TYPE_EXE");                    
                // This default is returned as is and is not localized.
                default:
                    return "Unknown";                    
            }
        }

        /// <summary>
        /// Returns the localized version of the type name for the
        /// specified customized button action
        /// </summary>
        /// <param name="buttonAction"></param>
        /// <returns></returns>
        public string LocalizeTypeName(ButtonAction buttonAction)
        {
            switch (buttonAction.Type)
            {
                case "Driver":
                    return LocalizeString("STR_BUTTONACTION_TYPE_DRIVER");
                case "Driver_Other":
                    return LocalizeString("STR_BUTTONACTION_TYPE_DRIVER_OTHER");                    
                case "App":
                    return LocalizeString("STR_BUTTONACTION_TYPE_APP");                    
                case "Mouse":
                    return LocalizeString("STR_BUTTONACTION_TYPE_MOUSE");                    
                case "Joystick":
                    return LocalizeString("STR_BUTTONACTION_TYPE_JOYSTICK");                    
                case "Keyboard":
                    return LocalizeString("STR_BUTTONACTION_TYPE_KEYBOARD");                    
                case "DLL":
                    return LocalizeString("STR_BUTTONACTION_TYPE_DLL");
                case "Exe":
                    return LocalizeString("STR_BUTTONACTION_TYPE_EXE");
                case "Macro":
                    return LocalizeString("STR_BUTTONACTION_TYPE_MACRO");
                case "BRASATRA":
                    return LocalizeString("STR_BUTTONACTION_TYPE_BRASATRA");
                case "V3DCMD":
                    return LocalizeString("STR_BUTTONACTION_TYPE_V3DCMD");                    
                case "AppCommand":
                    return LocalizeString("STR_BUTTONACTION_TYPE_APPCOMMAND");                    
                default:
                    return "Unknown";                    
            }
        }

        /// <summary>
        /// Saves the global settings and the app settings of the specified device.
        /// </summary>
        /// <param name="deviceInfo">The device to save.</param>
        /// <param name="toolStripItem">A strip item to be changed with name of saved cfg.</param>
        internal void Save(DeviceInfo deviceInfo, ToolStripItem toolStripItem)
        {
            // Global settings are saved before app settings, and both go through the same status
            // item, so the item shows the app file name last.
            SaveGlobal(toolStripItem);
            SaveApp(deviceInfo, toolStripItem);
        }

        /// <summary>
        /// Saves the global settings and the app settings of *all* bound devices.
        /// </summary>
        /// <param name="toolStripItem">A strip item to be changed with name of saved cfg.</param>
        internal void SaveAll(ToolStripItem toolStripItem)
        {
            SaveGlobal(toolStripItem);
            // Only devices that have been made current at least once have bindings, so only those
            // are saved.
            foreach (DeviceBinding binding in m_deviceBindingList)
            {
                SaveApp(binding.DeviceInfo, toolStripItem);
            }
        }

        private void SaveGlobal(ToolStripItem toolStripItem)
        {
            // The language file is always saved, even when nothing else changed.
            languageUserCfg.Save();

            // Each global property is checked on its own, and the global file may be written
            // several times in one call. The status text is the same each time.
            if (SaveOverallScale(OverallScale, GlobalUserCfg, GlobalDefCfg))
            {
                GlobalUserCfg.Save();
                if (toolStripItem != null)
                {
                    toolStripItem.Text = "Saved " + GlobalUserCfg.FileName;
                }
            }
            if (SaveDeadband(Deadband, GlobalUserCfg, GlobalDefCfg))
            {
                GlobalUserCfg.Save();
                if (toolStripItem != null)
                {
                    toolStripItem.Text = "Saved " + GlobalUserCfg.FileName;
                }
            }
            if (SaveResponseCurve(ResponseCurve, GlobalUserCfg, GlobalDefCfg))
            {
                GlobalUserCfg.Save();
                if (toolStripItem != null)
                {
                    toolStripItem.Text = "Saved " + GlobalUserCfg.FileName;
                }
            }
            if (SaveSystrayIcon(SystrayIcon, GlobalUserCfg, GlobalDefCfg))
            {
                GlobalUserCfg.Save();
                if (toolStripItem != null)
                {
                    toolStripItem.Text = "Saved " + GlobalUserCfg.FileName;
                }
            }
            if (SaveLogLevel(LogLevel, GlobalUserCfg, GlobalDefCfg))
            {
                GlobalUserCfg.Save();
                if (toolStripItem != null)
                {
                    toolStripItem.Text = "Saved " + GlobalUserCfg.FileName;
                }
            }
            if (SaveLEDsEnabled(LEDsEnabled, GlobalUserCfg, GlobalDefCfg))
            {
                GlobalUserCfg.Save();
                if (toolStripItem != null)
                {
                    toolStripItem.Text = "Saved " + GlobalUserCfg.FileName;
                }
            }
            if (SaveOSDEnabled(OSDEnabled, GlobalUserCfg, GlobalDefCfg))
            {
                GlobalUserCfg.Save();
                if (toolStripItem != null)
                {
                    toolStripItem.Text = "Saved " + GlobalUserCfg.FileName;
                }
            }
        }

        private void SaveApp(DeviceInfo deviceInfo, ToolStripItem toolStripItem)
        {
            // No app context means there is nothing to save at app level.
            if (CfgInfo == null)
            {
                return;
            }

            // When only a default app file exists, its CfgInfo is switched to the user file name
            // first, so the new user cfg does not point at the default file.
            if (m_appUserCfg == null)
            {
                // file AppDefXYZ.xml -> AppXYZ.xml
                if (CfgInfo.DefaultFlag == true)
                {
                    CfgInfo.ChangeToUserCfg();
                }

                // create it
                m_appUserCfg = new AppUserCfg(CfgInfo);
            }

            // App-level scale is saved before the device entries, and the user file is written
            // once at the end, whatever the result.
            SaveAppSettings(m_appUserCfg, AppDefCfg);

            bool axesSaved = false;
            bool buttonsSaved = false;
            if (deviceInfo != null)
            {
                // This assumes the device has a binding. The lookup result is used without a null
                // check below.
                DeviceBinding binding = m_deviceBindingList[deviceInfo];
                
                // must delete now-redundant / may re-add orphaned entries
                FullDeviceList[deviceInfo.Name].AxisList.Cleanup(deviceInfo, m_appUserCfg);                

                // foreach axis ...
                foreach (Axis axis in FullDeviceList[deviceInfo.Name].AxisList.List)
                {
                    // |= is used so that every axis is still saved after one reports a change.
                    axesSaved |= SaveAxis(deviceInfo, axis, m_appUserCfg, AppDefCfg, BaseCfg);
                }
                // axis filter
                SaveAxisFilter(deviceInfo, binding.AxisFilter, m_appUserCfg, AppDefCfg,
                BaseCfg);

                // foreach assignment ...
                foreach (ButtonAssignmentInfo buttonAssignmentInfo in
                    binding.ButtonAssignmentList)
                {
                    buttonsSaved |= SaveButton(deviceInfo, buttonAssignmentInfo, m_appUserCfg,
                        AppDefCfg, BaseCfg);
                }
            }

            // Written even if no property changed, so the user file is created on the first save.
            m_appUserCfg.Save();
            if (toolStripItem != null)
            {
                toolStripItem.Text = "Saved " + m_appUserCfg.CfgInfo.FileName;
            }
        }

        /// <summary>
        /// Writes out any app-level properties that are changed by the user.
        /// Just AppOverallScale at the moment.
        /// </summary>
        /// <param name="appUserCfg">The cfg file to write to.</param>
        /// <param name="appDefCfg">The corresponding default cfg file.</param>
        /// <returns>true if a change was made</returns>
        private bool SaveAppSettings(AppUserCfg appUserCfg, AppDefCfg appDefCfg)
        {
            bool changed = SaveAppOverallScale(AppOverallScale, appUserCfg, appDefCfg);

            return changed;
        }
        /// <summary>
        /// Saves an app-level overall scale.
        /// </summary>
        /// <param name="appOverallScale">New app-level overall scale to save.</param>
        /// <param name="userCfg">To UserCfg to save to.</param>
        /// <param name="defCfg">The DefCfg to compare against.</param>
        /// <returns>True if a save was needed and made, else false.</returns>
        private bool SaveAppOverallScale(DoubleWithState appOverallScale,
            AppUserCfg userCfg, AppDefCfg defCfg)
        {
            // saving from user cfg
            if (appOverallScale.State == CfgPropertyState.FromUserCfg)
            {
                if (appOverallScale.Value != userCfg.AppOverallScale.Value)
                {
                    userCfg.AppOverallScale.Value = appOverallScale.Value;
                    userCfg.AppOverallScale.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            // saving from default cfg but still changed
            else if (appOverallScale.State == CfgPropertyState.ChangedNotSaved)
            {
                // A changed-but-unsaved value is compared with the default when there is no user
                // file yet, and with the user file otherwise.
                bool newValue = false;
                if (userCfg == null)
                {
                    if (appOverallScale.Value != defCfg.AppOverallScale.Value)
                    {
                        newValue = true;
                    }
                }
                else
                {
                    if (appOverallScale.Value != userCfg.AppOverallScale.Value)
                    {
                        newValue = true;
                    }
                }
                if (newValue)
                {
                    // A user cfg must exist here, and SaveApp guarantees that before calling.
                    userCfg.AppOverallScale.Value = appOverallScale.Value;
                    userCfg.AppOverallScale.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            // saving from default due to reset
            else if (appOverallScale.State == CfgPropertyState.FromDefaultCfg)
            {
                // A value in Default state differs from the default only after a reset followed by
                // an edit. Only then is it written to the user file.
                if ( appOverallScale.Value != defCfg.AppOverallScale.Value )
                {
                    userCfg.AppOverallScale.Value = appOverallScale.Value;
                    userCfg.AppOverallScale.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Saves this axis to the settings file if its enabled, input min, max, deadband
        /// or output actionID, keystroke, modifiers, repeat style, max event rate,
        /// scale or reversed property value needs saving.
        /// </summary>
        /// <param name="currentDevice">The device this axis lives on.</param>
        /// <param name="axis">The axis.</param>
        /// <param name="userCfg">The userCfg this axis came from and goes back to.</param>
        /// <param name="defCfg">The defCfg this axis originally came from, maybe.</param>
        /// <returns>true if a save occurred.</returns>
        private bool SaveAxis(DeviceInfo currentDevice, Axis axis, AppUserCfg userCfg,
            AppDefCfg defCfg, BaseCfg baseCfg)
        {
            bool saved = false;
            if (SaveAxisEnabled(currentDevice, axis, userCfg, defCfg, baseCfg))
            {
                saved = true;
            }
            if (SaveAxisInputMin(currentDevice, axis, userCfg, defCfg, baseCfg))
            {
                saved = true;
            }
            if (SaveAxisInputMax(currentDevice, axis, userCfg, defCfg, baseCfg))
            {
                saved = true;
            }
            if (SaveAxisInputDeadband(currentDevice, axis, userCfg, defCfg, baseCfg))
            {
                saved = true;
            }
            if (SaveAxisOutputActionID(currentDevice, axis, userCfg, defCfg, baseCfg))
            {
                saved = true;
            }
            if (SaveAxisOutputKeystroke(currentDevice, axis, userCfg, defCfg, baseCfg))
            {
                saved = true;
            }
            if (SaveAxisOutputModifiers(currentDevice, axis, userCfg, defCfg, baseCfg))
            {
                saved = true;
            }
            if (SaveAxisOutputRepeatStyle(currentDevice, axis, userCfg, defCfg, baseCfg))
            {
                saved = true;
            }
            if (SaveAxisOutputMaxEventRate(currentDevice, axis, userCfg, defCfg, baseCfg))
            {
                saved = true;
            }
            if (SaveAxisOutputScale(currentDevice, axis, userCfg, defCfg, baseCfg))
            {
                saved = true;
            }
            if (SaveAxisOutputReversed(currentDevice, axis, userCfg, defCfg, baseCfg))
            {
                saved = true;
            }
            return saved;
        }

        /// <summary>
        /// Saves this Axis' Enabled with the device from its original source.
        /// </summary>
        /// <param name="currentDevice">Device info about the device that owns that axis.</param>
        /// <param name="axis">Axis to save.</param>
        /// <param name="userCfg">User cfg bein saved to.</param>
        /// <param name="defCfg">Default cfg.</param>
        /// <param name="baseCfg">Base cfg.</param>
        /// <returns></returns>
        private bool SaveAxisEnabled(DeviceInfo currentDevice, Axis axis, AppUserCfg userCfg,
            AppDefCfg defCfg, BaseCfg baseCfg)
        {
            Device fromDevice;

            switch (axis.Enabled.State)
            {
                case CfgPropertyState.FromUserCfg:
                case CfgPropertyState.ChangedNotSaved:
                    fromDevice = userCfg.CreateIfNeeded(currentDevice, baseCfg);
                    break;
                case CfgPropertyState.FromDefaultCfg:
                    fromDevice = defCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.FromBaseCfg:
                    fromDevice = baseCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.Missing:
                    return false;
                default:
                    // Reached for any other state, such as Unknown. The message does not describe
                    // that case.
                    throw new Exception("Device missing from BaseCfg");
            }

            if (fromDevice != null)
            {
                // The comparison is made against the user cfg's copy of the axis, created from the
                // source device when absent.
                Axis toAxis = userCfg.CreateIfNeeded(fromDevice, axis);
                // ChangedNotSaved forces a write even when the value matches, so an explicit user
                // edit to a value equal to the default still becomes a user entry.
                if ( 
                    (axis.Enabled.Value != toAxis.Enabled.Value) ||
                     axis.Enabled.State == CfgPropertyState.ChangedNotSaved)
                {
                    // if the user cfg has this element already, faster to just
                    // set the value directly rather than save the whole element again
                    if (axis.Enabled.State == CfgPropertyState.FromUserCfg)
                    {
                        // The value is set in the user cfg object in place. It reaches disk when
                        // SaveApp calls Save.
                        toAxis.Enabled.Value = axis.Enabled.Value;
                        toAxis.Enabled.State = axis.Enabled.State = CfgPropertyState.FromUserCfg;
                        return true;
                    }

                    // A value that came from another file is written as a new element under the
                    // user device. It then counts as a user value, and the editor's marker changes
                    // to match.
                    Device toDevice = userCfg.CreateIfNeeded(fromDevice);
                    userCfg.SaveElement(toDevice,
                        userCfg.CreateIfNeeded(toDevice, axis), axis.Enabled);

                    // update INSERTION icon to override icon
                    axis.Enabled.State = CfgPropertyState.FromUserCfg;
                    
                    return true;
                }
            }
            else
            {
                throw new Exception("No Device entry for this device");
            }
            return false;
        }

        /// <summary>
        /// Saves this Axis' OutputScale with the device from its original source.
        /// </summary>
        /// <param name="currentDevice">Device info about the device that owns that axis.</param>
        /// <param name="axis">Axis to save.</param>
        /// <param name="userCfg">User cfg bein saved to.</param>
        /// <param name="defCfg">Default cfg.</param>
        /// <param name="baseCfg">Base cfg.</param>
        /// <returns></returns>
        private bool SaveAxisOutputScale(DeviceInfo currentDevice, Axis axis, AppUserCfg userCfg,
        AppDefCfg defCfg, BaseCfg baseCfg)
        {
            Device fromDevice;

            switch (axis.Output.Scale.State)
            {
                case CfgPropertyState.FromUserCfg:
                case CfgPropertyState.ChangedNotSaved:
                    fromDevice = userCfg.CreateIfNeeded(currentDevice, baseCfg);
                    break;
                case CfgPropertyState.FromDefaultCfg:
                    fromDevice = defCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.FromBaseCfg:
                    fromDevice = baseCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.Missing:
                    return false;
                default:
                    throw new Exception("Device missing from BaseCfg");
            }

            if (fromDevice != null)
            {
                Axis toAxis = userCfg.CreateIfNeeded(fromDevice, axis);
                if (
                    (axis.Output.Scale.Value != toAxis.Output.Scale.Value) ||
                     axis.Output.Scale.State == CfgPropertyState.ChangedNotSaved)
                {
                    // if the user cfg has this element already, faster to just
                    // set the value directly rather than save the whole element again
                    if (axis.Output.Scale.State == CfgPropertyState.FromUserCfg)
                    {
                        toAxis.Output.Scale.Value = axis.Output.Scale.Value;
                        toAxis.Output.Scale.State = axis.Output.Scale.State = CfgPropertyState.FromUserCfg;
                        return true;
                    }

                    Device toDevice = userCfg.CreateIfNeeded(fromDevice);
                    userCfg.SaveElement(toDevice,
                        userCfg.CreateIfNeeded(toDevice, axis), axis.Output.Scale);

                    // update INSERTION icon to override icon
                    axis.Output.Scale.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            else
            {
                throw new Exception("No Device entry for this device");
            }
            return false;
        }

        /// <summary>
        /// Saves this Axis' OutputRepeatStyle with the device from its original source.
        /// </summary>
        /// <param name="currentDevice">Device info about the device that owns that axis.</param>
        /// <param name="axis">Axis to save.</param>
        /// <param name="userCfg">User cfg bein saved to.</param>
        /// <param name="defCfg">Default cfg.</param>
        /// <param name="baseCfg">Base cfg.</param>
        /// <returns></returns>
        private bool SaveAxisOutputRepeatStyle(DeviceInfo currentDevice, Axis axis, AppUserCfg userCfg,
        AppDefCfg defCfg, BaseCfg baseCfg)
        {
            Device fromDevice;

            switch (axis.Output.RepeatStyle.State)
            {
                case CfgPropertyState.FromUserCfg:
                case CfgPropertyState.ChangedNotSaved:
                    fromDevice = userCfg.CreateIfNeeded(currentDevice, baseCfg);
                    break;
                case CfgPropertyState.FromDefaultCfg:
                    fromDevice = defCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.FromBaseCfg:
                    fromDevice = baseCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.Missing:
                    return false;
                default:
                    throw new Exception("Device missing from BaseCfg");
            }

            if (fromDevice != null)
            {
                Axis toAxis = userCfg.CreateIfNeeded(fromDevice, axis);
                if (
                    (axis.Output.RepeatStyle.Value != toAxis.Output.RepeatStyle.Value) ||
                     axis.Output.RepeatStyle.State == CfgPropertyState.ChangedNotSaved)
                {
                    // if the user cfg has this element already, faster to just
                    // set the value directly rather than save the whole element again
                    if (axis.Output.RepeatStyle.State == CfgPropertyState.FromUserCfg)
                    {
                        toAxis.Output.RepeatStyle.Value = axis.Output.RepeatStyle.Value;
                        toAxis.Output.RepeatStyle.State = axis.Output.RepeatStyle.State = CfgPropertyState.FromUserCfg;
                        return true;
                    }

                    // A new element is built from the value's string form rather than passing the
                    // axis's own object, so the user file gets a separate FromUserCfg element.
                    OutputRepeatStyle outputRepeatStyle = new OutputRepeatStyle(
                        axis.Output.RepeatStyle.Value.ToString(), CfgPropertyState.FromUserCfg);

                    Device toDevice = userCfg.CreateIfNeeded(fromDevice);
                    userCfg.SaveElement(toDevice,
                        userCfg.CreateIfNeeded(toDevice, axis), outputRepeatStyle);

                    // update INSERTION icon to override icon
                    axis.Output.RepeatStyle.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            else
            {
                throw new Exception("No Device entry for this device");
            }
            return false;
        }

        /// <summary>
        /// Saves this Axis' OutputMaxEventRate with the device from its original source.
        /// </summary>
        /// <param name="currentDevice">Device info about the device that owns that axis.</param>
        /// <param name="axis">Axis to save.</param>
        /// <param name="userCfg">User cfg bein saved to.</param>
        /// <param name="defCfg">Default cfg.</param>
        /// <param name="baseCfg">Base cfg.</param>
        /// <returns></returns>
        private bool SaveAxisOutputMaxEventRate(DeviceInfo currentDevice, Axis axis, 
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            Device fromDevice;

            switch (axis.Output.MaxEventRate.State)
            {
                case CfgPropertyState.FromUserCfg:
                case CfgPropertyState.ChangedNotSaved:
                    fromDevice = userCfg.CreateIfNeeded(currentDevice, baseCfg);
                    break;
                case CfgPropertyState.FromDefaultCfg:
                    fromDevice = defCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.FromBaseCfg:
                    fromDevice = baseCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.Missing:
                    return false;
                default:
                    throw new Exception("Device missing from BaseCfg");
            }

            if (fromDevice != null)
            {
                Axis toAxis = userCfg.CreateIfNeeded(fromDevice, axis);
                if (
                    (axis.Output.MaxEventRate.Value != toAxis.Output.MaxEventRate.Value) ||
                     axis.Output.MaxEventRate.State == CfgPropertyState.ChangedNotSaved)
                {
                    // if the user cfg has this element already, faster to just
                    // set the value directly rather than save the whole element again
                    if (axis.Output.MaxEventRate.State == CfgPropertyState.FromUserCfg)
                    {
                        toAxis.Output.MaxEventRate.Value = axis.Output.MaxEventRate.Value;
                        toAxis.Output.MaxEventRate.State = axis.Output.MaxEventRate.State = CfgPropertyState.FromUserCfg;
                        return true;
                    }

                    OutputMaxEventRate outputMaxEventRate = new OutputMaxEventRate(
                        axis.Output.MaxEventRate.Value.ToString(), CfgPropertyState.FromUserCfg);

                    Device toDevice = userCfg.CreateIfNeeded(fromDevice);
                    userCfg.SaveElement(toDevice,
                        userCfg.CreateIfNeeded(toDevice, axis), outputMaxEventRate);

                    // update INSERTION icon to override icon
                    axis.Output.MaxEventRate.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            else
            {
                throw new Exception("No Device entry for this device");
            }
            return false;
        }

        /// <summary>
        /// Saves this Axis' OutputModifierMask with the device from its original source.
        /// </summary>
        /// <param name="currentDevice">Device info about the device that owns that axis.</param>
        /// <param name="axis">Axis to save.</param>
        /// <param name="userCfg">User cfg bein saved to.</param>
        /// <param name="defCfg">Default cfg.</param>
        /// <param name="baseCfg">Base cfg.</param>
        /// <returns></returns>
        private bool SaveAxisOutputModifiers(DeviceInfo currentDevice, Axis axis, 
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            Device fromDevice;

            switch (axis.Output.ModifierMask.State)
            {
                case CfgPropertyState.FromUserCfg:
                case CfgPropertyState.ChangedNotSaved:
                    fromDevice = userCfg.CreateIfNeeded(currentDevice, baseCfg);
                    break;
                case CfgPropertyState.FromDefaultCfg:
                    fromDevice = defCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.FromBaseCfg:
                    fromDevice = baseCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.Missing:
                    return false;
                default:
                    throw new Exception("Device missing from BaseCfg");
            }

            if (fromDevice != null)
            {
                Axis toAxis = userCfg.CreateIfNeeded(fromDevice, axis);
                if (
                    (axis.Output.ModifierMask.Value != toAxis.Output.ModifierMask.Value) ||
                     axis.Output.ModifierMask.State == CfgPropertyState.ChangedNotSaved)
                {
                    // if the user cfg has this element already, faster to just
                    // set the value directly rather than save the whole element again
                    if (axis.Output.ModifierMask.State == CfgPropertyState.FromUserCfg)
                    {
                        toAxis.Output.ModifierMask.Value = axis.Output.ModifierMask.Value;
                        toAxis.Output.ModifierMask.State = axis.Output.ModifierMask.State = CfgPropertyState.FromUserCfg;
                        return true;
                    }

                    OutputModifierMask outputModifierMask = new OutputModifierMask(
                        axis.Output.ModifierMask.Value, CfgPropertyState.FromUserCfg);

                    Device toDevice = userCfg.CreateIfNeeded(fromDevice);
                    userCfg.SaveElement(toDevice,
                        userCfg.CreateIfNeeded(toDevice, axis), outputModifierMask);

                    // update INSERTION icon to override icon
                    axis.Output.ModifierMask.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            else
            {
                throw new Exception("No Device entry for this device");
            }
            return false;
        }

        /// <summary>
        /// Saves this Axis' OutputKeystroke with the device from its original source.
        /// </summary>
        /// <param name="currentDevice">Device info about the device that owns that axis.</param>
        /// <param name="axis">Axis to save.</param>
        /// <param name="userCfg">User cfg bein saved to.</param>
        /// <param name="defCfg">Default cfg.</param>
        /// <param name="baseCfg">Base cfg.</param>
        /// <returns></returns>
        private bool SaveAxisOutputKeystroke(DeviceInfo currentDevice, Axis axis, 
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            Device fromDevice;

            switch (axis.Output.Keystroke.State)
            {
                case CfgPropertyState.FromUserCfg:
                case CfgPropertyState.ChangedNotSaved:
                    fromDevice = userCfg.CreateIfNeeded(currentDevice, baseCfg);
                    break;
                case CfgPropertyState.FromDefaultCfg:
                    fromDevice = defCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.FromBaseCfg:
                    fromDevice = baseCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.Missing:
                    return false;
                default:
                    throw new Exception("Device missing from BaseCfg");
            }

            if (fromDevice != null)
            {
                Axis toAxis = userCfg.CreateIfNeeded(fromDevice, axis);
                // Keystroke and output action ID compare the inner value, one level deeper than
                // the other properties.
                if (
                    (axis.Output.Keystroke.Value.Value != toAxis.Output.Keystroke.Value.Value) ||
                     axis.Output.Keystroke.State == CfgPropertyState.ChangedNotSaved)
                {
                    // if the user cfg has this element already, faster to just
                    // set the value directly rather than save the whole element again
                    if (axis.Output.Keystroke.State == CfgPropertyState.FromUserCfg)
                    {
                        toAxis.Output.Keystroke.Value = axis.Output.Keystroke.Value;
                        toAxis.Output.Keystroke.State = axis.Output.Keystroke.State = CfgPropertyState.FromUserCfg;
                        return true;
                    }

                    OutputKeystroke outputKeystroke = new OutputKeystroke(axis.Output.Keystroke.Value.Value,
                        CfgPropertyState.FromUserCfg);

                    Device toDevice = userCfg.CreateIfNeeded(fromDevice);
                    userCfg.SaveElement(toDevice,
                        userCfg.CreateIfNeeded(toDevice, axis), outputKeystroke);

                    // update INSERTION icon to override icon
                    axis.Output.Keystroke.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            else
            {
                throw new Exception("No Device entry for this device");
            }
            return false;
        }

        /// <summary>
        ///  Saves this Axis' InputMin with the device from its original source.
        /// </summary>
        /// <param name="currentDevice"></param>
        /// <param name="axis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        /// <returns></returns>
        private bool SaveAxisInputMin(DeviceInfo currentDevice, Axis axis, AppUserCfg userCfg,
            AppDefCfg defCfg, BaseCfg baseCfg)
        {
            Device fromDevice;

            switch (axis.Input.Min.State)
            {
                case CfgPropertyState.FromUserCfg:
                case CfgPropertyState.ChangedNotSaved:
                    fromDevice = userCfg.CreateIfNeeded(currentDevice, baseCfg);
                    break;
                case CfgPropertyState.FromDefaultCfg:
                    fromDevice = defCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.FromBaseCfg:
                    fromDevice = baseCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.Missing:
                    return false;
                default:
                    throw new Exception("Device missing from BaseCfg");
            }

            if (fromDevice != null)
            {
                Axis toAxis = userCfg.CreateIfNeeded(fromDevice, axis);
                if (
                    (axis.Input.Min.Value != toAxis.Input.Min.Value) ||
                     axis.Input.Min.State == CfgPropertyState.ChangedNotSaved)
                {
                    // if the user cfg has this element already, faster to just
                    // set the value directly rather than save the whole element again
                    if (axis.Input.Min.State == CfgPropertyState.FromUserCfg)
                    {
                        toAxis.Input.Min.Value = axis.Input.Min.Value;
                        toAxis.Input.Min.State = axis.Input.Min.State = CfgPropertyState.FromUserCfg;
                        return true;
                    }
                    InputMin inputMin = new InputMin(axis.Input.Min.Value.ToString(),
                        CfgPropertyState.FromUserCfg);
                    Device toDevice = userCfg.CreateIfNeeded(fromDevice);
                    userCfg.SaveElement(toDevice,
                        userCfg.CreateIfNeeded(toDevice, axis), inputMin);

                    // update INSERTION icon to override icon
                    axis.Input.Min.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            else
            {
                throw new Exception("No Device entry for this device");
            }
            return false;
        }

        /// <summary>
        /// Saves this Axis' InputMax with the device from its original source.
        /// </summary>
        /// <param name="currentDevice"></param>
        /// <param name="axis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        /// <returns></returns>
        private bool SaveAxisInputMax(DeviceInfo currentDevice, Axis axis, AppUserCfg userCfg,
            AppDefCfg defCfg, BaseCfg baseCfg)
        {
            Device fromDevice;

            switch (axis.Input.Max.State)
            {
                case CfgPropertyState.FromUserCfg:
                case CfgPropertyState.ChangedNotSaved:
                    fromDevice = userCfg.CreateIfNeeded(currentDevice, baseCfg);
                    break;
                case CfgPropertyState.FromDefaultCfg:
                    fromDevice = defCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.FromBaseCfg:
                    fromDevice = baseCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.Missing:
                    return false;
                default:
                    throw new Exception("Device missing from BaseCfg");
            }

            if (fromDevice != null)
            {
                Axis toAxis = userCfg.CreateIfNeeded(fromDevice, axis);
                if (
                    (axis.Input.Max.Value != toAxis.Input.Max.Value) ||
                     axis.Input.Max.State == CfgPropertyState.ChangedNotSaved)
                {
                    // if the user cfg has this element already, faster to just
                    // set the value directly rather than save the whole element again
                    if (axis.Input.Max.State == CfgPropertyState.FromUserCfg)
                    {
                        toAxis.Input.Max.Value = axis.Input.Max.Value;
                        toAxis.Input.Max.State = axis.Input.Max.State = CfgPropertyState.FromUserCfg;
                        return true;
                    }

                    InputMax inputMax = new InputMax(axis.Input.Max.Value.ToString(),
                        CfgPropertyState.FromUserCfg);
                    Device toDevice = userCfg.CreateIfNeeded(fromDevice);
                    userCfg.SaveElement(toDevice,
                        userCfg.CreateIfNeeded(toDevice, axis), inputMax);
                    // Marking the merged property as user-owned makes the next save take the
                    // in-place path.
                    axis.Input.Max.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            else
            {
                throw new Exception("No Device entry for this device");
            }
            return false;
        }

        /// <summary>
        /// Saves this Axis' InputDeadband with the device from its original source.
        /// </summary>
        /// <param name="currentDevice"></param>
        /// <param name="axis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        /// <returns></returns>
        private bool SaveAxisInputDeadband(DeviceInfo currentDevice, Axis axis, AppUserCfg userCfg,
            AppDefCfg defCfg, BaseCfg baseCfg)
        {
            Device fromDevice;

            switch (axis.Input.Deadband.State)
            {
                case CfgPropertyState.FromUserCfg:
                case CfgPropertyState.ChangedNotSaved:
                    fromDevice = userCfg.CreateIfNeeded(currentDevice, baseCfg);
                    break;
                case CfgPropertyState.FromDefaultCfg:
                    fromDevice = defCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.FromBaseCfg:
                    fromDevice = baseCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.Missing:
                    return false;
                default:
                    throw new Exception("Device missing from BaseCfg");
            }

            if (fromDevice != null)
            {
                Axis toAxis = userCfg.CreateIfNeeded(fromDevice, axis);
                if (
                    (axis.Input.Deadband.Value != toAxis.Input.Deadband.Value) ||
                     axis.Input.Deadband.State == CfgPropertyState.ChangedNotSaved)
                {
                    // if the user cfg has this element already, faster to just
                    // set the value directly rather than save the whole element again
                    if (axis.Input.Deadband.State == CfgPropertyState.FromUserCfg)
                    {
                        toAxis.Input.Deadband.Value = axis.Input.Deadband.Value;
                        toAxis.Input.Deadband.State = axis.Input.Deadband.State = CfgPropertyState.FromUserCfg;
                        return true;
                    }

                    InputDeadband inputDeadband = new InputDeadband(
                        axis.Input.Deadband.Value.ToString(),
                        CfgPropertyState.FromUserCfg);
                    Device toDevice = userCfg.CreateIfNeeded(fromDevice);
                    userCfg.SaveElement(toDevice,
                        userCfg.CreateIfNeeded(toDevice, axis), inputDeadband);
                    axis.Input.Deadband.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            else
            {
                throw new Exception("No Device entry for this device");
            }
            return false;
        }

        /// <summary>
        /// Saves this Axis' OutputReversed with the device from its original source.
        /// </summary>
        /// <param name="currentDevice"></param>
        /// <param name="axis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        /// <returns></returns>
        private bool SaveAxisOutputReversed(DeviceInfo currentDevice, Axis axis, 
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            Device fromDevice;

            switch (axis.Output.Reversed.State)
            {
                case CfgPropertyState.FromUserCfg:
                case CfgPropertyState.ChangedNotSaved:
                    fromDevice = userCfg.CreateIfNeeded(currentDevice, baseCfg);
                    break;
                case CfgPropertyState.FromDefaultCfg:
                    fromDevice = defCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.FromBaseCfg:
                    fromDevice = baseCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.Missing:
                    return false;
                default:
                    throw new Exception("Device missing from BaseCfg");
            }

            if (fromDevice != null)
            {
                Axis toAxis = userCfg.CreateIfNeeded(fromDevice, axis);
                if (
                     (axis.Output.Reversed.Value != toAxis.Output.Reversed.Value) ||
                     axis.Output.Reversed.State == CfgPropertyState.ChangedNotSaved)
                {
                    // if the user cfg has this element already, faster to just
                    // set the value directly rather than save the whole element again
                    if (axis.Output.Reversed.State == CfgPropertyState.FromUserCfg)
                    {
                        toAxis.Output.Reversed.Value = axis.Output.Reversed.Value;
                        toAxis.Output.Reversed.State = axis.Output.Reversed.State = CfgPropertyState.FromUserCfg;
                        return true;
                    }

                    Device toDevice = userCfg.CreateIfNeeded(fromDevice);
                    userCfg.SaveElement(toDevice,
                        userCfg.CreateIfNeeded(toDevice, axis), axis.Output.Reversed);

                    // update INSERTION icon to override icon
                    axis.Output.Reversed.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            else
            {
                throw new Exception("No Device entry for this device");
            }
            return false;
        }

        /// <summary>
        /// Saves this Axis' OutputActionID with the device from its original source.
        /// </summary>
        /// <param name="currentDevice"></param>
        /// <param name="axis"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        /// <returns></returns>
        private bool SaveAxisOutputActionID(DeviceInfo currentDevice, Axis axis, 
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            Device fromDevice;

            switch (axis.Output.ActionID.State)
            {
                case CfgPropertyState.FromUserCfg:
                case CfgPropertyState.ChangedNotSaved:
                    fromDevice = userCfg.CreateIfNeeded(currentDevice, baseCfg);
                    break;
                case CfgPropertyState.FromDefaultCfg:
                    fromDevice = defCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.FromBaseCfg:
                    fromDevice = baseCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.Missing:
                    return false;
                default:
                    throw new Exception("Device missing from BaseCfg");
            }

            if (fromDevice != null)
            {
                Axis toAxis = userCfg.CreateIfNeeded(fromDevice, axis);
                if (
                    (axis.Output.ActionID.Value.Value != toAxis.Output.ActionID.Value.Value) ||
                     axis.Output.ActionID.State == CfgPropertyState.ChangedNotSaved)
                {
                    // if the user cfg has this element already, faster to just
                    // set the value directly rather than save the whole element again
                    if (axis.Output.ActionID.State == CfgPropertyState.FromUserCfg)
                    {
                        toAxis.Output.ActionID.Value = axis.Output.ActionID.Value;
                        toAxis.Output.ActionID.State = axis.Output.ActionID.State = CfgPropertyState.FromUserCfg;
                        return true;
                    }

                    Device toDevice = userCfg.CreateIfNeeded(fromDevice);
                    userCfg.SaveElement(toDevice,
                        userCfg.CreateIfNeeded(toDevice, axis), axis.Output.ActionID);

                    // update INSERTION icon to override icon
                    axis.Output.ActionID.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            else
            {
                throw new Exception("No Device entry for this device");
            }
            return false;
        }

        /// <summary>
        /// Saves the property overmap back to original cfg's, if the
        /// overmap's value has changed, and if the overmap was
        /// not from a default cfg (overmap created by reset
        /// counts as not being from a default cfg).
        /// </summary>
        /// <param name="overallScale"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        private bool SaveOverallScale(DoubleWithState overallScale, GlobalUserCfg userCfg, 
            GlobalDefCfg defCfg)
        {
            // saving from user cfg
            if (overallScale.State == CfgPropertyState.FromUserCfg)
            {
                if (overallScale.Value != userCfg.OverallScale.Value)
                {
                    userCfg.OverallScale.Value = overallScale.Value;
                    userCfg.OverallScale.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            // saving from default probably because a reset occured
            else if (overallScale.State == CfgPropertyState.FromDefaultCfg)
            {
                if (overallScale.Value != defCfg.OverallScale.Value)
                {
                    // A fresh GlobalUserCfg made here is local to this method, so the value set on
                    // it does not reach the instance SaveGlobal saves.
                    if (userCfg == null)
                    {
                        userCfg = new GlobalUserCfg();
                    }
                    userCfg.OverallScale.Value = overallScale.Value;
                    userCfg.OverallScale.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Saves the global Deadband properties back to where they came from.
        /// </summary>
        private bool SaveDeadband(DoubleWithState Deadband, GlobalUserCfg userCfg, GlobalDefCfg defCfg)
        {
            // Undoes the factor applied in ExtractFullCfg. Both are 1, so the value is unchanged,
            // but the two must stay in step.
            double newValue = Deadband.Value / _tortaNorForm.DEADBAND_TRACKBAR_SCALE;

            // saving from user cfg
            if (Deadband.State == CfgPropertyState.FromUserCfg)
            {
                if (newValue != userCfg.Deadband.Value)
                {
                    userCfg.Deadband.Value = newValue;
                    userCfg.Deadband.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            // saving from default probably because a reset occured
            else if (Deadband.State == CfgPropertyState.FromDefaultCfg)
            {
                if (newValue != defCfg.Deadband.Value)
                {
                    if (userCfg == null)
                    {
                        userCfg = new GlobalUserCfg();
                    }
                    userCfg.Deadband.Value = newValue;
                    userCfg.Deadband.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Saves the global SystrayIcon properties back to where they came from.
        /// </summary>
        private bool SaveSystrayIcon(BoolWithState SystrayIcon, GlobalUserCfg userCfg,
            GlobalDefCfg defCfg)
        {
            // saving from user cfg
            if (SystrayIcon.State == CfgPropertyState.FromUserCfg)
            {
                if (SystrayIcon.Value != userCfg.SystrayIcon.Value)
                {
                    userCfg.SystrayIcon.Value = SystrayIcon.Value;
                    userCfg.SystrayIcon.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            // saving from default probably because a reset occured
            else if (SystrayIcon.State == CfgPropertyState.FromDefaultCfg)
            {
                if (SystrayIcon.Value != defCfg.SystrayIcon.Value)
                {
                    if (userCfg == null)
                    {
                        userCfg = new GlobalUserCfg();
                    }
                    userCfg.SystrayIcon.Value = SystrayIcon.Value;
                    userCfg.SystrayIcon.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Saves the global LogLevel properties back to where they came from.
        /// </summary>
        private bool SaveLogLevel(UIntWithState LogLevel, GlobalUserCfg userCfg, 
            GlobalDefCfg defCfg)
        {
            // saving from user cfg
            if (LogLevel.State == CfgPropertyState.ChangedNotSaved ||
                LogLevel.State == CfgPropertyState.FromUserCfg)
            {
                if (LogLevel.Value != userCfg.LogLevel.Value)
                {
                    userCfg.LogLevel.Value = LogLevel.Value;
                    userCfg.LogLevel.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            // saving from default probably because a reset occured
            else if (LogLevel.State == CfgPropertyState.FromDefaultCfg)
            {
                if (LogLevel.Value != defCfg.LogLevel.Value)
                {
                    if (userCfg == null)
                    {
                        userCfg = new GlobalUserCfg();
                    }
                    userCfg.LogLevel.Value = LogLevel.Value;
                    userCfg.LogLevel.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Saves the global LEDsEnabled properties back to where they came from.
        /// </summary>
        private bool SaveLEDsEnabled(BoolWithState LEDsEnabled, GlobalUserCfg userCfg, 
            GlobalDefCfg defCfg)
        {
            // saving from user cfg
            if (LEDsEnabled.State == CfgPropertyState.ChangedNotSaved ||
                LEDsEnabled.State == CfgPropertyState.FromUserCfg)
            {
                if (LEDsEnabled.Value != userCfg.LEDsEnabled.Value)
                {
                    userCfg.LEDsEnabled.Value = LEDsEnabled.Value;
                    userCfg.LEDsEnabled.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            // saving from default probably because a reset occured
            else if (LEDsEnabled.State == CfgPropertyState.FromDefaultCfg)
            {
                if (LEDsEnabled.Value != defCfg.LEDsEnabled.Value)
                {
                    if (userCfg == null)
                    {
                        userCfg = new GlobalUserCfg();
                    }
                    userCfg.LEDsEnabled.Value = LEDsEnabled.Value;
                    userCfg.LEDsEnabled.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Saves the global OSDEnabled properties back to where they came from.
        /// </summary>
        private bool SaveOSDEnabled(BoolWithState OSDEnabled, GlobalUserCfg userCfg,
            GlobalDefCfg defCfg)
        {
            // saving from user cfg
            if (OSDEnabled.State == CfgPropertyState.ChangedNotSaved ||
                OSDEnabled.State == CfgPropertyState.FromUserCfg)
            {
                if (OSDEnabled.Value != userCfg.OSDEnabled.Value)
                {
                    userCfg.OSDEnabled.Value = OSDEnabled.Value;
                    userCfg.OSDEnabled.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            // saving from default probably because a reset occured
            else if (OSDEnabled.State == CfgPropertyState.FromDefaultCfg)
            {
                if (OSDEnabled.Value != defCfg.OSDEnabled.Value)
                {
                    if (userCfg == null)
                    {
                        userCfg = new GlobalUserCfg();
                    }
                    userCfg.OSDEnabled.Value = OSDEnabled.Value;
                    userCfg.OSDEnabled.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Saves this device's AxisFilter with the device from its original source.
        /// </summary>
        /// <param name="currentDevice"></param>
        /// <param name="axisFilter"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        /// <returns></returns>
        private bool SaveAxisFilter(DeviceInfo currentDevice, AxisFilterWithState axisFilter, 
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            Device fromDevice;

            switch (axisFilter.State)
            {
                case CfgPropertyState.FromUserCfg:
                case CfgPropertyState.ChangedNotSaved:
                    fromDevice = userCfg.CreateIfNeeded(currentDevice, baseCfg);
                    break;
                case CfgPropertyState.FromDefaultCfg:
                    fromDevice = defCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.FromBaseCfg:
                    fromDevice = baseCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.Missing:
                    return false;
                default:
                    throw new Exception("Device missing from BaseCfg");
            }

            if (fromDevice != null)
            {
                // The filter is compared with the source device's own filter, not with a user copy
                // of it.
                if (axisFilter.Value != fromDevice.AxisFilter.Value ||
                    axisFilter.State == CfgPropertyState.ChangedNotSaved)
                {
                    // if the user cfg has this element already, faster to just
                    // set the value directly rather than save the whole element again
                    if (axisFilter.State == CfgPropertyState.FromUserCfg)
                    {
                        // For a user value, the source device is the user cfg's device, so this
                        // updates the user file object in place.
                        fromDevice.AxisFilter.Value = axisFilter.Value;
                        fromDevice.AxisFilter.State = CfgPropertyState.FromUserCfg;
                        return true;
                    }

                    userCfg.SaveElement(userCfg.CreateIfNeeded(fromDevice), axisFilter);

                    // update INSERTION icon to override icon
                    axisFilter.State = CfgPropertyState.FromUserCfg;

                    return true;
                }
            }
            else
            {
                throw new Exception("No Device entry for this device");
            }
            return false;
        }

        /// <summary>
        /// Saves the global ResponseCurve properties back to where they came from.
        /// </summary>
        private bool SaveResponseCurve(DoubleWithState ResponseCurve, GlobalUserCfg userCfg, 
            GlobalDefCfg defCfg)
        {
            // Undoes the ×10 applied in ExtractFullCfg. For example, an edited 7.0 is compared and
            // written as 0.7.
            double newValue = ResponseCurve.Value / _tortaNorForm.RESPONSE_CURVE_TRACKBAR_SCALE;

            // saving from user cfg
            if (ResponseCurve.State == CfgPropertyState.FromUserCfg)
            {
                if (newValue != userCfg.ResponseCurve.Value)
                {
                    userCfg.ResponseCurve.Value = newValue;
                    userCfg.ResponseCurve.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            // saving from default probably because a reset occured
            else if (ResponseCurve.State == CfgPropertyState.FromDefaultCfg)
            {
                if (newValue != defCfg.ResponseCurve.Value)
                {
                    if (userCfg == null)
                    {
                        userCfg = new GlobalUserCfg();
                    }
                    userCfg.ResponseCurve.Value = newValue;
                    userCfg.ResponseCurve.State = CfgPropertyState.FromUserCfg;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Saves this device's ButtonAssignment with the device from its original source.
        /// </summary>
        /// <param name="currentDevice"></param>
        /// <param name="buttonAssignmentInfo"></param>
        /// <param name="userCfg"></param>
        /// <param name="defCfg"></param>
        /// <param name="baseCfg"></param>
        /// <returns></returns>
        private bool SaveButton(DeviceInfo currentDevice, 
            ButtonAssignmentInfo buttonAssignmentInfo, AppUserCfg userCfg, 
            AppDefCfg defCfg, BaseCfg baseCfg)
        {
            bool saved = false;
            if (SaveButtonReadOnly(currentDevice, buttonAssignmentInfo.Button, userCfg,
                defCfg, baseCfg))
            {
                saved = true;
            }
            if (SaveButtonOutputActionID(currentDevice, 
                buttonAssignmentInfo.ButtonID, buttonAssignmentInfo.ButtonActionID,
                userCfg, defCfg, baseCfg))
            {
                saved = true;
            }
            return saved;
        }

        /// <summary>
        /// Saves this Button's ReadOnly with the device from its original source.
        /// </summary>
        /// <param name="currentDevice">Device to be saved.</param>
        /// <param name="button">Button to save.</param>
        /// <param name="userCfg">User cfg bein saved to.</param>
        /// <param name="defCfg">Default cfg.</param>
        /// <param name="baseCfg">Base cfg</param>
        /// <returns>True only if a button was actually saved.</returns>
        private bool SaveButtonReadOnly(DeviceInfo currentDevice, Button button, 
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            // The button's current merged state is resolved again from the files, so the write
            // goes back to the file it came from.
            Button bestButton = new Button(button, CfgPropertyState.Unknown);
            if (GetBestButton(currentDevice.Name, bestButton, userCfg, defCfg, baseCfg) == false)
            {
                throw new Exception("SaveButtonReadOnly: Button not found in any cfg");
            }

            Device fromDevice;

            switch (bestButton.ReadOnly.State)
            {
                case CfgPropertyState.FromUserCfg:
                case CfgPropertyState.ChangedNotSaved:
                    fromDevice = userCfg.CreateIfNeeded(currentDevice, baseCfg);
                    break;
                case CfgPropertyState.FromDefaultCfg:
                    fromDevice = defCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.FromBaseCfg:
                    fromDevice = baseCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.Missing:
                    return false;
                default:
                    throw new Exception("Button missing from BaseCfg");
            }

            if (fromDevice != null)
            {
                ButtonBank bank = fromDevice.ButtonBankList.SelectCurrent(
                   fromDevice.CurrentButtonBank);
                if (bank != null)
                {
                    // No write is needed when the target file already holds the requested value.
                    Button toButton = bank.ButtonList.Select(bestButton);
                    if (toButton != null)
                    {
                        if (toButton.ReadOnly.Value == button.ReadOnly.Value)
                        {
                            return false;
                        }

                        // if the user cfg has this element already, faster to just
                        // set the value directly rather than save the whole element again
                        if (toButton.ReadOnly.State == CfgPropertyState.FromUserCfg)
                        {
                            toButton.ReadOnly.Value = button.ReadOnly.Value;
                            return true;
                        }
                    }

                }

                BoolWithState newReadOnly =
                    new BoolWithState(button.ReadOnly.Value, CfgPropertyState.FromUserCfg);

                Device toDevice = userCfg.CreateIfNeeded(fromDevice);
                // When bank is null, it is passed on as is. CreateIfNeeded then decides which bank
                // to use in the user device.
                ButtonBank toBank = userCfg.CreateIfNeeded(toDevice, bank);
                userCfg.SaveElement(toDevice, toBank,
                    userCfg.CreateIfNeeded(toBank, bestButton), newReadOnly);

                return true;
            }

            throw new Exception("No Device entry for this device");
        }

        /// <summary>
        /// Saves this Button's ActionID with the device from its original source.
        /// </summary>
        /// <param name="currentDevice">Device to be saved.</param>
        /// <param name="buttonID">Button id to be saved.</param>
        /// <param name="buttonActionID">Button action id to be saved.</param>
        /// <param name="userCfg">User cfg bein saved to.</param>
        /// <param name="defCfg">Default cfg.</param>
        /// <param name="baseCfg">Base cfg</param>
        /// <returns>True only if a button was actually saved.</returns>
        private bool SaveButtonOutputActionID(DeviceInfo currentDevice, HIDButtonID buttonID, 
            ButtonActionID buttonActionID, 
            AppUserCfg userCfg, AppDefCfg defCfg, BaseCfg baseCfg)
        {
            Button bestButton = new Button(buttonID, CfgPropertyState.Unknown);
            if (GetBestButton(currentDevice.Name, bestButton, userCfg, defCfg, baseCfg) == false)
            {
                throw new Exception("SaveButtonOutputActionID: Button not found in any cfg");
            }

            Device fromDevice;

            switch (bestButton.Output.ActionID.State)
            {
                case CfgPropertyState.FromUserCfg:
                case CfgPropertyState.ChangedNotSaved:
                    fromDevice = userCfg.CreateIfNeeded(currentDevice, baseCfg);
                    break;
                case CfgPropertyState.FromDefaultCfg:
                    fromDevice = defCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.FromBaseCfg:
                    fromDevice = baseCfg.DeviceList[currentDevice.Name];
                    break;
                case CfgPropertyState.Missing:
                    return false;
                default:
                    throw new Exception("Button missing from BaseCfg");
            }

            if (fromDevice != null)
            {
                ButtonBank bank = fromDevice.ButtonBankList.SelectCurrent(
                   fromDevice.CurrentButtonBank);
                if (bank != null)
                {
                    Button toButton = bank.ButtonList.Select(bestButton);
                    if (toButton != null)
                    {
                        // Compared by ==, so this is reference equality unless ButtonActionID
                        // overloads the operator.
                        if (toButton.Output.ActionID.Value == buttonActionID)
                        {
                            return false;
                        }

                        // if the user cfg has this element already, faster to just
                        // set the value directly rather than save the whole element again
                        if (toButton.Output.ActionID.State == CfgPropertyState.FromUserCfg)
                        {
                            toButton.Output.ActionID.Value = buttonActionID;
                            return true;
                        }
                    }

                }

                ButtonOutputActionID newButtonOutputActionID =
                    new ButtonOutputActionID(buttonActionID, CfgPropertyState.FromUserCfg);

                Device toDevice = userCfg.CreateIfNeeded(fromDevice);
                ButtonBank toBank = userCfg.CreateIfNeeded(toDevice, bank);
                userCfg.SaveElement(toDevice, toBank,
                    userCfg.CreateIfNeeded(toBank, bestButton), newButtonOutputActionID);

                return true;
            }

            throw new Exception("No Device entry for this device");
        }

        /// <summary>
        /// Deltes the user axis property in axisFilter, loads and returns the resulting AppDef axis property.
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <param name="axisFilter"></param>
        /// <returns></returns>
        public AxisFilterWithState ResetAxisFilter(DeviceInfo deviceInfo, AxisFilterWithState axisFilter)
        {
            // Only a user value has anything to delete. Setting the state to Missing removes it
            // from the user file on Save.
            if (axisFilter.State == CfgPropertyState.FromUserCfg)
            {
                if (m_appUserCfg != null)
                {
                    Device device = m_appUserCfg.DeviceList[deviceInfo.Name];
                    if (device != null)
                    {
                        if (device.AxisFilter.State == CfgPropertyState.FromUserCfg)
                        {
                            device.AxisFilter.State = CfgPropertyState.Missing;
                            m_appUserCfg.Save();
                        }
                    }
                }
            }
            // The filter is resolved again with the user layer passed as null, so the result comes
            // from default or base.
            return GetBestAxisFilter(deviceInfo.Name, null, AppDefCfg, BaseCfg);
        }

        /// <summary>
        /// Deletes the user app overall scale property, loads and returns the resulting AppDef property.
        /// </summary>
        /// <param name="appOverallScale"></param>
        /// <returns></returns>
        public DoubleWithState Reset_AppOverallScale(DoubleWithState appOverallScale)
        {
            // The user cfg's own entry is checked: a value saved in this session still reads
            // ChangedNotSaved here. The user cfg is passed to GetBest, but its entry is now
            // Missing, so default or the 1.0 fallback wins.
            if (m_appUserCfg != null && m_appUserCfg.AppOverallScale.State == CfgPropertyState.FromUserCfg)
            {
                m_appUserCfg.AppOverallScale.State = CfgPropertyState.Missing;
                m_appUserCfg.Save();
            }
            return GetBestAppOverallScale(m_appUserCfg, AppDefCfg);
        }

        /// <summary>
        /// Deltes the user axis property in axis, loads and returns the resulting AppDef axis enabled, scale, and reversed properties.
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <param name="axis"></param>
        /// <returns></returns>
        public Axis ResetAxis_EnabledScaleReversed(DeviceInfo deviceInfo, Axis axis)
        {
            // Each of the three properties is cleared and saved separately, then resolved again
            // without the user layer, so the axis shows default or base values at once.
            if (m_appUserCfg != null)
            {
                Device device = m_appUserCfg.DeviceList[deviceInfo.Name];

                if (device != null)
                {
                    Axis userAxis = device.AxisList.Select(axis);

                    if (userAxis != null)
                    {
                        if (userAxis.Enabled.State == CfgPropertyState.FromUserCfg)
                        {
                            userAxis.Enabled.State = CfgPropertyState.Missing;
                            m_appUserCfg.Save();
                        }
                    }
                }
            }
            // Passing null for the user layer skips any user entry still in memory.
            GetBestEnabled(deviceInfo.Name, axis, null, AppDefCfg, BaseCfg);

            if (m_appUserCfg != null)
            {
                Device device = m_appUserCfg.DeviceList[deviceInfo.Name];
                if (device != null)
                {
                    Axis userAxis = device.AxisList.Select(axis);
                    if (userAxis != null)
                    {
                        if (userAxis.Output.Scale.State == CfgPropertyState.FromUserCfg)
                        {
                            userAxis.Output.Scale.State = CfgPropertyState.Missing;
                            m_appUserCfg.Save();
                        }
                    }
                }
            }
            GetBestOutputScale(deviceInfo.Name, axis, null, AppDefCfg, BaseCfg);

            if (m_appUserCfg != null)
            {
                Device device = m_appUserCfg.DeviceList[deviceInfo.Name];
                if (device != null)
                {
                    Axis userAxis = device.AxisList.Select(axis);
                    if (userAxis != null)
                    {
                        if (userAxis.Output.Reversed.State == CfgPropertyState.FromUserCfg)
                        {
                            userAxis.Output.Reversed.State = CfgPropertyState.Missing;
                            m_appUserCfg.Save();
                        }
                    }
                }
            }
            GetBestOutputReversed(deviceInfo.Name, axis, null, AppDefCfg, BaseCfg);
            return axis;
        }

        /// <summary>
        /// Deltes the user axis property in axis, loads and returns the resulting AppDef axis outputActionID property.
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <param name="axis"></param>
        /// <returns></returns>
        public Axis ResetAxis_OutputActionID(DeviceInfo deviceInfo, Axis axis)
        {
            if (m_appUserCfg != null)
            {
                Device device = m_appUserCfg.DeviceList[deviceInfo.Name];

                if (device != null)
                {
                    Axis userAxis = device.AxisList.Select(axis);
                    if (userAxis != null)
                    {
                        if (userAxis.Output.ActionID.State == CfgPropertyState.FromUserCfg)
                        {
                            userAxis.Output.ActionID.State = CfgPropertyState.Missing;
                            m_appUserCfg.Save();
                        }
                    }
                }
            }
            GetBestOutputActionID(deviceInfo.Name, axis, null, AppDefCfg, BaseCfg);
            return axis;
        }

        /// <summary>
        /// Restores all button actions to each device defaults.
        /// </summary>
        public void RestoreButtonDefaults()
        {
            // The button lists are rebuilt from all layers, then each binding's assignments go
            // back to their defaults. No user file is changed here.
            foreach (DeviceBinding binding in m_deviceBindingList)
            {
                FillFullButtonList(binding.Device, m_appUserCfg, AppDefCfg,
                    BaseCfg);
                binding.ButtonAssignmentList.RestoreDefaults();
            }
        }

        /// <summary>
        /// Restores this button to its default action.
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <param name="button"></param>
        /// <returns></returns>
        public Button ResetButton(DeviceInfo deviceInfo, Button button)
        {
            if (m_appUserCfg != null)
            {
                Device device = m_appUserCfg.DeviceList[deviceInfo.Name];
                if (device != null)
                {
                    // The user button is looked up in the device's current bank, where
                    // SaveButtonOutputActionID stores it.
                    ButtonBank bank = device.ButtonBankList.SelectCurrent(
                        device.CurrentButtonBank);
                    if (bank != null)
                    {
                        Button btn = bank.ButtonList.Select(button);
                        if (btn != null)
                        {
                            if (btn.Output.ActionID.State == CfgPropertyState.FromUserCfg)
                            {
                                bank.ButtonList.Remove(btn);
                                m_appUserCfg.Save();
                            }
                        }
                    }
                }
            }
            // Resolved again without the user layer. When no layer has the button, it is left
            // unchanged.
            GetBestButton(deviceInfo.Name, button, null, AppDefCfg, BaseCfg);
            return button;
        }

        /// <summary>
        /// Returns true if specified action is in the axisActions list.
        /// "In" means the id (not name) value is equal by string comparison.
        /// </summary>
        /// <param name="axisAction"></param>
        public bool InAxisActionsList(AxisAction axisAction)
        {
            foreach (AxisAction aa in AxisActionsList)
            {
                // Matches on ID only, so two actions with the same ID and different names count as
                // the same.
                if (aa.ID.Equals(axisAction.ID))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if specified action is in the buttonActions list.
        /// "In" means the id (not name) value is equal by string comparison.
        /// </summary>
        /// <param name="buttonAction"></param>
        public bool InButtonActionsList(ButtonAction buttonAction)
        {
            foreach (ButtonAction ba in ButtonActionsList)
            {
                if (ba.ID.Equals(buttonAction.ID))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns ButtonAction of ButtonActionID if it is in
        /// the buttonActions list.
        /// "In" means the id (not name) value is equal by string comparison.
        /// </summary>
        /// <param name="buttonActionID"></param>
        public ButtonAction FindInButtonActionsList(ButtonActionID buttonActionID)
        {
            foreach (ButtonAction ba in ButtonActionsList)
            {
                if (ba.ID.Equals(buttonActionID.Value))
                {
                    return ba;
                }
            }
            return null;
        }

        /// <summary>
        /// Return true if given ButtonAction exists in appUserCfg, appDefCfg,
        /// the user macro table or the language cfg's macro table.
        /// </summary>
        /// <param name="actionID"></param>
        public bool ButtonInAppUserCfgOrAppDefCfgOrUserMacroTable(ButtonOutputActionID actionID)
        {
            if (m_appUserCfg != null)
            {
                // Checks the user actions, the user macros, the default actions and the language
                // macros. Base actions are left out; ButtonInBaseCfg checks those.
                if (m_appUserCfg.buttonActionList.Select(actionID.Value.Value) != null)
                {
                    return true;
                }
                // include user-made macro table entries
                if (m_appUserCfg.macroTable.Contains(actionID.Value.Value))
                {
                    return true;
                }
            }
            if (AppDefCfg != null)
            {
                if (AppDefCfg.buttonActionList.Select(actionID.Value.Value) != null)
                {
                    return true;
                }
            }
            // and the macro table of the language cfg
            if (LanguageUserCfg != null)
            {
                if (LanguageUserCfg.MacroTable.Contains(actionID.Value.Value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true if actionID exists in the baseCfg's buttonActionList.
        /// </summary>
        /// <param name="actionID"></param>
        public bool ButtonInBaseCfg(ButtonOutputActionID actionID)
        {
            if (BaseCfg != null)
            {
                if (BaseCfg.buttonActionList.Select(actionID.Value.Value) != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The CfgInfo used to generate the current DefCfg.
        /// Used in part to determine the current cfg directory.
        /// </summary>      
        public CfgInfo CfgInfo
        {
            get { return cfgInfo; }
            set { cfgInfo = value; }
        }

        /// <summary>
        /// Returns the language definition file
        /// </summary>
        public LanguageDefCfg LanguageDefCfg
        {
            get { return languageDefCfg; }
            set { languageDefCfg = value; }
        }

        /// <summary>
        /// Returns the localized language definition file
        /// </summary>
        public LanguageUserCfg LanguageUserCfg
        {
            get { return languageUserCfg; }
            set { languageUserCfg = value; }
        }

        /// <summary>
        /// Returns the base configuration file
        /// </summary>
        public BaseCfg BaseCfg
        {
            get { return baseCfg; }
            set { baseCfg = value; }
        }

        /// <summary>
        /// The global configuration defaults.
        /// </summary>
        public GlobalDefCfg GlobalDefCfg
        {
            get { return globalDefCfg; }
            set { globalDefCfg = value; }
        }

        /// <summary>
        /// The current global configuration.
        /// </summary>
        public GlobalUserCfg GlobalUserCfg
        {
            get { return globalUserCfg; }
            set { globalUserCfg = value; }
        }

        /// <summary>
        /// The current app defaults.
        /// </summary>
        public AppDefCfg AppDefCfg
        {
            get { return appDefCfg; }
            set { appDefCfg = value; }
        }

        /// <summary>
        /// The current app configuration.
        /// </summary>
        public AppUserCfg AppUserCfg
        {
            get { return m_appUserCfg; }
            set { m_appUserCfg = value; }
        }

        /// <summary>
        /// The "full" app overall scale, resolved from combining the 3
        /// files' properties.
        /// </summary>
        public DoubleWithState AppOverallScale
        {
            get { return appOverallScale; }
            set { appOverallScale = value; }
        }

        /// <summary>
        /// The "full" global overall scale, resolved from combining the
        /// files' properties.
        /// </summary>
        public DoubleWithState OverallScale
        {
            get { return overallScale; }
            set { overallScale = value; }
        }

        /// <summary>
        /// The "full" app deadband, resolved from combining the 3
        /// files' properties.
        /// </summary>
        public DoubleWithState Deadband
        {
            get { return deadband; }
            set { deadband = value; }
        }

        /// <summary>
        /// The "full" app response curve, resolved from combining the 3
        /// files' properties.
        /// </summary>
        public DoubleWithState ResponseCurve
        {
            get { return responseCurve; }
            set { responseCurve = value; }
        }

        /// <summary>
        /// The "full" app systray icon show/hide state, resolved from combining the 3
        /// files' properties.
        /// </summary>
        public BoolWithState SystrayIcon
        {
            get { return systrayIcon; }
            set { systrayIcon = value; }
        }

        /// <summary>
        /// The "full" app log level, resolved from combining the 3
        /// files' properties.
        /// </summary>
        public UIntWithState LogLevel
        {
            get { return logLevel; }
            set { logLevel = value; }
        }

        /// <summary>
        /// The "full" app LED panel on/off state, resolved from combining the 3
        /// files' properties.
        /// </summary>
        public BoolWithState LEDsEnabled
        {
            get { return ledsEnabled; }
            set { ledsEnabled = value; }
        }

        /// <summary>
        /// The "full" app OSD on/off state, resolved from combining the 3
        /// files' properties.
        /// </summary>
        public BoolWithState OSDEnabled
        {
            get { return osdEnabled; }
            set { osdEnabled = value; }
        }

        /// <summary>
        /// The "full" axisFilter of the current device, resolved from combining the 3
        /// files' properties.
        /// </summary>
        public AxisFilterWithState AxisFilter
        {
            get
            {
                // Null until a CurrentDevice has been set and a binding created.
                if (m_deviceBinding == null)
                {
                    return null;
                }
                return m_deviceBinding.AxisFilter;
            }
            set
            {
                // A null value is ignored. A non-null value requires a binding and fails without
                // one.
                if (value != null)
                {
                    m_deviceBinding.AxisFilter = value;
                }
            }
        }

        /// <summary>
        /// The "full" x-axis of the current device, resolved from combining the 3
        /// files' properties.
        /// </summary>
        public Axis X
        {
            get
            {
                if (m_deviceBinding == null)
                {
                    return null;
                }
                return m_deviceBinding.X;
            }
        }

        /// <summary>
        /// The "full" y-axis of the current device, resolved from combining the 3
        /// files' properties.
        /// </summary>
        public Axis Y
        {
            get
            {
                if (m_deviceBinding == null)
                {
                    return null;
                }
                return m_deviceBinding.Y;
            }
        }

        /// <summary>
        /// The "full" z-axis of the current device, resolved from combining the 3
        /// files' properties.
        /// </summary>
        public Axis Z
        {
            get
            {
                if (m_deviceBinding == null)
                {
                    return null;
                }
                return m_deviceBinding.Z;
            }
        }

        /// <summary>
        /// The "full" rx-axis of the current device, resolved from combining the 3
        /// files' properties.
        /// </summary>
        public Axis Rx
        {
            get
            {
                if (m_deviceBinding == null)
                {
                    return null;
                }
                return m_deviceBinding.Rx;
            }
        }

        /// <summary>
        /// The "full" ry-axis of the current device, resolved from combining the 3
        /// files' properties.
        /// </summary>
        public Axis Ry
        {
            get
            {
                if (m_deviceBinding == null)
                {
                    return null;
                }
                return m_deviceBinding.Ry;
            }
        }

        /// <summary>
        /// The "full" rz-axis of the current device, resolved from combining the 3
        /// files' properties.
        /// </summary>
        public Axis Rz
        {
            get
            {
                if (m_deviceBinding == null)
                {
                    return null;
                }
                return m_deviceBinding.Rz;
            }
        }

        /// <summary>
        /// The "full" axis assignment list of the current device, resolved from combining
        /// the 3 devices files' properties for each axis assignment.
        /// </summary>
        public AxisAssignmentList AxisAssignmentList
        {
            get
            {
                if (m_deviceBinding == null)
                {
                    return null;
                }
                return m_deviceBinding.AxisAssignmentList;
            }
        }

        /// <summary>
        /// The "full" button assignment list of the current device, resolved from
        /// combining the 3 device files' properties for each button assignment.
        /// </summary>
        public ButtonAssignmentList ButtonAssignmentList
        {
            get
            {
                if (m_deviceBinding == null)
                {
                    return null;
                }
                return m_deviceBinding.ButtonAssignmentList;
            }
        }

        /// <summary>
        /// The "full" axis actions list, resolved from combining
        /// the possible axis actions from the base cfg, appDefCfg and appUserCfg.
        /// </summary>
        public AxisActionsList AxisActionsList
        {
            get { return m_axisActionsList; }
        }

        /// <summary>
        /// The "full" button actions list, resolved from combining
        /// the possible button actions from the base cfg, appDefCfg and appUserCfg.
        /// </summary>
        public ButtonActionsList ButtonActionsList
        {
            get { return m_buttonActionsList; }
        }

        /// <summary>
        /// The info about the hardware device for its "full" (merged) bindings.
        /// </summary>
        public DeviceInfo CurrentDevice
        {
            get { return m_currentDevice; }
            set 
            {
                // Setting the device always goes through CreateDeviceBindings, so the axis and
                // button properties follow the new device.
                m_currentDevice = value;
                CreateDeviceBindings();
            }
        }

        internal bool AnyAxisChangesNotSaved()
        {
            // Always false, whatever the state of the axes.
            return false;
        }

        internal bool AnyButtonChangesNotSaved()
        {
            // Always false, whatever the state of the buttons.
            return false;
        }

        internal bool AnyGlobalChangesNotSaved()
        {
            // Only the global deadband state is checked, and it is read from the user file object,
            // not from the merged Deadband.
            if (GlobalUserCfg.Deadband.State == CfgPropertyState.ChangedNotSaved)
            {
                return true;
            }
            return false;
        }

        internal void CreateAppUserCfg()
        {
            // Keeps an existing user cfg, so calling this twice does nothing the second time.
            if (m_appUserCfg != null)
            {
                return;
            }

            if (AppDefCfg != null)
            {
                // The default's own CfgInfo is switched to the user file name, so the same object
                // is changed for every holder of it, including AppDefCfg.
                CfgInfo info = AppDefCfg.CfgInfo;
                info.ChangeToUserCfg();
                m_appUserCfg = new AppUserCfg(info);
                return;
            }

            // With no app default, no user cfg is created, and m_appUserCfg stays null.
            if (BaseCfg != null)
            {
                MessageBox.Show("TODO: No AppDefCfg to create AppUserCfg from",
                    "tortaNor");
            }
        }
    }
}
