/*
 * Holds descriptive data about one calibration: its unique id, the camera it belongs to (serial,
 * type, hardware id), a caption and description, the main lens with the focus and aperture values
 * recorded for it, and two flags marking it as a default or master calibration. Every property
 * reads or writes its backing field directly, with no checks, so any value, including null, is
 * accepted. ToString returns only the caption, so that is the text shown wherever these objects
 * are displayed by their string form.
 */
namespace Jalrono.Net
{
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;
    using Jalrono.Interop.Runtime30;
    using Jalrono.InteropNet.Runtime28;
    using Jalrono.Spec.V2.Net;

    /// <summary>
    /// CalibMetaData class. Used to transmit information about calibrations and to store calibration specific information
    /// </summary>
    public class CalibMetaData
    {
        private string sUniqueID;
        private string sCameraSerial;
        private string sCameraType;
        private string sCameraHardwareId;
        private string sCaption;
        private string sDescription;
        /// <summary>
        /// Set only through MainLens. The default constructor leaves it null, and the setter keeps
        /// the given reference rather than a copy, so later changes to that MainLens object show up
        /// here.
        /// </summary>
        private MainLens xMainLens;
        /// <summary>
        /// Focus and aperture values kept with this calibration; both are 0 until assigned.
        /// </summary>
        private double dMainLensFocusData;
        private double dMainLensApertureData;
        private bool bIsDefaultCalib;
        private bool bIsMasterCalib;

        /// <summary>
        /// Default CalibMetaData constructor
        /// </summary>
        public CalibMetaData()
        {
        }

        public string UniqueID
        {
            get
            {
                return this.sUniqueID;
            }
            set
            {
                this.sUniqueID = value;
            }
        }

        public string CameraSerial
        {
            get
            {
                return this.sCameraSerial;
            }
            set
            {
                this.sCameraSerial = value;
            }
        }

        public string CameraType
        {
            get
            {
                return this.sCameraType;
            }
            set
            {
                this.sCameraType = value;
            }
        }

        public string CameraHardwareId
        {
            get
            {
                return this.sCameraHardwareId;
            }
            set
            {
                this.sCameraHardwareId = value;
            }
        }

        public string Caption
        {
            get
            {
                return this.sCaption;
            }
            set
            {
                this.sCaption = value;
            }
        }

        public string Description
        {
            get
            {
                return this.sDescription;
            }
            set
            {
                this.sDescription = value;
            }
        }

        public Jalrono.Spec.V2.Net.MainLens MainLens
        {
            get
            {
                return this.xMainLens;
            }
            set
            {
                this.xMainLens = value;
            }
        }

        public double MainLensFocusData
        {
            get
            {
                return this.dMainLensFocusData;
            }
            set
            {
                this.dMainLensFocusData = value;
            }
        }

        public double MainLensApertureData
        {
            get
            {
                return this.dMainLensApertureData;
            }
            set
            {
                this.dMainLensApertureData = value;
            }
        }

        public bool IsDefaultCalib
        {
            // U1 marshals the flag as a single byte across the native boundary instead of the
            // default four-byte BOOL.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.bIsDefaultCalib;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.bIsDefaultCalib = value;
            }
        }

        public bool IsMasterCalib
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.bIsMasterCalib;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.bIsMasterCalib = value;
            }
        }

        public override string ToString()
        {
            // Returns null when no caption has been set.
            return this.sCaption;
        }
    }
}
