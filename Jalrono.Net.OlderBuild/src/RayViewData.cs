#pragma warning disable 1591
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Jalrono.Net
{
    /// <summary>
    /// The class stores or loads visualization settings made by the user
    /// </summary>

    public class RayViewData : XmlDataBase
    {

        /// <summary>
        /// see property value
        /// </summary>
        int m_iJpegQuality;

        /// <summary>
        /// The quality of the jpeg pics, *100 %
        /// </summary>
        public int JpegQuality
        {
            get
            {
                return m_iJpegQuality;
            }
            set
            {
                m_iJpegQuality = value;
            }
        }


        /// <summary>
        /// the constructor of the class
        /// </summary>
        public RayViewData()
        {
            JpegQuality = 100;
        }
    }
}
#pragma warning restore 1591
