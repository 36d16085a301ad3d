namespace Jalrono.CoreNet.UI
{
    /**
	* @summary Formats a slider value for display (see UISlider.SetValueToStringHandler).
	*/
    public delegate string ValueToStringHandler(double dValue);
}
