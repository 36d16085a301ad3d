/*
 * Pairs a value with an EUnit so that XmlSerializer writes both as attributes named Value and
 * Unit; the parameterless constructor is the one the serializer requires.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Jalrono.Net
{
	public class UnitType<UType>
	{
		[XmlAttribute(AttributeName="Unit")]
		public EUnit Unit;

		[XmlAttribute(AttributeName="Value")]
		public UType Value;

		public UnitType()
		{
		}

		public UnitType(UType value, EUnit unit)
		{
			this.Value = value;
			this.Unit = unit;
		}
	}
}
