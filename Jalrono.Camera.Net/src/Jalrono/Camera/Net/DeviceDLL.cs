using System;
using System.Linq;
using System.Runtime.InteropServices;

#pragma warning disable 1591

using Jalrono.InteropNet.Runtime30.Camera;

namespace Jalrono.Camera.Net
{
    public class DeviceDLL
    {
        #region Members (5)

        bool m_bDisableDll;

        string m_sFilename;

        Version m_xFileversion;

        IDeviceDriver m_xNative = null;

        string m_sType;

        #endregion Members

        #region Constructors (2)

        public DeviceDLL(string sType, string sFilename)
        {
            m_bDisableDll = false;
            m_sType = sType;
            m_sFilename = sFilename;
        }

        public DeviceDLL()
        {
            m_bDisableDll = false;
        }

        #endregion Constructors

        #region Properties (5)

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public string Type
        {
            get { return m_sType; }
            set { m_sType = value; }
        }

        /// <summary>
        /// Gets or sets the filename.
        /// </summary>
        /// <value>The filename.</value>
        public string Filename
        {
            get { return m_sFilename; }
            set { m_sFilename = value; }
        }

        /// <summary>
        /// Gets or sets the file version.
        /// </summary>
        /// <value>The file version.</value>
        public Version FileVersion
        {
            get { return m_xFileversion; }
            set { m_xFileversion = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this disabled.
        /// Disabled devices will not be initialized and loaded from cia.
        /// This is to prevent loading of specific drivers at runtime.
        /// </summary>
        /// <value><c>true</c> if disabled; otherwise, <c>false</c>.</value>
        public bool DontUse
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_bDisableDll; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_bDisableDll = value; }
        }

        /// <summary>
        /// Gets or sets the native device driver object (as ICameraDriver object)
        /// </summary>
        public IDeviceDriver DeviceDriver
        {
            get { return m_xNative; }
            set { m_xNative = value; }
        }

        #endregion Properties
    }
}
