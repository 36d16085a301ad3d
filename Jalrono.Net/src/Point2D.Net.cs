namespace Jalrono.Net
{
    /// <summary>
    /// 2D Point with color
    /// </summary>
    public struct ColorPoint2D
    {
        public Vector2D Pnt;
        public Vector4D Col;
    }
}
