/*
 * Defines XML-serializable specification records for a light-field camera. MLA describes a
 * microlens array, CameraLF pairs an image sensor with an MLA, and MainLensDB holds a list of main
 * lenses under a fixed root element with version and type attributes. Each class derives from
 * Jalrono.Net.XmlSerializable of itself, and each constructor gives every field a non-null
 * default, so a freshly built object can be serialized without null members.
 */
using System;
#pragma warning disable 1591

namespace Jalrono.Spec.V2.Net
{
    #region MLA

    /// <summary>
    /// Microlens array parameters. Lens pitch and gap are counted in sensor pixels, and thicknesses
    /// and distances are in millimetres.
    /// </summary>
    public class MLA : Jalrono.Net.XmlSerializable<MLA>
    {
        //----------------------------------------
        // Class variables
        //----------------------------------------

        public string   ID;
        public string   Name;
        public double   BaseThicknessInMM;
        public double   LensPitchInPixels;
        public double   LensGapInPixels;
        public double   LensThicknessInMM;
        /// <summary>
        /// Holds zero or more focal lengths and is never null after construction.
        /// </summary>
        public double[] FocalLengthsInMM;
        public double   SensorDistanceInMM;     //  between the microlens and the image sensor
        public Material MediumMaterial;         //  in the gap between the lenslets and the sensor
        public Material BaseMaterial;           //  of the substrate
        public Material LensMaterial;           //  of the lenslet

        //----------------------------------------
        // Class methods
        //----------------------------------------

        public MLA()
        {
            this.ID = "";
            this.Name = "";

            // Dimensional values start at 1.0 rather than zero, so a default object has no
            // zero-sized lens.
            this.BaseThicknessInMM = 1.0;
            this.LensPitchInPixels = 1.0;
            this.LensGapInPixels = 1.0;
            this.LensThicknessInMM = 1.0;

            this.SensorDistanceInMM = 1.0;
            // An empty array rather than null, so code reading it can loop over it without a null
            // check.
            this.FocalLengthsInMM = new double[] { };

            // Each material gets its own instance, so changing one does not alter the other two or
            // another MLA.
            this.MediumMaterial = new Material();
            this.BaseMaterial = new Material();
            this.LensMaterial = new Material();
        }
    }

    #endregion

    #region CameraLF

    /// <summary>
    /// Light-field camera record that owns one sensor description and one microlens array
    /// description.
    /// </summary>
    public class CameraLF : Jalrono.Net.XmlSerializable<CameraLF>
    {
        //----------------------------------------
        // Class variables
        //----------------------------------------

        [System.Xml.Serialization.XmlElement("ID")]
        public string ID;
        public string Name;
        public string Manufacturer;
        public string Description;
        public ImageSensor Sensor;
        public MLA MLA;

        //----------------------------------------
        // Class methods
        //----------------------------------------

        public CameraLF()
        {
            this.ID = "";
            this.Name = "";
            this.Manufacturer = "";
            this.Description = "";
            // Nested objects are created up front, so the Sensor and MLA members always refer to
            // an object after construction.
            this.Sensor = new ImageSensor();
            this.MLA = new MLA();
        }
    }

    #endregion  

    //---------------------------------------------------------
    // RX Database files produced from SpecDB application
    //---------------------------------------------------------
    #region Jalrono Databases

    [System.Xml.Serialization.XmlRoot("dorbemex", Namespace = "", IsNullable = false)]
    public class MainLensDB : Jalrono.Net.XmlSerializable<MainLensDB>
    {
        //----------------------------------------
        // Class variables
        //----------------------------------------

        [System.Xml.Serialization.XmlAttribute("version")]
        public String DBVersion;        //  Format version

        /// <summary>
        /// Identifies the kind of database, and the constructor sets it to MainLensDatabase.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("type")] 
        public String Type;             //  Main Lens Database

        /// <summary>
        /// Each main lens is serialized as a child element of the root.
        /// </summary>
        public System.Collections.Generic.List<MainLens> MainLenses;

        //----------------------------------------------------------------------
        // Class Methods
        //----------------------------------------------------------------------

        public MainLensDB()
        {
            // These defaults become the version and type attributes of the root element.
            this.DBVersion = "2.0";
            this.Type = "MainLensDatabase";
            //  Explicitly initialize. Inserting items in the list constructor does not work!
            this.MainLenses = new System.Collections.Generic.List<MainLens>(0);
        }

    }

    #endregion
}
