/*
 * Holds the global settings read from configuration XML. Scale, deadband, response curve, tray
 * icon, log level, LED and on-screen display settings are wrappers that carry a load state, while
 * culture, default GUI and file path are plain strings. GlobalDefCfg and GlobalUserCfg fill these
 * from the default and user files, and the user class saves them back.
 */
namespace _tortaNor
{
    public class GlobalCfg : _galdaZo.BaseXml
    {
        /// <summary>
        /// Each property is a plain get/set over its field with no checks, and stays null until a
        /// derived constructor assigns it.
        /// </summary>
        private OverallScale overallScale;
        public OverallScale OverallScale { get { return overallScale; } set { overallScale = value; } }
        private Deadband deadband;
        public Deadband Deadband { get { return deadband; } set { deadband = value; } }
        private ResponseCurve responseCurve;
        public ResponseCurve ResponseCurve { get { return responseCurve; } set { responseCurve = value; } }
        private BoolWithState systrayIcon;
        public BoolWithState SystrayIcon { get { return systrayIcon; } set { systrayIcon = value; } }
        private UIntWithState logLevel;
        public UIntWithState LogLevel { get { return logLevel; } set { logLevel = value; } }
        private BoolWithState ledsEnabled;
        public BoolWithState LEDsEnabled { get { return ledsEnabled; } set { ledsEnabled = value; } }
        private BoolWithState osdEnabled;
        public BoolWithState OSDEnabled { get { return osdEnabled; } set { osdEnabled = value; } }
        private string culture;
        public string Culture { get { return culture; } set { culture = value; } }
        private string defaultGUI;
        public string DefaultGUI { get { return defaultGUI; } set { defaultGUI = value; } }
        private string fileName;
        public string FileName { get { return fileName; } set { fileName = value; } }
    } // class GlobalCfg
} // namespace _tortaNor
