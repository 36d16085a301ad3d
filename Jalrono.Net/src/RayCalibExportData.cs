/*
 * Holds a nested 2D vector type and fields for an XML document, its root, a node list and a
 * current node; construction leaves them all empty.
 */
using System.Globalization;
using System.Xml;

namespace Jalrono.Net
{
	public class RayCalibExportData : object
	{
		public class Vec2 : object
		{
			public double X;

			public double Y;

			public Vec2(double _X, double _Y)
			{
				this.X = _X;
				this.Y = _Y;
			}

			public Vec2()
			{
				this.X = 0.0;
				this.Y = 0.0;
			}
		}

		private string m_sFilename;

		private XmlDocument m_xmlDoc;

		private XmlElement m_xmlRoot;

		private XmlNodeList m_xmlLTList;

		private XmlNode m_xmlLT;

		private NumberFormatInfo m_NFI;

		public RayCalibExportData()
		{
			this.m_sFilename = "";
			this.m_xmlDoc = null;
			this.m_xmlRoot = null;
			this.m_xmlLT = null;
			this.m_xmlLTList = null;
			// Decimal point fixed to '.', so numbers formatted with m_NFI read 1.5 in any culture.
			this.m_NFI = new NumberFormatInfo();
			this.m_NFI.NumberDecimalSeparator = ".";
			this.m_NFI.CurrencyDecimalSeparator = ".";
		}
	}
}
