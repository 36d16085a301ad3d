/*
 * Describes the layout of an image buffer by width, height, pixel type and data type, and derives
 * pixel and byte counts from them. Instances can be built from explicit values, from a native
 * CRxImageFormat struct, from another ImageFormat, or empty. The parameterless constructor and
 * Reset give the same empty state of 0x0 with both types Unknown. GetByteCount combines the pixel
 * dimensions with GetBytesPerPixel to get the buffer size.
 */
namespace Jalrono.Net
{
    using System.Runtime.InteropServices;
    using Jalrono.Interop.Runtime30;
    using Jalrono.InteropNet.Runtime28;

    public partial class ImageFormat
    {
        protected int m_iWidth;
        protected int m_iHeight;
        protected EPixelType m_ePixelType;
        protected EDataType m_eDataType;

        public ImageFormat(int iWidth, int iHeight, EPixelType ePixelType, EDataType eDataType)
        {
            this.m_iWidth = iWidth;
            this.m_iHeight = iHeight;
            this.m_ePixelType = ePixelType;
            this.m_eDataType = eDataType;
        }

        /// <summary>
        /// Copies the four fields out of the native struct at construction, so the object does not
        /// depend on that memory afterwards; the pointer must be valid and non-null.
        /// </summary>
        public unsafe ImageFormat(CRxImageFormat* xFormat)
        {
            this.m_iWidth = xFormat->iWidth;
            this.m_iHeight = xFormat->iHeight;
            this.m_ePixelType = xFormat->ePixelType;
            this.m_eDataType = xFormat->eDataType;
        }

        public ImageFormat(ImageFormat xFormat)
        {
            this.m_iWidth = xFormat.m_iWidth;
            this.m_iHeight = xFormat.m_iHeight;
            this.m_ePixelType = xFormat.m_ePixelType;
            this.m_eDataType = xFormat.m_eDataType;
        }

        public ImageFormat()
        {
            this.m_iWidth = 0;
            this.m_iHeight = 0;
            this.m_ePixelType = Jalrono.InteropNet.Runtime28.EPixelType.Unknown;
            this.m_eDataType = Jalrono.InteropNet.Runtime28.EDataType.Unknown;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(ImageFormat xFormat)
        {
            // A null argument is never equal; otherwise all four fields must match, so two empty
            // formats compare equal.
            if (xFormat == null)
            {
                return false;
            }
            return (this.m_iWidth == xFormat.m_iWidth) && (this.m_iHeight == xFormat.m_iHeight) && (this.m_ePixelType == xFormat.m_ePixelType) && (this.m_eDataType == xFormat.m_eDataType);
        }

        public uint GetByteCount()
        {
            // For example, 640 by 480 with 3 bytes per pixel gives 921600 bytes.
            return (uint) (this.GetBytesPerPixel() * this.m_iHeight * this.m_iWidth);
        }

        public uint GetPixelCount()
        {
            // For example, 640 by 480 gives 307200; an empty format gives 0.
            return (uint) (this.m_iHeight * this.m_iWidth);
        }

        public void Reset()
        {
            this.m_iWidth = 0;
            this.m_iHeight = 0;
            this.m_ePixelType = Jalrono.InteropNet.Runtime28.EPixelType.Unknown;
            this.m_eDataType = Jalrono.InteropNet.Runtime28.EDataType.Unknown;
        }

        public override string ToString()
        {
            // Width and height appear as, for example, 640x480, followed by the names of the two
            // enum values.
            return string.Format("Size: {0}x{1} - PixelType: {2} - DataType: {3}", this.m_iWidth, this.m_iHeight, this.m_ePixelType, this.m_eDataType);
        }

        public int Width
        {
            get
            {
                return this.m_iWidth;
            }
            set
            {
                this.m_iWidth = value;
            }
        }

        public int Height
        {
            get
            {
                return this.m_iHeight;
            }
            set
            {
                this.m_iHeight = value;
            }
        }

        public EPixelType PixelType
        {
            get
            {
                return this.m_ePixelType;
            }
            set
            {
                this.m_ePixelType = value;
            }
        }

        public Jalrono.InteropNet.Runtime28.EDataType DataType
        {
            get
            {
                return this.m_eDataType;
            }
            set
            {
                this.m_eDataType = value;
            }
        }
    }
}
