using System;
using System.Linq;

namespace Jalrono.InteropNet.Runtime30.Camera
{
    /// <summary>
    /// Defines the driver types
    /// </summary>
    public enum EDriverType
    {
        None = 0,
        Camera,         //!< Cameras
        FrameGrabber,   //!< FrameGrabbers
        eFrameSource = FrameGrabber,
    };

    /// <summary>
    /// Defines the external trigger mode
    /// </summary>
    public enum EExternalTriggerMode
    {
        None = 0,
        TriggerCam = 0x0100,	    //!< Trigger from internal camera
        TriggerFGCL = 0x0200,	//!< Trigger from one of the FrameGrabberConnectorLayer
    };

    public enum EProperty
    {
          None       = 0
        /// <summary> Internal ModelName of the camera </summary>
        , InternalModelName = 0x00010000   //!< String
        /// <summary> Internal serial number of the camera </summary>
        , InternalSerialNr  = InternalModelName + 1   //!< String
        /// <summary> Version of the firmware</summary>
        , VersionFirmware   = InternalModelName + 2   //!< String
        /// <summary> Modelname of Dorbemex camera</summary>
        , DorbemexModelName  = InternalModelName + 3   //!< String
        /// <summary> Get the sensor temperature of the camera </summary>
        , Temperature       = InternalModelName + 4   //!< double in [degree]

        /// <summary> Cameras initialized ? </summary>
        , IsInitialized     = 0x20000                 //!< Bool
        /// <summary> This camera connected </summary>
        , IsConnected       = IsInitialized + 1       //!< Bool
        /// <summary> IsOpened / Closed </summary>
        , IsOpen            = IsInitialized + 2       //!< Bool

        /// <summary> Grabs frames </summary>
        , IsCapturing       = IsInitialized + 3       //!< Bool
        /// <summary> Is color camera</summary>
        , IsColor           = IsInitialized + 4       //!< Bool
        /// <summary> Is bayer pattern camera </summary>
        , IsBayer           = IsInitialized + 5       //!< Bool
        /// <summary> Trigger mode </summary>
        , TriggerMode       = IsInitialized + 6       //!< Bool
        /// <summary> Is suspended </summary>
        , IsSuspended       = IsInitialized + 7       //!< Bool
        /// <summary> Exposure Time [micro seconds] </summary>
        , Exposure          = 0x00030000              //!< Int

        , ActualFramerate   = Exposure + 2            //!< INT in [frames per second]

        , Framerate         = Exposure + 1            //!< Real in [frames per second] of the video

        , PixelClock        = Exposure + 3            //!< clock of sensor in [Hz]
        , VideoBufCnt       = Exposure + 4            //!< How many framebuffers


        /// <summary>
        /// Gain value in all channels
        /// </summary>
        , Gain              = 0x00040000              //!< Int
        ,           GainRed = Gain + 1    //!< Int
        ,           GainGreen = Gain + 2    //!< Int
        ,           GainBlue = Gain + 3    //!< Int
        , TapBalance        = Gain + 4                //!< Int
        , TapBalanceMode    = Gain + 5                //!< Bool

        // For the definition of the image area.
        , OffsetX           = 0x00050000              //!< Int
        , OffsetY           = OffsetX  + 1            //!< Int
        , Width             = OffsetX  + 2            //!< Int
        , Height            = OffsetX  + 3            //!< Int

        , AutoLuminanceMode = 0x00060000              //!< Bool
        , AutoExposureMode  = 0x00060000 + 1          //!< Bool
        , AutoGainMode      = 0x00060000 + 2          //!< Bool


        , HasMainLensControl= 0x00070000              //!< Bool
        , Focus             = 0x00070000 + 1          //!< Int
        , Iris              = 0x00070000 + 2          //!< Int
        , IrisFValue        = 0x00070000 + 3          //!< Real
        /// <summary>Plenoptic camera mode</summary>
        , PIVMode           = 0x00100000              //!< Bool
        ,  TapGeometry      = 0x00110000
        /// <summary> Grabber's board id</summary>
        ,       GrabberBoardID = TapGeometry + 1          //!< String 0,1,...

