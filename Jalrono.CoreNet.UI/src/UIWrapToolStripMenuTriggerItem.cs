/*
 * Adapts a ToolStripMenuItem that does not toggle on click into a trigger control. Each Click of
 * the item is relayed through OnTriggered as Triggered, with this wrapper as sender, while
 * Enabled, Icon, Caption and ToolTipText read and write the item directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

using Jalrono.Net;
using Image = System.Drawing.Image;

namespace Jalrono.CoreNet.UI
{
    public class UIWrapToolStripMenuTriggerItem
        : IUITriggerControl
        , INoConstraintParameter
    {
        private ToolStripMenuItem m_toolStripMenuItem;

        public UIWrapToolStripMenuTriggerItem(ToolStripMenuItem toolStripMenuItem)
        {
            // A null item throws NullReferenceException at this read. An item with CheckOnClick is
            // refused because a click would also flip its checked state.
            if (toolStripMenuItem.CheckOnClick)
            {
                throw new ArgumentException("The given ToolStripMenuItem has CheckOnClick enabled and can't be a trigger control");
            }

            m_toolStripMenuItem = toolStripMenuItem;
            // The subscription is never removed, so the menu item keeps this wrapper reachable
            // while the item lives.
            m_toolStripMenuItem.Click += new EventHandler(this.OnInternalButtonClicked);
        }

        #region IUIPublicInterface members
        
        /**
		* @summary Enables or Disables this Control. (get/set)
		*/
        public virtual Boolean Enabled
        {
            get { return m_toolStripMenuItem.Enabled; }
            set { m_toolStripMenuItem.Enabled = value; }
        }
        #endregion

        #region IUITriggerControl members

        [Category("RxProperty")]
        public virtual Image Icon
        {
            get { return m_toolStripMenuItem.Image; }
            set { m_toolStripMenuItem.Image = value; }
        }

        [Category("RxProperty")]
        [DefaultValue("Caption")]
        public virtual String Caption
        {
            get { return m_toolStripMenuItem.Text; }
            set { m_toolStripMenuItem.Text = value; }
        }

        [Category("RxPropertyToolTip")]
        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor),
                        typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("")]
        public virtual String ToolTipText
        {
            get { return m_toolStripMenuItem.ToolTipText; }
            set { m_toolStripMenuItem.ToolTipText = value; }
        }

        public virtual event EventHandler Triggered;
        
        
        #endregion

        protected virtual void OnTriggered(EventArgs args)
        {
            // The local copy keeps a concurrent removal of the last handler from making the call
            // hit null.
            EventHandler handler = Triggered;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        #region GUI Event Listener

        /// <summary>
        /// Called when the menu item is clicked
        /// </summary>
        public void OnInternalButtonClicked(Object sender, EventArgs args)
        {
            // The click args are forwarded, but the sender is replaced with this wrapper.
            OnTriggered(args);
        }
        #endregion
    }
}
