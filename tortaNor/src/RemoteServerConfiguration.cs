/*
 * Holds the remote server settings (service name, password, enabled flag) for an editing UI, loads
 * them from a per-user XML file, saves them back, and reports edits through PropertyChanged. Two
 * RemoteServerData instances are kept. m_serverCfg holds the values being edited, m_cfgCache holds
 * the values last read from or written to the file, and IsChanged tells whether the two differ.
 * Load reads the file into the cache and then copies it into the current values through the public
 * setters, so listeners are notified. Save checks the password, writes only the settings that
 * differ from the cache (removing any that are back at their default), and refreshes the cache
 * once the file is written.
 */
namespace _tortaNor
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;

    public class RemoteServerConfiguration : IRemoteConfiguration, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// The path is built once per process, under the current user's roaming application data
        /// folder.
        /// </summary>
        private static string userXmlFileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\3Dconnexion\obviRoRemote\Server.xml";
        /// <summary>
        /// Snapshot of the file contents; it starts at the defaults, so before any Load the
        /// IsChanged comparisons are made against the defaults.
        /// </summary>
        private RemoteServerData m_cfgCache = new RemoteServerData();
        private bool m_isChanged;
        /// <summary>
        /// The values the UI edits; every public setter writes here, and this object is never
        /// replaced, only updated field by field.
        /// </summary>
        private RemoteServerData m_serverCfg = new RemoteServerData();

        public RemoteServerConfiguration()
        {
        }

        /// <summary>
        /// Returns false when the file is absent or no attempt could load it; the current values
        /// are then left as they were.
        /// </summary>
        public bool Load()
        {
            return this.ReadXML();
        }

        public bool Save()
        {
            // There is no default password: remote touch is saved as on only once one is set.
            if (Enabled && Password.Length < 3)
            {
                // With Enabled true, a two-character password such as "ab" is rejected here and
                // nothing is written; a disabled configuration is saved whatever its password
                // length.
                MessageBox.Show("The Password must be 3 or more characters", "tortaNor");
                return false;
            }
            return this.WriteXML();
        }

        public void SetDefault()
        {
            // This goes through the ServerCfg setter, so each field that changes raises
            // PropertyChanged and updates IsChanged; nothing is written until Save.
            this.ServerCfg = new RemoteServerData();
        }

        public static bool IsServerInstalled
        {
            get
            {
                // Registry.GetValue returns null only when the key is missing; an existing key
                // without this value yields the "" default, so this tests for the key.
                object value = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\dravaNo\obviRoRemote", "Home Directory", "");
                return (value != null);
            }
        }

        public bool IsChanged
        {
            get
            {
                return m_isChanged;
            }
            private set
            {
                // A request equal to the stored flag does nothing, so repeated edits don't raise
                // the event again.
                if (m_isChanged != value)
                {
                    // The requested value is only a hint: the flag is recomputed by comparing all
                    // three fields with the cache, and the event fires only when that result
                    // agrees with the request. Example: with Password and Enabled both edited,
                    // setting Password back asks for false, but Enabled still differs, so the flag
                    // stays true and no event is raised.
                    m_isChanged = (m_serverCfg != m_cfgCache);
                    if (m_isChanged == value)
                        OnPropertyChanged(new PropertyChangedEventArgs("IsChanged"));
                }
            }
        }

        public bool Default
        {
            get 
            {
                // A fresh RemoteServerData carries the defaults (machine host name, no
                // password, disabled), so this compares against those.
                return (m_serverCfg == new RemoteServerData());
            }
        }
        public string ServiceName
        {
            get
            {
                return m_serverCfg.ServiceName;
            }
            set
            {
                if (m_serverCfg.ServiceName != value)
                {
                    m_serverCfg.ServiceName = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("ServiceName"));
					// Only this field's difference is passed; the IsChanged setter then checks the
					// other fields as well. The Password and Enabled setters follow the same
					// pattern.
					IsChanged = (m_serverCfg.ServiceName != m_cfgCache.ServiceName);
                }
            }
        }
        public string Password
        {
            get
            {
                return m_serverCfg.Password;
            }
            set
            {
                if (m_serverCfg.Password != value)
                {
                    m_serverCfg.Password = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Password"));
					IsChanged = (m_serverCfg.Password != m_cfgCache.Password);
                }
            }
        }

        public bool Enabled
        {
            get
            {
                return m_serverCfg.Enabled;
            }
            set
            {
                if (m_serverCfg.Enabled != value)
                {
                    m_serverCfg.Enabled = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Enabled"));
                    IsChanged = !(m_serverCfg.Enabled == m_cfgCache.Enabled);
                }
            }
        }

        private RemoteServerData ServerCfg
        {
            get
            {
                return m_serverCfg;
            }
            set
            {
                // The values are copied through the public properties rather than by replacing
                // m_serverCfg, so each field that differs raises its own event and updates
                // IsChanged against the current cache.
                ServiceName = value.ServiceName;
                Password = value.Password;
                Enabled = value.Enabled;
            }
        }

        private bool ReadXML()
        {
            if (File.Exists(userXmlFileName))
            {
                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver, external resources such as DTDs referenced by the file are not
                // fetched while loading.
                xmlDocument.XmlResolver = null;
                XmlNamespaceManager namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);

                // Up to ten attempts are made, 200 ms apart (about two seconds at most), retrying
                // on any exception, including a parse error. If every attempt fails the loop
                // simply ends, and with nothing loaded the root check below returns false.
                for (int count = 0; count < 10; ++count)
                {
                    try
                    {
                        xmlDocument.Load(userXmlFileName);
                    }
                    catch (IOException)
                    {
                        System.Threading.Thread.Sleep(200);
                        continue;
                    }
                    catch (Exception)
                    {
                        System.Threading.Thread.Sleep(200);
                        continue;
                    }
                    break;
                }

                XmlElement root = xmlDocument.DocumentElement;
                if (root == null)
                    return false;

                // The cache is reset to the defaults so that any element missing from the file
                // falls back to its default rather than keeping a value read earlier.
                m_cfgCache = new RemoteServerData();
                    
                try
                {
                    // The XPath searches the whole document and takes the first Service/Enable
                    // match. bool.TryParse ignores case, so the "True" or "False" that WriteToXml
                    // writes reads back correctly.
                    XmlNode enableNode = xmlDocument.DocumentElement.SelectSingleNode(@"//Service/Enable", namespaceManager);
                    if (enableNode != null)
                    {
                        // Only write the setting if there is a value; one that is not a boolean
                        // keeps the default too, and Name and Password are still read.
                        bool enabled;
                        if (bool.TryParse(enableNode.InnerText, out enabled))
                            m_cfgCache.Enabled = enabled;
                    }
                    XmlNode nameNode = xmlDocument.DocumentElement.SelectSingleNode(@"//Service/Name", namespaceManager);
                    if (nameNode != null)
                    {
                        // Only write the setting if there is a value
                        if (nameNode.InnerText.Length > 0)
                            m_cfgCache.ServiceName = nameNode.InnerText;
                    }
                    XmlNode passwordNode = xmlDocument.DocumentElement.SelectSingleNode(@"//Service/Password", namespaceManager);
                    if (passwordNode != null)
                    {
                        // Only write the setting if there is a value
                        if (passwordNode.InnerText.Length > 0)
                            m_cfgCache.Password = passwordNode.InnerText;
                    }
                }
                catch(SystemException) {}

				// The read values are copied into the current ones through the ServerCfg setter,
				// which notifies each field that differs; true is returned even when some elements
				// were absent.
				ServerCfg = (RemoteServerData)m_cfgCache.Clone();
                return true;
            }
            else
                return false;
        }

        private bool WriteXML()
        {
            // Becomes true only after a successful Save, and that is the return value.
            bool tfSaved = false;

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
            // The existing file is loaded first, so settings that were not edited and any other
            // elements in it survive; WriteToXml only touches the Service elements.
            if (File.Exists(userXmlFileName))
            {
                for (int count = 0; count < 10; ++count)
                {
                    try
                    {
                        xmlDocument.Load(userXmlFileName);
                    }
                    catch (IOException)
                    {
                        System.Threading.Thread.Sleep(200);
                        continue;
                    }
                    catch (Exception)
                    {
                        System.Threading.Thread.Sleep(200);
                        continue;
                    }
                    break;
                }
            }
            else
            {
                try
                {
                    // On a first save the target folder may not exist yet; only an IOException is
                    // swallowed here.
                    if (!Directory.Exists(Path.GetDirectoryName(userXmlFileName)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(userXmlFileName));
                    }
                }
                catch (IOException)
                {
                    // ignore, will cause error later
                }
            }
            
            try
            {
                // The root is null when the file was absent or every load attempt failed, so an
                // unreadable file is replaced by a fresh one.
                if (xmlDocument.DocumentElement == null)
                {
                    xmlDocument.LoadXml("<?xml version='1.0' encoding='UTF-8' standalone='no'?>"
                                           + "<RemoteServerCfg Default='false' xmlns='' CfgFormatVersion='1.0' ThisFileVersion='1.0'>"
                                           + "</RemoteServerCfg>");
                    // The skeleton holds only defaults, so every setting that differs from them
                    // is written, not just the edited ones.
                    m_cfgCache = new RemoteServerData();
                }

                WriteToXml(xmlDocument, namespaceManager);
              
                // Only an IOException is retried, up to ten times 200 ms apart; any other
                // exception goes to the outer catch and leaves tfSaved false.
                for (int count = 0; count < 10; ++count)
                {
                    try
                    {
                        xmlDocument.Save(userXmlFileName);
                        tfSaved = true;
                        // Only a written file refreshes the cache. It must be refreshed before
                        // IsChanged is reset, otherwise the recomputation in the IsChanged setter
                        // would still see a difference.
                        m_cfgCache = (RemoteServerData)ServerCfg.Clone();
                        IsChanged = false;
                        break;
                    }
                    catch (IOException)
                    {
                        System.Threading.Thread.Sleep(200);
                        continue;
                    }
                }
                if (!tfSaved)
                {
                    MessageBox.Show("RemoteServerConfiguration.WriteXML: Failed to write file. " +
                                    "Another process is using it?  " +
                        			"Try to save again.", "tortaNor");
                }

            }
            catch (Exception e)
            {
                MessageBox.Show("RemoteServerConfiguration.WriteXML: Exception: " + e.Message, "tortaNor");
            }
			
            // This check runs whatever the outcome, so a failed first save can show a second
            // message.
            if (!File.Exists(userXmlFileName))
            {
                MessageBox.Show("Error writing: " + userXmlFileName + " File doesn't exist", "tortaNor");
            }
            return tfSaved;
        }

        private void WriteToXml(XmlDocument xmlDocument, XmlNamespaceManager namespaceManager)
		{
			//
			// obviRoRemote
			//
			XmlNode serviceNode = xmlDocument.DocumentElement.SelectSingleNode(@"//Service", namespaceManager);
			// The Service element is created under the root when the document has none, as with
			// the fresh skeleton.
			if (serviceNode == null)
			{
				serviceNode = xmlDocument.DocumentElement.AppendChild(
										xmlDocument.CreateElement("Service", ""));
			}

            // A setting equal to its default is stored as an absent element, which matches ReadXML
            // leaving the default in place for missing elements.
            RemoteServerData defaultData = new RemoteServerData();
			// Enable
			if (ServerCfg.Enabled != m_cfgCache.Enabled)
			{
                XmlNode enableNode = xmlDocument.DocumentElement.SelectSingleNode(@"//Service/Enable", namespaceManager);
                // Example: the cache holds Enabled true and the current value is false (the
                // default), so the Enable element is removed; current true against cached false
                // creates or updates it with "True".
                if (ServerCfg.Enabled == defaultData.Enabled)
                {
                    // saving default value, so delete it
                    if (enableNode != null)
                        serviceNode.RemoveChild(enableNode);
                }
                else
                {
                    if (enableNode == null)
                        enableNode = serviceNode.AppendChild(xmlDocument.CreateElement("Enable", ""));
                    enableNode.InnerText = ServerCfg.Enabled.ToString();
                }
			}
			
			// ServiceName
			if (ServerCfg.ServiceName != m_cfgCache.ServiceName)
			{
                XmlNode nameNode = xmlDocument.DocumentElement.SelectSingleNode(@"//Service/Name", namespaceManager);
                // The default name is what a fresh RemoteServerData holds on this machine, so a
                // file saved with that name carries no Name element.
                if (ServerCfg.ServiceName == defaultData.ServiceName)
                {
                    // saving default value, so delete it
                    if (nameNode != null)
                        serviceNode.RemoveChild(nameNode);
                }
                else
                {
                    if (nameNode == null)
                        nameNode = serviceNode.AppendChild(xmlDocument.CreateElement("Name", ""));
                    nameNode.InnerText = ServerCfg.ServiceName;
                }
			}
			
			// Password
			if (ServerCfg.Password != m_cfgCache.Password)
			{
                XmlNode passwordNode = xmlDocument.DocumentElement.SelectSingleNode(@"//Service/Password", namespaceManager);
                // The default password is empty, so clearing the password removes the element;
                // ReadXML likewise ignores empty text.
                if (ServerCfg.Password == defaultData.Password)
                {
                    // saving default value, so delete it
                    if (passwordNode != null)
                        serviceNode.RemoveChild(passwordNode);
                }
                else
                {
                    if (passwordNode == null)
                        passwordNode = serviceNode.AppendChild(xmlDocument.CreateElement("Password", ""));
                    passwordNode.InnerText = ServerCfg.Password;
                }
			}
		}
        /// <summary>
        /// A plain holder of the three settings that is compared by value; the outer class relies
        /// on this for Default, IsChanged and the write decisions.
        /// </summary>
        private class RemoteServerData : ICloneable, IRemoteConfiguration
        {
            private String m_serviceName = Environment.MachineName;
            private String m_password = "";
            private bool m_enabled = false;

            public RemoteServerData()
            {
                // The field initializer has already run, so m_serviceName holds
                // Environment.MachineName when it is passed by reference with a size of 500.
                int nSize = 500;
                WindowsFunctions.GetComputerNameEx(WindowsFunctions.ComputerNameDnsHostname,
                                             ref m_serviceName, ref nSize);
            }
            /// <summary>
            /// Copies field by field; Clone uses this, which keeps the cache and the current values
            /// as separate objects.
            /// </summary>
            public RemoteServerData(RemoteServerData src)
            {
                m_serviceName = (string)src.m_serviceName.Clone();
                m_password = (string)src.m_password.Clone();
                m_enabled = src.m_enabled;
            }
            public virtual object Clone()
            {
                return new RemoteServerData(this);
            }


            /// <summary>
            /// Both operators forward to Equals, so == and != between instances compare the three
            /// fields, not references.
            /// </summary>
            public static bool operator ==(RemoteServerData lhs, RemoteServerData rhs)
            {
                return lhs.Equals(rhs);
            }
            public static bool operator !=(RemoteServerData lhs, RemoteServerData rhs)
            {
                return !lhs.Equals(rhs);
            }
            public override bool Equals(object obj)
            {
                // A DBNull argument is treated as unequal before the cast below is attempted.
                if (DBNull.Value.Equals(obj))
                    return false;

                RemoteServerData other = ((RemoteServerData)obj);

                // The object cast keeps the overloaded == out of this check, since that operator
                // would call Equals on a null instance.
                if ((object)other == null)
                    return false;

                return ((m_serviceName == other.m_serviceName) &&
                        (m_password == other.m_password) &&
                        (m_enabled == other.m_enabled));
            }
            /// <summary>
            /// The hash XORs the same three fields that Equals compares, so equal instances hash
            /// alike.
            /// </summary>
            public override int GetHashCode()
            {
                return m_serviceName.GetHashCode() ^ 
                        m_password.GetHashCode() ^ 
                        m_enabled.GetHashCode();
            }

            public string ServiceName
            {
                get
                {
                    return m_serviceName;
                }
                set
                {
                    m_serviceName = value;
                }
            }
            public string Password
            {
                get
                {
                    return m_password;
                }
                set
                {
                    m_password = value;
                }
            }
            public bool Enabled
            {
                get
                {
                    return m_enabled;
                }
                set
                {
                    m_enabled = value;
                }
            }
        }
    }
}
