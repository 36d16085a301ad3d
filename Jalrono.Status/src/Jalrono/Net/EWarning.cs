namespace Jalrono.Net
{
	//Class wrapper
	public enum EWarning : int
	{
		CAMERA_TYPE_MISMATCH = 4104, //Mismatch of imported camera type!
		CAMERA_CAPTURE_STOPPED = 4103, //Stopped capture due to heavy load!
		CAMERA_INVWHITETYPE = 4102, //Invalid white image type! Capturing without demosaicing.
		CAMERA_CAPTURE_NOIMAGE = 4101, //Color image captured but no white image available for demosaicing!
		CAMERA_CORRUPTDB = 4100, //Corrupt or incomplete database!
		GENERAL = 1, //General warning.
		NONE = 0, //No warning.
	}
}
