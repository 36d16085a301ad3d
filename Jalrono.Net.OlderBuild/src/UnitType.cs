/*
 * Pairs a value of any type with an EUnit; both fields serialize as XML attributes, and the
 * parameterless constructor lets XmlSerializer create instances.
 */
#pragma warning disable 1591
using System.Xml.Serialization;

namespace Jalrono.Net
{
    public class UnitType<UType>
    {

        [XmlAttribute]
        public EUnit Unit;

        [XmlAttribute]
        public UType Value;

        public UnitType()
        { }

        public UnitType(UType value, EUnit unit)
        {
            this.Value = value;
            Unit = unit;
        }
    }
}
#pragma warning restore 1591
