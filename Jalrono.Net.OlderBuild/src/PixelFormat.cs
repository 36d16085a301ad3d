/*
 * Plain pair of a pixel type and a data type, with no behavior.
 */
namespace Jalrono.Net
{
    using System.Runtime.CompilerServices;
    using Jalrono.Interop.Runtime30;
    using Jalrono.InteropNet.Runtime28;

    public class PixelFormat
    {
        public EPixelType ePixelType;
        public EDataType eDataType;
    }
}
