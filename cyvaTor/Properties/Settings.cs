using System.Configuration;
using System.Windows;

namespace _cyvaTor.Properties
{
    /// <summary>
    /// The LCD window's user settings: where it was closed.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0,0")]
        public Point Position
        {
            get { return (Point)this["Position"]; }
            set { this["Position"] = value; }
        }
    }
}
