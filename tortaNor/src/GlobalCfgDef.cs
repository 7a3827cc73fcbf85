using System;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Threading;

namespace _tortaNor
{
    //-----------------------------------------------------------------
    // Fields OverallScale, Deadband and ResponseCurve represents double numbers.
    // In all cases, the value in the xml is locale specific and therefore, the decimal is a comma or a period
    // depending on Language Region.

    // The value is trimmed and interpretend as a floating point number. If the value is invalid then
    // the field turns empty.
    //---------------------------------------
    // Structure of value:
    //---------------------------------------
    //doube value

    //---------------------------------------
    // Types: double
    //---------------------------------------
    //double - floating point number.

    public class OverallScale : DoubleWithState
    {
        public OverallScale()
        {
            // Overall scale defaults to 1.0, so with no setting, input is not rescaled. Deadband
            // and ResponseCurve have no default value of their own.
            Value = 1.0f;
        }

        public OverallScale(string text, CfgPropertyState state)
        {
            Parse(text, state);
        }

        /// <summary>
        /// Hides the base Parse so calls can be chained and return the derived type.
        /// </summary>
        new public OverallScale Parse(string text, CfgPropertyState state)
        {
            base.Parse(text, state);
            return this;
        }
    }

    /// <summary>
    /// Device reporting threshold.
    /// </summary>
    // Fields OverallScale, Deadband and ResponseCurve represents double numbers.
    // In all cases, the value in the xml is locale specific and therefore, the decimal is a comma or a period
    // depending on Language Region.

    // The value is trimmed and interpretend as a floating point number. If the value is invalid then
    // the field turns empty.
    //---------------------------------------
    // Structure of value:
    //---------------------------------------
    //doube value

    //---------------------------------------
    // Types: double
    //---------------------------------------
    //double - floating point number.
    public class Deadband : DoubleWithState
    {
        public Deadband()
        {
        }

        public Deadband(string text, CfgPropertyState state)
        {
            Parse(text, state);
        }

        new public Deadband Parse(string text, CfgPropertyState state)
        {
            base.Parse(text, state);
            return this;
        }
    }

    /// <summary>
    /// Device response curve. That value can be positive or negative.
    /// </summary>
    // Fields OverallScale, Deadband and ResponseCurve represents double numbers.
    // In all cases, the value in the xml is locale specific and therefore, the decimal is a comma or a period
    // depending on Language Region.

    // The value is trimmed and interpretend as a floating point number. If the value is invalid then
    // the field turns empty.
    //---------------------------------------
    // Structure of value:
    //---------------------------------------
    //doube value

    //---------------------------------------
    // Types: double
    //---------------------------------------
    //double - floating point number.
    public class ResponseCurve : DoubleWithState
    {
        public ResponseCurve() { }

        public ResponseCurve(string text, CfgPropertyState state)
        {
            Parse(text, state);
        }

        new public ResponseCurve Parse(string text, CfgPropertyState state)
        {
            base.Parse(text, state);
            return this;
        }
    }

