/*
 * Defines a family of ProfessionalColorTable palettes for ToolStrip rendering. CDorbemexColorTable
 * sets the full palette, largely from RxColors fields, and the three subclasses replace only some
 * of its button colors. Because the base highlight and border getters read other properties
 * through this, an override in a subclass also changes every property that chains to it.
 * RxColorTableGroup reads its parent's values through base, so its pressed colors stay tied to
 * RxColorTableHeader's selected colors. Alpha-0 colors are fully transparent and paint nothing.
 */
using System.Windows.Forms;
using System.Drawing;
using Jalrono.Net.GUI;
 
namespace RxNET.GUI
{
    /// <summary>
    /// Base palette for the subclasses below; its border chain ends at a semi-opaque gray rather
    /// than a transparent one.
    /// </summary>
    public class CDorbemexColorTable : ProfessionalColorTable
    {
        #region ToolStrip colors

        public override Color ButtonSelectedHighlight
        {
            // Transparent in this class and in every subclass here, because each keeps
            // ButtonSelectedGradientMiddle at alpha 0.
            get { return this.ButtonSelectedGradientMiddle; }
        }

        public override Color ButtonSelectedHighlightBorder
        {
            get { return this.ButtonSelectedBorder; }
        }

        public override Color ButtonPressedHighlight
        {
            get { return this.ButtonPressedGradientMiddle; }
        }

        public override Color ButtonPressedHighlightBorder
        {
            // Reads ButtonPressedBorder, which in turn returns ButtonSelectedBorder, so this is
            // two virtual hops from its color.
            get { return this.ButtonPressedBorder; }
        }

        public override Color ButtonCheckedHighlight
        {
            get { return this.ButtonCheckedGradientMiddle; }
        }

        public override Color ButtonCheckedHighlightBorder
        {
            // Checked buttons borrow the selected border, so all button borders move together when
            // ButtonSelectedBorder is overridden.
            get { return this.ButtonSelectedBorder; }
        }

        public override Color ButtonPressedBorder
        {
            get { return this.ButtonSelectedBorder; }
        }

        public override Color ButtonSelectedBorder
        {
            // Alpha 180 of 255 gives about 71 percent opacity. ButtonSelectedHighlightBorder,
            // ButtonCheckedHighlightBorder, ButtonPressedBorder and, through that,
            // ButtonPressedHighlightBorder all return this value. In RxColorTableHeader, whose
            // override is alpha 0, all of them therefore turn transparent.
            get { return Color.FromArgb(180, 192, 192, 192); }
        }

        public override Color ButtonCheckedGradientBegin
        {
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
            // Alpha 100 light-blue begin and end stops around a transparent middle give hovered
            // buttons a faint tint.
            get { return Color.FromArgb(100, 230, 247, 255); }
        }

        public override Color ButtonSelectedGradientMiddle
        {
            get { return Color.FromArgb(0, 0, 0, 0); }
        }

        public override Color ButtonSelectedGradientEnd
        {
            get { return Color.FromArgb(100, 206, 231, 255); }
        }

        public override Color ButtonPressedGradientBegin
        {
            // Pressed stops are opaque at both ends, going from (230,247,255) to the deeper
            // (170,213,255).
            get { return Color.FromArgb(255, 230, 247, 255); }
        }

        public override Color ButtonPressedGradientMiddle
        {
            get { return Color.FromArgb(0, 0, 0, 0); }
        }

        public override Color ButtonPressedGradientEnd
        {
            get { return Color.FromArgb(255, 170, 213, 255); }
        }

        public override Color CheckBackground
        {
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
            // The grip, the menu and menu item borders, and the dark separator all return
            // RxColors.DorbemexBorder, so changing that one field moves all of them together.
            get { return Jalrono.Net.GUI.RxColors.DorbemexBorder; }
        }

