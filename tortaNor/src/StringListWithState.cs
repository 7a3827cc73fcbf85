/*
 * Holds a named list of strings together with a CfgPropertyState and writes it into an XML node.
 * The constructors set ElementName, an empty or one-entry list, and a state, which is Missing
 * unless it is copied or given. Add appends text and replaces the state. WriteToXml does nothing
 * while State is Missing. Otherwise it reuses or creates a child element named ElementName plus
 * "s", then appends one ElementName element per entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace _tortaNor
{
    /// <summary>
    /// Wrapper object for handling List of Strings values.
    /// Deals with the required and optional stuff.
    /// </summary>
    public class StringListWithState
    {
        private String elementName;

        /// <summary>
        /// Public field, so callers can change the entries directly without touching State.
        /// </summary>
        public List<String> List;

        // ------
        private CfgPropertyState state;

        public StringListWithState()
        {
            this.ElementName = "Missing";
            this.List = new List<String>();
            this.State = CfgPropertyState.Missing;
        }

        public StringListWithState(String elementName)
        {
            this.ElementName = elementName;
            this.List = new List<String>();
            this.State = CfgPropertyState.Missing;
        }

        /// <summary>
        /// Fills a new list with the source's entries, so adding to one instance later does not
        /// change the other's list.
        /// </summary>
        public StringListWithState(StringListWithState src)
        {
            this.ElementName = src.ElementName;
            this.State = src.State;

            this.List = new List<String>();
            foreach (String eString in src.List) {
                this.List.Add(eString);
            }
        }

        public StringListWithState(String elementName, String value, CfgPropertyState state)
        {
            this.ElementName = elementName;
            this.State = state;

            this.List = new List<String>();
            this.List.Add(value);
        }

        /// <summary>
        /// The given state replaces the old one on every call. Returning this lets calls be
        /// chained.
        /// </summary>
        public StringListWithState Add(String text, CfgPropertyState state)
        {
            this.List.Add(text);
            this.State = state;
            return this;
        }

        public void WriteToXml(System.Xml.XmlNode parentNode, string elementName, System.Xml.XmlNamespaceManager namespaceManager)
        {
            // Don't actually write to memory if state is Missing, thus
            // erasing what was there.
            if (this.State == CfgPropertyState.Missing)
                return;

            // For example, ElementName "Path" gives a list element "Paths".
            String elementListName = this.ElementName + "s";

            // An existing list element is reused and its children are kept, so every call appends
            // all entries after whatever is already there.
            System.Xml.XmlNode listNode = parentNode.SelectSingleNode(elementListName, namespaceManager);
            if (listNode == null) {
                listNode = parentNode.AppendChild(parentNode.OwnerDocument.CreateElement(elementListName, ""));
            }

            foreach (String listEntry in this.List) {
                // Entries are written in list order. Each entry becomes the inner text of its own
                // element.
                System.Xml.XmlNode childNode = listNode.AppendChild(listNode.OwnerDocument.CreateElement(this.ElementName));
                childNode.InnerText = listEntry;
            }
        }

        // ----------------------------------
        #region Accessors

        public String ElementName {
            get { return elementName; }
            set { elementName = value; }
        }

        public CfgPropertyState State {
            get { return state; }
            set { state = value; }
        }

        #endregion

        // ----------------------------------
    }
}
