/*
 * Tests Server and Device against the cameras set up by the CameraStandIn helpers. Each body runs
 * inside CameraStandIn.Run within one xUnit collection, so these facts never run in parallel with
 * others in that collection. A server loads drivers from a folder and discovers devices, and
 * FindCamera picks a device by its hardware id. Tests then write and read network settings through
 * _Set and _Read, or initialize, open and capture. Calls must come in order: Initialize before
 * Open, and Open before StartCapture. A camera initialized through one server stays in use for
 * every other server until ReleaseDevices. Rejected actions surface as Rx* exceptions or as status
 * messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using Jalrono;
using Jalrono.Camera.Net;
using Jalrono.InteropNet.Runtime28;
using Jalrono.InteropNet.Runtime30;
using Jalrono.InteropNet.Runtime30.Camera;
using Xunit;

namespace Tests.Camera
{
    /// <summary>
    /// The camera server and its devices on the GigE camera stand-in, behind the signature check.
    /// </summary>
    [Collection(CameraStandIn.Collection)]
    public class CameraServerTests
    {
        /// <summary>
        /// GetNetworkSettings takes ref parameters, which C# requires to be assigned. They are
        /// reset to null and Unknown first, so a value the call leaves untouched shows up as such.
        /// </summary>
        private static void _Read(Device xDevice, out IPAddress xIp, out IPAddress xSubnet, out IPAddress xGateway, out EThreeState eDhcp, out EThreeState ePersistent, out PhysicalAddress xMac)
        {
            xIp = xSubnet = xGateway = null;
            eDhcp = ePersistent = EThreeState.Unknown;
            xMac = null;
            xDevice.GetNetworkSettings(ref xIp, ref xSubnet, ref xGateway, ref eDhcp, ref ePersistent, ref xMac);
        }

        /// <summary>
        /// IPAddress.Parse throws FormatException on malformed text, so callers pass well-formed
        /// dotted addresses. A configuration the device rejects throws rather than returning an
        /// ESetIpCode.
        /// </summary>
        private static ESetIpCode _Set(Device xDevice, string sIp, string sSubnet, string sGateway, bool bPersistent)
        {
            return xDevice.SetIpConfiguration(IPAddress.Parse(sIp), IPAddress.Parse(sSubnet), IPAddress.Parse(sGateway), bPersistent);
        }

        [Fact]
        public void Discovery_FindsTheCamerasBehindThisMachinesCards()
        {
            CameraStandIn.Run(() =>
            {
                // Discovery asserts the cameras' starting addresses, so camera state is reset
                // before the server loads.
                CameraStandIn.ResetCameras();
                List<string> lMessages = new List<string>();
                using (Server xServer = CameraStandIn.LoadServer(CameraStandIn.DriverFolder, lMessages))
                {
                    List<Jalrono.Net.EStatusMessage> lFound = new List<Jalrono.Net.EStatusMessage>();
                    // Records the level of each "found camera" message. The assertion further down
                    // requires every one of them to be Info.
                    xServer.StatusMessage += (eSource, eMsg, sSourceName, sMessage, iValue) => { if (sMessage.StartsWith("found camera")) lFound.Add(eMsg); };
                    xServer.DiscoverDevices();
                    Assert.Equal(2, xServer.DeviceCount);
                    Device xDevice = CameraStandIn.FindCamera(xServer, CameraStandIn.InSubnetCamera);
                    Device xOutside = CameraStandIn.FindCamera(xServer, CameraStandIn.OutOfSubnetCamera);
                    IPAddress xIp, xSubnet, xGateway;
                    EThreeState eDhcp, ePersistent;
                    PhysicalAddress xMac;
                    _Read(xDevice, out xIp, out xSubnet, out xGateway, out eDhcp, out ePersistent, out xMac);
                    Assert.Equal("192.168.77.20", xIp.ToString());
                    _Read(xOutside, out xIp, out xSubnet, out xGateway, out eDhcp, out ePersistent, out xMac);
                    Assert.Equal("169.254.10.7", xIp.ToString());
                    Assert.Equal("255.255.0.0", xSubnet.ToString());
                    Assert.Equal(EThreeState.PTGREY_TRUE, eDhcp);
                    Assert.Equal("GigE", xDevice.DriverName);
                    Assert.Contains("2 device(s) found", lMessages);
                    // the driver's own messages come through the native status callback
                    Assert.Contains(lMessages, s => s.StartsWith("found camera " + CameraStandIn.InSubnetCamera + " at "));
                    Assert.All(lFound, eMsg => Assert.Equal(Jalrono.Net.EStatusMessage.Info, eMsg));

                    IPAddress xCardIp = null, xCardSubnet = null;
                    PhysicalAddress xCardMac = null;
                    // The adapter settings are those of the card the camera sits behind.
                    // PhysicalAddress.ToString prints hex digits without separators, hence the
                    // colons are removed from the expected MAC.
                    xDevice.GetAdapterNetworkSettings(ref xCardIp, ref xCardSubnet, ref xCardMac);
                    Assert.Equal(CameraStandIn.TestCardIp, xCardIp.ToString());
                    Assert.Equal(CameraStandIn.TestCardMask, xCardSubnet.ToString());
                    Assert.Equal(CameraStandIn.TestCardMac.Replace(":", ""), xCardMac.ToString());
                }
            });
        }

        [Fact]
        public void UnsignedPlugIn_IsRefusedWithItsStatusMessage()
        {
            CameraStandIn.Run(() =>
            {
                List<string> lMessages = new List<string>();
                // This is a bare Server, not one from LoadServer. It loads no driver and reports a
                // single signing error, and discovery then finds no devices.
                using (Server xServer = new Server())
                {
                    xServer.StatusMessage += (eSource, eMsg, sSourceName, sMessage, iValue) =>
                    {
                        if (eMsg == Jalrono.Net.EStatusMessage.Error)
                            lMessages.Add(sMessage);
                    };
                    Assert.Equal(0, xServer.InitializeDriverFiles(CameraStandIn.DriverFolder));
                    Assert.Equal(new[] { "Camera driver is not signed by Dorbemex GmbH" }, lMessages);
                    Assert.Equal(0, xServer.DiscoverDevices());
                }
            });
        }

        [Fact]
        public void NetworkSettings_WrittenAreReadBack_PersistentOnesGoToTheCameraList()
        {
            CameraStandIn.Run(() =>
            {
                using (Server xServer = CameraStandIn.DiscoveredServer())
                {
                    Device xDevice = CameraStandIn.FindCamera(xServer, CameraStandIn.InSubnetCamera);
                    IPAddress xIp, xSubnet, xGateway;
                    EThreeState eDhcp, ePersistent;
                    PhysicalAddress xMac;

                    // A non-persistent write reads back with the same address, mask and gateway.
                    // DHCP is off and persistence is False. DHCP and persistence are compared
                    // against different EThreeState members for their false state. The MAC equals
                    // the camera id without colons.
                    Assert.Equal(ESetIpCode.AllOK, _Set(xDevice, "192.168.77.31", "255.255.255.0", "192.168.77.1", false));
                    _Read(xDevice, out xIp, out xSubnet, out xGateway, out eDhcp, out ePersistent, out xMac);
                    Assert.Equal("192.168.77.31", xIp.ToString());
                    Assert.Equal("255.255.255.0", xSubnet.ToString());
                    Assert.Equal("192.168.77.1", xGateway.ToString());
                    Assert.Equal(EThreeState.PTGREY_FALSE, eDhcp);
                    Assert.Equal(EThreeState.False, ePersistent);
                    Assert.Equal(CameraStandIn.InSubnetCamera.Replace(":", ""), xMac.ToString());

                    Assert.Equal(ESetIpCode.AllOK, _Set(xDevice, "192.168.77.32", "255.255.255.0", "0.0.0.0", true));
                    _Read(xDevice, out xIp, out xSubnet, out xGateway, out eDhcp, out ePersistent, out xMac);
                    Assert.Equal("192.168.77.32", xIp.ToString());
                    Assert.Equal(EThreeState.True, ePersistent);
                    Assert.Contains(File.ReadAllLines(Path.Combine(CameraStandIn.DriverFolder, "cameras.txt")),
                        l => l.StartsWith(CameraStandIn.InSubnetCamera) && l.Contains(" 192.168.77.32 ") && l.Contains(" 0.0.0.0 "));
                }
            });
        }

        [Fact]
        public void NetworkSettings_AnInvalidConfigurationIsRefusedAndChangesNothing()
        {
            CameraStandIn.Run(() =>
            {
                using (Server xServer = CameraStandIn.DiscoveredServer())
                {
                    Device xDevice = CameraStandIn.FindCamera(xServer, CameraStandIn.InSubnetCamera);
                    // Sets a known baseline of .40, so that after the rejected writes the
                    // read-back shows nothing changed.
                    Assert.Equal(ESetIpCode.AllOK, _Set(xDevice, "192.168.77.40", "255.255.255.0", "0.0.0.0", false));

                    Assert.Throws<RxInvalidIPConfigException>(() => _Set(xDevice, "192.168.77.41", "255.255.255.0", "192.168.78.1", false));
                    Assert.Throws<RxInvalidIPConfigException>(() => _Set(xDevice, "192.168.77.255", "255.255.255.0", "0.0.0.0", false));
                    Assert.Throws<RxInvalidIPConfigException>(() => _Set(xDevice, "192.168.77.41", "255.0.255.0", "0.0.0.0", false));

                    IPAddress xIp, xSubnet, xGateway;
                    EThreeState eDhcp, ePersistent;
                    PhysicalAddress xMac;
                    _Read(xDevice, out xIp, out xSubnet, out xGateway, out eDhcp, out ePersistent, out xMac);
                    Assert.Equal("192.168.77.40", xIp.ToString());
                }
            });
        }

        [Fact]
        public void NetworkSettings_WithoutAddressTheCameraTakesAFreeOneInItsCardsSubnet()
        {
            CameraStandIn.Run(() =>
            {
                using (Server xServer = CameraStandIn.DiscoveredServer())
                {
                    Device xOther = CameraStandIn.FindCamera(xServer, CameraStandIn.InSubnetCamera);
                    Device xDevice = CameraStandIn.FindCamera(xServer, CameraStandIn.OutOfSubnetCamera);
                    Assert.Equal(ESetIpCode.AllOK, _Set(xOther, "192.168.77.2", "255.255.255.0", "0.0.0.0", false));
                    Assert.Equal(ESetIpCode.AllOK, _Set(xDevice, "169.254.10.7", "255.255.0.0", "0.0.0.0", false));

                    // Without arguments the device picks a free address in its card's subnet and
                    // takes the card's mask.
                    Assert.Equal(ESetIpCode.AllOK, xDevice.SetIpConfiguration());

                    IPAddress xIp, xSubnet, xGateway;
                    EThreeState eDhcp, ePersistent;
                    PhysicalAddress xMac;
                    _Read(xDevice, out xIp, out xSubnet, out xGateway, out eDhcp, out ePersistent, out xMac);
                    // .1 is the card's own address, .2 the other camera's
                    Assert.Equal("192.168.77.3", xIp.ToString());
                    Assert.Equal(CameraStandIn.TestCardMask, xSubnet.ToString());
                }
            });
        }

        [Fact]
        public void NetworkSettings_ACameraHeldByAnotherApplicationIsInUse()
        {
            CameraStandIn.Run(() =>
            {
                // Two servers discover the same cameras. The second one is disposed first, since
                // using blocks dispose in reverse order.
                using (Server xHolder = CameraStandIn.DiscoveredServer())
                using (Server xServer = CameraStandIn.DiscoveredServer())
                {
                    CameraStandIn.FindCamera(xHolder, CameraStandIn.InSubnetCamera).Initialize();
                    Device xDevice = CameraStandIn.FindCamera(xServer, CameraStandIn.InSubnetCamera);

                    // While the holder has the camera initialized, both Initialize and an address
                    // change throw RxCameraInUseException. The device also stays uninitialized.
                    Assert.Throws<RxCameraInUseException>(() => xDevice.Initialize());
                    Assert.Throws<RxCameraInUseException>(() => _Set(xDevice, "192.168.77.50", "255.255.255.0", "0.0.0.0", false));
                    Assert.False(xDevice.IsInitialized);

                    // ReleaseDevices on the holding server frees the camera, so the second server
                    // can now initialize it.
                    xHolder.ReleaseDevices();
                    xDevice.Initialize();
                    Assert.True(xDevice.IsInitialized);
                }
            });
        }

        /// <summary>
        /// Runs one full cycle: Initialize if needed, Open, set VMReg to 1, StartCapture, fetch the
        /// image prototype, DoCapture, StopCapture, Close. It returns DoCapture's result.
        /// StopCapture and Close still run after a capture that returns false, but not after one
        /// that throws.
        /// </summary>
        private static bool _CaptureOnce(Device xDevice, out Jalrono.Net.Image xImage, out double dTemperature)
        {
            xImage = new Jalrono.Net.Image();
            dTemperature = 0;
            uint uStatus = 0;
            if (!xDevice.IsInitialized)
                xDevice.Initialize();
            xDevice.Open();
            xDevice.SetProperty(EProperty.VMReg, 1);
            xDevice.StartCapture();
            // The prototype gives the image its size and pixel and data types before DoCapture
            // fills it.
            xDevice.GetImagePrototype(ref xImage);
            bool bCaptured = xDevice.DoCapture(xImage, ref dTemperature, ref uStatus);
            xDevice.StopCapture();
            xDevice.Close();
            return bCaptured;
        }

        [Fact]
        public unsafe void Capture_DeliversAFrameInsideTheCardsSubnetAndTimesOutOutsideIt()
        {
            CameraStandIn.Run(() =>
            {
                using (Server xServer = CameraStandIn.DiscoveredServer())
                {
                    Device xDevice = CameraStandIn.FindCamera(xServer, CameraStandIn.InSubnetCamera);
                    // The gateway .1 lies inside the /24, so the configuration is accepted and the
                    // camera stays reachable from the card.
                    Assert.Equal(ESetIpCode.AllOK, _Set(xDevice, "192.168.77.20", "255.255.255.0", "192.168.77.1", false));
                    Jalrono.Net.Image xImage;
                    double dTemperature;

                    Assert.True(_CaptureOnce(xDevice, out xImage, out dTemperature));
                    Assert.Equal(640, xImage.Width);
                    Assert.Equal(480, xImage.Height);
                    Assert.Equal(EPixelType.T_GRAY, xImage.PixelType);
                    Assert.Equal(EDataType.T_UINT8, xImage.DataType);
                    // Reads the raw bytes through an unsafe pointer. The first two pixels must
                    // differ, so a uniformly filled frame fails.
                    byte* pbPixels = (byte*)xImage.GetDataPtr();
                    Assert.NotEqual(pbPixels[0], pbPixels[1]);
                    Assert.InRange(dTemperature, 20.0, 60.0);

                    Assert.Equal(ESetIpCode.AllOK, _Set(xDevice, "169.254.10.20", "255.255.0.0", "0.0.0.0", false));
                    Assert.False(_CaptureOnce(xDevice, out xImage, out dTemperature));
                }
            });
        }

        [Fact]
        public void Capture_NeedsAnOpenCapturingCamera()
        {
            CameraStandIn.Run(() =>
            {
                using (Server xServer = CameraStandIn.DiscoveredServer())
                {
                    Device xDevice = CameraStandIn.FindCamera(xServer, CameraStandIn.InSubnetCamera);
                    Assert.Equal(ESetIpCode.AllOK, _Set(xDevice, "192.168.77.20", "255.255.255.0", "192.168.77.1", false));
                    Jalrono.Net.Image xImage = new Jalrono.Net.Image();
                    double dTemperature = 0;
                    uint uStatus = 0;

                    // Open before Initialize throws RxCameraInitializeException, and StartCapture
                    // before Open throws RxCameraException.
                    Assert.Throws<RxCameraInitializeException>(() => xDevice.Open());
                    xDevice.Initialize();
                    Assert.Throws<RxCameraException>(() => xDevice.StartCapture());
                    xDevice.Open();
                    xDevice.GetImagePrototype(ref xImage);
                    // VMReg is not set here, and the prototype is 1280 wide. After _CaptureOnce
                    // sets VMReg to 1, it is 640 by 480.
                    Assert.Equal(1280, xImage.Width);
                    // An opened camera that has not started capturing returns false from
                    // DoCapture. Once StartCapture has run, the same call returns true.
                    Assert.False(xDevice.DoCapture(xImage, ref dTemperature, ref uStatus));
                    xDevice.StartCapture();
                    Assert.True(xDevice.DoCapture(xImage, ref dTemperature, ref uStatus));
                }
            });
        }
    }
}
