using System;

namespace Jalrono.InteropNet.Runtime28
{
    /// <summary>
    /// Layout of the channels of one pixel.
    /// </summary>
    public enum EPixelType
    {
        Unknown = 0,
        T_GRAY,
        T_RGB,
        T_RGBA,
        T_BGR,
        T_BGRA
    }

    /// <summary>
    /// Storage type of one channel of a pixel.
    /// </summary>
    public enum EDataType
    {
        Unknown = 0,
        T_UINT8,
        T_INT8,
        T_UINT16,
        T_INT16,
        T_UINT32,
        T_INT32,
        T_FLOAT,
        T_DOUBLE
    }

    /// <summary>
    /// An image buffer described by its size and pixel type, with a pointer to its pixel data.
    /// </summary>
    public unsafe interface IImage
    {
        bool Create(int iWidth, int iHeight, EPixelType ePixelType, EDataType eDataType);
        bool Destroy();
        int GetBytesPerPixel();
        void* GetDataPtr();
        int Width { get; }
        int Height { get; }
        EPixelType PixelType { get; }
        EDataType DataType { get; }
    }

    /// <summary>
    /// Sizes of the pixel and data types.
    /// </summary>
    public static class PixelTypes
    {
        /// <summary>Number of channels of a pixel type, 0 if unknown.</summary>
        public static int ChannelCount(EPixelType ePixelType)
        {
            switch (ePixelType)
            {
                case EPixelType.T_GRAY: return 1;
                case EPixelType.T_RGB:
                case EPixelType.T_BGR: return 3;
                case EPixelType.T_RGBA:
                case EPixelType.T_BGRA: return 4;
                default: return 0;
            }
        }

        /// <summary>Number of bytes of one channel, 0 if unknown.</summary>
        public static int ByteCount(EDataType eDataType)
        {
            switch (eDataType)
            {
                case EDataType.T_UINT8:
                case EDataType.T_INT8: return 1;
                case EDataType.T_UINT16:
                case EDataType.T_INT16: return 2;
                case EDataType.T_UINT32:
                case EDataType.T_INT32:
                case EDataType.T_FLOAT: return 4;
                case EDataType.T_DOUBLE: return 8;
                default: return 0;
            }
        }
    }
}
