using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using Jalrono.InteropNet.Runtime30.Camera;
using Jalrono.Net;
using Jalrono.Camera.Net;


namespace Jalrono.Camera.Net
{
	/// <summary>
	/// Camera server:
	/// loads the camera and frame grabber device drivers and discovers the devices connected to them.
	/// </summary>
    public partial class Server : IDisposable
    {
        /// <summary>
        /// Event for all status messages either from the camera server or a device driver.
        /// </summary>
        public event StatusMessageHandler StatusMessage;


    	private List<DeviceDLL> m_lDeviceDriverCams = null;
    	private List<DeviceDLL> m_lDeviceDriverGrab = null;
    	private List<Device> m_lDevicesCams = null;
    	private List<Device> m_lDevicesGrab = null;
    	private NativeStatusCallback m_xStatusCallback;
    	private NativeStatusMessageDelegate m_xNativeDelegate;

        /// <summary>
        /// Releases all resources of the server.
        /// </summary>
        private void _OnDestroy()
        {
            _ReleaseAll();
        }

    	/// <summary>
        /// Clears all internal lists and resources and prepares the server for restart.
        /// </summary>
        public void Clear()
        {
            this.ReleaseDevices();
            m_lDeviceDriverCams = new List<DeviceDLL>(0);
    		m_lDeviceDriverGrab = new List<DeviceDLL>(0);
    		m_lDevicesCams = new List<Device>(0);
    		m_lDevicesGrab = new List<Device>(0);
        }

		/// <summary>
        /// Initializes all camera device driver .NET assemblies from .DLL files.
        /// The parameter sPath specifies either the path to the .dlls or an empty string to
        /// search the default locations.
		/// </summary>
		/// <param name="sPath">Path to .dlls to search
		/// (uses default locations when empty)</param>
		/// <returns>The number of camera driver files initialized</returns>
		public int InitializeDriverFiles(string sPath)
		{
			foreach (DeviceDLL xDriverDLL in _GetDLLs(sPath))
			{
				if (!xDriverDLL.DontUse)
				{
					this._OnStatusMessage(EStatusSource.Device_Driver, EStatusMessage.Success, "Camera Server", "found \"" + xDriverDLL.Filename + "\"", 1);
					try {
						System.Reflection.Assembly xAssembly = System.Reflection.Assembly.LoadFrom(xDriverDLL.Filename);
						_StatusInfo("--> " + xAssembly.FullName, 1);
						if (! Jalrono.Net.Security.VerifyAssembly(xAssembly))
						{
							_StatusError("Camera driver is not signed by Dorbemex GmbH", 2);
							continue; // with next dll in foreach
						}
						// device driver library is signed by Dorbemex GmbH
						String deviceDriverName = "DeviceDriver";
						Type xType = null;
						foreach (Type xExportedType in xAssembly.GetExportedTypes())
						{
							if (xExportedType.Name.Equals(deviceDriverName))
							{
								xType = xExportedType;
								break;
							}
						}
						if (xType != null)
						{
							object xDeviceDriverObject = System.Activator.CreateInstance(xType);
							xDriverDLL.DeviceDriver = (xDeviceDriverObject as IDeviceDriver);
							if (xDriverDLL.DeviceDriver != null)
							{
								if (xDriverDLL.DeviceDriver.DriverType == EDriverType.Grabber)
								{
									m_lDeviceDriverGrab.Add(xDriverDLL);
								}
								else
								{
									m_lDeviceDriverCams.Add(xDriverDLL);
								}
							}
							else
							{ // need to know what's implemented
								String list = String.Join<Type>("\n", xType.GetInterfaces());
								_StatusError("\"" + deviceDriverName + "\"" + " does not implement 'Jalrono::Camera::Net::DeviceDriver'."+" Implemented interfaces are:\n" + list, 2);
							}
						}
						else
						{
							String list = "";
							foreach (Type xExportedType in xAssembly.GetExportedTypes())
							{
								list += xExportedType.ToString() + " (" + xExportedType.Name + ")\n";
							}
							_StatusError("No \"" + deviceDriverName + "\"" + ". Maybe a non valid library. Exported types are:\n" + list, 2);
						}
					}
					catch (FileNotFoundException xException) {
						_StatusError("Exception reading assembly:" + "\n" + xException.Message + "\n" + xException.FusionLog + "\n" + xException.FileName, 2);
					}
					catch (Exception xException) {
						_StatusError("Exception reading assembly:"+"\n"+xException.ToString(), 2);
					}
				}
			} // foreach
			return m_lDeviceDriverCams.Count;
		}

