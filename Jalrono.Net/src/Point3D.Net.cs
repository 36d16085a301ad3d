namespace Jalrono.Net
{
    /// <summary>
    /// 3D Point with color
    /// </summary>
    public struct ColorPoint3D
    {
        public Vector3D Pnt;
        public Vector4D Col;
    }
}
