using System;

namespace Jalrono.CoreNet.UI
{
    /**
	* @summary A control holding a checked state.
	*/
    public interface IUIBooleanControl
        : IUIControl
    {
        Boolean Value { get; set; }

        String Format { get; set; }

        event EventHandler ValueChanged;

        UIStringProducer<Boolean> StringProducer { get; set; }
    }
}
