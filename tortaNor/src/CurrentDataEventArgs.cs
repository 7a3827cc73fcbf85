using System;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

namespace _tortaNor
{
    /// <summary>
    /// Packages up the new cfg and the new device that was just
    /// selected from the UI.
    /// </summary>
    public class CurrentDataEventArgs : EventArgs
    {
        private Cfg m_cfg;
        private DeviceInfo m_deviceInfo;

        public CurrentDataEventArgs(Cfg cfg, DeviceInfo deviceInfo)
        {
            this.m_cfg = cfg;
            this.m_deviceInfo = deviceInfo;
        }

        public Cfg Cfg
        {
            get { return m_cfg; }
        }

        public DeviceInfo DeviceInfo
        {
            get { return m_deviceInfo; }
        }
    }
}
