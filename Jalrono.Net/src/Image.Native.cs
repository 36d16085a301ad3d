/*
 * Keeps an image's format and pixels in a native CRxImage allocated through NativeHeap, with the
 * pixel buffer in a second allocation. Create frees the previous image first, then allocates the
 * header and buffer and zeroes the buffer. Destroy and the private release helpers all call
 * FreeNative. Format and the size properties read the native header on every call and report an
 * empty Unknown format when there is no image. NativeNormalize rescales float or double data in
 * place onto [0, 1].
 */
using System;
using Jalrono.InteropNet.Runtime28;

namespace Jalrono.Net
{
	// --------------------------------------------------------------------------
	// Native half of ImageFormat: the format as the native image stores it.
	unsafe public partial class ImageFormat
	{
		// ------------------------------------------------------------------
		public ImageFormat( CRxImageFormat *	xFormat )
		{
			// Copies the four format fields from the native header, so later changes to the native
			// header do not affect this object.
			m_iWidth	 = xFormat->iWidth;
			m_iHeight	 = xFormat->iHeight;
			m_ePixelType = xFormat->ePixelType;
			m_eDataType	 = xFormat->eDataType;
		} // ImageFormat

		// ------------------------------------------------------------------
		// Bytes of one pixel: channels of the pixel type times bytes of the data type (0 if unknown).
		public int GetBytesPerPixel()
		{
			// If either count is 0 the product is 0, which Create rejects.
			return PixelTypes.ChannelCount( m_ePixelType ) * PixelTypes.ByteCount( m_eDataType );
		} // GetBytesPerPixel
	} // Class ImageFormat

	// --------------------------------------------------------------------------
	// Native half of Image: the pixel buffer lives in a CRxImage on the process heap.
	unsafe public partial class Image
	{
		// ------------------------------------------------------------------
		public Image()
		{
			m_pxImageNative = null;
		}

		// ------------------------------------------------------------------
		public Image( ImageFormat xFormat ) : this()
		{
			Create( xFormat );
		}

		// ------------------------------------------------------------------
		public Image( int iWidth, int iHeight, EPixelType ePixelType, EDataType eDataType ) : this()
		{
			Create( iWidth, iHeight, ePixelType, eDataType );
		}

		// ------------------------------------------------------------------
		~Image()
		{
			Dispose( false );
		}

		// ------------------------------------------------------------------
		// Allocates a zeroed pixel buffer of the given format; false if the format has no valid
		// pixel size.
		public virtual bool Create( ImageFormat xFormat )
		{
			// Freeing first means a failed Create leaves the image empty rather than keeping the
			// old one.
			Destroy();

			int iBytesPerPixel = xFormat.GetBytesPerPixel();
			if( iBytesPerPixel <= 0 || xFormat.Width <= 0 || xFormat.Height <= 0 )
				return false;

			// The product is computed in ulong, so 4 x 100000 x 100000 bytes cannot overflow int
			// arithmetic.
			ulong uByteCount = (ulong)iBytesPerPixel * (ulong)xFormat.Width * (ulong)xFormat.Height;

			CRxImage * pxImage = (CRxImage *)NativeHeap.New( (ulong)sizeof( CRxImage ) );
			pxImage->xFormat.iWidth		= xFormat.Width;
			pxImage->xFormat.iHeight	= xFormat.Height;
			pxImage->xFormat.ePixelType = xFormat.PixelType;
			pxImage->xFormat.eDataType	= xFormat.DataType;
			pxImage->pvData				= NativeHeap.New( uByteCount );
			m_pxImageNative				= pxImage;

			SetZero();
			return true;
		} // Create

		// ------------------------------------------------------------------
		public virtual bool Destroy()
		{
			FreeNative();
			return true;
		} // Destroy

		// ------------------------------------------------------------------
		public virtual int GetBytesPerPixel()
		{
			return Format.GetBytesPerPixel();
		}

		// ------------------------------------------------------------------
		public virtual void * GetDataPtr()
		{
			// Returns null when no image exists.
			return m_pxImageNative == null ? null : m_pxImageNative->pvData;
		}

