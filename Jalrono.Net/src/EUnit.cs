namespace Jalrono.Net
{
    /// <summary>
    /// Units of lengths, angles and image measures (see Unit for their IDs and names).
    /// </summary>
    public enum EUnit
    {
        None = 0,
        Picometer,
        Nanometer,
        Micrometer,
        Millimeter,
        Centimeter,
        Meter,
        Kilometer,
        Radians,
        Degrees,
        Pixel,
        Lens
    }
}
