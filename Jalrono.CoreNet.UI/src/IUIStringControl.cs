using System;

namespace Jalrono.CoreNet.UI
{
    /**
	* @summary A control holding a string value.
	*/
    public interface IUIStringControl
        : IUIControl
    {
        String Value { get; set; }

        String Format { get; set; }

        event EventHandler ValueChanged;

        UIStringProducer<String> StringProducer { get; set; }
    }
}
