/*
 * Defines camera-related exceptions on top of RxException: a general RxCameraException and derived
 * types for an invalid IP configuration, a stopped capture, a failed initialization and a camera
 * in use. Callers build them through the static Create overloads, because the constructors here
 * are protected. The three overloads differ only in the inner exception: none, a managed
 * Exception, or a native CIException pointer. The derived types' message-based constructors stamp
 * m_xGuid with GetTypeGUID so each can be told apart by GUID, as the remarks require. The
 * constructor that takes only a CIException pointer passes it to the base without doing so.
 */
using System;

using Jalrono.Interop.Runtime30;
using Jalrono.Net;

namespace Jalrono
{
    /// <summary>
    /// Inherites the base native rx exception for camera driver related exceptions
    /// </summary>
    /// <remarks>
    /// Also the parent class for more detailed exception classes like InitalizationException.
    /// These overloaded classes must contain its own unique GUID.
    /// </remarks>
    public unsafe partial class RxCameraException : RxException
    {
        #region Constructors (2)

        /// <summary>
        /// Unlike the derived types, these constructors do not assign m_xGuid themselves. The
        /// native file and function name pointers and the line number go straight to RxException.
        /// </summary>
        protected RxCameraException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException)
            : base(sMessage, pcFile, pcFunction, uLine, xInnerException)
        {
        }

