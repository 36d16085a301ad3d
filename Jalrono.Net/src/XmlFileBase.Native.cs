using System;
using System.Xml;

namespace Jalrono.Net
{
    // Create, load and save of XmlFileBase: the root element is named RootName and carries the
    // attributes "id" (FileID) and "version" (Version).
    public partial class XmlFileBase
    {
        // creates a new, empty document
        public void New()
        {
            m_xmlDoc = new XmlDocument();
            m_xmlDoc.AppendChild(m_xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null));
            m_xmlRoot = m_xmlDoc.CreateElement(m_sRootName);
            m_xmlRoot.SetAttribute("id", m_sFileID);
            m_xmlRoot.SetAttribute("version", m_sVersion);
            m_xmlDoc.AppendChild(m_xmlRoot);
            OnDocNew();
        }

        // loads a document; throws RxXmlInvalidDocumentException if it is not a file of this type
        public unsafe void Load(string sFilename)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(sFilename);

            XmlElement xmlRoot = xmlDoc.DocumentElement;
            if (xmlRoot == null || xmlRoot.Name != m_sRootName || xmlRoot.GetAttribute("id") != m_sFileID)
                throw RxXmlInvalidDocumentException.Create(sFilename, null, null, 0);

            m_xmlDoc = xmlDoc;
            m_xmlRoot = xmlRoot;
            OnDocLoaded();
        }

        // saves the document
        public void Save(string sFilename)
        {
            OnDocSaving();
            m_xmlDoc.Save(sFilename);
        }
    }

    public partial class LogFile
    {
        protected override void OnDocNew()
        {
            m_xLog.Document = m_xmlDoc;
            m_xLog.CreateInParent(m_xmlRoot);
        }

        protected override void OnDocLoaded()
        {
            m_xLog.Document = m_xmlDoc;
            m_xLog.SelectedIndex = 0;
        }
    }
}
