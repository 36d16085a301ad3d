/*
 * Stand-in for the DevExpress WinForms controls used by Jalrono.Net.GUI (MsgBox.cs,
 * guiParamScrollPanel.cs). The real ones come only from the vendor's licensed feed; these are plain
 * WinForms controls with the members those files use: XtraForm is a Form, XtraScrollableControl a
 * scrolling panel. DevExpress.Utils and DevExpress.XtraBars exist only because the files import them.
 */
namespace DevExpress.XtraEditors
{
	using System.Windows.Forms;

	/// <summary>Stand-in for the skinned DevExpress form: a plain Form.</summary>
	public class XtraForm : Form
	{
	}

	/// <summary>Stand-in for the DevExpress scroll host: a Panel that scrolls its content.</summary>
	public class XtraScrollableControl : Panel
	{
		public XtraScrollableControl()
		{
			AutoScroll = true;
		}
	}
}

namespace DevExpress.Utils
{
	internal static class Namespace { }
}

namespace DevExpress.XtraBars
{
	internal static class Namespace { }
}
