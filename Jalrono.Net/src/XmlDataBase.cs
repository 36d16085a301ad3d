/*
 * Base for objects that read and write data under one root element of an XmlDocument. It holds the
 * document, the current root and a NumberFormatInfo with '.' as decimal separator. Subclasses
 * react through virtual hooks, such as OnNewDocument, which the Document setter calls after
 * storing the new document.
 */
using System.Xml;
using System.Globalization;

namespace Jalrono.Net
{
    public partial class XmlDataBase
    {
        #region Members

        protected NumberFormatInfo m_xNFI;

        protected XmlDocument m_xmlDoc;
        protected XmlElement m_xmlRoot;
        protected string m_sRootName;           // Root node for this base type.

        protected int m_iSelectedIndex;         // selected child element index in root node

        #endregion
        #region Construction/Destruction/Info

        public XmlDataBase()
        {
            m_xmlDoc = null;
            m_xmlRoot = null;

            // -1 means no child of the root is selected.
            m_iSelectedIndex = -1;

            m_xNFI = new NumberFormatInfo();
            m_xNFI.NumberDecimalSeparator = ".";
        }

        public bool IsValid { get { return (m_xmlDoc != null); } }
        public bool HasRoot { get { return (m_xmlRoot != null); } }
        // gets the name of the root node for this base type.
        public string RootName { get { return m_sRootName; } }

        #endregion
        #region Properties

        public XmlDocument Document 
        { 
            get { return m_xmlDoc; } 
            set
            {
                m_xmlDoc = value;
                // Runs after the field is set, so overrides see the new document. XmlLog uses this
                // hook to hand the document to its event.
                OnNewDocument();
            } 
        }

        #endregion
        #region Overridables

        protected virtual XmlDataBase OnNewInstance() { return new XmlDataBase(); }
        protected virtual void OnNewDocument() { }
        protected virtual void OnNewRootSelected() { }
        protected virtual void OnCreate() { }
        #endregion
    }
}
