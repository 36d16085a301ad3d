using System;

namespace Jalrono.CoreNet.UI
{
    /**
	* @summary A control holding a decimal value.
	*/
    public interface IUIDecimalControl
        : IUIControl
    {
        Decimal Value { get; set; }

        String Format { get; set; }

        event EventHandler ValueChanged;

        UIStringProducer<Decimal> StringProducer { get; set; }
    }
}
