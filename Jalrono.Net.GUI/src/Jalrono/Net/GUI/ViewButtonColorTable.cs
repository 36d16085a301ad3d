/*
 * Supplies the colors a ToolStripProfessionalRenderer draws with by overriding
 * ProfessionalColorTable, so a strip rendered with this table takes its palette from here. Many
 * values use Color.FromArgb with an alpha of 0, which is fully transparent, so those hover, press
 * and strip background layers paint nothing. Other values come from named system colors through
 * Color.FromName or from RxColors fields. The highlight and border getters at the top return other
 * properties of this table through this, so they follow whatever those overrides, or a subclass's
 * overrides, return.
 */
using System.Windows.Forms;
using System.Drawing;
using Jalrono.Net.GUI;

namespace Jalrono.Net.GUI
{
    /// <summary>
    /// The class keeps no fields and each getter builds its Color on every read, so one instance
    /// can serve several renderers.
    /// </summary>
    public class ViewButtonColorTable : ProfessionalColorTable
    {
        #region ToolStrip colors

        public override Color ButtonSelectedHighlight
        {
            // Resolves through ButtonSelectedGradientMiddle, which is alpha 0 here, so the
            // selected highlight draws nothing.
            get { return this.ButtonSelectedGradientMiddle; }
        }

        public override Color ButtonSelectedHighlightBorder
        {
            // Follows ButtonSelectedBorder, so changing that one property changes this border,
            // ButtonCheckedHighlightBorder and ButtonPressedBorder together.
            get { return this.ButtonSelectedBorder; }
        }

        public override Color ButtonPressedHighlight
        {
            // Transparent through ButtonPressedGradientMiddle.
            get { return this.ButtonPressedGradientMiddle; }
        }

        public override Color ButtonPressedHighlightBorder
        {
            // Takes two steps: ButtonPressedBorder returns ButtonSelectedBorder, so this ends at
            // the same alpha-0 gray.
            get { return this.ButtonPressedBorder; }
        }

        public override Color ButtonCheckedHighlight
        {
            get { return this.ButtonCheckedGradientMiddle; }
        }

        public override Color ButtonCheckedHighlightBorder
        {
            // Uses the selected border rather than a checked one, so checked and selected buttons
            // share one border color.
            get { return this.ButtonSelectedBorder; }
        }

        public override Color ButtonPressedBorder
        {
            // Pressed buttons reuse the selected border instead of defining their own.
            get { return this.ButtonSelectedBorder; }
        }

        public override Color ButtonSelectedBorder
        {
            // Alpha 0 makes this gray invisible, and every border property above that chains here
            // is invisible with it.
            get { return Color.FromArgb(0, 192, 192, 192); }
        }

        public override Color ButtonCheckedGradientBegin
        {
            // Checked buttons get opaque light-blue begin and end stops, while the middle stop
            // below is transparent.
            get { return Color.FromArgb(255, 244, 250, 255); }
        }

        public override Color ButtonCheckedGradientMiddle
        {
            get { return Color.FromArgb(0, 0, 0, 0); }
        }

        public override Color ButtonCheckedGradientEnd
        {
            get { return Color.FromArgb(255, 230, 247, 255); }
        }

        public override Color ButtonSelectedGradientBegin
        {
            // All three selected and all three pressed gradient stops use alpha 0, so hovering or
            // pressing a button paints no visible fill from these colors.
            get { return Color.FromArgb(0, 0, 0, 0); }
        }

        public override Color ButtonSelectedGradientMiddle
        {
            get { return Color.FromArgb(0, 0, 0, 0); }
        }

        public override Color ButtonSelectedGradientEnd
        {
            get { return Color.FromArgb(0, 0, 0, 0); }
        }

        public override Color ButtonPressedGradientBegin
        {
            get { return Color.FromArgb(0, 0, 0, 0); }
        }

        public override Color ButtonPressedGradientMiddle
        {
            get { return Color.FromArgb(0, 0, 0, 0); }
        }

        public override Color ButtonPressedGradientEnd
        {
            get { return Color.FromArgb(0, 0, 0, 0); }
        }

        public override Color CheckBackground
        {
            // The check backgrounds are opaque blues, with the selected and pressed states sharing
            // the darker one.
            get { return Color.FromArgb(255, 196, 225, 255); }
        }

        public override Color CheckSelectedBackground
        {
            get { return Color.FromArgb(255, 153, 204, 255); }
        }

        public override Color CheckPressedBackground
        {
            get { return Color.FromArgb(255, 153, 204, 255); }
        }

        public override Color GripDark
        {
            get { return Color.FromArgb(255, 184, 184, 184); }
        }

        public override Color GripLight
        {
            // Color.FromName("Window") returns a known system color, so this follows the user's
            // Windows color scheme instead of a fixed RGB value.
            get { return Color.FromName("Window"); }
        }

