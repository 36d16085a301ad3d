/*
 * Copies native result structures into managed objects field by field, and copies a System.Drawing
 * bitmap into a new Image. Nested native strings go through the ToString overloads and native uint
 * arrays through ToArray. ToImage creates an 8-bit BGRA image and fills it row by row from a
 * 32-bit ARGB locked view of the bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Jalrono.InteropNet.Runtime28;

namespace Jalrono.Net
{
	// Conversions of the native result structures and of bitmaps.
	unsafe public partial class Conv
	{
		//-------------------------------------------------------------------------
		static public UInt32[] ToArray( CRxArrayUInt *	axData )
		{
			// Reads exactly uCount entries from puData, so a count of zero gives an empty array.
			UInt32[] auResult = new UInt32[axData->uCount];
			for( int i = 0; i < auResult.Length; ++i )
				auResult[i] = axData->puData[i];
			return auResult;
		} // ToArray

		//-------------------------------------------------------------------------
		// Converts a main-lens structure from unmanaged to managed memory.
		static public Jalrono.Spec.V2.Net.MainLens ToMainLens( CRxMainLens * mainLens )
		{
			Jalrono.Spec.V2.Net.MainLens lens = new Jalrono.Spec.V2.Net.MainLens();
			lens.Comment = ToString( &mainLens->xComment );
			lens.Type = ToString( &mainLens->xType );
			lens.Vendor = ToString( &mainLens->xVendor );
			lens.MinimalAperture = mainLens->dMinimalAperture;
			lens.MaximalAperture = mainLens->dMaximalAperture;
			lens.MinimalFocalLengthInMM = mainLens->dMinimalFocalLengthInMM;
			lens.MaximalFocalLengthInMM = mainLens->dMaximalFocalLengthInMM;
			return lens;
		} // ToMainLens

		//-------------------------------------------------------------------------
		// Converts a calib-meta-data structure from unmanaged to managed memory.
		static public CalibMetaData ToCalibMetaData( CRxCalibMetaData * calibData )
		{
			CalibMetaData newCalibMetaData = new CalibMetaData();
			newCalibMetaData.UniqueID = ToString( &calibData->xUniqueID );
			newCalibMetaData.Caption = ToString( &calibData->xCaption );
			newCalibMetaData.Description = ToString( &calibData->xDescription );
			newCalibMetaData.CameraSerial = ToString( &calibData->xCameraSerial );
			newCalibMetaData.CameraType = ToString( &calibData->xCameraType );
			newCalibMetaData.CameraHardwareId = ToString( &calibData->xCameraHardwareId );
			newCalibMetaData.MainLensApertureData = calibData->dMainLensApertureData;
			newCalibMetaData.MainLensFocusData = calibData->dMainLensFocusData;
			// The nested lens is converted through ToMainLens, using its address inside calibData.
			newCalibMetaData.MainLens = ToMainLens( &calibData->xMainLens );
			// A native flag becomes true for any non-zero value.
			newCalibMetaData.IsDefaultCalib = calibData->bIsDefaultCalib != 0;
			newCalibMetaData.IsMasterCalib = calibData->bIsMasterCalib != 0;
			return newCalibMetaData;
		} // ToCalibMetaData

		//-------------------------------------------------------------------------
		// Converts a metric calibration AddImage result structure from unmanaged to managed memory.
		static public MetricCalibAddImageResult ToMetricCalibAddImageResult( CRxMetricCalibAddImageResult * smcAddObjectResult )
		{
			MetricCalibAddImageResult calibAddObjectResult = new MetricCalibAddImageResult();
			calibAddObjectResult.uObjectId = smcAddObjectResult->uObjectId;
			calibAddObjectResult.uNumberOfModelsFound = smcAddObjectResult->uNumberOfModelsFound;
			calibAddObjectResult.uNumberOfModelsAccepted = smcAddObjectResult->uNumberOfModelsAccepted;
			calibAddObjectResult.bExceptionThrown = smcAddObjectResult->bExceptionThrown != 0;
			calibAddObjectResult.sExceptionText = ToString( &smcAddObjectResult->xExceptionText );
			calibAddObjectResult.auPlanarModelList = ToArray( &smcAddObjectResult->axPlanarModelList );
			calibAddObjectResult.auTestModelId = ToArray( &smcAddObjectResult->axTestModelId );
			// The score list goes through whichever ToArray overload matches the type of
			// xResultScore.
			calibAddObjectResult.asResult = ToArray( &smcAddObjectResult->xResultScore );
			return calibAddObjectResult;
		} // ToMetricCalibAddImageResult

		//-------------------------------------------------------------------------
		// Converts a metric calibration result structure from unmanaged to managed memory.
		static public MetricCalibResult ToMetricCalibResult( CRxMetricCalibResult * xMetricCalibResult )
		{
			MetricCalibResult xMCResult = new MetricCalibResult();
			xMCResult.dMeanResidual = xMetricCalibResult->dMeanResidual;
			xMCResult.dMeanEuclidean = xMetricCalibResult->dMeanEuclidean;
			xMCResult.dMinEuclidean = xMetricCalibResult->dMinEuclidean;
			xMCResult.dMaxEuclidean = xMetricCalibResult->dMaxEuclidean;
			xMCResult.dStdDeviation = xMetricCalibResult->dStdDeviation;
			return xMCResult;
		} // ToMetricCalibResult

		//-------------------------------------------------------------------------
		// Converts a bitmap into a new 8 bit BGRA image (the byte order of a 32 bit ARGB bitmap).
		static public Image ToImage( System.Drawing.Bitmap bmp )
		{
			int iWidth = bmp.Width, iHeight = bmp.Height;
			Image xImage = new Image();
			// When Create fails, the empty Image is returned unchanged, so callers need to check
			// IsValid.
			if( !xImage.Create( iWidth, iHeight, EPixelType.T_BGRA, EDataType.T_UINT8 ) )
				return xImage;

			// Format32bppArgb delivers pixels as 32-bit ARGB whatever the bitmap's own format. In
			// memory each pixel is then stored as B, G, R, A, the same order as T_BGRA.
			BitmapData xData = bmp.LockBits( new Rectangle( 0, 0, iWidth, iHeight ), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb );
			try
			{
				byte * pucTarget = (byte *)xImage.GetDataPtr();
				// Target rows are packed with no padding; a width of 3 gives 12 bytes per row.
				int iLineBytes = iWidth * 4;
				for( int y = 0; y < iHeight; ++y )
				{
					// Source rows are Stride bytes apart, which need not equal the packed width,
					// so exactly iLineBytes are copied from each row. The casts to long keep y *
					// Stride from overflowing int.
					byte * pucSource = (byte *)xData.Scan0 + (long)y * xData.Stride;
					Buffer.MemoryCopy( pucSource, pucTarget + (long)y * iLineBytes, iLineBytes, iLineBytes );
				}
			}
			finally
			{
				// The finally block unlocks the bitmap even when a copy throws.
				bmp.UnlockBits( xData );
			}
			return xImage;
		} // ToImage
	} // class Conv
}
