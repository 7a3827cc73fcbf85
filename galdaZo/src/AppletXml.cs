/*
 * Reads one applet description file into plain properties for Applet to interpret. The constructor
 * loads the file, finds the element named after the current UI culture anywhere in the document
 * (falling back to en-US), and reads its children. Label, Icon, IconSelected and ToolTip are
 * required. Command, LocaleSpecificCommand, OpenURL, Arguments and four registry groups are
 * optional. Each registry group that is present sets its flag and records an optional Key and
 * Value. Every error is shown in a message box and stops parsing, so the object may be left partly
 * filled instead of throwing.
 */
using System;
using System.Xml;
using System.IO;
using System.Threading;

namespace _galdaZo
{
    public class AppletXml : BaseXml
    {
        private string label;
        private string iconFileName;
        private string iconSelectedFileName;
        private string toolTip;
        private string command;
        private string localeSpecificCommand;
        private string openURL;
        private string arguments;
        /// <summary>
        /// Each of the four flags is true exactly when its group element exists, even if the Key or
        /// Value child is missing. A missing child leaves that key string null.
        /// </summary>
        private bool pathReg;
        private string pathRegKey;
        private string pathRegValue;
        private bool argPrefixPathReg;
        private string argPrefixPathRegKey;
        private string argPrefixPathRegValue;
        private bool hklmsPathReg;
        private string hklmsPathRegKey;
        private string hklmsPathRegValue;
        private bool hklmsArgPrefixPathReg;
        private string hklmsArgPrefixPathRegKey;
        private string hklmsArgPrefixPathRegValue;

