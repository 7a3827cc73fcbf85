/*
 * Gives XML readers a shared XmlDocument that resolves no external resources, plus a namespace
 * manager built on its name table.
 */
using System.Xml;

namespace _galdaZo
{
    public class BaseXml
    {
        protected XmlDocument xmlDocument ;
        protected XmlNamespaceManager namespaceManager ;
        
       public BaseXml()
        {
            this.xmlDocument = new XmlDocument() ;
            this.xmlDocument.XmlResolver = null ;
            this.namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable) ;
        }
    }
}