    /// <summary>
    /// Machine-wide defaults read from Global_Def.xml in the installed home directory. Only
    /// elements present in the file change the built-in values, and those are marked
    /// FromDefaultCfg.
    /// </summary>
    public class GlobalDefCfg : GlobalCfg
    {
        public GlobalDefCfg()
        {
            try
            {
                // Every field gets a value before the file is read, so a failed load still leaves
                // non-null settings.
                OverallScale = new OverallScale();
                Deadband = new Deadband();
                ResponseCurve = new ResponseCurve();
                SystrayIcon = new BoolWithState();
                LogLevel = new UIntWithState(0, CfgPropertyState.Missing);
                LEDsEnabled = new BoolWithState(true, CfgPropertyState.Missing);
                OSDEnabled = new BoolWithState(true, CfgPropertyState.Missing);
                FileName = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\dravaNo\\obviRoWare", "Home Directory", "").ToString() + "Cfg\\Global_Def.xml";
                // Load also throws for bad XML. That error lands in the general catch below, which
                // shows it and leaves the built-in values.
                xmlDocument.Load(FileName);

                XmlNode node;
                node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/OverallScale", namespaceManager);
                if (node != null)
                    OverallScale.Parse(node.InnerText, CfgPropertyState.FromDefaultCfg);

                node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/Deadband", namespaceManager);
                if (node != null)
                    Deadband.Parse(node.InnerText, CfgPropertyState.FromDefaultCfg);

                node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/ResponseCurve", namespaceManager);
                if (node != null)
                    ResponseCurve.Parse(node.InnerText, CfgPropertyState.FromDefaultCfg);

                node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/SystrayIcon", namespaceManager);
                if (node != null)
                    SystrayIcon.Parse(node.InnerText, CfgPropertyState.FromDefaultCfg);

                node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/LogLevel", namespaceManager);
                if (node != null)
                    LogLevel = new UIntWithState(uint.Parse(node.InnerText, System.Globalization.NumberStyles.HexNumber), CfgPropertyState.FromDefaultCfg);

                node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/LEDsEnabled", namespaceManager);
                if (node != null)
                    LEDsEnabled.Parse(node.InnerText, CfgPropertyState.FromDefaultCfg);

                node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/OnScreenDisplayEnabled", namespaceManager);
                if (node != null)
                    OSDEnabled.Parse(node.InnerText, CfgPropertyState.FromDefaultCfg);
            }
            catch (FileNotFoundException e)
            {
                MessageBox.Show("GlobalDefCfg:  Missing required Global Settings file: " + e.Message, "tortaNor");
            }
            catch (FormatException e)
            {
                // do not have a Stack Trace because result is dependent on currently
                // installed files.
                MessageBox.Show("GlobalDefCfg: Invalid number format: " + e.Message, "tortaNor");
            }
            // Catching NullReference separately to check for a null node.
            catch (NullReferenceException e)
            {
                MessageBox.Show("GlobalDefCfg: Missing element: " + e.Message, "tortaNor");
            }
            catch (Exception e)
            {
                MessageBox.Show("GlobalDefCfg: Exception: " + e.Message, "tortaNor");
            }
        }
    } // class GlobalDefCfg

    /// <summary>
    /// Per-user overrides read from Global_User.xml under the user's application data folder.
    /// Settings found are marked FromUserCfg; those not found stay Missing.
    /// </summary>
    public class GlobalUserCfg : GlobalCfg
    {
        public GlobalUserCfg()
        {
            try
            {
                OverallScale = new OverallScale();
                Deadband = new Deadband();
                ResponseCurve = new ResponseCurve();
                SystrayIcon = new BoolWithState();
                LogLevel = new UIntWithState(0, CfgPropertyState.Missing);
                LEDsEnabled = new BoolWithState(true, CfgPropertyState.Missing);
                OSDEnabled = new BoolWithState(true, CfgPropertyState.Missing);
                Culture = null;
                DefaultGUI = null;

                FileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + string.Format("\\dravaNo\\obviRoWare\\Cfg\\Global_User.xml");
                const int maxRetries = 2;
                // A locked or half-written file is retried once after 200 ms. If both attempts
                // fail, the loop ends with no document, and reading DocumentElement below throws
                // NullReferenceException.
                for (int attempt = 0; attempt < maxRetries; ++attempt)
                {
                    try
                    {
                        xmlDocument.Load(FileName);
                        break;
                    }
                    catch (DirectoryNotFoundException)
                    {
                        // Having no user file is normal. The constructor returns with all settings
                        // Missing and shows no message.
                        return;
                    }
                    catch (FileNotFoundException)
                    {
                        return;
                    }
                    catch (IOException)    // If the file gets clobbered while trying to open it, then pause and try again.
                    {
                        Thread.Sleep(200);
                        continue;
                    }
                }
                XmlNode node;

                //------
                // OverallScale
                node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/OverallScale", namespaceManager);
                if (node != null)
                    OverallScale.Parse(node.InnerText, CfgPropertyState.FromUserCfg);

                //------
                // Deadband
                node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/Deadband", namespaceManager);
                if (node != null)
                    Deadband.Parse(node.InnerText, CfgPropertyState.FromUserCfg);

                //------
                // ResponseCurve
                node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/ResponseCurve", namespaceManager);
                if (node != null)
                    ResponseCurve.Parse(node.InnerText, CfgPropertyState.FromUserCfg);

                //------
                // SystrayIcon
                node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/SystrayIcon", namespaceManager);
                if (node != null)
                    SystrayIcon.Parse(node.InnerText, CfgPropertyState.FromUserCfg);

                node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/LogLevel", namespaceManager);
                if (node != null)
                    LogLevel.Parse(node.InnerText, CfgPropertyState.FromUserCfg);

                node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/LEDsEnabled", namespaceManager);
                if (node != null)
                    LEDsEnabled.Parse(node.InnerText, CfgPropertyState.FromUserCfg);

                node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/OnScreenDisplayEnabled", namespaceManager);
                if (node != null)
                    OSDEnabled.Parse(node.InnerText, CfgPropertyState.FromUserCfg);

                node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/Culture", namespaceManager);
                if (node != null)
                    Culture = node.InnerText;

                node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/DefaultGUI", namespaceManager);
                if (node != null)
                    DefaultGUI = node.InnerText;
            }
            catch (DirectoryNotFoundException)
            {
                // {Not translatable}
            }
            catch (FileNotFoundException)
            {
                // {Not translatable}
            }
            catch (FormatException e)
            {
                MessageBox.Show("GlobalUserCfg: Invalid number format: " + e.Message, "tortaNor");
            }
            catch (NullReferenceException e)   // separate so we can check whether it's the node or something else null
            {
                MessageBox.Show("GlobalUserCfg: Missing element: " + e.Message, "tortaNor");
            }
            catch (Exception e)
            {
                MessageBox.Show("GlobalUserCfg: Exception: " + e.Message, "tortaNor");
            }
        }

