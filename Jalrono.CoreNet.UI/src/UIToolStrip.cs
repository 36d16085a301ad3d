/*
 * A ToolStrip subclass that adds nothing beyond forwarding both constructors to the base.
 */
using System.Windows.Forms;

namespace Jalrono.CoreNet.UI
{
    public class UIToolStrip
        : ToolStrip
    {
        public UIToolStrip(ToolStripItem[] items)
            : base(items)
        {
        }

        public UIToolStrip()
            : base()
        {
        }
    }
}
