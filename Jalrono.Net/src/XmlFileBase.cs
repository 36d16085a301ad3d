using System;
using System.Xml;

namespace Jalrono.Net
{
    public partial class XmlFileBase
    {
        #region Members

        protected XmlDocument m_xmlDoc;
        protected XmlElement m_xmlRoot;
        protected string m_sRootName;
        protected string m_sFileID;
        protected string m_sVersion;

        #endregion
        #region Construction/Destruction/Info

        public bool IsValid { get { return (m_xmlDoc != null); } }
        public bool HasRoot { get { return (m_xmlRoot != null); } }

        // gets the name of the root node for this base type.
        public string RootName { get { return m_sRootName; } }
        // gets the file-type ID
        public string FileID { get { return m_sFileID; } }
        // gets the file version
        public string Version { get { return m_sVersion; } }
        #endregion
        #region Overridables

        protected virtual void OnDocNew() { }
        protected virtual void OnDocLoaded() { }
        protected virtual void OnDocSaving() { }
        #endregion
    }
}
