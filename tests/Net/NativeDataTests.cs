/*
 * Checks the managed wrappers around native data. A Property subclass checks the order of change
 * and activation events. Native exception structs, chained through pointers, are wrapped and
 * formatted as RxException. Images are created, checked for size, normalized, round-tripped
 * through compressed XML, and built from a Bitmap. Native network, string, array and calibration
 * structs are converted to .NET types. Many tests build native structs on the stack and pass their
 * addresses, so those pointers are only valid while each method runs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Jalrono;
using Jalrono.Core.Network;
using Jalrono.Interop.Runtime30;
using Jalrono.InteropNet.Runtime28;
using Jalrono.Net;
using Xunit;
using Image = Jalrono.Net.Image;

namespace Tests.Net
{
	public class PropertyTests
	{
		/// <summary>
		/// Exposes the protected Init and change-raising members so the test can set a value and
		/// fire the change event directly.
		/// </summary>
		class CameraProperty : Property
		{
			public CameraProperty(PropertyEventHandler xOnChanged) : base("Gain", false, false, true, xOnChanged) { }
			public void Set(object oValue) { Init(oValue); raise_OnPropertyChanged(this); }
		}

		[Fact]
		public void PropertyRaisesChangeAndActivationEvents()
		{
			string sLog = "";
			CameraProperty xProp = new CameraProperty(p => sLog += "changed:" + p.Value + ";");
			xProp.OnPropertyActivated += p => sLog += "on;";
			xProp.OnPropertyDeactivated += p => sLog += "off;";
			xProp.Set(12);
			xProp.Active = true;
			xProp.Active = true;
			xProp.Active = false;
			// Activation raises the activated event and then a change. A second activation with
			// the same state raises nothing. Deactivation raises the deactivated event and then a
			// change.
			Assert.Equal("changed:12;on;changed:12;off;changed:12;", sLog);
			Assert.Equal(typeof(int), xProp.GetValueType());
			Assert.Equal("12", xProp.ToString());
		}
	}

	public unsafe class ExceptionTests
	{
		class NativeWrapped : RxException
		{
			public NativeWrapped(CIException* pEx) : base(pEx) { }
		}

		/// <summary>
		/// Copies the text as ANSI into unmanaged memory, which is the form the native struct
		/// fields hold.
		/// </summary>
		static sbyte* Text(string s) { return (sbyte*)Marshal.StringToHGlobalAnsi(s); }

		[Fact]
		public void ExceptionsCarryTheNativeError()
		{
			Guid xGuid = (Guid)ExceptionGUIDs.Camera;
			CIException xInner = new CIException { pcMessage = Text("timeout"), pcFile = Text("dev.cpp"), pcFunction = Text("Grab"), uLine = 7, xGuid = (Guid)ExceptionGUIDs.CameraCapture };
			// The outer error links to the inner one through pxInnerException; both structs live
			// on this method's stack.
			CIException xOuter = new CIException { pcMessage = Text("capture failed"), pcFile = Text("cam.cpp"), pcFunction = Text("Capture"), uLine = 42, xGuid = xGuid, pxInnerException = &xInner };

			NativeWrapped xEx = new NativeWrapped(&xOuter);
			Assert.Equal("capture failed", xEx.Message);
			Assert.Equal("cam.cpp", xEx.File);
			Assert.Equal("Capture", xEx.Function);
			Assert.Equal(42u, xEx.Line);
			Assert.Equal(xGuid, xEx.Guid_);
			// The linked native inner error is wrapped as a plain RxException.
			RxException xIn = Assert.IsType<RxException>(xEx.InnerException);
			Assert.Equal("Grab", xIn.Function);
			// Each level is formatted as "message - function - file [line]", and levels are joined
			// by "--->" and a newline.
			Assert.StartsWith("capture failed - Capture - cam.cpp [42]--->\ntimeout - Grab - dev.cpp [7]", xEx.ToString());

			PropertyNotFoundException xNF = PropertyNotFoundException.Create("Gain", Text("p.cpp"), Text("Get"), 3, &xInner);
			Assert.Equal("timeout", xNF.InnerException.Message);
			// The GUID depends on the exception type, not its message, and differs from the base
			// RxException GUID.
			Assert.Equal(PropertyNotFoundException.Create("x", null, null, 0).GetGUID(), xNF.GetGUID());
			Assert.NotEqual(RxException.Create("x", null, null, 0).GetGUID(), xNF.GetGUID());
			// A null file pointer yields an empty string.
			Assert.Equal("", RxException.Create("m", null, null, 0).File);
		}
	}

	/// <summary>
	/// XmlSerializer needs a public type with public members, so the image is serialized as a field
	/// next to a plain value.
	/// </summary>
	public class ImageHolder { public Image Picture; public int Exposure; }

	public unsafe class ImageTests
	{
		[Fact]
		public void ImageIsCreatedAndRestoredFromCompressedXml()
		{
			using (Image xImage = new Image())
			{
				// Three channels of two bytes each give 6 bytes per pixel; 3 × 2 pixels make 6
				// pixels and 36 bytes, which is 18 ushort values.
				Assert.True(xImage.Create(3, 2, EPixelType.T_RGB, EDataType.T_UINT16));
				Assert.Equal(6, xImage.GetBytesPerPixel());
				Assert.Equal(36, xImage.GetByteCount());
				Assert.Equal(6, xImage.GetPixelCount());
				ushort* puData = (ushort*)xImage.GetDataPtr();
				for (int i = 0; i < 18; i++) puData[i] = (ushort)(i * 1000);

				XmlSerializer xSer = new XmlSerializer(typeof(ImageHolder));
				StringWriter xText = new StringWriter();
				xSer.Serialize(xText, new ImageHolder { Picture = xImage, Exposure = 5 });
				// Serializing writes a CompressionRatio element and records the ratio in
				// Compression.LastRatio.
				Assert.Contains("<CompressionRatio>", xText.ToString());
				Assert.True(Compression.LastRatio > 0);

				ImageHolder xHolder = (ImageHolder)xSer.Deserialize(new StringReader(xText.ToString()));
				Assert.Equal(5, xHolder.Exposure);
				using (Image xBack = xHolder.Picture)
				{
					Assert.True(xBack.Format.Equals(xImage.Format));
					Assert.True(xBack.IsOfType(EPixelType.T_RGB, EDataType.T_UINT16));
					ushort* puBack = (ushort*)xBack.GetDataPtr();
					for (int i = 0; i < 18; i++) Assert.Equal((ushort)(i * 1000), puBack[i]);
				}
			}
		}

		[Fact]
		public void ImageRulesNormalizeZeroAndUnknownFormats()
		{
			Image xImage = new Image(2, 1, EPixelType.T_GRAY, EDataType.T_FLOAT);
			float* pf = (float*)xImage.GetDataPtr();
			pf[0] = 2f; pf[1] = 6f;
			// The values are mapped so the minimum becomes 0 and the maximum 1: 2 becomes 0 and 6
			// becomes 1.
			Assert.True(xImage.Normalize());
			Assert.Equal(0f, pf[0]);
			Assert.Equal(1f, pf[1]);
			xImage.SetZero();
			// An all-zero image has no spread to scale and is refused; the 8-bit image below is
			// refused too.
			Assert.False(xImage.Normalize());
			Assert.False(new Image(2, 1, EPixelType.T_GRAY, EDataType.T_UINT8).Normalize());
			xImage.Dispose();
			Assert.False(xImage.IsValid);

			// An Unknown pixel type or data type makes Create return false.
			Assert.False(new Image().Create(4, 4, EPixelType.Unknown, EDataType.T_UINT8));
			ImageMoniker xMoniker = new ImageMoniker();
			Assert.False(xMoniker.Create(new ImageFormat(4, 4, EPixelType.T_GRAY, EDataType.Unknown)));
			Assert.True(xMoniker.Create(4, 4, EPixelType.T_BGRA, EDataType.T_UINT8));
			Assert.Equal(4, xMoniker.GetBytesPerPixel());
			// Four BGRA bytes per pixel over 4 × 4 pixels give 64 bytes.
			Assert.Equal(64u, xMoniker.Format.GetByteCount());
		}

		[Fact]
		public void BitmapConvertsToImage()
		{
			using (Bitmap xBmp = new Bitmap(3, 2))
			{
				xBmp.SetPixel(2, 1, Color.FromArgb(255, 10, 20, 30));
				Image xImage = Conv.ToImage((System.Drawing.Image)xBmp);
				Assert.Equal(3, xImage.Width);
				Assert.Equal(2, xImage.Height);
				Assert.Equal(EPixelType.T_BGRA, xImage.PixelType);
				// Pixel (2, 1) starts at byte (row 1 × width 3 + column 2) × 4 = 20.
				byte* pucPixel = (byte*)xImage.GetDataPtr() + (1 * 3 + 2) * 4;
				// Channels are stored in blue, green, red, alpha order.
				Assert.Equal(new byte[] { 30, 20, 10, 255 }, new[] { pucPixel[0], pucPixel[1], pucPixel[2], pucPixel[3] });
			}
		}
	}

	public unsafe class ConvTests
	{
		[Fact]
		public void NativeValuesConvertToDotNet()
		{
			// The value from IPAddress.Address is stored natively and must convert back to the
			// same dotted string.
			CRxIPv4 xIP = new CRxIPv4((uint)IPAddress.Parse("192.168.1.10").Address);
			Assert.Equal("192.168.1.10", Conv.ToSystemIPAddress(&xIP).ToString());
			CRxIPv4Subnetmask xMask = new CRxIPv4Subnetmask((uint)IPAddress.Parse("255.255.255.0").Address);
			Assert.Equal("255.255.255.0", Conv.ToSystemIPAddress(&xMask).ToString());

			CRxMAC xMac;
			Conv.ToCRxMac(&xMac, PhysicalAddress.Parse("00-11-22-33-44-55"));
			// Byte 00 ends up in the lowest position of the 64-bit value, and byte 55 in the
			// highest byte used.
			Assert.Equal(0x554433221100UL, (ulong)xMac);

			// These two native strings are reused by the array, calibration and result structs
			// below.
			CRxString* axItems = stackalloc CRxString[2];
			axItems[0].pcData = (sbyte*)Marshal.StringToHGlobalAnsi("lens");
			axItems[1].pcData = (sbyte*)Marshal.StringToHGlobalAnsi("mla");
			CRxArrayString xArray = new CRxArrayString { pxData = axItems, uCount = 2 };
			Assert.Equal(new[] { "lens", "mla" }, Conv.ToArray(&xArray));
			Assert.Equal("mla", Conv.ToString(&axItems[1]));

			CRxCalibMetaData xCalib = new CRxCalibMetaData { dMainLensFocusData = 1.5, bIsMasterCalib = 1 };
			xCalib.xCaption = axItems[0];
			xCalib.xMainLens.xVendor = axItems[1];
			xCalib.xMainLens.dMaximalAperture = 16;
			CalibMetaData xMeta = Conv.ToCalibMetaData(&xCalib);
			Assert.Equal("lens", xMeta.Caption);
			// A 1 in a native flag field reads as true; an unset (zero) flag reads as false.
			Assert.True(xMeta.IsMasterCalib);
			Assert.False(xMeta.IsDefaultCalib);
			Assert.Equal("mla", xMeta.MainLens.Vendor);
			Assert.Equal(16, xMeta.MainLens.MaximalAperture);

			uint* auIds = stackalloc uint[2];
			auIds[0] = 4; auIds[1] = 9;
			CRxMetricCalibAddImageResult xRes = new CRxMetricCalibAddImageResult { uObjectId = 3, bExceptionThrown = 1, xExceptionText = axItems[0] };
			xRes.axTestModelId = new CRxArrayUInt { puData = auIds, uCount = 2 };
			xRes.xResultScore = xArray;
			MetricCalibAddImageResult xAdd = Conv.ToMetricCalibAddImageResult(&xRes);
			Assert.Equal(new uint[] { 4, 9 }, xAdd.auTestModelId);
			// An unset native array converts to an empty array rather than null.
			Assert.Empty(xAdd.auPlanarModelList);
			Assert.Equal("lens", xAdd.sExceptionText);
			Assert.Equal(2, xAdd.asResult.Length);
		}
	}
}
