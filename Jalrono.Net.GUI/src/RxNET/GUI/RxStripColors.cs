/*
 * Gradient header colours of RxMenuStrip and RxToolStrip (their GradientColor property; the
 * designer default of both is "Gray").
 */
namespace RxNET.GUI
{
	public enum RxToolStripColor
	{
		Gray,
		Blue
	}
}

namespace Jalrono.Net.GUI
{
	public enum RxMenuStripColor
	{
		Gray,
		Black
	}
}
