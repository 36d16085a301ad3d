/*
 * A fixed 26x26 user control that shows a small picture until the pointer reaches it, then swaps
 * in a full button with the same image. guiIcon's MouseEnter hides the icon and shows the button,
 * and the button's MouseLeave reverses that, so at run time one of the two is visible at a time.
 * Click subscriptions, tooltip text and the image are routed onto the inner controls, and in the
 * designer the button is shown instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jalrono.CoreNet.UI
{
    public class UIHoverButton
        : UserControl
        , IUITriggerControl
    {
        private System.Windows.Forms.Button guiButton;
        private System.Windows.Forms.PictureBox guiIcon;
        private System.Windows.Forms.ToolTip guiToolTip;
        private System.ComponentModel.IContainer components;

        public UIHoverButton()
        {
            InitializeComponent();
            // Puts the control in its resting state of icon shown and button hidden;
            // InitializeComponent leaves both visible.
            guiButton.Visible = false;
            guiIcon.Visible = true;
        }

        #region IUIPublicInterface members

        /**
		* @summary Enables or Disables this Control. (get/set)
		*/
        public virtual new Boolean Enabled
        {
            // Redeclared with new and virtual so that subclasses can override it; it still reads
            // and writes Control.Enabled.
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }
        #endregion

        #region IUITriggerControl members

        [Category("RxProperty")]
        public virtual Image Icon
        {
            get { return guiIcon.Image; }
            set
            {
                // Both inner controls get the image, so the hover swap keeps the same picture.
                guiIcon.Image = value;
                guiButton.Image = value;
            }
        }
        
        [DefaultValue("Caption")]
        [Category("RxProperty")]
        public virtual String Caption
        {
            // The caption is kept only as the tooltip's title; the control draws no text of its
            // own.
            get { return guiToolTip.ToolTipTitle; }
            set { guiToolTip.ToolTipTitle = value; }
        }

        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor),
                        typeof(System.Drawing.Design.UITypeEditor))]
        [Category("RxPropertyToolTip")]
        [DefaultValue("")]
        public virtual String ToolTipText
        {
            // Read back from the button only; the setter writes the same text to both controls, so
            // the tip appears over whichever one is visible.
            get { return guiToolTip.GetToolTip(guiButton); }
            set
            {
                guiToolTip.SetToolTip(guiButton, value);
                guiToolTip.SetToolTip(guiIcon, value);
            }
        }
        #endregion

        #region IUIReadWidgetValue members

        public virtual new event EventHandler Triggered
        {
            add
            {
                // Handlers go straight onto the inner Button's Click, so they receive that Button
                // as sender rather than this control.
                guiButton.Click += value;
            }
            remove
            {
                guiButton.Click -= value;
            }
        }
        #endregion

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // The try/finally makes base.Dispose run even if disposing components, which owns
                // guiToolTip, throws.
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        #region GUI Event Listener

        private void guiIcon_MouseEnter(object sender, EventArgs e)
        {
            // Entering the icon hides it and shows the button under the pointer; the button's
            // MouseLeave restores the icon later.
            guiIcon.Visible = false;
            guiButton.Visible = true;
        }

        private void guiButton_MouseLeave(object sender, EventArgs e)
        {
            guiIcon.Visible = true;
            guiButton.Visible = false;
        }
        #endregion

        #region GUI Init

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIHoverButton));
            this.guiButton = new System.Windows.Forms.Button();
            this.guiIcon = new System.Windows.Forms.PictureBox();
            this.guiToolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.guiIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // guiButton
            // 
            this.guiButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.guiButton.Image = ((System.Drawing.Image)(resources.GetObject("guiButton.Image")));
            this.guiButton.Location = new System.Drawing.Point(0, 0);
            this.guiButton.MaximumSize = new System.Drawing.Size(26, 26);
            this.guiButton.MinimumSize = new System.Drawing.Size(26, 26);
            this.guiButton.Name = "guiButton";
            this.guiButton.Size = new System.Drawing.Size(26, 26);
            this.guiButton.TabIndex = 0;
            this.guiButton.UseVisualStyleBackColor = true;
            this.guiButton.MouseLeave += new System.EventHandler(this.guiButton_MouseLeave);
            // 
            // guiIcon
            // 
            this.guiIcon.Image = ((System.Drawing.Image)(resources.GetObject("guiIcon.Image")));
            this.guiIcon.Location = new System.Drawing.Point(5, 5);
            this.guiIcon.Name = "guiIcon";
            this.guiIcon.Size = new System.Drawing.Size(16, 16);
            this.guiIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.guiIcon.TabIndex = 1;
            this.guiIcon.TabStop = false;
            this.guiIcon.MouseEnter += new System.EventHandler(this.guiIcon_MouseEnter);
            // 
            // guiToolTip
            // 
            this.guiToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // UIHoverButton
            // 
            this.Controls.Add(this.guiIcon);
            this.Controls.Add(this.guiButton);
            this.MaximumSize = new System.Drawing.Size(26, 26);
            this.MinimumSize = new System.Drawing.Size(26, 26);
            this.Name = "UIHoverButton";
            this.Size = new System.Drawing.Size(26, 26);
            this.ParentChanged += new System.EventHandler(this.UIHoverButton_ParentChanged);
            ((System.ComponentModel.ISupportInitialize)(this.guiIcon)).EndInit();
            this.ResumeLayout(false);

        }

        private void UIHoverButton_ParentChanged(Object sender, EventArgs args)
        {
            // In the designer the button is shown whenever the control gets a parent, so the hover
            // swap does not apply there.
            if (this.DesignMode)
            {
                this.guiButton.Visible = true;
                this.guiIcon.Visible = false;
            }
        }

        #endregion
    }

}
