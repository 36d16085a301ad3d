/*
 * Data classes for the optical material and the image sensor, each read from and written to XML
 * through XmlSerializable, with defaults set in its constructor.
 */
using System;

namespace Jalrono.Spec.V2.Net
{
    // ----------------------------------------------------------------------
    // Optical material of a part of the micro lens array.
    public class Material : Jalrono.Net.XmlSerializable<Material>
    {
        public string Name;
        public double RefractiveIndex;
        public double AbbeNumber;

        public Material()
        {
            // Defaults describe air: refractive index 1.0 and Abbe number 0.0.
            Name            = "Air";
            RefractiveIndex = 1.0;
            AbbeNumber      = 0.0;
        }
    } // Material

    // ----------------------------------------------------------------------
    // Image sensor of a light field camera.
    public class ImageSensor : Jalrono.Net.XmlSerializable<ImageSensor>
    {
        public string ID;
        public string Name;
        public string Manufacturer;
        public int    WidthInPixels;
        public int    HeightInPixels;
        public double PixelSizeInMM;

        public ImageSensor()
        {
            // Every value starts empty or zero.
            ID             = "";
            Name           = "";
            Manufacturer   = "";
            WidthInPixels  = 0;
            HeightInPixels = 0;
            PixelSizeInMM  = 0.0;
        }
    } // ImageSensor
}
