using System;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

namespace _tortaNor
{
    /// <summary>
    /// Maintains a list of the current Cfg (currently edited Cfg instance),
    /// the current device info, and the currently selected axis.
    /// </summary>
    class CurrentData {

        public event EventHandler<CurrentDataEventArgs> CfgChanged;
        protected virtual void OnCfgChanged(CurrentDataEventArgs e)
        {
            // While RaiseCurrentDataChangedEvents is false, changes are applied silently and are
            // not queued for later.
            if (!m_bRaiseCurrentDataChangedEvents)
                return;

            // Copying to a local keeps a handler that unsubscribes concurrently from causing a
            // null call.
            EventHandler<CurrentDataEventArgs> handler = CfgChanged;
            if (handler != null)
                handler(this, e);
        }
        public event EventHandler<CurrentDataEventArgs> DeviceInfoChanged;
        protected virtual void OnDeviceInfoChanged(CurrentDataEventArgs e)
        {
            if (!m_bRaiseCurrentDataChangedEvents)
                return;

            EventHandler<CurrentDataEventArgs> handler = DeviceInfoChanged;
            if (handler != null)
                handler(this, e);
        }

        private bool m_bRaiseCurrentDataChangedEvents = true;

        /// <summary>
        /// The currently open Cfg
        /// </summary>
        private Cfg m_cfg;
        public Cfg Cfg {
            get { return m_cfg;  }
            set
            {
                m_cfg = value;
                if (m_cfg != null) {
                    // The device selection is pushed into the new Cfg before the axis is chosen,
                    // so UpdateAxis and the handlers see a consistent pair.
                    m_cfg.CurrentDevice = m_deviceInfo;
                }
                UpdateAxis();

                // Notify.
                // Unlike DeviceInfo, this raises the event even when the same Cfg is assigned
                // again.
                OnCfgChanged(new CurrentDataEventArgs(m_cfg, m_deviceInfo));
            }
        }
        /// <summary>
        /// The info of the currently selected device
        /// </summary>
        private DeviceInfo m_deviceInfo;
        public DeviceInfo DeviceInfo
        {
            get { return m_deviceInfo;  }
            set
            {
                DeviceInfo tempDeviceInfo = m_deviceInfo;
                m_deviceInfo = value;

                if (m_cfg != null) {
                    m_cfg.CurrentDevice = m_deviceInfo;
                }

                // If changed, update the axis and notify.
                if (tempDeviceInfo != m_deviceInfo) {
                    UpdateAxis();

                    // Notify.
                    OnDeviceInfoChanged(new CurrentDataEventArgs(m_cfg, m_deviceInfo));
                }
            }
        }

        /// <summary>
        /// The currently selected axis
        /// </summary>
        private Axis m_axis;
        public Axis Axis{
            get { return m_axis; }
            set { m_axis = value; }
        }

        // Select the last-used axis data object (as per the user's last
        // selection in the Axis dropdown box).
        private void UpdateAxis()
        {
            if (m_cfg == null) {
                m_axis = null;
            } else {
                if (m_deviceInfo == null) {
                    // No current device selection, use the xml settings.
                    Device settingsDevice = m_cfg.FullDeviceList.SettingsDevice;
                    if (settingsDevice != null) {
                        // The indexer returns null for an unknown name, and the result is
                        // dereferenced without a check.
                        m_axis = m_cfg.FullDeviceList[settingsDevice.Name].AxisList.Select(new InputActionID(Properties.Settings.Default.LastAxisActionID, CfgPropertyState.Missing));
                    } else {
                        // Falls back to the first device and assumes the list is not empty; an
                        // empty list throws ArgumentOutOfRangeException.
                        m_axis = m_cfg.FullDeviceList[0].AxisList.Select(new InputActionID(Properties.Settings.Default.LastAxisActionID, CfgPropertyState.Missing));
                    }
                } else {
                    m_axis = m_cfg.FullDeviceList[m_deviceInfo.Name].AxisList.Select(new InputActionID(Properties.Settings.Default.LastAxisActionID, CfgPropertyState.Missing));
                }
            }
        }

        public Boolean RaiseCurrentDataChangedEvents {
            get { return m_bRaiseCurrentDataChangedEvents; }
            set { m_bRaiseCurrentDataChangedEvents = value; }
        }
    }
}
