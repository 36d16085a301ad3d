/*
 * Describes a camera main lens by vendor, type, a free-text comment, a focal-length range in
 * millimetres and an aperture range, and derives from XmlSerializable over its own type. The copy
 * constructor copies every field one by one. The parameterless constructor fills in a placeholder
 * lens. Equals compares every field except Comment, using exact double equality.
 */
using System;

namespace Jalrono.Spec.V2.Net
{
	// ----------------------------------------------------------------------
    // Basic class for a main lens.
	public class MainLens : Jalrono.Net.XmlSerializable<MainLens>
	{
		public string		Vendor;
		public string		Type;
		public string		Comment;
		public double		MinimalFocalLengthInMM;
		public double		MaximalFocalLengthInMM;
		public double		MinimalAperture;
		public double		MaximalAperture;

		// -------------------------------------------------------------------
		public MainLens(MainLens refObject)
		{ 
			// Reads refObject without a null check, so passing null throws NullReferenceException
			// here.
			Vendor		       = refObject.Vendor;
			Type			   = refObject.Type;
			Comment			   = refObject.Comment;
			MinimalFocalLengthInMM= refObject.MinimalFocalLengthInMM;
			MaximalFocalLengthInMM= refObject.MaximalFocalLengthInMM;
			MinimalAperture       = refObject.MinimalAperture;
			MaximalAperture       = refObject.MaximalAperture;
		}

		// -------------------------------------------------------------------
		public MainLens()
		{
			Vendor					= "Unknown";
			Type					= "";
			Comment					= "This is a new main lens of unknown type";
			// Equal minimum and maximum describe a fixed 100 mm lens; apertures are likewise both
			// 2.8.
			MinimalFocalLengthInMM	= 100;
			MaximalFocalLengthInMM	= 100;
			MinimalAperture			= 2.8;
			MaximalAperture			= 2.8;
		}

		// -----------------------------------------------------------------
		public override bool Equals(object xMainLens)
		{
			MainLens	xTestee = xMainLens as MainLens;

			// Comment is left out, so two lenses differing only in comment are equal; doubles must
			// match exactly, so 2.8 and 2.8000001 count as different.
			return ( xTestee != null) &&
				   ( Vendor == xTestee.Vendor ) &&
				   ( Type   == xTestee.Type  ) &&
				   ( MinimalAperture == xTestee.MinimalAperture ) &&
				   ( MaximalAperture == xTestee.MaximalAperture ) &&
				   ( MinimalFocalLengthInMM == xTestee.MinimalFocalLengthInMM ) &&
				   ( MaximalFocalLengthInMM == xTestee.MaximalFocalLengthInMM );
		}
	} // MainLens
}