        /// <summary>
        /// Writes the settings back into the loaded document so unknown elements are kept. Missing
        /// settings are removed, FromUserCfg settings are written, and FromDefaultCfg settings are
        /// left as they are in the file.
        /// </summary>
        internal void Save()
        {
            // {Not translatable}
            string fileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + string.Format("\\dravaNo\\obviRoWare\\Cfg\\Global_User.xml");

            try
            {
                // If no user file was loaded, a new empty root is created first so the lookups
                // below have a document to work in.
                if (xmlDocument.DocumentElement == null)
                {
                    // {Not translatable}
                    xmlDocument.LoadXml(@"<?xml version='1.0' encoding='UTF-8' standalone='no'?><Global Default='false' xmlns=''></Global>");
                }

                XmlNode settingsNode;
                // The search spans the whole document, but new elements are appended under this
                // Settings node, so later lookups find them.
                settingsNode = xmlDocument.DocumentElement.SelectSingleNode("//Settings", namespaceManager);
                if (settingsNode == null)
                    // {Not translatable}
                    settingsNode = xmlDocument.DocumentElement.AppendChild(xmlDocument.CreateElement("Settings", ""));

                // ------------------- OverallScale ------------------
                // Delete if value doesn't exist
                if (OverallScale.State == CfgPropertyState.Missing)
                {
                    XmlNode node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/OverallScale", namespaceManager);
                    // RemoveChild needs the node to be a direct child of Settings; one found
                    // elsewhere in the document throws.
                    if (node != null)
                        // {Not translatable}
                        settingsNode.RemoveChild(node);
                }

                // case 1: value exist in User scope.
                if (OverallScale.State == CfgPropertyState.FromUserCfg)
                {
                    XmlNode node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/OverallScale", namespaceManager);
                    if (node == null)
                        // {Not translatable}
                        node = settingsNode.AppendChild(xmlDocument.CreateElement("OverallScale", ""));
                    node.InnerText = OverallScale.ToString();
                }

                // ------------------- Deadband------------------
                // Delete if value doesn't exist
                if (Deadband.State == CfgPropertyState.Missing)
                {
                    XmlNode node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/Deadband", namespaceManager);
                    if (node != null)
                        // {Not translatable}
                        settingsNode.RemoveChild(node);
                }

                // case 1: value exist in User scope.
                if (Deadband.State == CfgPropertyState.FromUserCfg)
                {
                    XmlNode node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/Deadband", namespaceManager);
                    if (node == null)
                        // {Not translatable}
                        node = settingsNode.AppendChild(xmlDocument.CreateElement("Deadband", ""));
                    node.InnerText = Deadband.ToString();
                }

                // ------------------- ResponseCurve ------------------
                // Delete if value doesn't exist
                if (ResponseCurve.State == CfgPropertyState.Missing)
                {
                    XmlNode node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/ResponseCurve", namespaceManager);
                    if (node != null)
                        // {Not translatable}
                        settingsNode.RemoveChild(node);
                }

                // case 1: value exist in User scope.
                if (ResponseCurve.State == CfgPropertyState.FromUserCfg)
                {
                    XmlNode node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/ResponseCurve", namespaceManager);
                    if (node == null)
                        // {Not translatable}
                        node = settingsNode.AppendChild(xmlDocument.CreateElement("ResponseCurve", ""));
                    node.InnerText = ResponseCurve.ToString();
                }

                // ------------------- SystrayIcon ------------------
                // Delete if value doesn't exist
                if (SystrayIcon.State == CfgPropertyState.Missing)
                {
                    XmlNode node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/SystrayIcon", namespaceManager);
                    if (node != null)
                        // {Not translatable}
                        settingsNode.RemoveChild(node);
                }

                // case 1: value exist in User scope.
                if (SystrayIcon.State == CfgPropertyState.FromUserCfg)
                {
                    XmlNode node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/SystrayIcon", namespaceManager);
                    if (node == null)
                        // {Not translatable}
                        node = settingsNode.AppendChild(xmlDocument.CreateElement("SystrayIcon", ""));
                    node.InnerText = SystrayIcon.ToString();
                }

                if (LogLevel.State == CfgPropertyState.Missing)
                {
                    XmlNode node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/LogLevel", namespaceManager);
                    if (node != null)
                        // {Not translatable}
                        settingsNode.RemoveChild(node);
                }

                // case 1: value exist in User scope.
                if (LogLevel.State == CfgPropertyState.FromUserCfg)
                {
                    XmlNode node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/LogLevel", namespaceManager);
                    if (node == null)
                        // {Not translatable}
                        node = settingsNode.AppendChild(xmlDocument.CreateElement("LogLevel", ""));
                    node.InnerText = LogLevel.ToString();
                }

                if (LEDsEnabled.State == CfgPropertyState.Missing)
                {
                    XmlNode node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/LEDsEnabled", namespaceManager);
                    if (node != null)
                        // {Not translatable}
                        settingsNode.RemoveChild(node);
                }

                // case 1: value exist in User scope.
                if (LEDsEnabled.State == CfgPropertyState.FromUserCfg)
                {
                    XmlNode node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/LEDsEnabled", namespaceManager);
                    if (node == null)
                        // {Not translatable}
                        node = settingsNode.AppendChild(xmlDocument.CreateElement("LEDsEnabled", ""));
                    node.InnerText = LEDsEnabled.ToString();
                }

                if (OSDEnabled.State == CfgPropertyState.Missing)
                {
                    XmlNode node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/OnScreenDisplayEnabled", namespaceManager);
                    if (node != null)
                        // {Not translatable}
                        settingsNode.RemoveChild(node);
                }

                // case 1: value exist in User scope.
                if (OSDEnabled.State == CfgPropertyState.FromUserCfg)
                {
                    XmlNode node = xmlDocument.DocumentElement.SelectSingleNode("//Settings/OnScreenDisplayEnabled", namespaceManager);
                    if (node == null)
                        // {Not translatable}
                        node = settingsNode.AppendChild(xmlDocument.CreateElement("OnScreenDisplayEnabled", ""));
                    node.InnerText = OSDEnabled.ToString();
                }

                // Culture and DefaultGUI are never written, so only values already in the loaded
                // document survive a save.
                xmlDocument.Save(fileName);
            }

            catch (Exception exception)
            {
                MessageBox.Show("GlobalUserCfg.Save: Exception: " + exception.Message, "tortaNor");
            }

            // Checked even after an exception, so a failed first save can show two messages.
            if (!File.Exists(fileName))
            {
                MessageBox.Show("Error writing global user profile: " + fileName + " File doesn't exist", "tortaNor");
            }
        }
    } // class GlobalUserCfg
} // namespace _tortaNor
