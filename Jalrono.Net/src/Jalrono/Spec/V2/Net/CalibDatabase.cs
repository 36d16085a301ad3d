/*
 * Maps a camera's calibration database to XML: a root element 'dorbemex' with 'version' and 'type'
 * attributes, and the other fields as child elements. The constructor fills every member, so an
 * unfilled database still serializes.
 */
using System;
#pragma warning disable 1591

namespace Jalrono.Spec.V2.Net
{
    // ----------------------------------------------------------------------
    // The calibration database of one camera (CalibDB_<driver>_<serial>.dat): the camera's
    // master calibration and the calibrations made with it.
    [System.Xml.Serialization.XmlRoot("dorbemex", Namespace = "", IsNullable = false)]
    public class CalibDatabase : Jalrono.Net.XmlSerializable<CalibDatabase>
    {
        /// <summary>
        /// Written as an attribute of the root element, not as a child element.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("version")]
        public String DBVersion;        //  Format version

        [System.Xml.Serialization.XmlAttribute("type")]
        public String Type;             //  Calibration Database

        public string CameraDorbemexSerial;
        public string CameraDorbemexName;
        public string DefaultCalibrationUID;
        public CalibCamera MasterCalibration;
        public System.Collections.Generic.List<CalibCamera> Calibrations;

        public CalibDatabase()
        {
            this.DBVersion = "2.0";
            this.Type = "CalibrationDatabase";
            this.CameraDorbemexSerial = "";
            this.CameraDorbemexName = "";
            this.DefaultCalibrationUID = "";
            // A new CalibCamera gets a fresh random UniqueID.
            this.MasterCalibration = new CalibCamera();
            this.Calibrations = new System.Collections.Generic.List<CalibCamera>(0);
        }
    }
}