        public AppletXml(string fileName)
        {
            try
            {
                // Load failures other than a missing file, such as malformed XML or a missing
                // directory, fall to the last catch, which shows them, and leave every property
                // null.
                this.xmlDocument.Load(fileName);

                // Try to find the OS Language to get the right element
                XmlNode appletLanguage = xmlDocument.DocumentElement.SelectSingleNode("//"
                    + Thread.CurrentThread.CurrentUICulture.ToString(), namespaceManager);

                // If the OS Locale are not define, try to get the element in US English
                if (appletLanguage == null)
                    appletLanguage = xmlDocument.DocumentElement.SelectSingleNode("//en-US",namespaceManager);
                                
                // If neither the culture element nor en-US exists, appletLanguage is null and this
                // first lookup throws NullReferenceException, which is reported as a missing
                // element. The "//" search takes the first element of that name at any depth.
                // Unprefixed names, as used here and below, match only elements in no namespace.
                XmlNode labelNode = appletLanguage.SelectSingleNode("Label" ,namespaceManager);
                XmlNode iconFileNameNode = appletLanguage.SelectSingleNode("Icon" ,namespaceManager);
                XmlNode iconSelectedFileNameNode = appletLanguage.SelectSingleNode("IconSelected" ,namespaceManager);
                XmlNode toolTipNode = appletLanguage.SelectSingleNode("ToolTip" ,namespaceManager);
                // Optional nodes are fetched here and tested for null below, so their absence is
                // not an error.
                XmlNode commandNode = appletLanguage.SelectSingleNode("Command" ,namespaceManager);
                XmlNode localeSpecificCommandNode = appletLanguage.SelectSingleNode("LocaleSpecificCommand" ,namespaceManager);
                XmlNode openURLNode = appletLanguage.SelectSingleNode("OpenURL" ,namespaceManager);
                XmlNode argumentsNode = appletLanguage.SelectSingleNode("Arguments" ,namespaceManager);
                XmlNode pathRegNode = appletLanguage.SelectSingleNode("PathReg" ,namespaceManager);
                XmlNode argPrefixPathRegNode = appletLanguage.SelectSingleNode("ArgPrefixPathReg" ,namespaceManager);
                XmlNode hklmsPathRegNode = appletLanguage.SelectSingleNode("HKLMSPathReg" ,namespaceManager);
                XmlNode hklmsArgPrefixPathRegNode = appletLanguage.SelectSingleNode("HKLMSArgPrefixPathReg" ,namespaceManager);
                

                // These four assignments have no null check. A missing Label, Icon, IconSelected
                // or ToolTip throws NullReferenceException, and properties assigned before it keep
                // their values. For example, with no ToolTip element, Label and both icon names
                // are set but nothing after them is.
                Label = labelNode.InnerText;
                IconFileName = iconFileNameNode.InnerText;
                IconSelectedFileName = iconSelectedFileNameNode.InnerText;
                ToolTip = toolTipNode.InnerText;

                // InnerText of an empty element is an empty string, not null. Only an absent
                // element leaves the property null, which is the test Applet uses to choose
                // between its steps.
                if(commandNode != null)
                {
                    Command = commandNode.InnerText;
                }
                if (localeSpecificCommandNode != null)
                {
                    LocaleSpecificCommand = localeSpecificCommandNode.InnerText;
                }
                if (openURLNode != null)
                {
                    OpenURL = openURLNode.InnerText;
                }
                if (argumentsNode != null)
                {
                    Arguments = argumentsNode.InnerText;
                }

                // Key and Value are direct child elements of PathReg. PathRegKey is the full key
                // path, root hive included, that Applet hands to Registry.GetValue.
                if (pathRegNode != null)
                {
                    PathReg = true;
                    XmlNode pathRegKeyNode = pathRegNode.SelectSingleNode("Key", namespaceManager);
                    XmlNode pathRegValueNode = pathRegNode.SelectSingleNode("Value", namespaceManager);
                    if (pathRegKeyNode != null)
                    {
                        PathRegKey = pathRegKeyNode.InnerText;
                    }
                    if (pathRegValueNode != null)
                    {
                        PathRegValue = pathRegValueNode.InnerText;
                    }
                }

                // ArgPrefixPathReg has the same shape, and Applet prepends its value to Arguments.
                if (argPrefixPathRegNode != null)
                {
                    ArgPrefixPathReg = true;
                    XmlNode argPrefixPathRegKeyNode = argPrefixPathRegNode.SelectSingleNode("Key", namespaceManager);
                    XmlNode argPrefixPathRegValueNode = argPrefixPathRegNode.SelectSingleNode("Value", namespaceManager);
                    if (argPrefixPathRegKeyNode != null)
                    {
                        ArgPrefixPathRegKey = argPrefixPathRegKeyNode.InnerText;
                    }
                    if (argPrefixPathRegValueNode != null)
                    {
                        ArgPrefixPathRegValue = argPrefixPathRegValueNode.InnerText;
                    }
                }
                // For the two HKLMS groups the Key is relative. Applet puts the local machine
                // SOFTWARE path in front of it, with the Wow6432Node path as a fallback.
                if (hklmsPathRegNode != null)
                {
                    HKLMSPathReg = true;
                    XmlNode hklmsPathRegKeyNode = hklmsPathRegNode.SelectSingleNode("Key", namespaceManager);
                    XmlNode hklmsPathRegValueNode = hklmsPathRegNode.SelectSingleNode("Value", namespaceManager);
                    if (hklmsPathRegKeyNode != null)
                    {
                        HKLMSPathRegKey = hklmsPathRegKeyNode.InnerText;
                    }
                    if (hklmsPathRegValueNode != null)
                    {
                        HKLMSPathRegValue = hklmsPathRegValueNode.InnerText;
                    }
                }
                // Same layout as HKLMSPathReg, and Applet uses the result as an argument prefix.
                if (hklmsArgPrefixPathRegNode != null)
                {
                    HKLMSArgPrefixPathReg = true;
                    XmlNode hklmsArgPrefixPathRegKeyNode = hklmsArgPrefixPathRegNode.SelectSingleNode("Key", namespaceManager);
                    XmlNode hklmsArgPrefixPathRegValueNode = hklmsArgPrefixPathRegNode.SelectSingleNode("Value", namespaceManager);
                    if (hklmsArgPrefixPathRegKeyNode != null)
                    {
                        HKLMSArgPrefixPathRegKey = hklmsArgPrefixPathRegKeyNode.InnerText;
                    }
                    if (hklmsArgPrefixPathRegValueNode != null)
                    {
                        HKLMSArgPrefixPathRegValue = hklmsArgPrefixPathRegValueNode.InnerText;
                    }
                }
            }
            catch (FileNotFoundException exception)
            {
                // A missing applet file is only reported. The caller still gets an object whose
                // strings are null and whose flags are false, and ControlXml goes on to build an
                // Applet from it.
                System.Windows.Forms.MessageBox.Show("AppletXml:  Missing XML file: " + exception.Message, "galdaZo");
            }
            catch (FormatException exception)
            {
                System.Windows.Forms.MessageBox.Show("AppletXml: Invalid format: " + exception.Message);
            }
            catch (NullReferenceException exception)
            {
                System.Windows.Forms.MessageBox.Show("AppletXml: Missing element: " + exception.Message);
            }
            catch (Exception exception)
            {
                // Because every exception type ends up caught, the constructor never throws.
                // Callers can tell a failed load from a good one only by null properties.
                System.Windows.Forms.MessageBox.Show("AppletXml: " + exception.Message, "galdaZo");
            }
        }

