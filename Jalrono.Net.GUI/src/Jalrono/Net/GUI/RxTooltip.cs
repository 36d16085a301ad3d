/*
 * Extends ToolTip so every control can carry its own balloon title. Titles sit in a hashtable
 * keyed by control, and just before each popup the shared ToolTipTitle is switched to the one
 * stored for the control about to show its tip. The window's create parameters clear the
 * drop-shadow style.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
namespace Jalrono.Net.GUI
{
    /// <summary>
    /// Makes the designer show a ToolTipTitle property on each control, backed by the
    /// GetToolTipTitle and SetToolTipTitle pair.
    /// </summary>
    [ProvideProperty("ToolTipTitle", typeof(Control))]
    public class RxTooltip : ToolTip
    {
        private Hashtable m_xHashTitles;

        public RxTooltip()
        {
            m_xHashTitles = new Hashtable();
            this.Popup += new PopupEventHandler(OnPopup);
            this.Draw += new DrawToolTipEventHandler(OnDraw);
            this.IsBalloon = true;
        }

        [DefaultValue("")]
        [Localizable(true)]
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public string GetToolTipTitle(Control xControl)
        {
            // A control with no stored title gives null, which then becomes the popup's title.
            return ((string)m_xHashTitles[xControl]);
        }

        public void SetToolTipTitle(Control xControl, string value)
        {
            m_xHashTitles[xControl] = value;
        }

        private void OnPopup(object sender, PopupEventArgs e)
        {
            // Dynamically change the title to the one stored for the associated control
            string strTitle = GetToolTipTitle(e.AssociatedControl);
            if (this.ToolTipTitle != strTitle)
            {
              this.ToolTipTitle = strTitle;
            }
        }

        /// <summary>
        /// Runs only when OwnerDraw is set, and then fills the whole tip white.
        /// </summary>
        private void OnDraw(object sender, DrawToolTipEventArgs e)
        {
             Color borderColor = Color.White;
               e.Graphics.Clear(borderColor);

        }
        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle &= ~0x20000;
                cp.Style &= ~0x20000;
                cp.ClassStyle &= ~0x20000; // Turn off CS_DROPSHADOW
                return cp;
            }
        }
    }
}
