/*
 * Holds one optional text value, UseAppUIText, kept in a ButtonUI element of a settings document.
 * The XML constructor or ReadFromXml loads it together with the state that labels its source
 * layer. WriteToXml puts it back under ButtonUI unless its state is Missing. Clear sets the state
 * to Missing, which makes the next WriteToXml write nothing.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace _tortaNor
{
    /// <summary>
    /// Implements a Button UI overrides for the Application settings.
    /// This class only will work with the app settings, not the Device settings.
    /// </summary>
    public class ButtonUI
    {
        private StringWithState useAppUI;
        public ButtonUI()
        {
            useAppUI = new StringWithState();
        }

        public ButtonUI(XmlDocument xmlDocument, CfgPropertyState state, XmlNamespaceManager namespaceManager)
        {
            useAppUI = new StringWithState();
            // The "//ButtonUI" path finds the first ButtonUI element at any depth, not only a
            // direct child of the root.
            XmlNode UINode = xmlDocument.DocumentElement.SelectSingleNode("//ButtonUI", namespaceManager);
            if (UINode != null)
            {
                ReadFromXml(UINode, state, namespaceManager);
            }
        }

        public void Clear()
        {
            // Only the state changes and the text stays, but WriteToXml skips any value whose
            // state is Missing.
            useAppUI.State = CfgPropertyState.Missing;
        }

        public void ReadFromXml(XmlNode UINode, CfgPropertyState state, XmlNamespaceManager namespaceManager)
        {
            if (UINode != null)
            {
                try
                {
                    XmlNode CDataNode =  UINode.SelectSingleNode( "UseAppUIText", namespaceManager);
                    if (CDataNode != null)
                    {
                        // The caller's state records which layer the text came from; without a
                        // UseAppUIText child the earlier value is kept.
                        useAppUI = new StringWithState(CDataNode.InnerText, state);
                    }
                }
                catch (NullReferenceException)
                {
                    MessageBox.Show("ButtonUI:ReadFromXml: Null UINode",
                        "tortaNor");
                }
            }
        }

        public void WriteToXml(XmlDocument xmlDocument, XmlNamespaceManager namespaceManager)
        {
            // A Missing value leaves any ButtonUI element already in the document as it is,
            // neither updated nor removed.
            if (UseAppUI.State == CfgPropertyState.Missing)
                return;
            XmlNode UINode = xmlDocument.DocumentElement.SelectSingleNode("//ButtonUI", namespaceManager);
            if (UINode == null)
                UINode = xmlDocument.DocumentElement.AppendChild(xmlDocument.CreateElement("ButtonUI", ""));
            try
            {
                UseAppUI.WriteToXml(UINode, "UseAppUIText", namespaceManager);

            }
            catch (NullReferenceException e)
            {
                MessageBox.Show("Exception: " + e.ToString(), "tortaNor");
            }
        }

        public StringWithState UseAppUI
        {
            get
            {
                return useAppUI;
            }

            set
            {
                useAppUI = value;
            }
        }
    }
}
