/*
 * Adapts a ToolStripButton that does not toggle on click into a trigger control. The button's
 * Click is relayed through OnTriggered as Triggered, with this wrapper as sender, while Enabled,
 * Icon, Caption and ToolTipText pass straight through to the button.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

using Jalrono.Net;
using Image = System.Drawing.Image;

namespace Jalrono.CoreNet.UI
{
    public class UIWrapToolStripTriggerButton
        : IUITriggerControl
        , INoConstraintParameter
    {
        private ToolStripButton m_toolStripButton;

        public UIWrapToolStripTriggerButton(ToolStripButton toolStripButton)
        {
            // A null button throws NullReferenceException at this read. A button with CheckOnClick
            // is refused because each click would also change its checked state.
            if (toolStripButton.CheckOnClick)
            {
                throw new ArgumentException("The given ToolStripButton has CheckOnClick enabled and can't be a trigger control");
            }
            m_toolStripButton = toolStripButton;

            // Nothing unsubscribes this handler, so the button's handler list keeps the wrapper
            // alive while the button lives.
            m_toolStripButton.Click += new EventHandler(this.OnInternalButtonClicked);
        }

        #region IUIPublicInterface members
        
        /**
		* @summary Enables or Disables this Control. (get/set)
		*/
        public virtual Boolean Enabled
        {
            get { return m_toolStripButton.Enabled; }
            set { m_toolStripButton.Enabled = value; }
        }
        #endregion

        #region IUITriggerControl members

        [Category("RxProperty")]
        public virtual Image Icon
        {
            get { return m_toolStripButton.Image; }
            set { m_toolStripButton.Image = value; }
        }

        [Category("RxProperty")]
        [DefaultValue("Caption")]
        public virtual String Caption
        {
            get { return m_toolStripButton.Text; }
            set { m_toolStripButton.Text = value; }
        }

        [Category("RxPropertyToolTip")]
        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor),
                        typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("")]
        public virtual String ToolTipText
        {
            get { return m_toolStripButton.ToolTipText; }
            set { m_toolStripButton.ToolTipText = value; }
        }

        public virtual event EventHandler Triggered;
        
        
        #endregion

        protected virtual void OnTriggered(EventArgs args)
        {
            // The local copy keeps a handler removed on another thread from causing a call through
            // null.
            EventHandler handler = Triggered;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        #region GUI Event Listener

        /// <summary>
        /// Called when a button is clicked
        /// </summary>
        public void OnInternalButtonClicked(Object sender, EventArgs args)
        {
            // The click args are forwarded unchanged, but the sender is this wrapper, not the
            // ToolStripButton.
            OnTriggered(args);
        }
        #endregion
    }
}