		/// <summary>
        /// Searches for all supported camera devices which have been initialized before.
        /// There are two different camera types, which can appear in the Dorbemex cameras:
        /// CameraLink and USB3Vision.<br/>
        /// <b>CameraLink cameras</b> need a frame grabber.
        /// This frame grabber is connected to the CameraLink cameras through coaxial cables.
        /// After the discovery progress, use GetCameraLinkDevices to get a list of all
        /// available frame grabbers with connected cameras.<br/>
        /// <b>USB3Vision cameras</b> can directly return a list of all available cameras.
        /// Use GetDevices to get this list after the discovery progress completed.
		/// </summary>
		/// <returns>Number of camera devices found.</returns>
		public int DiscoverDevices()
		{
			this._OnStatusMessage(EStatusSource.Device_Driver, EStatusMessage.Success, "Camera Server", "Discover and initialize devices", 0);
			_A_FrameGrabberDiscover();
			if (m_lDevicesGrab.Count > 0)
			{
				_B_CameraLinkCamerasDiscover();
			}
			_C_CamerasDiscover();
            _OnStatusMessage(EStatusSource.Device_Driver, EStatusMessage.Success, "Camera Server", "Initializing drivers done", 0);
			return m_lDevicesCams.Count;
		}

    	/// <summary>
		/// Gets the detected number of devices. Call <see cref="DiscoverDevices"/> first.
		/// </summary>
		/// <result>Returns the number of initialized devices.</result>
        public int DeviceCount
        {
            get
            {
                return ((m_lDevicesCams != null) ? m_lDevicesCams.Count : 0);
            }
        }

		#region internal members

		/// <summary>
		/// Searches for all supported camera driver dlls.
		/// The Dorbemex device driver dlls are signed by Dorbemex GmbH. 
		/// DLLs without proper signature will not be loaded.
		/// </summary>
		/// <param name="sCameraLookupPath">Default Directory where the camera driver dlls are stored</param>
		/// <returns>A list of all camera driver dlls in given Directory. List is empty for non existing Directory.</returns>
		private List<DeviceDLL> _GetDLLs(string sCameraLookupPath)
		{
			Clear();
			List<DeviceDLL> foundDLLs = new List<DeviceDLL>(0);

			FileInfo[] xLibraryFiles;

			// collect all libraries in the given directory
			String path;
			if (!String.IsNullOrEmpty(sCameraLookupPath) && Directory.Exists(sCameraLookupPath))
			{
				_OnStatusMessage(EStatusSource.Device_Driver, EStatusMessage.Success, "Camera Server", "Searching '" + sCameraLookupPath + "' directory for camera and grabber libraries...", 0);
				path = sCameraLookupPath;
			}
			else
			{
				_OnStatusMessage(EStatusSource.Device_Driver, EStatusMessage.Success, "Camera Server", "Searching 'Dorbemex Shared' directory for camera and grabber libraries...", 0);
				path = Jalrono.Net.Path.GetCameraInstallationPath();
			}
			DirectoryInfo xDirectory = new DirectoryInfo(path);
			if (!xDirectory.Exists)
			{
				_OnStatusMessage(EStatusSource.Device_Driver, EStatusMessage.Success, "Camera Server", "No installed drivers found. Directory does not exist: " + path, 1);
				return foundDLLs;
			}

			FileInfo[] xFileInfoFGSuffix = xDirectory.GetFiles(String.Format("Jalrono.CameraNet.FG*.{0}{1}.dll", "x86", ""));
            FileInfo[] xFileInfoCamSuffix = xDirectory.GetFiles(String.Format("Jalrono.CameraNet.Type*.{0}{1}.dll", "x86", ""));
            int ic = xFileInfoFGSuffix.Length;
            xLibraryFiles = new FileInfo[xFileInfoCamSuffix.Length + ic];
            Array.Copy(xFileInfoFGSuffix, xLibraryFiles, ic);
            Array.Copy(xFileInfoCamSuffix, 0, xLibraryFiles, xFileInfoFGSuffix.Length, xFileInfoCamSuffix.Length);

            uint lib;
            String[] namePart;
        	// evaluate file name parts by this simple logic (may break in future versions or multiple versions)
            for (lib = 0; lib < xLibraryFiles.Length; ++lib)
            {
                FileInfo fi = xLibraryFiles[lib];
                namePart = fi.Name.Split('.');
                DeviceDLL ddll = new DeviceDLL(namePart[2], fi.FullName);
                // store as file version
                ddll.FileVersion = new Version(namePart[3] + "." + namePart[4] + ".0.0");
                // generic types are decomissioned:
                if (namePart[3] != "2")
                {
                    foundDLLs.Add(ddll);
                }
            }

            // search the greatest version
            foreach (DeviceDLL xDriverDLL in foundDLLs)
            {
                foreach (DeviceDLL xCompDLL in foundDLLs)
                {
                    if ((xDriverDLL.Type == xCompDLL.Type) && (xDriverDLL.FileVersion < xCompDLL.FileVersion))
                    {
                        xDriverDLL.DontUse = true;
                    }
                }
            }
            return foundDLLs;
		}

