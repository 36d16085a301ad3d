/*
 * Manages one camera's calibration database on disk and converts its calibrations to and from the
 * native light-field camera format structure. The constructor derives three values from the driver
 * name and serial: the camera folder, the version 2 folder and the database file name. LoadDB then
 * picks the newest folder that holds that file, parses the file and rejects a database whose
 * version is newer than the supported one. The other members read or change the database held in
 * m_xCalibDatabase, so LoadDB or the DB setter must supply it first. The exception type at the top
 * reports the rejected-version case and is tagged with its own GUID.
 */
using System;
using System.Collections.Generic;

using Jalrono.Interop.Runtime30;
using Jalrono.InteropNet.Runtime30.Camera;
using Jalrono.Spec.V2.Net;
using Jalrono.Net;

#pragma warning disable 1591

namespace Jalrono.Camera.Net
{
    public unsafe partial class CalibSystemVersionTooHigh : RxException
    {
        #region Constructors (2)

        // Protected Constructors (2) 

        protected CalibSystemVersionTooHigh(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException)
            : base(sMessage, pcFile, pcFunction, uLine, xInnerException)
        {
            // Every constructor of this exception, including the one taking a native inner
            // exception, stamps m_xGuid with the value from GetTypeGUID after the base constructor
            // has run.
            m_xGuid = GetTypeGUID();
        }

        protected CalibSystemVersionTooHigh(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine)
            : base(sMessage, pcFile, pcFunction, uLine)
        {
            m_xGuid = GetTypeGUID();
        }

        #endregion Constructors

        #region Methods (3)

        // Public Methods (3) 

        public static CalibSystemVersionTooHigh Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine)
        {
            // The Create overloads only forward to the protected constructors. The file, function
            // and line arguments may be null and 0, as LoadDB passes them.
            return new CalibSystemVersionTooHigh(sMessage, pcFile, pcFunction, uLine);
        }

