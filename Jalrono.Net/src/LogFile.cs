/*
 * Describes the XML log file. The constructor fixes its root name "rx_log", its file ID and
 * version "1.0", and creates the XmlLog it exposes through Log.
 */
namespace Jalrono.Net
{
    public partial class LogFile : XmlFileBase
    {
        XmlLog m_xLog;

        public LogFile()
        {
            m_sRootName = "rx_log";
            m_sFileID = "RxLogData";
            m_sVersion = "1.0";

            m_xLog = new XmlLog();
        }

        public XmlLog Log { get { return m_xLog; } }

        protected override void OnDocSaving()
        {
        }
    }
}
