#pragma warning disable 1591
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Jalrono.Net
{
    /// <summary>
    /// This class is for creating an XML document of the Calibration information which would
    /// go to the device manager. This is the deprecated version. For new RAF formats use the uClass xmlBlock for file handling.
    /// </summary>
    public class RayCalibExportData
    {

        /// <summary>
        /// this is an internal class used for storing the 2D vector
        /// See the caller class for details.
        /// </summary>
        public class Vec2
        {

            /// <summary>
            /// Coordinates of the point <para />
            /// These values should always be normalized<para />
            /// </summary>
            public double X, Y;

            /// <summary>Constructor</summary>
            public Vec2(double _X, double _Y) { X = _X; Y = _Y; }
            public Vec2() { X = 0; Y = 0; }
        }


        private string m_sFilename;
        private XmlDocument m_xmlDoc;
        private XmlElement m_xmlRoot;
        private XmlNodeList m_xmlLTList;
        private XmlNode m_xmlLT;
        private System.Globalization.NumberFormatInfo m_NFI;

        public RayCalibExportData()
        {
            m_sFilename = "";
            m_xmlDoc = null;
            m_xmlRoot = null;
            m_xmlLT = null;
            m_xmlLTList = null;
            m_NFI = new System.Globalization.NumberFormatInfo();
            this.m_NFI.NumberDecimalSeparator = ".";
            this.m_NFI.CurrencyDecimalSeparator = ".";
        }
    }
}
#pragma warning restore 1591
