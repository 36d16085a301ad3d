using System;
#pragma warning disable 1591

namespace Jalrono.Spec.V2.Net
{
    // ----------------------------------------------------------------------
    // An image file a calibration was made from, stored beside the calibration database.
    public class CalibImage : Jalrono.Net.XmlSerializable<CalibImage>
    {
        public string Filename;

        public CalibImage()
        {
            this.Filename = "";
        }
    }
}
