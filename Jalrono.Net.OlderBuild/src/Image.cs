/*
 * Managed wrapper around a native CRxImage held in m_pxImageNative: size and type queries go
 * through Format and the Width, Height and type properties, Normalize and SetZero pass the pointer
 * to native routines, and IXmlSerializable stores the pixel buffer compressed as base64. WriteXml
 * and ReadXml must stay in step, because reading relies on element order rather than names.
 * Dispose(true) runs __DisposeActions, while Dispose(false) runs _FinalizeActions.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Jalrono.Net
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Runtime.ExceptionServices;
    using System.Security;
    using System.Security.Permissions;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Jalrono.Interop.Runtime30;
    using Jalrono.InteropNet.Runtime28;

    public partial class Image : IImage, IXmlSerializable, IDisposable
    {
        /// <summary>
        /// Native image that Normalize, SetZero and GetNativeImage act on directly.
        /// </summary>
        private unsafe CRxImage* m_pxImageNative;

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Create(int iWidth, int iHeight, EPixelType ePixelType, EDataType eDataType)
        {
            // Wraps the four values in an ImageFormat and defers to the Create overload taking a
            // format.
            return this.Create(new ImageFormat(iWidth, iHeight, ePixelType, eDataType));
        }

        public virtual int GetPixelCount()
        {
            return (int) this.Format.GetPixelCount();
        }

        public virtual int GetByteCount()
        {
            ImageFormat format = this.Format;
            // Bytes per pixel times pixel count; 640 x 480 at 3 bytes per pixel gives 921600. The
            // pixel count is cast to int before multiplying.
            return (format.GetBytesPerPixel() * ((int) format.GetPixelCount()));
        }

        /// <summary>
        /// The ints are boxed into the ValueType references, so callers unbox to read them.
        /// </summary>
        public virtual void GetSize(ref System.ValueType iWidth, ref System.ValueType iHeight)
        {
            iWidth = this.Width;
            iHeight = this.Height;
        }

        public virtual void GetType(ref EPixelType ePixelType, ref EDataType eDataType)
        {
            ePixelType = this.PixelType;
            eDataType = this.DataType;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsOfType(EPixelType ePixelType, EDataType eDataType)
        {
            return (ePixelType == this.PixelType) && (eDataType == this.DataType);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Normalize()
        {
            return Module1.NativeNormalize(this.m_pxImageNative);
        }

        public unsafe void SetZero()
        {
            Module1.NativeSetZero(this.m_pxImageNative);
        }

        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        public virtual unsafe void WriteXml(XmlWriter xmlWriter)
        {
            // An invalid image writes no child elements, which can leave an empty element that
            // ReadXml's IsEmptyElement branch consumes.
            if (this.IsValid)
            {
                // iByteCount is Width * Height * bytes per pixel, so the buffer is copied as one
                // contiguous block; 640 x 480 at 1 byte per pixel copies 307200 bytes.
                int iColumnBytes = this.GetBytesPerPixel() * this.Height;
                int iByteCount = this.Width * iColumnBytes;
                byte[] aucUnCompressedData = new byte[iByteCount];
                Marshal.Copy((IntPtr) this.GetDataPtr(), aucUnCompressedData, 0, iByteCount);
                // InsertLineBreaks splits the base64 text into 76-character lines;
                // Convert.FromBase64String in ReadXml ignores that whitespace.
                string sCompressedString = System.Convert.ToBase64String(Jalrono.Net.Compression.Compress(aucUnCompressedData), Base64FormattingOptions.InsertLineBreaks);
                xmlWriter.WriteElementString("Height", this.Height.ToString());
                xmlWriter.WriteElementString("Width", this.Width.ToString());
                int dataType = System.Convert.ToInt32(this.DataType);
                xmlWriter.WriteElementString("DataType", dataType.ToString());
                int pixelType = System.Convert.ToInt32(this.PixelType);
                xmlWriter.WriteElementString("PixelType", pixelType.ToString());
                xmlWriter.WriteElementString("Data", sCompressedString);
                // LastRatio is read right after Compress so it describes this image's data, and it
                // is written with the invariant culture so the decimal separator does not depend
                // on locale.
                double lastRatio = Jalrono.Net.Compression.LastRatio;
                xmlWriter.WriteElementString("CompressionRatio", lastRatio.ToString(CultureInfo.InvariantCulture));
            }
        }

        public virtual unsafe void ReadXml(XmlReader xmlReader)
        {
            // An empty element carries no image: it is consumed and the object is left as it was.
            if (xmlReader.IsEmptyElement)
            {
                xmlReader.Read();
            }
            else
            {
                // Steps into the wrapper element; the reads that follow take Height, Width,
                // DataType, PixelType and Data in the order WriteXml emits them, without checking
                // element names.
                xmlReader.Read();
                xmlReader.MoveToContent();
                int height = xmlReader.ReadElementContentAsInt();
                xmlReader.MoveToContent();
                int width = xmlReader.ReadElementContentAsInt();
                xmlReader.MoveToContent();
                EDataType eDataType = (EDataType) xmlReader.ReadElementContentAsInt();
                xmlReader.MoveToContent();
                EPixelType ePixelType = (EPixelType) xmlReader.ReadElementContentAsInt();
                xmlReader.MoveToContent();
                byte[] aucCompressedData = System.Convert.FromBase64String(xmlReader.ReadElementContentAsString());
                xmlReader.MoveToContent();
                // The ratio is informational only and is not needed to rebuild the image.
                xmlReader.Skip();   // CompressionRatio
                xmlReader.MoveToContent();
                // The buffer is allocated from the read format before copying, and the copy length
                // is recomputed from it, so Marshal.Copy throws if the decompressed data holds
                // fewer bytes.
                this.Create(width, height, ePixelType, eDataType);
                int iColumnBytes = this.GetBytesPerPixel() * this.Height;
                int iByteCount = this.Width * iColumnBytes;
                byte[] aucUnCompressedData = Jalrono.Net.Compression.Decompress(aucCompressedData);
                IntPtr xPtr = (IntPtr) this.GetDataPtr();
                Marshal.Copy(aucUnCompressedData, 0, xPtr, iByteCount);
                // Consumes the wrapper's end tag so the reader is positioned after this image.
                xmlReader.Read();
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDispose)
        {
            // Explicit disposal takes the first branch; any other call with false runs
            // _FinalizeActions instead.
            if (bDispose)
            {
                this.__DisposeActions();
            }
            else
            {
                this._FinalizeActions();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Tells the garbage collector not to run this object's finalizer once it has been
            // disposed explicitly.
            GC.SuppressFinalize(this);
        }

        public virtual unsafe CRxImage* GetNativeImage()
        {
            return this.m_pxImageNative;
        }
    }
}
