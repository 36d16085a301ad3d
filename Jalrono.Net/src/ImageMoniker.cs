using System;
using Jalrono.InteropNet.Runtime28;
using Jalrono.Net;
using Jalrono.Net.DIO;
namespace Jalrono.Net
{
    /// <summary>
    ///     Describes an image buffer by its format and a pointer to its pixel data.
    ///     </summary>
    public class ImageMoniker : IImage, IDisposable
    {

        #region Members

        private ImageFormat m_xFormat;
        private unsafe void* m_pvData;
        #endregion

        #region Methods

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DestroyOnDispose();
            }
        }

        /// <summary>
        ///     Sets the format of the image and clears the data pointer
        ///     </summary>
        ///     <param name="xFormat">ImageFormat values to be used</param>
        /// <returns>true on success or false if the format has no valid bytes per pixel</returns>
        public unsafe bool Create(ImageFormat xFormat)
        {
            m_xFormat = new ImageFormat(xFormat);
            if (m_xFormat.GetBytesPerPixel() <= 0)
            {
                m_xFormat = new ImageFormat(0, 0, EPixelType.Unknown, EDataType.Unknown);
                return false;
            }
            m_pvData = null;
            return true;
        }

        /// <summary>
        ///     Sets the format of the image and clears the data pointer
        ///     </summary>
        ///     <param name="iWidth">Image Width</param>
        ///     <param name="iHeight">Image Height</param>
        ///     <param name="ePixelType">Type of the pixels used in the structure</param>
        ///     <param name="eDataType">Bits per pixel used in that buffer</param>
        /// <returns>true on success or false if the format has no valid bytes per pixel</returns>
        public virtual bool Create(int iWidth, int iHeight, EPixelType ePixelType, EDataType eDataType)
        {
            return Create(new ImageFormat(iWidth, iHeight, ePixelType, eDataType));
        }

        /// <summary>
        ///     Resets the description of the image
        ///     </summary>
        ///     <returns>true</returns>
        public virtual unsafe bool Destroy()
        {
            m_xFormat.Width = 0;
            m_xFormat.Height = 0;
            m_xFormat.PixelType = EPixelType.Unknown;
            m_xFormat.DataType = EDataType.Unknown;
            m_pvData = null;
            return true;
        }

        /// <summary>
        ///     Returns the number of bytes required to store one pixel
        ///     </summary>
        /// <returns>the number of bytes per pixel</returns>
        public virtual int GetBytesPerPixel()
        {
            return m_xFormat.GetBytesPerPixel();
        }

        /// <summary>
        ///     Returns a generic pointer to the data
        ///     </summary>
        public virtual unsafe void* GetDataPtr()
        {
            return m_pvData;
        }

        /// <summary>
        ///     Returns the pointer to the data as an IntPtr
        ///     </summary>
        public unsafe IntPtr GetIntPtr()
        {
            return new IntPtr(m_pvData);
        }

        /// <summary>
        ///     Sets the generic pointer to the data
        ///     </summary>
        ///     <param name="pvData">Pointer to the pixel data</param>
        public unsafe void SetDataPtr(void* pvData)
        {
            m_pvData = pvData;
        }

        /// <summary>
        ///     Sets the pointer to the data from an IntPtr
        ///     </summary>
        ///     <param name="pData">Pointer to the pixel data</param>
        public unsafe void SetIntPtr(IntPtr pData)
        {
            m_pvData = pData.ToPointer();
        }
        #endregion

        #region Constructors

        /// <summary>
        ///     Creates the image description.
        ///     </summary>
        ///     <param name="iWidth">Image Width</param>
        ///     <param name="iHeight">Image Height</param>
        ///     <param name="ePixelType">Type of the pixels used in the structure</param>
        ///     <param name="eDataType">Bits per pixel used in that buffer</param>
        public ImageMoniker(int iWidth, int iHeight, EPixelType ePixelType, EDataType eDataType)
        {
            Create(new ImageFormat(iWidth, iHeight, ePixelType, eDataType));
        }

        /// <summary>
        ///     Creates the image description for existing pixel data.
        ///     <param name="xFormat">format of the image</param>
        ///     <param name="pvData">the void pointer to the actual pixel data</param>
        /// </summary>
        public unsafe ImageMoniker(ImageFormat xFormat, void* pvData)
        {
            Create(xFormat);
            m_pvData = pvData;
        }

        /// <summary>
        ///     Creates the image description.
        ///     <param name="xFormat">format of the image</param>
        /// </summary>
        public ImageMoniker(ImageFormat xFormat)
        {
            Create(xFormat);
        }

        /// <summary>
        ///     Creates an empty image description.
        ///     </summary>
        public unsafe ImageMoniker()
        {
            this.m_xFormat = new ImageFormat(0, 0, EPixelType.Unknown, EDataType.Unknown);
            this.m_pvData = null;
        }

        #endregion

        #region Destructor
        private void DestroyOnDispose()
        {
            this.Destroy();
        }

        #endregion //Destructor

        #region IDisposable Members


        /// <summary>
        ///     Resets the image description and suppresses its finalization
        ///     </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Width of the image
        /// </summary>
        /// <returns>The width in pixels</returns>
        public virtual int Width
        {
            get
            {
                return m_xFormat.Width;
            }
        }

        /// <summary>
        /// Gets the Height of the image
        /// </summary>
        /// <returns>The Height in pixels</returns>
        public virtual int Height
        {
            get
            {
                return m_xFormat.Height;
            }
        }

        /// <summary>
        /// Gets the Pixel Type of the image.
        /// </summary>
        /// <returns>Image's pixel type</returns>
        public  virtual EPixelType PixelType
        {
            get
            {
                return m_xFormat.PixelType;
            }
        }

        /// <summary>
        /// Gets the data type of the image.
        /// </summary>
        /// <returns>EDataType</returns>
        public  virtual EDataType DataType
        {
            get
            {
                return m_xFormat.DataType;
            }
        }

        /// <summary>
        /// Gets a reference to the format structure of the image
        /// </summary>
        /// <returns>Image's format structure</returns>
        public  virtual ImageFormat Format
        {
            get { return m_xFormat; }
        }
        #endregion //Properties
    }
}
