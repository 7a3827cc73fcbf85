using System.Configuration;
using System.Windows;

namespace _eldaLin.Properties
{
    /// <summary>
    /// The keypad's user settings, read and written through Preferences and Numpad.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// A Preferences.eInitialPosition name.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("NextToInputCursor")]
        public string InitialPosition
        {
            get { return (string)this["InitialPosition"]; }
            set { this["InitialPosition"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0,0")]
        public Point Position
        {
            get { return (Point)this["Position"]; }
            set { this["Position"] = value; }
        }

        /// <summary>
        /// Width and height, 200x260 as in Numpad.xaml.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("200,260")]
        public Point Size
        {
            get { return (Point)this["Size"]; }
            set { this["Size"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AutoHide
        {
            get { return (bool)this["AutoHide"]; }
            set { this["AutoHide"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool HideBackground
        {
            get { return (bool)this["HideBackground"]; }
            set { this["HideBackground"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool MoveMouseOntoWindow
        {
            get { return (bool)this["MoveMouseOntoWindow"]; }
            set { this["MoveMouseOntoWindow"] = value; }
        }
    }
}