		// ------------------------------------------------------------------
		public virtual ImageFormat Format
		{
			get
			{
				// Builds a new ImageFormat on each call, so changing it does not affect the image.
				// With no image, Width and Height read as 0.
				if( m_pxImageNative == null )
					return new ImageFormat( 0, 0, EPixelType.Unknown, EDataType.Unknown );
				return new ImageFormat( &m_pxImageNative->xFormat );
			}
		}

		/// <summary>
		/// Each of these properties builds a new ImageFormat, so read Format once when several
		/// values are needed.
		/// </summary>
		public virtual int Width		   { get { return Format.Width; } }
		public virtual int Height		   { get { return Format.Height; } }
		public virtual EPixelType PixelType { get { return Format.PixelType; } }
		public virtual EDataType DataType   { get { return Format.DataType; } }

		// ------------------------------------------------------------------
		public bool IsValid
		{
			// Needs both the header and its buffer, not just a non-null header.
			get { return m_pxImageNative != null && m_pxImageNative->pvData != null; }
		}

		// ------------------------------------------------------------------
		private void Dtor()
		{
			FreeNative();
		}

		// ------------------------------------------------------------------
		private void FinalizeNative()
		{
			FreeNative();
		}

		// ------------------------------------------------------------------
		private void FreeNative()
		{
			// The field is cleared before freeing, so this object never holds a freed pointer and
			// a second call does nothing. The buffer is freed before the header because pvData is
			// read through the header.
			CRxImage * pxImage = m_pxImageNative;
			m_pxImageNative = null;
			if( pxImage != null )
			{
				NativeHeap.Delete( pxImage->pvData );
				NativeHeap.Delete( pxImage );
			}
		}

		// ------------------------------------------------------------------
		// Fills the pixel buffer with zeros.
		private static void NativeSetZero( CRxImage * pxImage )
		{
			if( pxImage == null || pxImage->pvData == null )
				return;

			// The byte count is bytes per pixel x width x height, for example 4 x 2 x 3 = 24. Long
			// arithmetic keeps large images from overflowing.
			long lByteCount = (long)pxImage->xFormat.GetBytesPerPixel() * pxImage->xFormat.iWidth * pxImage->xFormat.iHeight;
			byte * pucData = (byte *)pxImage->pvData;
			for( long i = 0; i < lByteCount; ++i )
				pucData[i] = 0;
		}

		// ------------------------------------------------------------------
		// Stretches the values of a float or double image linearly onto [0, 1]. False for other
		// data types, an empty image or an image of one value only.
		private static bool NativeNormalize( CRxImage * pxImage )
		{
			if( pxImage == null || pxImage->pvData == null )
				return false;

			// Counts channel values, not bytes: a 3-channel 2x2 image has 12 values.
			long lCount = (long)PixelTypes.ChannelCount( pxImage->xFormat.ePixelType ) * pxImage->xFormat.iWidth * pxImage->xFormat.iHeight;
			EDataType eDataType = pxImage->xFormat.eDataType;
			if( lCount <= 0 || ( eDataType != EDataType.T_FLOAT && eDataType != EDataType.T_DOUBLE ) )
				return false;

			// Both views point at the same buffer, and bFloat chooses which one is read and
			// written.
			float *	 pfData = (float *)pxImage->pvData;
			double * pdData = (double *)pxImage->pvData;
			bool	 bFloat = eDataType == EDataType.T_FLOAT;

			// Starting from the opposite extremes means the first value compared sets both dMin
			// and dMax.
			double dMin = double.MaxValue, dMax = double.MinValue;
			for( long i = 0; i < lCount; ++i )
			{
				double dValue = bFloat ? pfData[i] : pdData[i];
				if( dValue < dMin ) dMin = dValue;
				if( dValue > dMax ) dMax = dValue;
			}
			// Rejects a constant image, where max equals min and the scale below would divide by
			// zero. Also rejects the case where no value compared, such as all NaN.
			if( !( dMax > dMin ) )
				return false;

			// Values map as (v - min) / (max - min); with min 2 and max 6, a value of 3 becomes
			// 0.25.
			double dScale = 1.0 / ( dMax - dMin );
			for( long i = 0; i < lCount; ++i )
			{
				if( bFloat )
					pfData[i] = (float)( ( pfData[i] - dMin ) * dScale );
				else
					pdData[i] = ( pdData[i] - dMin ) * dScale;
			}
			return true;
		}
	} // Class Image
}
