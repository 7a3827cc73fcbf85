/*
 * Holds one keystroke for an output action as an IntWithState key code, together with a display
 * name looked up in the HID usage table. It writes the keystroke under a Keystroke element in the
 * configuration XML. The name is cached: the default constructor and the Value setter fill it from
 * the code, and ToString fills it when it is empty.
 */
using System;
using System.Xml;

namespace _tortaNor
{
    public class OutputKeystroke : ICloneable
    {
        private IntWithState UsageID;
        private String UsageID_Name;

        public OutputKeystroke()
        {
            UsageID = new IntWithState(); 
            setName(UsageID);
        }

        public OutputKeystroke(OutputKeystroke src)
        {
            // Takes a Clone of the source's value instead of sharing its reference; the cached
            // name is copied without a new lookup.
            UsageID = (IntWithState)src.UsageID.Clone();
           
            UsageID_Name = src.UsageID_Name;
        }

        public OutputKeystroke(int keyValue,
                                    CfgPropertyState state)
        {
            // This constructor leaves the name null, so ToString fills it on first use.
            UsageID = new IntWithState(keyValue, state);
        }
        
        public override string ToString()
        {
            if(UsageID_Name == null || UsageID_Name.Length ==0)
            {
                setName(UsageID);
            }
            return UsageID_Name;

        }

        public void WriteToXml(XmlNode outputNode,XmlNamespaceManager namespaceManager)
        {
            if (this.UsageID.State == CfgPropertyState.Unassigned)
            {
                return;
            }
            // An existing Keystroke child is reused, so repeated writes do not add a second
            // Keystroke element.
            XmlNode keystrokeNode = outputNode.SelectSingleNode("Keystroke",namespaceManager);
            if (keystrokeNode == null)
            {
                keystrokeNode = outputNode.AppendChild(outputNode.OwnerDocument.CreateElement("Keystroke"));
            }

            UsageID.WriteToXml(keystrokeNode, "Key", "X", namespaceManager);
        }

        public IntWithState Value
        {
            get{return UsageID;}
            set { UsageID = value;setName(value); }
        }
        
        public CfgPropertyState State
        {
            get { return UsageID.State;}
            set{UsageID.State = value;}
        }

        public string Name
        {
            get{return UsageID_Name;}
            set{UsageID_Name = value;}
        }

        private void setName(IntWithState  usageID_Code)
        {
            UsageID_Name = HIDUsageTable.HIDUsageIDToName(usageID_Code.Value);
        }

        #region ICloneable Members

        public virtual object Clone()
        {
            return new OutputKeystroke(this);
        }

	    #endregion
    }
}
