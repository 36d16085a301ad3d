/*
 * Loads device-driver assemblies from a directory, sorts them into camera drivers and frame
 * grabber drivers, and discovers the devices behind them, reporting progress through the
 * StatusMessage event. InitializeDriverFiles must run first: _GetDLLs clears all lists and picks
 * the newest version of each driver file, then each assembly is loaded, its exported type named
 * DeviceDriver is created and filed by DriverType. DiscoverDevices then finds frame grabbers,
 * readies them if there are any, and discovers cameras, skipping CameraLink connectors when no
 * grabber was found. Clear disposes the devices; Dispose also releases the drivers and the native
 * status callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Jalrono.Net;
using Jalrono.InteropNet.Runtime30.Camera;

namespace Jalrono.Camera.Net
{
	public partial class Server : IDisposable
	{
		// Camera server implementation

#region Initialization

        private StatusMessageHandler StatusMessageEvent;
        /// <summary>
        /// Driver lists filled by InitializeDriverFiles: every DriverType other than eFrameSource
        /// goes to the camera list; a driver found with no devices gets ReleaseDriver but stays in
        /// its list.
        /// </summary>
        private List<DeviceDLL>      m_lDeviceDriverCams;
        private List<DeviceDLL>      m_lDeviceDriverGrab;
        /// <summary>
        /// Discovered devices; each discovery pass replaces its list with a new one, while Clear
        /// and ReleaseDevices dispose the entries.
        /// </summary>
        private List<Device>         m_lDevicesCams;
        private List<Device>         m_lDevicesGrab;

        /// <summary>
        /// The Synchronized accessors lock this instance, so concurrent add and remove calls are
        /// serialized; a handler added twice is called twice until it is removed twice.
        /// </summary>
        public event StatusMessageHandler StatusMessage
        {
            [MethodImpl( MethodImplOptions.Synchronized )]
            add
            {
                StatusMessageEvent = (StatusMessageHandler) Delegate.Combine( StatusMessageEvent, value );
            }
            [MethodImpl( MethodImplOptions.Synchronized )]
            remove
            {
                StatusMessageEvent = (StatusMessageHandler) Delegate.Remove( StatusMessageEvent, value );
            }
        }

        private NativeStatusCallback m_xStatusCallback = null;
        /// <summary>
        /// Holds the delegate whose function pointer the constructor stores in the native callback;
        /// this reference keeps the garbage collector from collecting it while native code may
        /// still call through that pointer.
        /// </summary>
        private NativeStatusMessageHandler m_xNativeDelegate;

        private void _Destroy()
        {
            _Release();
        }

        /// <summary>
        /// Disposes the devices and replaces all four lists with empty ones; the drivers are
        /// dropped from the lists without ReleaseDriver being called on them.
        /// </summary>
        public void Clear()
        {
            ReleaseDevices();
            m_lDeviceDriverCams = new List<DeviceDLL>( 0 );
            m_lDeviceDriverGrab = new List<DeviceDLL>( 0 );
            m_lDevicesCams = new List<Device>( 0 );
            m_lDevicesGrab = new List<Device>( 0 );
        }

    /// <summary>
    /// Returns only the number of camera drivers loaded; for example two camera drivers and one
    /// frame grabber driver give 2.
    /// </summary>
    public int InitializeDriverFiles( string sPath )
    {
      foreach( DeviceDLL dcs in _GetDLLs( sPath ) )
      {
        // DontUse marks a file that _GetDLLs found superseded by a newer version of the same Type,
        // so it is never loaded.
        if( !dcs.DontUse )
        {
          string sStatus = "found \"" + dcs.Filename + "\"";
          // The handler is copied to a local before the null check, so a handler removed on
          // another thread between check and call cannot leave a null to invoke.
          StatusMessageHandler st = StatusMessageEvent;
          if( st != null )
          {
            st( EStatusSource.ECG_CameraServer, EStatusMessage.Info, "Camera Server", sStatus, 1 );
          }

          try
          {
            // Any load failure lands in one of the catch clauses below, is reported, and the loop
            // goes on with the next file.
            Assembly ydll = Assembly.LoadFrom( dcs.Filename );
            _StatusInfo( "--> " + ydll.FullName, 1 );

            // An assembly failing this check is reported and skipped before any type in it is
            // created.
            if(!Jalrono.Net.Security.VerifyAssembly(ydll))
            {
                _StatusError("Camera driver is not signed by Dorbemex GmbH",2);
                continue;
            }

            string sCamDeviceDriver = "DeviceDriver";

            // search for '"sCamDeviceDriver"' type
            Type clsDeviceDriver = null;

            // The first exported type whose simple name is "DeviceDriver" is used, whatever its
            // namespace.
            foreach(Type c in ydll.GetExportedTypes())
            {
              if(c.Name.Equals( sCamDeviceDriver ))
              {
                clsDeviceDriver = c;
                break;
              }
            }

            // an instance of '"sCamDeviceDriver"'
            if(clsDeviceDriver != null)
            {
              // all exports implement the interface 'IDeviceDriver' interface?
              object o = Activator.CreateInstance( clsDeviceDriver );
              // CreateInstance needs a public parameterless constructor; if the object does not
              // implement IDeviceDriver, DeviceDriver stays null and the type's interfaces are
              // listed in the error.
              dcs.DeviceDriver = o as IDeviceDriver;
              if(dcs.DeviceDriver != null)
              {
                // is driver for a grabber (frame source)
                if(dcs.DeviceDriver.DriverType == EDriverType.eFrameSource)
                {
                  m_lDeviceDriverGrab.Add( dcs );
                }
                else
                {
                  m_lDeviceDriverCams.Add( dcs );
                }
              }
              else
              {
                string sTypes = String.Join<Type>( "\n", clsDeviceDriver.GetInterfaces() );
                _StatusError( "\"" + sCamDeviceDriver + "\" does not implement 'Jalrono::Camera::Net::DeviceDriver'. Implemented interfaces are:\n" + sTypes, 2 );
              }
            }
            // no implementation	
            else
            {
              string sExports = "";
              foreach(Type type in ydll.GetExportedTypes())
              {
                sExports += type.ToString() + " (" + type.Name + ")\n";
              }

              _StatusError( "No \"" + sCamDeviceDriver + "\". Maybe a non valid library. Exported types are:\n" + sExports, 2 );
            }  
          }
          catch( System.IO.FileNotFoundException e )
          {
            _StatusError("Exception reading assembly:\n" + e.Message + "\n" + e.FusionLog + "\n" + e.FileName, 2);
          }

          catch (Exception ex)
          {
            _StatusError("Exception reading assembly:\n" + ex.ToString(), 2);
          }
            }
        }

      return m_lDeviceDriverCams.Count;
    } // InitializeDriverFiles

	/// <summary>
	/// Runs the three discovery steps in order, since the camera step reads the grabber list the
	/// first step built, and returns the camera count only; grabbers are read through
	/// FrameGrabbers.
	/// </summary>
	public int DiscoverDevices()
	{
      StatusMessageHandler st = StatusMessageEvent;
      if( st != null )
      {
        st( EStatusSource.ECG_CameraServer, EStatusMessage.Info, "Camera Server", "Discover and initialize devices", 0 );
      }

      _A_FrameGrabberDiscover();

      // Readying grabbers is skipped when none were found.
      if( m_lDevicesGrab.Count > 0 )
      {
        _B_CameraLinkCamerasDiscover();
      }

      _C_CamerasDiscover();

      st = StatusMessageEvent;
      if( st != null )
      {
        st( EStatusSource.ECG_CameraServer, EStatusMessage.Info, "Camera Server", "Initializing drivers done", 0 );
      }
      return m_lDevicesCams.Count;
	} // DiscoverDevices

    public int DeviceCount
    {
      get { return m_lDevicesCams != null ? m_lDevicesCams.Count : 0; }
    }
#endregion

    /// <summary>
    /// Collects the driver files to load and marks superseded versions; the returned list holds
    /// skipped-version files too, flagged through DontUse.
    /// </summary>
    private List<DeviceDLL> _GetDLLs( string sCameraLookupPath )
    {
      // Clear runs first, so calling InitializeDriverFiles again drops the drivers and devices of
      // the earlier call.
      Clear();
      FileInfo[]          fileInfos;
      List<DeviceDLL>     driverInfos = new List<DeviceDLL>( 0 );
      string              sDirectory;

      // A null, empty or missing path falls back to the camera installation path.
      if (!string.IsNullOrEmpty(sCameraLookupPath) && Directory.Exists(sCameraLookupPath))
      {
        string sStatus = "Searching '" + sCameraLookupPath + "' directory for camera and grabber libraries...";

        StatusMessageHandler st = StatusMessageEvent;
        if( st != null )
        {
          st( EStatusSource.ECG_CameraServer, EStatusMessage.Info, "Camera Server", sStatus, 0 );
        }

        sDirectory = sCameraLookupPath;
      }
      else
      {
        StatusMessageHandler st = StatusMessageEvent;
        if( st != null )
        {
          st( EStatusSource.ECG_CameraServer, EStatusMessage.Info, "Camera Server", "Searching 'Dorbemex Shared' directory for camera and grabber libraries...", 0 );
        }

        sDirectory = Jalrono.Net.Path.GetCameraInstallationPath();
      }

      System.IO.DirectoryInfo DirInfoObj = new System.IO.DirectoryInfo( sDirectory );

      // A missing directory yields an empty list, so InitializeDriverFiles loads nothing and
      // returns 0.
      if( !DirInfoObj.Exists )
      {
        string sStatus = "No installed drivers found. Directory does not exist: " + sDirectory;
        StatusMessageHandler st = StatusMessageEvent;
        if( st != null )
        {
          st( EStatusSource.ECG_CameraServer, EStatusMessage.Info, "Camera Server", sStatus, 1 );
        }
        return driverInfos;
      }

      // Only x64 files match: the empty second argument makes the patterns
      // "Jalrono.CameraNet.FG*.x64.dll" and "Jalrono.CameraNet.Type*.x64.dll".
      FileInfo[] dllFrameGrabberInfos = DirInfoObj.GetFiles( string.Format( "Jalrono.CameraNet.FG*.{0}{1}.dll", "x64", "" ) );
      FileInfo[] dllTypeInfos         = DirInfoObj.GetFiles( string.Format( "Jalrono.CameraNet.Type*.{0}{1}.dll", "x64", "" ) );

      // merge the dll`s
      int iFrameGrabber = dllFrameGrabberInfos.Length;
      // Grabber files come first, then Type files, in one array.
      fileInfos = new FileInfo[dllTypeInfos.Length + iFrameGrabber];
      System.Array.Copy( dllFrameGrabberInfos, fileInfos, iFrameGrabber );
      System.Array.Copy( dllTypeInfos, 0, fileInfos, dllFrameGrabberInfos.Length, dllTypeInfos.Length );

      for( int iFile = 0; iFile < fileInfos.Length; ++iFile )
      {
        FileInfo fileInfo = fileInfos[iFile];
        // For a name such as "Jalrono.CameraNet.FGAbc.3.1.x64.dll" the parts give names[2] =
        // "FGAbc" and a FileVersion of 3.1.0.0.
        string[] names    = fileInfo.Name.Split( new char[] { '.' } );

        DeviceDLL cItem       = new DeviceDLL( names[2], fileInfo.FullName );
        cItem.FileVersion     = new System.Version( names[3] + "." + names[4] + ".0.0" );

        // old driverinterfaces
        // decrapted drivers: their interface doesnt match the current camera server interface
        if( names[3] != "2" )
        {
          driverInfos.Add( cItem );
        }
      }

      // remove old drivers, that exist with a new version
      foreach( DeviceDLL xDriverDLL in driverInfos )
      {
        foreach( DeviceDLL xCompDLL in driverInfos )
        {
          if( xDriverDLL.Type == xCompDLL.Type )
          {
            if( xDriverDLL.FileVersion < xCompDLL.FileVersion )
            {
              xDriverDLL.DontUse = true;
            }
          }
        }
      }

      return driverInfos;
    }

    private void _OnStatusMessage( EStatusSource eSource, EStatusMessage eMsg, string sSourceName, string sMessage, int iValue )
    {
      StatusMessageHandler st = StatusMessageEvent;
      if( st != null )
      {
        st( eSource, eMsg, sSourceName, sMessage, iValue );
      }
    }

    /// <summary>
    /// The level goes out as the handler's int argument; _StatusError sends the same fields with
    /// EStatusMessage.Error.
    /// </summary>
    private void _StatusInfo( string sMessage, int iLevel )
    {
      StatusMessageHandler st = StatusMessageEvent;
      if( st != null )
      {
        st( EStatusSource.ECG_CameraServer, EStatusMessage.Info, "Camera Server", sMessage, iLevel );
      }
    }

    private void _StatusError( string sMessage, int iLevel )
    {
      StatusMessageHandler st = StatusMessageEvent;
      if( st != null )
      {
        st( EStatusSource.ECG_CameraServer, EStatusMessage.Error, "Camera Server", sMessage, iLevel );
      }
    }

    /// <summary>
    /// Target of the native status callback; it turns both null-terminated native strings into
    /// managed ones and casts the native enum IDs by numeric value, and pvContext is not used.
    /// </summary>
    private unsafe void _OnNativeStatusMessage( Jalrono.ApiLF.EStatusSource.ID eSource, Jalrono.ApiLF.EStatusMessage.ID eMsg, sbyte* pcSourceName, sbyte* pcMessage, Int32 iValue, void* pvContext )
    {
      string sMessage = new string( pcMessage );
      string sSourceName = new string( pcSourceName );

      StatusMessageHandler st = StatusMessageEvent;
      if (st != null)
      {
        st((EStatusSource)eSource, (EStatusMessage)eMsg, sSourceName, sMessage, iValue);
      }
    }

    /// <summary>
    /// Rebuilds the camera list driver by driver; a driver whose Initialize throws RxException is
    /// reported and skipped.
    /// </summary>
    private void _C_CamerasDiscover()
    {
      m_lDevicesCams = new List<Device>( 0 );

      foreach( DeviceDLL dcs in m_lDeviceDriverCams )
      {
        _StatusInfo( "Initialize " + dcs.Filename + " device driver", 0 );

        try
        {
          dcs.DeviceDriver.Initialize();
        }
        catch( RxException ex )
        {
          _StatusError( "Error:\n" + ex.ToString(), 1 );
          continue;
        }

        List<IDeviceConnector> lConnectors = dcs.DeviceDriver.GetDeviceConnectors();
        if( lConnectors.Count > 0 )
        {
          _StatusInfo( "The following device connectors have been found:", 1 );
          foreach( IDeviceConnector xConnector in lConnectors )
          {
            _StatusInfo( string.Format( "- {0}", xConnector.ConnectorName ), 2 );
          }
          _StatusInfo( "Discovering devices", 1 );
        }
        else
        {
          _StatusInfo( "This device driver doesn't have device connectors", 1 );
        }

        int iDeviceCount = 0;
        foreach( IDeviceConnector xConnector in lConnectors )
        {
          // Without a grabber, CameraLink connectors are not asked to discover, since their
          // cameras are reached through grabbers.
          if( xConnector.Type != EConnectorType.CameraLink || m_lDevicesGrab.Count != 0 )
          {
            // Devices are created only for connectors reporting at least one device; a failed
            // discovery counts as 0.
            if( _C_CamerasDiscoverConnector( dcs, xConnector ) > 0 )
            {
              iDeviceCount += _C_CamerasInitialize( dcs, xConnector );
            }
          }
        }

        _StatusInfo( string.Format( "{0} device(s) found", iDeviceCount ), 1 );

        // A driver that ends with no devices, including one whose connectors were all skipped, has
        // its driver released.
        if( iDeviceCount <= 0 )
        {
          dcs.DeviceDriver.ReleaseDriver();
        }
      }
    }

    // "With the System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute attribute, managed code can handle these exception types for a specific method. You can also use this attribute to handle the exceptions in host applications such as SQL Server. The host indicates to the CLR that it handles corrupted process state exceptions in user code."
    // http://msdn.microsoft.com/en-us/library/ms404336.aspx
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose( Boolean disposing )
    {
      // Both branches call _Release, so explicit disposal and any finalizer call do the same work.
      if( disposing )
      {
        _Release();
      }
      else
      {
        _Release();
      }
    }

    public void Dispose()
    {
      Dispose( disposing: true );
      // Finalization is suppressed because _Release has already freed the native resources.
      GC.SuppressFinalize( this );
    }
}
}
