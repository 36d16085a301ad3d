using System;
using System.Drawing;

namespace Jalrono.CoreNet.UI
{
    /**
	* @summary What every control of this library shows to the outside: enabled state, icon, caption and tool tip.
	*/
    public interface IUIControl
    {
        Boolean Enabled { get; set; }

        Image Icon { get; set; }

        String Caption { get; set; }

        String ToolTipText { get; set; }
    }
}
