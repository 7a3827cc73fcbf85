/*
 * Keeps the panel's per-user settings through ApplicationSettingsBase: each property reads and
 * writes the value stored under its own name and starts from the string in its DefaultSettingValue
 * attribute. All code shares one synchronized instance through Default, and as user-scoped
 * settings the values go to the user's settings store when Save is called on it.
 */
using System.Configuration;
using System.Drawing;

namespace _tortaNor.Properties
{
    /// <summary>
    /// The panel's user settings: the last profile, device, action, tab and window position.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from several threads are
        /// serialized; Default hands out this one wrapped instance.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The string passed to the indexer must equal the property name, because
        /// ApplicationSettingsBase looks the setting up by that name.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastApp
        {
            get { return (string)this["LastApp"]; }
            set { this["LastApp"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastAxisActionID
        {
            get { return (string)this["LastAxisActionID"]; }
            set { this["LastAxisActionID"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastButtonActionID
        {
            get { return (string)this["LastButtonActionID"]; }
            set { this["LastButtonActionID"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastCfg1
        {
            get { return (string)this["LastCfg1"]; }
            set { this["LastCfg1"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastCfg2
        {
            get { return (string)this["LastCfg2"]; }
            set { this["LastCfg2"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastCfg3
        {
            get { return (string)this["LastCfg3"]; }
            set { this["LastCfg3"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastCfg4
        {
            get { return (string)this["LastCfg4"]; }
            set { this["LastCfg4"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastCfg5
        {
            get { return (string)this["LastCfg5"]; }
            set { this["LastCfg5"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastCurrentDevice
        {
            get { return (string)this["LastCurrentDevice"]; }
            set { this["LastCurrentDevice"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastDevice_1
        {
            get { return (string)this["LastDevice_1"]; }
            set { this["LastDevice_1"] = value; }
        }

        /// <summary>
        /// The default "0" is turned into an int, so a first start selects tab 0.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int LastTab
        {
            get { return (int)this["LastTab"]; }
            set { this["LastTab"] = value; }
        }

        /// <summary>
        /// The default "-1, -1" is turned into a Point through its type converter, giving (-1, -1)
        /// until a position is saved.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1, -1")]
        public Point Location
        {
            get { return (Point)this["Location"]; }
            set { this["Location"] = value; }
        }
    }
}
