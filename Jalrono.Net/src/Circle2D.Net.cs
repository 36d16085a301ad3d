namespace Jalrono.Net
{
    /// <summary>
    /// 2D Circle
    /// </summary>
    public struct Circle2D
    {
        public Vector2D Center;
        public double Radius;
    }

    /// <summary>
    /// 2D Circle with color
    /// </summary>
    public struct ColorCircle2D
    {
        public Vector4D Col;
        public Vector2D Center;
        public double Radius;
    }
}
