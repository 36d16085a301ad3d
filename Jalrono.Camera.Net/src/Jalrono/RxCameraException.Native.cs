/*
 * Ties each camera exception class to the value in ExceptionGUIDs that identifies its type, and
 * gives RxCameraException constructors that pass either a native exception or a message with file,
 * function, line and inner native exception on to the base class.
 */
using System;

using Jalrono.Interop.Runtime30;
using Jalrono.Net;

namespace Jalrono
{
    // The camera exceptions made from a native exception, and the GUID each type stands for
    // (ExceptionGUIDs): a native error carries it, and Device raises the class it names.

    public unsafe partial class RxCameraException
    {
        protected RxCameraException(CIException* pEx)
            : base(pEx)
        {
        }

        protected RxCameraException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException* pxInnerException)
            : base(sMessage, pcFile, pcFunction, uLine, pxInnerException)
        {
        }

        /// <summary>
        /// Declared static new, so it hides the base class's GetTypeGUID and the value returned
        /// depends on the class named at the call; the value is returned boxed as ValueType.
        /// </summary>
        public static new ValueType GetTypeGUID()
        {
            return ExceptionGUIDs.Camera;
        }
    }

    public unsafe partial class RxInvalidIPConfigException
    {
        public static new ValueType GetTypeGUID()
        {
            return ExceptionGUIDs.CameraNetInvalidIp;
        }
    }

    public unsafe partial class RxCameraCaptureStoppedException
    {
        public static new ValueType GetTypeGUID()
        {
            return ExceptionGUIDs.CameraNetCaptureStopped;
        }
    }

    public unsafe partial class RxCameraInitializeException
    {
        public static new ValueType GetTypeGUID()
        {
            return ExceptionGUIDs.CameraNetInitialized;
        }
    }

    public unsafe partial class RxCameraInUseException
    {
        public static new ValueType GetTypeGUID()
        {
            return ExceptionGUIDs.CameraNetInUse;
        }
    }
}