        public override Color GripLight
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexWhite; }
        }

        public override Color ImageMarginGradientBegin
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexWhite; }
        }

        public override Color ImageMarginGradientMiddle
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexWhite; }
        }

        public override Color ImageMarginGradientEnd
        {
            // The image margin fades from RxColors.DorbemexWhite to the system Control color
            // rather than staying on one value.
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
            get { return Jalrono.Net.GUI.RxColors.DorbemexWhite; }
        }

        public override Color MenuStripGradientEnd
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexWhite; }
        }

        public override Color MenuItemSelected
        {
            get { return Color.FromArgb(100, 196, 225, 255); }
        }

        public override Color MenuItemBorder
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexBorder; }
        }

        public override Color MenuBorder
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexBorder; }
        }

        public override Color MenuItemSelectedGradientBegin
        {
            // Selected and pressed menu items begin in opaque Color.White instead of the RxColors
            // white used elsewhere.
            get { return Color.White; }
        }

        public override Color MenuItemSelectedGradientEnd
        {
            get { return Color.White; }
        }

        public override Color MenuItemPressedGradientBegin
        {
            get { return Color.White; }
        }

        public override Color MenuItemPressedGradientMiddle
        {
            get { return Color.FromArgb(255, 245, 245, 245); }
        }

        public override Color MenuItemPressedGradientEnd
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexWhite; }
        }

        public override Color RaftingContainerGradientBegin
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexWhite; }
        }

        public override Color RaftingContainerGradientEnd
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexWhite; }
        }

        public override Color SeparatorDark
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexBorder; }
        }

        public override Color SeparatorLight
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexWhite; }
        }

        public override Color StatusStripGradientBegin
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexWhite; }
        }

        public override Color StatusStripGradientEnd
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexWhite; }
        }

        public override Color ToolStripBorder
        {
            // Transparent, so the strip draws no border line.
            get { return Color.FromArgb(0, 0, 0, 0); }
        }

        public override Color ToolStripDropDownBackground
        {
            get { return Color.White; }
        }

        public override Color ToolStripGradientBegin
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexWhite; }
        }

        public override Color ToolStripGradientMiddle
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexWhite; }
        }

        public override Color ToolStripGradientEnd
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexWhite; }
        }

        public override Color ToolStripContentPanelGradientBegin
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexWhite; }
        }

        public override Color ToolStripContentPanelGradientEnd
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexWhite; }
        }

        public override Color ToolStripPanelGradientBegin
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexWhite; }
        }

        public override Color ToolStripPanelGradientEnd
        {
            get { return Jalrono.Net.GUI.RxColors.DorbemexWhite; }
        }

        public override Color OverflowButtonGradientBegin
        {
            // The overflow button uses opaque Color.White for all three stops, so it shows a flat
            // white fill.
            get { return Color.White; }
        }

        public override Color OverflowButtonGradientMiddle
        {
            get { return Color.White; }
        }

        public override Color OverflowButtonGradientEnd
        {
            get { return Color.White; }
        }
        #endregion
    }

    /// <summary>
    /// Overrides only the selected gradient and the selected border; pressed and checked colors
    /// come from CDorbemexColorTable.
    /// </summary>
    public class RxColorTableHeader : CDorbemexColorTable
    {
        public override Color ButtonSelectedGradientBegin
        {
            // Pale yellow (255,255,200) at alpha 80 of 255, about 31 percent, at both ends around
            // a transparent middle.
            get { return Color.FromArgb(80, 255, 255, 200); }
        }

        public override Color ButtonSelectedGradientMiddle
        {
            get { return Color.FromArgb(0, 0, 0, 0); }
        }

        public override Color ButtonSelectedGradientEnd
        {
            get { return Color.FromArgb(80, 255, 255, 200); }
        }

        public override Color ButtonSelectedBorder
        {
            // At alpha 0, every inherited getter that returns ButtonSelectedBorder, directly or
            // through ButtonPressedBorder, also yields this transparent blue.
            get { return Color.FromArgb(0, 51, 153, 255); }
        }
    }

    /// <summary>
    /// Pressed buttons look like selected ones here, and checked buttons lose their gradient.
    /// </summary>
    public class RxColorTableGroup : RxColorTableHeader
    {
        public override Color ButtonCheckedGradientBegin
        {
            // Begin and end are set to alpha 0, and the inherited middle is already alpha 0, so
            // checked buttons get no gradient fill.
            get { return Color.FromArgb(0, 0, 0, 0); }
        }

        public override Color ButtonCheckedGradientEnd
        {
            get { return Color.FromArgb(0, 0, 0, 0); }
        }

        public override Color ButtonPressedGradientBegin
        {
            // base reads RxColorTableHeader's value without virtual dispatch, giving
            // (80,255,255,200). A further subclass that overrides ButtonSelectedGradientBegin
            // would not change this pressed color.
            get { return base.ButtonSelectedGradientBegin; }
        }

        public override Color ButtonPressedGradientMiddle
        {
            // This also feeds the inherited ButtonPressedHighlight, which reads
            // ButtonPressedGradientMiddle through this and so lands on the header's transparent
            // middle.
            get { return base.ButtonSelectedGradientMiddle; }
        }

        public override Color ButtonPressedGradientEnd
        {
            get { return base.ButtonSelectedGradientEnd; }
        }
    }

    /// <summary>
    /// Derives directly from CDorbemexColorTable rather than from RxColorTableHeader. It sets the
    /// selected and pressed gradients and the selected border to alpha 0, so hovering or pressing
    /// shows no fill and, through the inherited chain, no button border.
    /// </summary>
    public class RxColorTableSlider : CDorbemexColorTable
    {
        public override Color ButtonSelectedGradientBegin
        {
            // The pale-yellow channels carry no visible color at alpha 0.
            get { return Color.FromArgb(0, 255, 255, 200); }
        }

        public override Color ButtonSelectedGradientMiddle
        {
            get { return Color.FromArgb(0, 0, 0, 0); }
        }

        public override Color ButtonSelectedGradientEnd
        {
            get { return Color.FromArgb(0, 255, 255, 200); }
        }

        public override Color ButtonPressedGradientBegin
        {
            get { return Color.FromArgb(0, 255, 255, 200); }
        }

        public override Color ButtonPressedGradientMiddle
        {
            get { return Color.FromArgb(0, 0, 0, 0); }
        }

        public override Color ButtonPressedGradientEnd
        {
            get { return Color.FromArgb(0, 255, 255, 200); }
        }

        public override Color ButtonSelectedBorder
        {
            get { return Color.FromArgb(0, 51, 153, 255); }
        }
    }
}
