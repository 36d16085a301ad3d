using System.Collections.Generic;

namespace Jalrono.CoreNet.UI
{
    /**
	* @summary A container laying out a set of controls of this library.
	*/
    public interface IUIControlCollection
    {
        List<IUIControl> UIControls { get; }
    }
}
