/*
 * Holds a JPEG quality setting on top of XmlDataBase, starting at 100.
 */
using System.Drawing.Design;
using System.Xml.Serialization;

namespace Jalrono.Net
{
	public class RayViewData : XmlDataBase
	{
		private int m_iJpegQuality;

		public int JpegQuality
		{
			get
			{
				return this.m_iJpegQuality;
			}
			set
			{
				this.m_iJpegQuality = value;
			}
		}

		public RayViewData()
		{
			this.m_iJpegQuality = 100;
		}
	}
}