        protected RxCameraException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine)
            : base(sMessage, pcFile, pcFunction, uLine)
        {
        }

        #endregion Constructors

        #region Methods (3)

        // Public Methods (3) 

        public static RxCameraException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine)
        {
            // The constructors are protected, so outside code obtains an instance through these
            // Create overloads.
            return new RxCameraException(sMessage, pcFile, pcFunction, uLine);
        }

        public static RxCameraException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException)
        {
            return new RxCameraException(sMessage, pcFile, pcFunction, uLine, xInnerException);
        }

        /// <summary>
        /// This overload keeps a native exception pointer as the inner cause, for failures reported
        /// from native code rather than as a managed Exception.
        /// </summary>
        public static RxCameraException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException *xInnerException)
        {
            return new RxCameraException(sMessage, pcFile, pcFunction, uLine, xInnerException);
        }

        #endregion Methods
    }

    /// <summary>
    /// Exception for an invalid IP configuration of a camera.
    /// </summary>
    public unsafe partial class RxInvalidIPConfigException : RxCameraException
    {
        #region Constructors (4)

        // Protected Constructors (4) 

        protected RxInvalidIPConfigException(CIException *pEx)
            : base(pEx)
        {
        }

        /// <summary>
        /// GetTypeGUID is resolved on this class, so m_xGuid receives this type's GUID after the
        /// base constructor has finished.
        /// </summary>
        protected RxInvalidIPConfigException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException *pxInnerException)
            : base(sMessage, pcFile, pcFunction, uLine, pxInnerException)
        {
            m_xGuid = GetTypeGUID();
        }

        protected RxInvalidIPConfigException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException)
            : base(sMessage, pcFile, pcFunction, uLine, xInnerException)
        {
            m_xGuid = GetTypeGUID();
        }

        /// <summary>
        /// Even without an inner exception, the GUID is stamped; the three message-based
        /// constructors of this class behave alike.
        /// </summary>
        protected RxInvalidIPConfigException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine)
            : base(sMessage, pcFile, pcFunction, uLine)
        {
            m_xGuid = GetTypeGUID();
        }

        #endregion Constructors

        #region Methods (3)

        // Public Methods (3) 

        public static RxInvalidIPConfigException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine)
        {
            // Returns the derived type, so handlers can catch it specifically or through
            // RxCameraException or RxException.
            return new RxInvalidIPConfigException(sMessage, pcFile, pcFunction, uLine);
        }

        public static RxInvalidIPConfigException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException)
        {
            return new RxInvalidIPConfigException(sMessage, pcFile, pcFunction, uLine, xInnerException);
        }

        public static RxInvalidIPConfigException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException *xInnerException)
        {
            return new RxInvalidIPConfigException(sMessage, pcFile, pcFunction, uLine, xInnerException);
        }

        #endregion Methods
    }

    public unsafe partial class RxCameraCaptureStoppedException : RxCameraException
    {
        #region Constructors (4)

        // Protected Constructors (4) 

        protected RxCameraCaptureStoppedException(CIException *pEx)
            : base(pEx)
        {
        }

        /// <summary>
        /// Keeps the native cause attached while m_xGuid marks the capture-stopped case.
        /// </summary>
        protected RxCameraCaptureStoppedException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException *pxInnerException)
            : base(sMessage, pcFile, pcFunction, uLine, pxInnerException)
        {
            m_xGuid = GetTypeGUID();
        }

        protected RxCameraCaptureStoppedException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException)
            : base(sMessage, pcFile, pcFunction, uLine, xInnerException)
        {
            m_xGuid = GetTypeGUID();
        }

        protected RxCameraCaptureStoppedException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine)
            : base(sMessage, pcFile, pcFunction, uLine)
        {
            m_xGuid = GetTypeGUID();
        }

        #endregion Constructors

        #region Methods (3)

        // Public Methods (3) 

        public static RxCameraCaptureStoppedException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine)
        {
            // Use this overload when no underlying exception led to the stop.
            return new RxCameraCaptureStoppedException(sMessage, pcFile, pcFunction, uLine);
        }

        public static RxCameraCaptureStoppedException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException)
        {
            // The managed inner exception is handed to the base unchanged; only the GUID
            // distinguishes this type from its siblings at that level.
            return new RxCameraCaptureStoppedException(sMessage, pcFile, pcFunction, uLine, xInnerException);
        }

        public static RxCameraCaptureStoppedException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException *xInnerException)
        {
            return new RxCameraCaptureStoppedException(sMessage, pcFile, pcFunction, uLine, xInnerException);
        }

        #endregion Methods
    }

    public unsafe partial class RxCameraInitializeException : RxCameraException
    {
        #region Constructors (4)

        // Protected Constructors (4) 

        protected RxCameraInitializeException(CIException *pEx)
            : base(pEx)
        {
        }

        /// <summary>
        /// Same construction scheme as the other derived types, tagging the initialization failure
        /// with this class's GUID.
        /// </summary>
        protected RxCameraInitializeException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException *pxInnerException)
            : base(sMessage, pcFile, pcFunction, uLine, pxInnerException)
        {
            m_xGuid = GetTypeGUID();
        }

        protected RxCameraInitializeException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException)
            : base(sMessage, pcFile, pcFunction, uLine, xInnerException)
        {
            m_xGuid = GetTypeGUID();
        }

        protected RxCameraInitializeException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine)
            : base(sMessage, pcFile, pcFunction, uLine)
        {
            m_xGuid = GetTypeGUID();
        }

        #endregion Constructors

        #region Methods (3)

        // Public Methods (3) 

        public static RxCameraInitializeException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine)
        {
            // The pointer arguments may be null, as with the other Create methods, because they
            // are passed on without being read here.
            return new RxCameraInitializeException(sMessage, pcFile, pcFunction, uLine);
        }

        public static RxCameraInitializeException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException)
        {
            return new RxCameraInitializeException(sMessage, pcFile, pcFunction, uLine, xInnerException);
        }

        public static RxCameraInitializeException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException *xInnerException)
        {
            // Wraps a native inner exception pointer, for initialization errors raised on the
            // native side.
            return new RxCameraInitializeException(sMessage, pcFile, pcFunction, uLine, xInnerException);
        }

        #endregion Methods
    }

    public unsafe partial class RxCameraInUseException : RxCameraException
    {
        #region Constructors (4)

        // Protected Constructors (4) 

        protected RxCameraInUseException(CIException *pEx)
            : base(pEx)
        {
        }

        /// <summary>
        /// The camera-in-use type follows the same pattern: the base stores message and location,
        /// then this class sets its own GUID.
        /// </summary>
        protected RxCameraInUseException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException *pxInnerException)
            : base(sMessage, pcFile, pcFunction, uLine, pxInnerException)
        {
            m_xGuid = GetTypeGUID();
        }

        protected RxCameraInUseException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException)
            : base(sMessage, pcFile, pcFunction, uLine, xInnerException)
        {
            m_xGuid = GetTypeGUID();
        }

        protected RxCameraInUseException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine)
            : base(sMessage, pcFile, pcFunction, uLine)
        {
            m_xGuid = GetTypeGUID();
        }

        #endregion Constructors

        #region Methods (3)

        // Public Methods (3) 

        public static RxCameraInUseException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine)
        {
            // Without an inner exception, only the message, location and GUID describe the
            // conflict.
            return new RxCameraInUseException(sMessage, pcFile, pcFunction, uLine);
        }

        public static RxCameraInUseException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException)
        {
            return new RxCameraInUseException(sMessage, pcFile, pcFunction, uLine, xInnerException);
        }

        public static RxCameraInUseException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException *xInnerException)
        {
            // The last overload forwards a native CIException pointer, matching the three-way
            // overload set of every type in this file.
            return new RxCameraInUseException(sMessage, pcFile, pcFunction, uLine, xInnerException);
        }

        #endregion Methods
    }
}