        public override Color ImageMarginGradientBegin
        {
            // Read from RxColors on every access, so this table shows whatever that field holds at
            // render time.
            get { return RxColors.DorbemexWhite; }
        }

        public override Color ImageMarginGradientMiddle
        {
            get { return RxColors.DorbemexWhite; }
        }

        public override Color ImageMarginGradientEnd
        {
            get { return Color.FromName("Control"); }
        }

        public override Color ImageMarginRevealedGradientBegin
        {
            get { return Color.FromArgb(255, 249, 249, 249); }
        }

        public override Color ImageMarginRevealedGradientMiddle
        {
            get { return Color.FromArgb(255, 245, 245, 245); }
        }

        public override Color ImageMarginRevealedGradientEnd
        {
            get { return Color.FromArgb(255, 242, 242, 242); }
        }

        public override Color MenuStripGradientBegin
        {
            get { return Color.FromName("ButtonFace"); }
        }

        public override Color MenuStripGradientEnd
        {
            get { return Color.FromName("ButtonFace"); }
        }

        public override Color MenuItemSelected
        {
            // Alpha 100 of 255 is about 39 percent opacity, so whatever lies beneath the selected
            // item shows through the blue.
            get { return Color.FromArgb(100, 196, 225, 255); }
        }

        public override Color MenuItemBorder
        {
            // Alpha 0, so selected menu items get no visible border.
            get { return Color.FromArgb(0, 51, 153, 255); }
        }

        public override Color MenuBorder
        {
            // Semi-transparent gray at the same alpha of 100 as MenuItemSelected.
            get { return Color.FromArgb(100,128, 128, 128); }
        }

        public override Color MenuItemSelectedGradientBegin
        {
            // The stops run in the opposite order from the checked button gradient: (230,247,255)
            // at the start and (244,250,255) at the end.
            get { return Color.FromArgb(255, 230, 247, 255); }
        }

        public override Color MenuItemSelectedGradientEnd
        {
            get { return Color.FromArgb(255, 244, 250, 255); }
        }

        public override Color MenuItemPressedGradientBegin
        {
            get { return RxColors.DorbemexWhite; }
        }

        public override Color MenuItemPressedGradientMiddle
        {
            get { return Color.FromArgb(255, 245, 245, 245); }
        }

        public override Color MenuItemPressedGradientEnd
        {
            get { return RxColors.DorbemexWhite; }
        }

        public override Color RaftingContainerGradientBegin
        {
            get { return Color.FromName("ButtonFace"); }
        }

        public override Color RaftingContainerGradientEnd
        {
            get { return RxColors.DorbemexWhite; }
        }

        public override Color SeparatorDark
        {
            get { return Color.FromArgb(255, 189, 189, 189); }
        }

        public override Color SeparatorLight
        {
            get { return Color.FromName("ButtonHighlight"); }
        }

        public override Color StatusStripGradientBegin
        {
            get { return Color.FromName("ButtonFace"); }
        }

        public override Color StatusStripGradientEnd
        {
            get { return RxColors.DorbemexWhite; }
        }

        public override Color ToolStripBorder
        {
            // ToolStripBorder and every ToolStrip and overflow gradient stop below use alpha 0, so
            // the strip background and the overflow button are see-through. The 250 gray channels
            // have no visible effect at that alpha.
            get { return Color.FromArgb(0, 250, 250, 250); }
        }

        public override Color ToolStripDropDownBackground
        {
            get { return RxColors.DorbemexWhite; }
        }

        public override Color ToolStripGradientBegin
        {
            get { return Color.FromArgb(0, 250, 250, 250); }
        }

        public override Color ToolStripGradientMiddle
        {
            get { return Color.FromArgb(0, 250, 250, 250); }
        }

        public override Color ToolStripGradientEnd
        {
            get { return Color.FromArgb(0, 250, 250, 250); }
        }

        public override Color ToolStripContentPanelGradientBegin
        {
            get { return Color.FromName("ButtonFace"); }
        }

        public override Color ToolStripContentPanelGradientEnd
        {
            get { return RxColors.DorbemexWhite; }
        }

        public override Color ToolStripPanelGradientBegin
        {
            get { return RxColors.DorbemexWhite; }
        }

        public override Color ToolStripPanelGradientEnd
        {
            get { return RxColors.DorbemexWhite; }
        }

        public override Color OverflowButtonGradientBegin
        {
            get { return Color.FromArgb(0, 250, 250, 250); }
        }

        public override Color OverflowButtonGradientMiddle
        {
            get { return Color.FromArgb(0, 250, 250, 250); }
        }

        public override Color OverflowButtonGradientEnd
        {
            get { return Color.FromArgb(0, 250, 250, 250); }
        }
        #endregion
    }
}