	    /// <summary>
		/// Calls the user defined callback function if it has been set by the user.
		/// </summary>
		/// <param name="eSource"></param>
		/// <param name="eMsg"></param>
		/// <param name="sSourceName"></param>
		/// <param name="sMessage"></param>
		/// <param name="iValue">Extra information - not always used.</param>
		private void _OnStatusMessage(EStatusSource eSource, EStatusMessage eMsg, String sSourceName, String sMessage, int iValue)
		{
    		if (StatusMessage != null)
			{
    			StatusMessage(eSource, eMsg, sSourceName, sMessage, iValue);
			}
		}

		/// <summary>
		/// Helper for info messages
		/// </summary>
		/// <param name="sMessage"></param>
		/// <param name="iLevel"></param>
		private void _StatusInfo(String sMessage, int iLevel)
		{
            _OnStatusMessage(EStatusSource.Device_Driver, EStatusMessage.Success, "Camera Server", sMessage, iLevel);
		}
		/// <summary>
		/// Helper for error messages
		/// </summary>
		/// <param name="sMessage"></param>
		/// <param name="iLevel"></param>
		private void _StatusError(String sMessage, int iLevel)
		{
            _OnStatusMessage(EStatusSource.Device_Driver, EStatusMessage.Exception, "Camera Server", sMessage, iLevel);
		}

		/// <summary>
		/// C++ interface to status messages
		/// </summary>
		/// <param name="eSource"></param>
		/// <param name="eMsg"></param>
		/// <param name="pcSourceName"></param>
		/// <param name="pcMessage"></param>
		/// <param name="iValue"></param>
		/// <param name="pvContext"></param>
		unsafe private void _OnNativeStatusMessage(Jalrono.ApiLF.EStatusSource.ID eSource, Jalrono.ApiLF.EStatusMessage.ID eMsg, sbyte* pcSourceName, sbyte* pcMessage, int iValue, void* pvContext)
		{
			String sMessage = new String(pcMessage);
			String sSourceName = new String(pcSourceName);
			if (StatusMessage != null)
			{
				StatusMessage((EStatusSource)eSource, (EStatusMessage)eMsg, sSourceName, sMessage, iValue);
			}
		}

		/// <summary>
		/// Discovers only non-GenCam devices that are directly connectible to the host PC
		/// </summary>
		/// <see cref="DiscoverDevices"/>
		private void _C_CamerasDiscover()
		{
			m_lDevicesCams = new List<Device>(0);
			foreach (DeviceDLL dev in this.m_lDeviceDriverCams)
			{
				_OnStatusMessage(EStatusSource.Device_Driver, EStatusMessage.Success, "Camera Server", "Initialize " + dev.Filename + " device driver", 0);
				try
				{
					dev.DeviceDriver.Initialize();
				}
				catch (RxException e)
				{
					this._StatusError("Error:\n" + e.ToString(), 1);
					continue; // with next driver in foreach
				}

				// now the device driver is ready, enumerate connectors
				List<IDeviceConnector> deviceConnectors = dev.DeviceDriver.GetDeviceConnectors();
				if (deviceConnectors.Count > 0)
				{
					this._OnStatusMessage(EStatusSource.Device_Driver, EStatusMessage.Success, "Camera Server", "The following device connectors have been found:", 1);
					foreach (IDeviceConnector xDeviceConnector in deviceConnectors)
					{
						String connectorDebugString = String.Format("- {0}", xDeviceConnector.ConnectorName);
						_OnStatusMessage(EStatusSource.Device_Driver, EStatusMessage.Success, "Camera Server", connectorDebugString, 2);
					}

					this._OnStatusMessage(EStatusSource.Device_Driver, EStatusMessage.Success, "Camera Server", "Discovering devices", 1);
				}
				else
				{
					this._OnStatusMessage(EStatusSource.Device_Driver, EStatusMessage.Success, "Camera Server", "This device driver doesn't have device connectors", 1);
				}

				int devicesFound = 0;
				foreach (IDeviceConnector xDeviceConnector in deviceConnectors)
				{
					if ((xDeviceConnector.Type != EDeviceConnectorType.FrameGrabber) || (m_lDevicesGrab.Count != 0))
					{ // connector doesn't need a grabber device or grabber devices are available
						int cameras = _C_CamerasDiscoverConnector(dev, xDeviceConnector);
						if (cameras > 0)
						{
							devicesFound = _C_CamerasInitialize(dev, xDeviceConnector) + devicesFound;
						}
					}
				}
				string xStringResult = string.Format("{0} device(s) found", devicesFound);
				this._OnStatusMessage(EStatusSource.Device_Driver, EStatusMessage.Success, "Camera Server", xStringResult, 1);

				if (devicesFound <= 0)
				{ // the device driver is not needed after all
					dev.DeviceDriver.ReleaseDriver();
				}
			}
		}

		#endregion internal members

        #region IDisposable Members

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                _ReleaseAll();
            }
            else
            {
                // invoked via finalizer
                _ReleaseAll();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
