using System;
#pragma warning disable 1591

namespace Jalrono.Spec.V2.Net
{
    // ----------------------------------------------------------------------
    // One calibration of a light field camera: the sensor area, the micro lens array's pitch,
    // rotation and type, its image distortion, and the images it was made from.
    public class CalibCamera : Jalrono.Net.XmlSerializable<CalibCamera>
    {
        public Guid     UniqueID;
        public string   Name;
        public string   Description;
        public int      WidthInPixels;
        public int      HeightInPixels;
        public double   MLAPitchInPixels;
        public double   MLARotationInRad;
        public int      MLAType;
        public double   DistortionK1;
        public double   DistortionK2;
        public int      DistortionCenterX;
        public int      DistortionCenterY;
        public System.Collections.Generic.List<CalibImage> CalibImages;

        public CalibCamera()
        {
            this.UniqueID = Guid.NewGuid();
            this.Name = "";
            this.Description = "";
            this.CalibImages = new System.Collections.Generic.List<CalibImage>(0);
        }
    }
}