        /// <summary> Image source folder </summary>
        , SourceImageFolder = 0x00120000              //!< String
        /// <summary> Image source read mode / image list</summary>
        ,       ImageFileReadMode = SourceImageFolder + 1 //!< String

        /// <summary> Camera has IP configuration </summary>
        , HasIPConfig       = 0x00130000              //!< bool

        /// <summary> Configure trigger mode</summary>
        , ExternalTriggerMode = HasIPConfig + 1             //!< Bool
        /// <summary> Video mode register </summary>
        , VMReg             = 0x00140000              //!< Int
        /// <summary> The names the light field engine gives the properties it reads as version strings </summary>
        , _eSwVersion = 0x30000, _eSwVersionLong = 0x30001, _eSwBuildDate = 0x30002, _eDrvVersion = 0x40000, _eDrvVersionLong = 0x40001
        , _eHWVersion = 0x40002, _eHWVersionLong = 0x40003, _eDrvBuildDate = 0x40004, _eDriverThroughput = 0x40005, _eXMLVersionLf = 0x20002
        , _eXMLLastUpdate = 0x20003, _eXMLVersion = 0x20004, _eCLDrvVersion = 0x20005, _eCLDrvVersionLong = 0x20006, _eApplicationID = 0x10004
        , _eDeviceFirmwareVersion = 0x50000, _eDeviceFirmwareVersionLong = 0x50001, _eDeviceDriverVersion = 0x50002, _eDeviceDriverVersionLong = 0x50003
        , _eConnectionDeviceVersion = 0x70001, _eConnectionDriverVersion = 0x70002, _eGrabberCount = 0x100000, _eCameraCount = 0x130000
    };

    /// <summary>
    /// Represents "success codes" of SetIpConfig
    /// </summary>
    public enum ESetIpCode
    {
          UnknownError                 = 0x0F00
        /// <summary>kRxSetIPFullRestartNeeded </summary>
        , FullRestartNeeded            = 0x0006
        /// <summary>Reenumeration of the USB bus does not help, first camera power off / on, then enumerate </summary>
        , CameraPowerResetNeeded       = 0x0004
        /// <summary>Reenumeration of the USB bus is needed </summary>
        , ReenumerateNeeded            = 0x0002
        /// <summary>kRxSetIPAllOK </summary>
        , AllOK                        = 0x0001
    };

    /// <summary>
    /// Trigger modes of the device
    /// </summary>
    public enum ETriggerMode
    {
          None = 0
        /// <summary>Free running mode</summary>
        , Camera_FreeRun      = 1
        /// <summary>Software controlled snap shot(s)</summary>
        , Software_SnapShot   = 2
        /// <summary>Hardware triggered</summary>
        , Extern_Impulse      = 4
    };
}

namespace Jalrono.InteropNet.Runtime30
{
    /// <summary>
    /// Three state enumeration
    /// </summary>
    public enum EThreeState
    {
          Unknown = -1
        , False = 0
        , True = 1
        , PTGREY_UNSET = Unknown, PTGREY_FALSE = False, PTGREY_TRUE = True
    };
}

namespace Jalrono.InteropNet.Runtime30.Camera
{
    /// <summary>
    /// The connector types
    /// </summary>
    public enum EConnectorType
    {
        Unknown            = 0
        , USB              = 0x0001 << 16
        , GigE             = 0x0001 << 16 | 0x0001 //!< GigECamera
        , USBGigE          = 0x0001 << 16 | 0x0002 //!< USB plug and play GigECamera
        , CamLink          = 0x0001 << 16 | 0x0003
        , CameraLink       = CamLink
        , Euresys_GrabLinkFull = 0x0002 << 16 | 0x0000 //!< Euresys_GrabLink Pro
    };

    /// <summary>
    /// Additional Properties of the connector like FrameGrabberConnectorLayer
    /// </summary>
    public enum EConnectorTypeGroup
    {
        Unknown    = 0
        , Camera     = 0x0001 << 16
        , FGCL       = 0x0002 << 16 //!< FrameGrabberConnectorLayer
    };
}
