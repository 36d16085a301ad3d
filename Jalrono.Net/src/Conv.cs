using System;
using Jalrono.Net ;
using Jalrono.Core.Network;


namespace Jalrono.Net
{
	/// <summary>
	/// Helper function to convert standard .NET types into native Jalrono lib types
	/// or convert Jalrono native lib types into standard types .NET types
	/// </summary>
	//--------------------------------------------------------------------------------
	unsafe public partial class Conv
	{
		//-------------------------------------------------------------------------
		static public String[] ToArray( CRxArrayString *	axData )
		{
			int			iLoop;

			int			iCount = (int)axData->GetCount();
			
			String[]	asTempData   = new String[iCount];
	
			CRxString *	sTemp;
	
			for( iLoop = 0; iLoop < iCount; ++iLoop )
			{
				sTemp			   = (CRxString *)axData->GetItem( (ulong)iLoop );
				asTempData[iLoop]  = new String( sTemp->GetText() );
			} // for

			return asTempData;
		} // ToArray

		//-------------------------------------------------------------------------
		// Convert a native string to a string
		static public String ToString( CRxString *	sxString ) 
		{
			return new string( sxString->GetText() );
		} // ToString

		//-------------------------------------------------------------------------
		// Convert a C char* to a string
		static public String ToString( SByte *	pcString ) 
		{
			return new string( pcString );
		} // ToString

		//-------------------------------------------------------------------------
		// Convert a System.Drawing.Image into a new image.
		static public Image		ToImage( System.Drawing.Image	img )
		{
			return Conv.ToImage( new System.Drawing.Bitmap( img ) );
		} // ToImage

		//-------------------------------------------------------------------------
		static public String ToBase64( Byte [] Bytes )
		{
			return Convert.ToBase64String( Bytes );
		} // ToBase64
												
		//-------------------------------------------------------------------------
		static public System.Net.IPAddress ToSystemIPAddress( CRxIPv4Subnetmask * xSub)
		{
			return new System.Net.IPAddress( *(UInt32 *)xSub );
		} // ToSystemIPAddress

		//-------------------------------------------------------------------------
		static public System.Net.IPAddress ToSystemIPAddress( CRxIPv4 * xIP )
		{
			return new System.Net.IPAddress( *(UInt32 *)xIP );
		} // ToSystemIPAddress

		//-------------------------------------------------------------------------
		static public CRxMAC* ToCRxMac( 
			CRxMAC*								pxMAC,
			System.Net.NetworkInformation.PhysicalAddress	xPhysicalAddress)
		{
			UInt64	uiMAC=0 ;
			for (int i=xPhysicalAddress.GetAddressBytes().Length-1;i>=0;i--) {
				uiMAC = (((UInt32) xPhysicalAddress.GetAddressBytes()[i]) | (uiMAC<<8));
			} // for
			*pxMAC=uiMAC;		// pxMAC IS out pointer
			return pxMAC;
		} // ToCRxMac
				
	} // class Conv
}
