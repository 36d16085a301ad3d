using System;

namespace Jalrono.CoreNet.UI
{
    /**
	* @summary Turns a control's value into the text it shows.
	*/
    public delegate String UIStringProducer<T>(T value);
}
