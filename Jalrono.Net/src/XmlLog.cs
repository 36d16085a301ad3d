/*
 * Log section of the XML data, with root name "log", a description child and one nested
 * XmlLogEvent. The log keeps its event in step: a new document is passed on to it, and having a
 * log root or none selects the event's first entry or none. Creating a log also writes a first
 * "Log Created" event stamped with the current local time and marked successful.
 */
using System;

namespace Jalrono.Net
{
    public class XmlLog : XmlDataBase
    {
        protected static string sm_sRootName = "log";

        XmlLogEvent m_xEvent;

        #region Construction/Destrcution/Info

        public XmlLog()
        {
            // String.Copy gives each instance its own string object rather than sharing the static
            // one.
            m_sRootName = String.Copy(XmlLog.sm_sRootName);
            m_xmlRoot = null;

            m_xEvent = new XmlLogEvent();
        }

        #endregion
        #region Properties

        public XmlLogEvent Event
        {
            get { return m_xEvent; }
            set { m_xEvent = value; }
        }

        public string Description
        {
            set { SetDataString("description", value); }
            get { return GetDataString("description"); }
        }

        #endregion

        public void CopyDataTo(XmlLog xTrg)
        {
            xTrg.SetDataString("description", GetDataString("description"));

            m_xEvent.CopyDataTo(xTrg.m_xEvent);
        }

        protected override XmlDataBase OnNewInstance()
        {
            return new XmlLog();
        }

        protected override void OnNewDocument()
        {
            // Only the event held at this moment gets the document, so an event assigned later
            // through Event does not receive it until the next document change.
            m_xEvent.Document = m_xmlDoc;
        }

        protected override void OnNewRootSelected()
        {
            if (m_xmlRoot == null)
                m_xEvent.SelectedIndex = -1;
            else m_xEvent.SelectedIndex = 0;
        }

        protected override void OnCreate() 
        {
            AddChildNode(m_xmlRoot, "description", "");
            m_xEvent.CreateInParent(m_xmlRoot);

            DateTime xNow = DateTime.Now;
            m_xEvent.SetDateTime(xNow);
            m_xEvent.SetDataString("name", "Log Created");
            m_xEvent.SetDataString("description", "");
            m_xEvent.SetDataString("command", "");
            m_xEvent.SetDataString("result", "");
            m_xEvent.SetDataBool("success", true);
        }
    }
}
