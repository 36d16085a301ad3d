/*
 * Describes a camera main lens by vendor, type, free-text comment, and its focal length and
 * aperture ranges. Lenses can be created with placeholder defaults or copied from another lens,
 * and Equals compares them by value.
 */
namespace Jalrono.Spec.V2.Net
{
    using System;
    using System.Runtime.InteropServices;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Jalrono.InteropNet.Runtime28;

    /// <summary>
    /// A main lens .
    /// </summary>
    public class MainLens : Jalrono.Net.XmlSerializable<MainLens>
    {
        public string Vendor;
        public string Type;
        public string Comment;
        public double MinimalFocalLengthInMM;
        public double MaximalFocalLengthInMM;
        public double MinimalAperture;
        public double MaximalAperture;

        /// <summary>
        /// This creates a copy of the given main lens
        /// </summary>
        /// <param name="refObject"></param>
        public MainLens(MainLens refObject)
        {
            // Copies each field; the strings are shared but immutable, so the copy is independent.
            // A null refObject throws NullReferenceException.
            this.Vendor = refObject.Vendor;
            this.Type = refObject.Type;
            this.Comment = refObject.Comment;
            this.MinimalFocalLengthInMM = refObject.MinimalFocalLengthInMM;
            this.MaximalFocalLengthInMM = refObject.MaximalFocalLengthInMM;
            this.MinimalAperture = refObject.MinimalAperture;
            this.MaximalAperture = refObject.MaximalAperture;
        }

        /// <summary>
        /// Creates a new main lens of unknown type with default values.
        /// </summary>
        public MainLens()
        {
            // The defaults describe a fixed lens: 100 mm at both ends of the focal range and 2.8
            // at both ends of the aperture range.
            this.Vendor = "Unknown";
            this.Type = "";
            this.Comment = "This is a new main lens of unknown type";
            this.MinimalFocalLengthInMM = 100;
            this.MaximalFocalLengthInMM = 100;
            this.MinimalAperture = 2.8;
            this.MaximalAperture = 2.8;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object xMainLens)
        {
            // Comment is left out, so two lenses that differ only in their comment are equal; the
            // doubles are compared exactly. Null or a non-MainLens argument gives false.
            MainLens xLens = xMainLens as MainLens;
            return (xLens != null) &&
                (this.Vendor == xLens.Vendor) &&
                (this.Type == xLens.Type) &&
                (this.MinimalAperture == xLens.MinimalAperture) &&
                (this.MaximalAperture == xLens.MaximalAperture) &&
                (this.MinimalFocalLengthInMM == xLens.MinimalFocalLengthInMM) &&
                (this.MaximalFocalLengthInMM == xLens.MaximalFocalLengthInMM);
        }
    }
}
