namespace Jalrono.Net
{
    using Jalrono.Interop.Runtime30;
    using Jalrono.InteropNet.Runtime28;
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Runtime.Remoting;

    /// <summary>
    /// Provides functions for converting between different libraries.
    /// </summary>
    public partial class Conv
    {

        public static unsafe string[] ToArray(CRxArrayString* axData)
        {
            uint uCount = axData->uCount;
            string[] asResult = new string[uCount];
            for (int i = 0; i < uCount; i++)
            {
                asResult[i] = new string(axData->pxData[i].pcData);
            }
            return asResult;
        }

        /// <summary>
        /// Converts a main-lens structure from unmanaged to managed memory.
        /// </summary>
        /// <param name="mainLens">A main-lens structure in unmanaged memory.</param>
        /// <returns>A main-lens structure in managed memory.</returns>
        public static unsafe Jalrono.Spec.V2.Net.MainLens ToMainLens(CRxMainLens* mainLens)
        {
            Jalrono.Spec.V2.Net.MainLens lens = new Jalrono.Spec.V2.Net.MainLens();
            lens.Comment = new string(mainLens->xComment.pcData);
            lens.Type = new string(mainLens->xType.pcData);
            lens.Vendor = new string(mainLens->xVendor.pcData);
            lens.MinimalAperture = mainLens->dMinimalAperture;
            lens.MaximalAperture = mainLens->dMaximalAperture;
            lens.MinimalFocalLengthInMM = mainLens->dMinimalFocalLengthInMM;
            lens.MaximalFocalLengthInMM = mainLens->dMaximalFocalLengthInMM;
            return lens;
        }

        /// <summary>
        /// Converts a calib-meta-data structure from unmanaged to managed memory.
        /// </summary>
        /// <param name="calibData">A calib-meta-data structure in unmanaged memory.</param>
        public static unsafe CalibMetaData ToCalibMetaData(CRxCalibMetaData* calibData)
        {
            CalibMetaData newCalibMetaData = new CalibMetaData();
            newCalibMetaData.UniqueID = new string(calibData->xUniqueID.pcData);
            newCalibMetaData.Caption = new string(calibData->xCaption.pcData);
            newCalibMetaData.Description = new string(calibData->xDescription.pcData);
            newCalibMetaData.CameraSerial = new string(calibData->xCameraSerial.pcData);
            newCalibMetaData.CameraType = new string(calibData->xCameraType.pcData);
            newCalibMetaData.CameraHardwareId = new string(calibData->xCameraHardwareId.pcData);
            newCalibMetaData.MainLensApertureData = calibData->dMainLensApertureData;
            newCalibMetaData.MainLensFocusData = calibData->dMainLensFocusData;
            newCalibMetaData.MainLens = ToMainLens(&(calibData->xMainLens));
            newCalibMetaData.IsDefaultCalib = calibData->bIsDefaultCalib != 0;
            newCalibMetaData.IsMasterCalib = calibData->bIsMasterCalib != 0;

            return newCalibMetaData;
        }

        /// <summary>
        /// Converts a metric calibration AddImage result structure from unmanaged to managed memory.
        /// </summary>
        /// <param name="smcAddObjectResult">AddImage result structure in unmanaged memory</param>
        public static unsafe MetricCalibAddImageResult ToMetricCalibAddImageResult(CRxMetricCalibAddImageResult* smcAddObjectResult)
        {
            MetricCalibAddImageResult calibAddObjectResult = new MetricCalibAddImageResult();

            calibAddObjectResult.uObjectId = smcAddObjectResult->uObjectId;
            calibAddObjectResult.uNumberOfModelsFound = smcAddObjectResult->uNumberOfModelsFound;
            calibAddObjectResult.uNumberOfModelsAccepted = smcAddObjectResult->uNumberOfModelsAccepted;
            calibAddObjectResult.bExceptionThrown = smcAddObjectResult->bExceptionThrown != 0;
            calibAddObjectResult.sExceptionText = new string(smcAddObjectResult->xExceptionText.pcData);
            calibAddObjectResult.auPlanarModelList = Conv.ToArray(&(smcAddObjectResult->axPlanarModelList));
            calibAddObjectResult.auTestModelId = Conv.ToArray(&(smcAddObjectResult->axTestModelId));
            calibAddObjectResult.asResult = Conv.ToArray(&(smcAddObjectResult->xResultScore));
            return calibAddObjectResult;
        }

