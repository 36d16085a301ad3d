namespace Jalrono.Net
{
    /// <summary>
    /// Handles a change (value, activation, deactivation) of a property.
    /// </summary>
    public delegate void PropertyEventHandler(Property xProperty);
}
