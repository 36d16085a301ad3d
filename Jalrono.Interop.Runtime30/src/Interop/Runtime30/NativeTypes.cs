/*
 * Plain blittable forms of the native value types the managed assemblies pass by pointer
 * (the native half of the mixed assemblies defines them). Each holds only the data
 * its callers read or write.
 */
using System;
using System.Runtime.InteropServices;
using Jalrono.InteropNet.Runtime28;

namespace Jalrono.Interop.Runtime30
{
    /// <summary>
    /// A native exception: message, place of origin, type GUID and an optional inner exception.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CIException
    {
        public sbyte* pcMessage;
        public sbyte* pcFile;
        public sbyte* pcFunction;
        public uint uLine;
        public Guid xGuid;
        public CIException* pxInnerException;
    }

    /// <summary>
    /// Native meta data: a list of key/value string pairs.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CRxMetaData
    {
        public Jalrono.CRxArrayString axKeys;
        public Jalrono.CRxArrayString axValues;
    }
}

namespace Jalrono
{
    /// <summary>
    /// A native zero-terminated string and its length in bytes (without the terminator).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CRxString
    {
        public sbyte* pcData;
        public ulong uLength;

        public sbyte* GetText()
        {
            return pcData;
        }
    }

    /// <summary>
    /// A native array of strings.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CRxArrayString
    {
        public CRxString* pxData;
        public uint uCount;

        public ulong GetCount()
        {
            return uCount;
        }

        public void* GetItem(ulong uIndex)
        {
            return pxData + uIndex;
        }
    }

    /// <summary>
    /// Size and pixel type of a native image.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CRxImageFormat
    {
        public int iWidth;
        public int iHeight;
        public EPixelType ePixelType;
        public EDataType eDataType;

        public int GetBytesPerPixel()
        {
            return PixelTypes.ChannelCount(ePixelType) * PixelTypes.ByteCount(eDataType);
        }
    }

    /// <summary>
    /// A native image: its format and its pixel buffer (rows without padding).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CRxImage
    {
        public CRxImageFormat xFormat;
        public void* pvData;
    }
}

namespace Jalrono.Core.Network
{
    /// <summary>
    /// An IPv4 address in network byte order, as System.Net.IPAddress stores it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CRxIPv4
    {
        public uint uAddress;

        public CRxIPv4(uint uAddress)
        {
            this.uAddress = uAddress;
        }
    }

    /// <summary>
    /// An IPv4 subnet mask in network byte order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CRxIPv4Subnetmask
    {
        public uint uMask;

        public CRxIPv4Subnetmask(uint uMask)
        {
            this.uMask = uMask;
        }
    }

    /// <summary>
    /// A MAC address: its six bytes in the low 48 bits, first byte lowest.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CRxMAC
    {
        public ulong uMAC;

        public CRxMAC(ulong uMAC)
        {
            this.uMAC = uMAC;
        }

        public static implicit operator CRxMAC(ulong uMAC)
        {
            return new CRxMAC(uMAC);
        }

        public static implicit operator ulong(CRxMAC xMAC)
        {
            return xMAC.uMAC;
        }
    }
}

namespace Jalrono
{
    /// <summary>
    /// A native array of unsigned integers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CRxArrayUInt
    {
        public uint* puData;
        public uint uCount;
    }

    /// <summary>
    /// Native description of a main lens.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CRxMainLens
    {
        public CRxString xVendor;
        public CRxString xType;
        public CRxString xComment;
        public double dMinimalFocalLengthInMM;
        public double dMaximalFocalLengthInMM;
        public double dMinimalAperture;
        public double dMaximalAperture;
    }

    /// <summary>
    /// Native meta data of a calibration.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CRxCalibMetaData
    {
        public CRxString xUniqueID;
        public CRxString xCaption;
        public CRxString xDescription;
        public CRxString xCameraSerial;
        public CRxString xCameraType;
        public CRxString xCameraHardwareId;
        public double dMainLensApertureData;
        public double dMainLensFocusData;
        public CRxMainLens xMainLens;
        public byte bIsDefaultCalib;
        public byte bIsMasterCalib;
    }

    /// <summary>
    /// Native result of adding an image to a metric calibration.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CRxMetricCalibAddImageResult
    {
        public uint uObjectId;
        public uint uNumberOfModelsFound;
        public uint uNumberOfModelsAccepted;
        public byte bExceptionThrown;
        public CRxString xExceptionText;
        public CRxArrayUInt axPlanarModelList;
        public CRxArrayUInt axTestModelId;
        public CRxArrayString xResultScore;
    }

    /// <summary>
    /// Native result of a metric calibration.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CRxMetricCalibResult
    {
        public double dMeanResidual;
        public double dMeanEuclidean;
        public double dMinEuclidean;
        public double dMaxEuclidean;
        public double dStdDeviation;
    }
}