        /// <summary>
        /// Converts a metric calibration result structure from unmanaged to managed memory.
        /// </summary>
        /// <param name="xMetricCalibResult">Result structure in unmanaged memory</param>
        public static unsafe MetricCalibResult ToMetricCalibResult(CRxMetricCalibResult* xMetricCalibResult)
        {
            MetricCalibResult xMCResult = new MetricCalibResult();
            xMCResult.dMeanResidual = xMetricCalibResult->dMeanResidual;
            xMCResult.dMeanEuclidean = xMetricCalibResult->dMeanEuclidean;
            xMCResult.dMinEuclidean = xMetricCalibResult->dMinEuclidean;
            xMCResult.dMaxEuclidean = xMetricCalibResult->dMaxEuclidean;
            xMCResult.dStdDeviation = xMetricCalibResult->dStdDeviation;
            return xMCResult;
        }

        /// <summary>
        /// Converts a unmanaged string to a managed string. This must not be used for performance-critical transfers. It is slow.
        /// </summary>
        /// <param name="sxString">Unmanaged string</param>
        public static unsafe string ToString(CRxString* sxString)
        {
            return new string(sxString->pcData);
        }

        /// <summary>
        /// Converts a unmanaged string to a managed string. This must not be used for performance-critical transfers. It is slow.
        /// </summary>
        /// <param name="pcString">Unmanaged string</param>
        public static unsafe string ToString(sbyte* pcString)
        {
            return new string(pcString);
        }

        /// <summary>
        /// Converts a bitmap to a image.
        /// </summary>
        /// <param name="img">Bitmap to convert</param>
        public static Image ToImage(System.Drawing.Image img)
        {
            return Conv.ToImage(new System.Drawing.Bitmap(img));
        }

        /// <summary>
        /// Converts a byte array into a base64 string
        /// </summary>
        /// <param name="Bytes">Byte array</param>
        public static string ToBase64(byte[] Bytes)
        {
            return Convert.ToBase64String(Bytes);
        }

        /// <summary>
        /// Converts a Jalrono.Core.Network.CRxIPv4Subnetmask to System.Net.IPAddress
        /// </summary>
        public static unsafe IPAddress ToSystemIPAddress(Jalrono.Core.Network.CRxIPv4Subnetmask* xSub)
        {
            return new IPAddress((long)*((uint *)xSub));
        }

        /// <summary>
        /// Converts a Jalrono.Core.Network.CRxIPv4 to System.Net.IPAddress
        /// </summary>
        public static unsafe IPAddress ToSystemIPAddress(Jalrono.Core.Network.CRxIPv4* xIP)
        {
            return new IPAddress((long)*((uint*)xIP));
        }

        /// <summary>
        /// Converts a System.Net.NetworkInformation.PhysicalAddress to Jalrono.Core.Network.CRxMAC*
        /// </summary>
        public static unsafe Jalrono.Core.Network.CRxMAC* ToCRxMac(Jalrono.Core.Network.CRxMAC* pxMAC, PhysicalAddress xPhysicalAddress)
        {
            int i;
            ulong mac = 0;

            // Reverse order
            for (i = xPhysicalAddress.GetAddressBytes().Length - 1; i >= 0; i--)
            {
                mac <<= 8;
                mac |= xPhysicalAddress.GetAddressBytes()[i];
            }

            uint2crxmac(pxMAC, mac);
            return pxMAC;
        }

        public Conv()
        {
        }
    }
}
