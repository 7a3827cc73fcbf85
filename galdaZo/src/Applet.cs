/*
 * Turns one parsed applet description into a launch entry. The constructor copies the display data
 * from an AppletXml and puts the install directory in front of both icon paths. It then settles
 * Command, Arguments and WorkingDirectory in a fixed sequence: the plain command, then the
 * locale-specific command, then the URL, then up to four registry lookups that prepend a directory
 * or argument prefix. Position and the enabled flag come from the control file and are kept here,
 * so ControlXml can filter, order and save the list.
 */
using System;
using Microsoft.Win32;
using System.Threading;

namespace _galdaZo
{
    public class Applet
    {
        private string appletFileName;
        private int position;
        private bool enabled;
        private string label;
        private string iconFileName;
        private string iconSelectedFileName;
        private string toolTip;
        private string command;
        private string arguments;
        private string pathReg;
        /// <summary>
        /// Starts as the install directory and is replaced by the locale folder or a registry-read
        /// path when one of those steps runs.
        /// </summary>
        private string workingDirectory;

        public Applet(AppletXml appletXml, string appletFileName, int position, string _galdaZoDir, bool enabled)
        {
            AppletFileName = appletFileName;

            Label = appletXml.Label;
            IconFileName = _galdaZoDir + appletXml.IconFileName;
            IconSelectedFileName = _galdaZoDir + appletXml.IconSelectedFileName;
            ToolTip = appletXml.ToolTip;
            Position = position;
            Enabled = enabled;
            WorkingDirectory = _galdaZoDir;

            // Later steps overwrite earlier ones: OpenURL beats LocaleSpecificCommand, which beats
            // Command. If none of the three is present, Command stays null.
            if (appletXml.Command != null)
            {
                Command = appletXml.Command;
            }
            if (appletXml.Arguments != null)
            {
                Arguments = appletXml.Arguments;
            }
            if (appletXml.LocaleSpecificCommand != null)
            {
                // Nothing guards GetLocaleDir here, so a missing home-directory key throws out of
                // the constructor.
                WorkingDirectory = GetLocaleDir();
                // GetLocaleDir does not append "galdaZo\". For example, home "C:\Base\", culture
                // "de-DE" and "x.exe" give "C:\Base\de-DE\x.exe".
                Command = WorkingDirectory + appletXml.LocaleSpecificCommand;
            }
            // A URL replaces the command but leaves WorkingDirectory as it was set by the earlier
            // steps.
            if (appletXml.OpenURL != null)
            {
                Command = appletXml.OpenURL;
            }

            // A failure in a registry step, such as a missing key or a null key name, is swallowed
            // and leaves Command and WorkingDirectory as they were. A missing key makes GetValue
            // return null, so ToString throws. For example, the value "C:\Tools\" with command
            // "run.exe" gives Command "C:\Tools\run.exe" and that folder as the working directory.
            if (appletXml.PathReg == true)
            {
                try
                {
                    PathReg = Registry.GetValue(appletXml.PathRegKey, appletXml.PathRegValue, "").ToString();
                    WorkingDirectory = PathReg;
                    Command = PathReg + Command;
                }
                catch (Exception) { }
            }

            // Prepends to Arguments instead of Command. If Arguments was null, it becomes the
            // prefix alone. A missing value name yields the empty default, which adds nothing.
            if (appletXml.ArgPrefixPathReg == true)
            {
                try
                {
                    string argPrefixPathReg = Registry.GetValue(appletXml.ArgPrefixPathRegKey, appletXml.ArgPrefixPathRegValue, "").ToString();
                    Arguments = argPrefixPathReg + Arguments;
                }
                catch (Exception) { }
            }

            // The native SOFTWARE key is tried first, and only an exception sends the lookup to
            // the Wow6432Node copy. A key that exists but lacks the value returns "" and does not
            // fall back. When both PathReg and HKLMSPathReg apply, this step runs second, so its
            // prefix ends up leftmost in Command.
            if (appletXml.HKLMSPathReg == true)
            {
                try
                {
                    string hklmsBase = @"HKEY_LOCAL_MACHINE\SOFTWARE\";
                    PathReg = Registry.GetValue(hklmsBase + appletXml.HKLMSPathRegKey, appletXml.HKLMSPathRegValue, "").ToString();
                    WorkingDirectory = PathReg;
                    Command = PathReg + Command;
                }
                catch (Exception)
                {
                    try
                    {
                        string hklmswow64Base = @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\";
                        PathReg = Registry.GetValue(hklmswow64Base + appletXml.HKLMSPathRegKey, appletXml.HKLMSPathRegValue, "").ToString();
                        WorkingDirectory = PathReg;
                        Command = PathReg + Command;
                    }
                    catch (Exception) { }
                }
            }

            // Same two-key fallback as above, but the value found is prepended to Arguments.
            if (appletXml.HKLMSArgPrefixPathReg == true)
            {
                try
                {
                    string hklmsBase = @"HKEY_LOCAL_MACHINE\SOFTWARE\";
                    string hklmsArgPrefixPathReg = Registry.GetValue(hklmsBase + appletXml.HKLMSArgPrefixPathRegKey, appletXml.HKLMSArgPrefixPathRegValue, "").ToString();
                    Arguments = hklmsArgPrefixPathReg + Arguments;
                }
                catch (Exception)
                {
                    try
                    {
                        string hklmswow64Base = @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\";
                        string hklmswow64ArgPrefixPathReg = Registry.GetValue(hklmswow64Base + appletXml.HKLMSArgPrefixPathRegKey, appletXml.HKLMSArgPrefixPathRegValue, "").ToString();
                        Arguments = hklmswow64ArgPrefixPathReg + Arguments;
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Builds home directory + UI culture name + "\" from the registry value that ControlXml
        /// also reads. The culture comes from the current thread's CurrentUICulture, so it follows
        /// the UI language, not the formatting culture.
        /// </summary>
        private string GetLocaleDir()
        {
            string homeDir = Registry.GetValue(
                    "HKEY_LOCAL_MACHINE\\SOFTWARE\\dravaNo\\obviRoWare",
                        "Home Directory", "").ToString();
            string locale = Thread.CurrentThread.CurrentUICulture.ToString();
            return homeDir + locale + "\\";
        }
               

        public string AppletFileName
        {
            get { return appletFileName; }
            set { appletFileName = value; }
        }
        public int Position
        {
            get { return position; }
            set { position = value; }
        }
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public string Label
        {
            get { return label; }
            set { label = value; }
        }
        public string IconFileName
        {
            get { return iconFileName; }
            set { iconFileName = value; }
        }
        public string IconSelectedFileName
        {
            get { return iconSelectedFileName; }
            set { iconSelectedFileName = value; }
        }
        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; }
        }
        public string Command
        {
            get { return command; }
            set { command = value; }
        }
        public string Arguments
        {
            get { return arguments; }
            set { arguments = value; }
        }
        public string PathReg
        {
            get { return pathReg; }
            set { pathReg = value; }
        }
        public string WorkingDirectory
        {
            get { return workingDirectory; }
            set { workingDirectory = value; }
        }
    }
}
