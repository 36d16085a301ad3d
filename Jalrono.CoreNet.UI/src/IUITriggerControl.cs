using System;

namespace Jalrono.CoreNet.UI
{
    /**
	* @summary A control that starts an action when clicked.
	*/
    public interface IUITriggerControl
        : IUIControl
    {
        event EventHandler Triggered;
    }
}