        public static CalibSystemVersionTooHigh Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException)
        {
            return new CalibSystemVersionTooHigh(sMessage, pcFile, pcFunction, uLine, xInnerException);
        }

        public static CalibSystemVersionTooHigh Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException* xInnerException)
        {
            return new CalibSystemVersionTooHigh(sMessage, pcFile, pcFunction, uLine, xInnerException);
        }

        #endregion Methods

        protected CalibSystemVersionTooHigh(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException* pxInnerException)
            : base(sMessage, pcFile, pcFunction, uLine, pxInnerException)
        {
            m_xGuid = GetTypeGUID();
        }

        /// <summary>
        /// Because it is static and marked new, this hides the base method rather than overriding
        /// it, so a call made through RxException resolves to the base method and not to this GUID.
        /// </summary>
        public static new ValueType GetTypeGUID()
        {
            return ExceptionGUIDs.CalibDBVersionTooHeight;
        }
    }

    public partial class CalibSystem
    {
        #region Member-Variablen/Konstanten (12)

        /// <summary>
        /// Holds the file name only, without a folder, for example "CalibDB_Drv_123.dat". It is
        /// appended to each candidate folder while searching.
        /// </summary>
        private string m_sCalibFile;

        private string m_sCamSerial;

        /// <summary>
        /// Ends with a directory separator, so version subfolders and file names are appended to it
        /// directly.
        /// </summary>
        private string m_sCameraRootPath;

        private string m_sDriverName;

        /// <summary>
        /// This is the version 2 folder plus the file name. LoadDB reports it as the missing file
        /// when no database is found in any folder.
        /// </summary>
        private string m_sCurrentVersionFile;

        private string m_sCurrentVersionPath;

        private int m_iValDB1;

        private int m_iValDB2;

        private int m_iValWI1;

        private int m_iValWI2;

        /// <summary>
        /// Null until LoadDB or the DB setter assigns it. The properties and methods that read it
        /// dereference it without a check, so it must be set before they are used.
        /// </summary>
        private Jalrono.Spec.V2.Net.CalibDatabase m_xCalibDatabase = null;

        /// <summary>
        /// Set once when the type is initialized, from GetCurrentVersion, which returns 2. LoadDB
        /// compares the database's version, truncated to an integer, against this value.
        /// </summary>
        private static int sm_iCurrentVersion = GetCurrentVersion();
        #endregion Member-Variablen/Konstanten

        #region Methoden (22)

        public CalibSystem(string sDriverName, string sSerial, string sCalibRootPath, int iValDB1, int iValDB2, int iValWI1, int iValWI2)
        {
            m_sDriverName = sDriverName;
            m_sCamSerial = sSerial;
            // With root "/cal", driver "Drv", serial "123" and '/' as the separator, this gives
            // "/cal/Camera_Drv_123/". The version path then becomes "/cal/Camera_Drv_123/V2/" and
            // the file name "CalibDB_Drv_123.dat".
            string sCameraRootPath = string.Format("{0}{3}Camera_{1}_{2}{3}", sCalibRootPath, sDriverName, sSerial, System.IO.Path.DirectorySeparatorChar);
            m_sCameraRootPath = sCameraRootPath;
            m_iValDB1 = iValDB1;
            m_iValDB2 = iValDB2;
            m_iValWI1 = iValWI1;
            m_iValWI2 = iValWI2;

            m_sCurrentVersionPath = sCameraRootPath + "V" + "2" + System.IO.Path.DirectorySeparatorChar;
            string sCalibFile = "CalibDB_" + m_sDriverName + "_" + m_sCamSerial + ".dat";
            m_sCalibFile = sCalibFile;
            m_sCurrentVersionFile = m_sCurrentVersionPath + sCalibFile;

            m_xCalibDatabase = null;
        }

        // Properties (7) 

        /// <summary>
        /// Property wrapper for the database.
        /// </summary>
        public Jalrono.Spec.V2.Net.CalibDatabase DB
        {
            get { return m_xCalibDatabase; }
            // Assigning through this setter skips the version check that LoadDB applies.
            set { m_xCalibDatabase = value; }
        }

        /// <summary>
        /// Path to the current calibration file (Version 2) - for reading.
        /// </summary>
        public string CameraCalibPath
        {
            // Always returns the version 2 folder, even when LoadDB read the database from the
            // camera root folder as the version 1 fallback.
            get { return m_sCurrentVersionPath; }
        }

        /// <summary>
        /// Camera calib file name
        /// </summary>
        public string CameraCalibFile
        {
            get { return m_sCalibFile; }
        }

        /// <summary>
        /// Camera serial number for display.
        /// </summary>
        public string CameraSerial
        {
            get
            {
                string serial;
                // Prefers the serial stored in the loaded database and falls back to the
                // constructor's serial when that value is null or empty.
                if (String.IsNullOrEmpty(m_xCalibDatabase.CameraDorbemexSerial) == false)
                {
                    serial = m_xCalibDatabase.CameraDorbemexSerial;
                }
                else
                {
                    serial = m_sCamSerial;
                }
                return serial;
            }
        }

        /// <summary>
        /// Camera Name for display.
        /// </summary>
        public string CameraName
        {
            get
            {
                string name;
                // Same fallback as CameraSerial: the database's name if it is non-empty, otherwise
                // the driver name.
                if (String.IsNullOrEmpty(m_xCalibDatabase.CameraDorbemexName) == false)
                {
                    name = m_xCalibDatabase.CameraDorbemexName;
                }
                else
                {
                    name = m_sDriverName;
                }
                return name;
            }
        }

        /// <summary>
        /// Camera serial number for use as file name.
        /// </summary>
        public string InternalSerial
        {
            // Always the constructor's serial, never the database value, which is why it fits
            // building the folder and file names.
            get { return m_sCamSerial; }
        }

        /// <summary>
        /// Camera Name
        /// </summary>
        public string DriverName
        {
            get { return m_sDriverName; }
        }

        // Public Methods (3) 

        /// <summary>
        /// Delete a calibration.
        /// </summary>
        /// <param name="sGUID">Calibration to delete (GUID as string).</param>
        public void DeleteCalibration(string sGUID)
        {
            // An unknown GUID throws ArgumentException here, before any image file or database
            // entry is touched.
            CalibCamera xCalib = _FindCalibration(sGUID);

            //delete all associated images.
            var lImages = xCalib.CalibImages;
            if (null != lImages)
            {
                // Image files are deleted from the version 2 folder before the calibration leaves
                // the list. If File.Delete throws, the calibration stays in the database while
                // earlier images are already gone.
                foreach (CalibImage xImage in lImages)
                    if (System.IO.File.Exists(m_sCurrentVersionPath + System.IO.Path.DirectorySeparatorChar + xImage.Filename))
                        System.IO.File.Delete(m_sCurrentVersionPath + System.IO.Path.DirectorySeparatorChar + xImage.Filename);
            }

            //-> Changing Default UID to another existing UID.
            if (sGUID == m_xCalibDatabase.DefaultCalibrationUID)
            {
                // Runs only when the deleted calibration is the default; the match uses
                // case-sensitive string equality. The first other calibration in list order
                // becomes the default. If the deleted calibration was the only one, the default
                // UID stays unchanged.
                foreach (CalibCamera xOther in m_xCalibDatabase.Calibrations)
                {
                    if (xOther != xCalib)
                    {
                        string sTmpGUID = xOther.UniqueID.ToString();
                        m_xCalibDatabase.DefaultCalibrationUID = sTmpGUID;
                        break;
                    }
                }
            }

            // This changes only the in-memory database; nothing here writes the file.
            m_xCalibDatabase.Calibrations.Remove(xCalib);
        }

        /// <summary>
        /// LightField Camera Format values
        /// </summary>
        /// <param name="rxLFCameraFormat">Unmanaged structure for usage in native code.</param>
        /// <param name="sGUID">Calibration GUID</param>
        public unsafe void GetLFCameraFormat(CRxLFCameraFormat* rxLFCameraFormat, string sGUID)
        {
            // The master is matched with case-sensitive Equals against the lowercase form that
            // Guid.ToString produces, while _FindCalibration ignores case. So a master GUID given
            // in other casing is looked up among the calibrations instead.
            string sMasterGUID = m_xCalibDatabase.MasterCalibration.UniqueID.ToString();

            if (sGUID.Equals(sMasterGUID))
            {
                // Passing null as the calibration makes ToLFCameraFormat take every value from the
                // master.
                ToLFCameraFormat(rxLFCameraFormat, null, m_xCalibDatabase.MasterCalibration);
            }
            else
            {
                CalibCamera xCalib = _FindCalibration(sGUID);
                ToLFCameraFormat(rxLFCameraFormat, xCalib, m_xCalibDatabase.MasterCalibration);
            }
        }

        public unsafe void UpdateFromLFCameraFormat(CRxLFCameraFormat* rxLFCameraFormat, string sGUID)
        {
            // The master receives size, type and lens values. Any other calibration receives only
            // the lens array and distortion values, so the width, height and type in the structure
            // are ignored for it.
            string sMasterGUID = m_xCalibDatabase.MasterCalibration.UniqueID.ToString();
            if (sGUID.Equals(sMasterGUID))
            {
                ToMasterCalib(m_xCalibDatabase.MasterCalibration, rxLFCameraFormat);
            }
            else
            {
                ToCalibCamera(_FindCalibration(sGUID), rxLFCameraFormat);
            }
        }
        #endregion Methoden

        /// <summary>
        /// Return path to the latest available database.
        /// </summary>
        /// <returns>Return path to the latest available database.</returns>
        private string _GetNewestAvailableDatabasePath()
        {
            // Counts down from version 2; version 1 means the camera root folder itself. Example:
            // if "V2/" lacks the file but the root holds it, the root path is returned.
            int iVersion = 2;

            // Test the database on the current path as last chance
            do
            {
                string sCurrentPath;
                if (iVersion == 1)
                    sCurrentPath = m_sCameraRootPath;
                else
                    sCurrentPath = m_sCameraRootPath + "V" + iVersion + System.IO.Path.DirectorySeparatorChar;

                // A folder that exists without the file is skipped rather than treated as an
                // error.
                if (System.IO.Directory.Exists(sCurrentPath))
                {
                    if (System.IO.File.Exists(sCurrentPath + m_sCalibFile))
                        return sCurrentPath;
                }
                --iVersion;
            } while (iVersion > 0);

            // LoadDB turns this null into a FileNotFoundException.
            return null;
        }

        /// <summary>
        /// Loads the newest available calibration database of the camera.
        /// </summary>
        public unsafe void LoadDB()
        {
            string sPath = _GetNewestAvailableDatabasePath();
            if (sPath == null)
                throw new System.IO.FileNotFoundException("No calibration database found", m_sCurrentVersionFile);

            CalibDatabase xDB = CalibDatabase.FromXmlDocument(sPath + m_sCalibFile);
            // Parsed with the invariant culture, then truncated. "2.5" becomes 2, which is not
            // greater than 2, so it is accepted. "3" becomes 3 and is rejected. A non-numeric
            // version makes double.Parse throw a FormatException.
            if ((int)double.Parse(xDB.DBVersion, System.Globalization.CultureInfo.InvariantCulture) > sm_iCurrentVersion)
                throw CalibSystemVersionTooHigh.Create("Calibration database version " + xDB.DBVersion + " is newer than " + sm_iCurrentVersion, null, null, 0);
            // Assigned only after the version check, so a rejected or unreadable file leaves the
            // previously loaded database in place.
            m_xCalibDatabase = xDB;
        }

        private CalibCamera _FindCalibration(string sGUID)
        {
            // Compares ordinally, ignoring case; with duplicate IDs, the first in list order wins.
            foreach (CalibCamera xCalib in m_xCalibDatabase.Calibrations)
                if (xCalib.UniqueID.ToString().Equals(sGUID, StringComparison.OrdinalIgnoreCase))
                    return xCalib;
            throw new ArgumentException("No calibration " + sGUID + " for camera " + m_sCamSerial, "sGUID");
        }

        /// <summary>
        /// The master calibration gives the camera's format; a calibration replaces its micro lens
        /// array values.
        /// </summary>
        private static unsafe void ToLFCameraFormat(CRxLFCameraFormat* rxLFCameraFormat, CalibCamera xCalib, CalibCamera xMaster)
        {
            // Width, height and lens array type always come from the master. The pitch, rotation
            // and distortion values come from the given calibration, or from the master when the
            // calibration is null.
            CalibCamera xMla = xCalib ?? xMaster;
            rxLFCameraFormat->iWidth = xMaster.WidthInPixels;
            rxLFCameraFormat->iHeight = xMaster.HeightInPixels;
            rxLFCameraFormat->iMlaType = xMaster.MLAType;
            rxLFCameraFormat->dMlaPitch = xMla.MLAPitchInPixels;
            rxLFCameraFormat->dMlaRotation = xMla.MLARotationInRad;
            rxLFCameraFormat->xDistortion.dK1 = xMla.DistortionK1;
            rxLFCameraFormat->xDistortion.dK2 = xMla.DistortionK2;
            rxLFCameraFormat->xDistortion.iCenterX = xMla.DistortionCenterX;
            rxLFCameraFormat->xDistortion.iCenterY = xMla.DistortionCenterY;
        }

        private static unsafe void ToMasterCalib(CalibCamera xMaster, CRxLFCameraFormat* rxLFCameraFormat)
        {
            // Only the master stores the sensor size and lens array type. The remaining fields are
            // shared with ToCalibCamera.
            xMaster.WidthInPixels = rxLFCameraFormat->iWidth;
            xMaster.HeightInPixels = rxLFCameraFormat->iHeight;
            xMaster.MLAType = rxLFCameraFormat->iMlaType;
            ToCalibCamera(xMaster, rxLFCameraFormat);
        }

        private static unsafe void ToCalibCamera(CalibCamera xCalib, CRxLFCameraFormat* rxLFCameraFormat)
        {
            // Copies only the lens array and distortion fields, so ToMasterCalib can reuse it
            // after setting size and type.
            xCalib.MLAPitchInPixels = rxLFCameraFormat->dMlaPitch;
            xCalib.MLARotationInRad = rxLFCameraFormat->dMlaRotation;
            xCalib.DistortionK1 = rxLFCameraFormat->xDistortion.dK1;
            xCalib.DistortionK2 = rxLFCameraFormat->xDistortion.dK2;
            xCalib.DistortionCenterX = rxLFCameraFormat->xDistortion.iCenterX;
            xCalib.DistortionCenterY = rxLFCameraFormat->xDistortion.iCenterY;
        }

        private static int GetCurrentVersion()
        {
            // The same 2 appears literally in the constructor's "V2" folder and as the starting
            // version in _GetNewestAvailableDatabasePath, so all three must agree.
            int iVersion = 2;


            return iVersion;
        }
    }
}