        public string Label
        {
            get { return label; }
            set { label = value; }
        }
        /// <summary>
        /// A path relative to the install directory, which Applet prepends.
        /// </summary>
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
        
        /// <summary>
        /// Relative to the locale folder that Applet builds from the home directory and the UI
        /// culture, not to the install directory.
        /// </summary>
        public string LocaleSpecificCommand
        {
            get { return localeSpecificCommand; }
            set { localeSpecificCommand = value; }
        }
        
        public string OpenURL
        {
            get { return openURL; }
            set { openURL = value; }
        }

        public string Arguments
        {
            get { return arguments; }
            set { arguments = value; }
        }
        public bool PathReg
        {
            get { return pathReg; }
            set { pathReg = value; }
        }
        public string PathRegKey
        {
            get { return pathRegKey; }
            set { pathRegKey = value; }
        }
        public string PathRegValue
        {
            get { return pathRegValue; }
            set { pathRegValue = value; }
        }
        public bool ArgPrefixPathReg
        {
            get { return argPrefixPathReg; }
            set { argPrefixPathReg = value; }
        }
        public string ArgPrefixPathRegKey
        {
            get { return argPrefixPathRegKey; }
            set { argPrefixPathRegKey = value; }
        }
        public string ArgPrefixPathRegValue
        {
            get { return argPrefixPathRegValue; }
            set { argPrefixPathRegValue = value; }
        }
        public bool HKLMSPathReg
        {
            get { return hklmsPathReg; }
            set { hklmsPathReg = value; }
        }
        public string HKLMSPathRegKey
        {
            get { return hklmsPathRegKey; }
            set { hklmsPathRegKey = value; }
        }
        public string HKLMSPathRegValue
        {
            get { return hklmsPathRegValue; }
            set { hklmsPathRegValue = value; }
        }
        public bool HKLMSArgPrefixPathReg
        {
            get { return hklmsArgPrefixPathReg; }
            set { hklmsArgPrefixPathReg = value; }
        }
        public string HKLMSArgPrefixPathRegKey
        {
            get { return hklmsArgPrefixPathRegKey; }
            set { hklmsArgPrefixPathRegKey = value; }
        }
        public string HKLMSArgPrefixPathRegValue
        {
            get { return hklmsArgPrefixPathRegValue; }
            set { hklmsArgPrefixPathRegValue = value; }
        }
    }
}
