/*
 * Describes image layouts and wraps a native image so it can be queried, written to and read from
 * XML, and released. ImageFormat holds width, height, pixel type and data type, and derives pixel
 * and byte counts from them. Image passes its stored CRxImage pointer to native code for pixel
 * operations. WriteXml copies the native pixel buffer into managed memory, compresses it and
 * writes it as Base64 text beside the format values; ReadXml reads the same elements in the same
 * order, recreates the image and copies the decompressed bytes back. XmlSerializable<T> gives
 * derived types string, document and file round trips through XmlSerializer.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Jalrono.Net;

namespace Jalrono.Net
{
	// --------------------------------------------------------------------------
	public class PixelFormat
	{
		public Jalrono.InteropNet.Runtime28.EPixelType	ePixelType;
		public Jalrono.InteropNet.Runtime28.EDataType	eDataType;
	} // PixelFormat

	// --------------------------------------------------------------------------
	public partial class ImageFormat
	{
		// ------------------------------------------------------------------
		protected int m_iWidth;			//!< Image width in pixel
		protected int m_iHeight;		//!< Image height in pixel

		/// <summary>
		/// Equals and ToString use these two together with width and height.
		/// </summary>
		protected Jalrono.InteropNet.Runtime28.EPixelType m_ePixelType;
		protected Jalrono.InteropNet.Runtime28.EDataType m_eDataType;

		// ------------------------------------------------------------------
		public ImageFormat( int		iWidth,		int				iHeight,
							Jalrono.InteropNet.Runtime28.EPixelType ePixelType, 
							Jalrono.InteropNet.Runtime28.EDataType eDataType)
		{
		  // Values are stored as given, with no check for zero or negative sizes.
		  m_iWidth  = iWidth;
		  m_iHeight = iHeight;
		  m_ePixelType = ePixelType;
		  m_eDataType = eDataType;
		} // ImageFormat

		// ------------------------------------------------------------------
		public ImageFormat( ImageFormat		xFormat )
		{
		  // Copies the four values, so later changes to xFormat do not affect this instance.
		  m_iWidth  = xFormat.m_iWidth;
		  m_iHeight = xFormat.m_iHeight;
		  m_ePixelType = xFormat.m_ePixelType;
		  m_eDataType = xFormat.m_eDataType;
		} // ImageFormat

		// ------------------------------------------------------------------
		public ImageFormat()
		{
		  // Same defaults as Reset: 0x0 with T_GRAY and T_UINT8, so a default-constructed format
		  // equals a reset one.
		  m_iWidth  = 0;
		  m_iHeight = 0;
		  m_ePixelType = Jalrono.InteropNet.Runtime28.EPixelType.T_GRAY;
          m_eDataType = Jalrono.InteropNet.Runtime28.EDataType.T_UINT8;
		} // ImageFormat

		// ------------------------------------------------------------------
		public bool Equals( ImageFormat		xFormat )
		{
		  // A null argument is unequal rather than an error; this overloads object.Equals instead
		  // of overriding it, so calls typed as object still use object.Equals.
		  if( xFormat == null )
			return false;

		  return  ( m_iWidth		== xFormat.m_iWidth  ) && 
				  ( m_iHeight		== xFormat.m_iHeight ) &&
				  ( m_ePixelType	== xFormat.m_ePixelType  ) && 
				  ( m_eDataType		== xFormat.m_eDataType  );
		} // Equals
	
		// ------------------------------------------------------------------
		public uint GetByteCount()
		{
		    // Computed in int and then cast; 3 bytes per pixel at 640x480 gives 3*480*640 =
		    // 921600, and a 0x0 format gives 0.
		    return (uint)(GetBytesPerPixel() * m_iHeight * m_iWidth);
		} // GetByteCount
	
		// ------------------------------------------------------------------
		public uint GetPixelCount()
		{
		    // Counts pixels only, ignoring the data type; 640x480 gives 307200.
		    return (uint)(m_iHeight * m_iWidth);
		} // GetPixelCount
	
		// ------------------------------------------------------------------
		public void Reset()
		{
			// Restores the values the parameterless constructor sets.
			m_iWidth	= 0;
			m_iHeight	= 0;
			m_ePixelType= Jalrono.InteropNet.Runtime28.EPixelType.T_GRAY;
			m_eDataType	= Jalrono.InteropNet.Runtime28.EDataType.T_UINT8;
		} // Reset

		// ------------------------------------------------------------------
		public override string ToString()
		{
			// Enums print by name, e.g. "Size: 640x480 - PixelType: T_GRAY - DataType: T_UINT8".
			return String.Format( "Size: {0}x{1} - PixelType: {2} - DataType: {3}",
									m_iWidth,
									m_iHeight,
									m_ePixelType,
									m_eDataType );
		} // ToString

		// ------------------------------------------------------------------
		public int Width
		{
			get {  return m_iWidth; } 
			set { m_iWidth = value; } 
		} // Width

		public int Height
		{
			get {  return m_iHeight; } 
			set { m_iHeight = value; } 
		} // Height

		public Jalrono.InteropNet.Runtime28.EPixelType PixelType
		{
			get {  return m_ePixelType; } 
			set { m_ePixelType = value; } 
		} // PixelType

		public Jalrono.InteropNet.Runtime28.EDataType DataType
		{
			get {  return m_eDataType; } 
			set { m_eDataType = value; } 
		} // DataType

	}	// Class ImageFormat

	// --------------------------------------------------------------------------
	unsafe public partial class Image : Jalrono.InteropNet.Runtime28.IImage, IXmlSerializable, IDisposable
	{
		// ------------------------------------------------------------------
		private CRxImage *	m_pxImageNative;

		// ------------------------------------------------------------------
		public virtual bool Create( int		   iWidth,		int				 iHeight,
									Jalrono.InteropNet.Runtime28.EPixelType ePixelType,
									Jalrono.InteropNet.Runtime28.EDataType eDataType)
		{
			// Packs the four values into an ImageFormat and returns the result of the format-based
			// Create overload.
			return Create( new ImageFormat( iWidth, iHeight, ePixelType, eDataType ) );
		} // Create


		// ------------------------------------------------------------------
		public virtual int GetPixelCount()
		{
			// Narrows the unsigned count from Format back to int.
			return (int)Format.GetPixelCount();
		}

		// ------------------------------------------------------------------
		public virtual int GetByteCount()
		{
			// Format is read once, so bytes per pixel and pixel count come from the same object.
			ImageFormat	xFormat = Format;

			return xFormat.GetBytesPerPixel() * (int)xFormat.GetPixelCount();
		} // GetByteCount

		// ------------------------------------------------------------------
		public virtual void GetSize( ref System.ValueType		iWidth,		
									 ref System.ValueType		iHeight )
		{
			// The ref parameters are typed ValueType, so the ints are boxed into them and callers
			// must unbox.
			iWidth = Width;
			iHeight = Height;
		} // GetSize

		// ------------------------------------------------------------------
		public virtual void GetType( ref Jalrono.InteropNet.Runtime28.EPixelType	ePixelType, 
									 ref Jalrono.InteropNet.Runtime28.EDataType 	eDataType )
		{
			ePixelType = PixelType;
			eDataType = DataType;
		} // GetType

		// ------------------------------------------------------------------
		public bool IsOfType(Jalrono.InteropNet.Runtime28.EPixelType ePixelType, Jalrono.InteropNet.Runtime28.EDataType eDataType)
		{
			// True only when both types match; the size is not compared.
			return ( ePixelType == PixelType ) &&
				   ( eDataType  == DataType  );
		} // IsOfType

		// ------------------------------------------------------------------
		public bool Normalize()
		{
			// Forwards the stored native pointer and returns the native call's result.
			return NativeNormalize(m_pxImageNative);
		} // Normalize

		// ------------------------------------------------------------------
		public void SetZero()
		{
			NativeSetZero(m_pxImageNative);
		} // SetZero

		// ---------------------------------------------------------------
		public virtual CRxImage * GetNativeImage()
		{
			return m_pxImageNative;
		} // GetNativeImage

		// ---------------------------------------------------------------
		// IXmlSerializable methods
		// ---------------------------------------------------------------

		// ---------------------------------------------------------------
		public virtual XmlSchema GetSchema()
		{
			// The element layout is fixed by WriteXml and ReadXml rather than by a schema.
			return null;
		} // GetSchema

		// ---------------------------------------------------------------
		public virtual void WriteXml( XmlWriter	xmlWriter )
		{
			// An invalid image writes no child elements at all.
			if( IsValid )
			{
				int iDataTypeValue;
				int iPixelTypeValue;
				// Assumes tightly packed rows; 640 wide at 2 bytes per pixel is 1280 bytes a row,
				// and 480 rows make 614400 bytes copied from GetDataPtr.
				int iBytesPerPixel = GetBytesPerPixel();
				int iBytesPerLine= Width * iBytesPerPixel;
				int iTotalBytes	 = Height * iBytesPerLine;
				byte [] aucCompressedData;
						
				byte [] aucUnCompressedData = new byte[iTotalBytes];

				// Copy data back from native to mananged buffer
				System.Runtime.InteropServices.Marshal.Copy( (IntPtr) GetDataPtr(), aucUnCompressedData, 0, iTotalBytes );
				aucCompressedData = Compression.Compress( aucUnCompressedData ); 

				string	sCompressedString;	

				// InsertLineBreaks breaks the Base64 text every 76 characters; FromBase64String in
				// ReadXml ignores those breaks.
				sCompressedString = Convert.ToBase64String( aucCompressedData, Base64FormattingOptions.InsertLineBreaks ); 
			
				// The order of these elements is the contract: ReadXml reads Height, Width,
				// DataType, PixelType and Data by position, not by name, and skips the element
				// after Data.
				xmlWriter.WriteElementString( "Height",				Height.ToString() );
				xmlWriter.WriteElementString( "Width",				Width.ToString() );

				// Enums are stored as integers, and ReadXml casts them back.
				iDataTypeValue = Convert.ToInt32( DataType );
				xmlWriter.WriteElementString( "DataType",			iDataTypeValue.ToString() );
				iPixelTypeValue = Convert.ToInt32( PixelType );
				xmlWriter.WriteElementString( "PixelType",			iPixelTypeValue.ToString() );

				xmlWriter.WriteElementString( "Data",				sCompressedString );

				// LastRatio is read after the Compress call above; the invariant culture fixes the
				// decimal separator across locales.
				double dCompressionRatio = Compression.LastRatio;
				xmlWriter.WriteElementString( "CompressionRatio",	dCompressionRatio.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
			}
		} // WriteXml

		// ---------------------------------------------------------------
		public virtual void ReadXml( XmlReader		xmlReader )
		{
			// An empty element is only consumed, and the image is left as it was.
			if( !xmlReader.IsEmptyElement )
			{
				// Steps past the start tag onto the first child.
				xmlReader.Read();

				xmlReader.MoveToContent();
				// ReadElementContentAsInt also moves past the element, so each MoveToContent lands
				// on the next child; elements in a different order would be read into the wrong
				// fields.
				int iHeight = xmlReader.ReadElementContentAsInt();

				xmlReader.MoveToContent();
				int iWidth  = xmlReader.ReadElementContentAsInt();

				xmlReader.MoveToContent();
				Jalrono.InteropNet.Runtime28.EDataType  eDataType = (Jalrono.InteropNet.Runtime28.EDataType) xmlReader.ReadElementContentAsInt();

				xmlReader.MoveToContent();
				Jalrono.InteropNet.Runtime28.EPixelType ePixelType= (Jalrono.InteropNet.Runtime28.EPixelType)xmlReader.ReadElementContentAsInt();

				xmlReader.MoveToContent();
				string	sCompressedString = xmlReader.ReadElementContentAsString();

				byte [] aucCompressedData = Convert.FromBase64String( sCompressedString );

				xmlReader.MoveToContent();
				// The ratio is skipped without being parsed.
				xmlReader.Skip();			// CompressionRatio
				xmlReader.MoveToContent();

				// Create must run first, because the byte count and data pointer read below depend
				// on the new image.
				Create( iWidth, iHeight, ePixelType, eDataType );

				int			iBytesPerPixel = GetBytesPerPixel();
				int			iBytesPerLine  = Width * iBytesPerPixel;
				int			iTotalBytes	   = Height * iBytesPerLine;

				// Copy data to native buffer
				byte []	aucUnCompressedData = Compression.Decompress( aucCompressedData );

				IntPtr xPtr = (IntPtr)GetDataPtr();
				// The decompressed array must hold at least iTotalBytes bytes, or Marshal.Copy
				// throws.
				System.Runtime.InteropServices.Marshal.Copy( aucUnCompressedData, 0, xPtr, iTotalBytes );

				// Consumes the end tag, leaving the caller's reader after this element.
				xmlReader.Read();
			}
			else
			{
				xmlReader.Read();
			}
		} // ReadXml

		// ---------------------------------------------------------------
		// IDisposable methods
		// ---------------------------------------------------------------

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose( bool bDisposing )
		{
			// Dispose() passes true and runs Dtor; a call with false runs FinalizeNative instead.
			if( bDisposing )
			{
		        //tell library to destroy image
				Dtor();
			}
			else
			{
		        // Tell library to destroy image
				FinalizeNative();
			}
		} // Dispose

		// ---------------------------------------------------------------
		public void Dispose()
		{
			Dispose( true );
			// After an explicit dispose, finalization is no longer needed, so it is suppressed.
			GC.SuppressFinalize( this );
		}

	} // Class Image

	// --------------------------------------------------------------------------
	public class XmlSerializable<XmlSerializableType>
	{
		public XmlSerializable()
		{
		}

		// --------------------------------------------------------------------------
		public string ToXmlString()
		{
			// Serializes this as the type argument, so the instance must be an
			// XmlSerializableType, as in class X : XmlSerializable<X>.
			XmlSerializer xmlSerializer = new XmlSerializer( typeof(XmlSerializableType) );
			System.IO.TextWriter textWriter = new System.IO.StringWriter();
			xmlSerializer.Serialize(textWriter, this);

			String sXML = textWriter.ToString();
			textWriter.Close();
			return sXML;
		} // ToXmlString

		// --------------------------------------------------------------------------
		public XmlDocument ToXmlDocument()
		{
			// Same serialization as ToXmlString, with the text then parsed into a new XmlDocument.
			XmlDocument xmlDocument = new XmlDocument();

			XmlSerializer xmlSerializer = new XmlSerializer( typeof(XmlSerializableType) );

			System.IO.TextWriter textWriter = new System.IO.StringWriter();
			xmlSerializer.Serialize(textWriter, this);

			xmlDocument.LoadXml( textWriter.ToString() );

			textWriter.Close();
			return xmlDocument;
		} // ToXmlDocument

		// --------------------------------------------------------------------------
		static public XmlSerializableType FromXmlString( String xmlString )
		{
			// Returns a new instance built by XmlSerializer; the string's root element must match
			// what the type expects.
			XmlSerializer xmlSerializer = new XmlSerializer( typeof(XmlSerializableType) );

			System.IO.TextReader textReader = new System.IO.StringReader( xmlString );

			XmlSerializableType	xXmlSerializableType = (XmlSerializableType)xmlSerializer.Deserialize( textReader );
			
			textReader.Close();
			return xXmlSerializableType;
		} // FromXmlString

		// --------------------------------------------------------------------------
		static public XmlSerializableType FromXmlDocument( XmlDocument xmlDocument )
		{ 
			// Writes the document back to text and deserializes that text, leaving the document
			// unchanged.
			using( System.IO.StringWriter sw = new System.IO.StringWriter() )
			using( XmlWriter xw = XmlWriter.Create( sw ) )
			{
				xmlDocument.WriteTo( xw );
				xw.Flush();
			
				string	sDocumentString = sw.GetStringBuilder().ToString();

				XmlSerializer xmlSerializer = new XmlSerializer( typeof(XmlSerializableType) );
				System.IO.TextReader textReader = new System.IO.StringReader( sDocumentString );

				XmlSerializableType	xXmlSerializableType = (XmlSerializableType)xmlSerializer.Deserialize( textReader );
				
				textReader.Close();
				return xXmlSerializableType;
			}
		} // FromXmlDocument

		// --------------------------------------------------------------------------
		static public XmlSerializableType FromXmlDocument( string	sFile )
		{ 
			XmlDocument	xmlDocument		  = new XmlDocument();
			// A null XmlResolver keeps Load from fetching external resources, such as DTDs, that
			// the file refers to.
			xmlDocument.XmlResolver = null;
			xmlDocument.Load( sFile );
			return XmlSerializable<XmlSerializableType>.FromXmlDocument( xmlDocument );
		} // FromXmlDocument

	} // class XmlSerializable
}
