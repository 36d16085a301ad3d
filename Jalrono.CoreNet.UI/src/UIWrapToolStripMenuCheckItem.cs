/*
 * Adapts an existing ToolStripMenuItem that toggles on click into a boolean control. Enabled,
 * Icon, Caption, ToolTipText and Value map directly onto the menu item, so state lives only there.
 * The item's CheckedChanged is relayed through OnValueChanged as ValueChanged, with the wrapper as
 * sender. Format and StringProducer are plain stored properties held in fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

using Jalrono.Net;
using Image = System.Drawing.Image;

namespace Jalrono.CoreNet.UI
{
    public class UIWrapToolStripMenuCheckItem
        : IUIBooleanControl
        , INoConstraintParameter
    {
        private String m_sFormat;
        private UIStringProducer<Boolean> m_customStringProducer;

        private ToolStripMenuItem m_toolStripMenuItem;

        public UIWrapToolStripMenuCheckItem(ToolStripMenuItem toolStripMenuItem)
        {
            // A null item throws NullReferenceException at this read. An item without CheckOnClick
            // is refused because a click would leave its checked state, and so Value, unchanged.
            if (!toolStripMenuItem.CheckOnClick)
            {
                throw new ArgumentException("The given ToolStripMenuItem has CheckOnClick disabled and can't be a boolean control");
            }
            m_toolStripMenuItem = toolStripMenuItem;

            // Nothing removes this handler, so the menu item holds a reference to the wrapper for
            // as long as the item lives.
            m_toolStripMenuItem.CheckedChanged += new EventHandler(this.OnInternalButtonCheckedChanged);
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

        #region IUIBooleanControl members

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

        /**
		* @summary Checked state of the wrapped menu item.
		*/
        public virtual Boolean Value
        {
            get { return m_toolStripMenuItem.Checked; }
            // Assigning Checked raises the item's CheckedChanged when the state differs, so a set
            // from code also raises ValueChanged.
            set { m_toolStripMenuItem.Checked = value; }
        }

        /**
		* @summary Format pattern of the textual representation of the checked state.
		*/
        public virtual String Format
        {
            get { return m_sFormat; }
            set
            {
                m_sFormat = value;
            }
        }

        public virtual event EventHandler ValueChanged;

        /**
		* @summary Custom function to apply to the string value before it gets set.
		*/
        public virtual UIStringProducer<Boolean> StringProducer
        {
            get { return m_customStringProducer; }
            set
            {
                m_customStringProducer = value;
            }
        }
        #endregion

        protected virtual void OnValueChanged(EventArgs args)
        {
            // Copying the delegate to a local avoids a null call if the last handler is removed
            // between the test and the invocation.
            EventHandler handler = ValueChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }
        
        #region GUI Event Listener

        /// <summary>
        /// Called when the checked state of the menu item changes
        /// </summary>
        public void OnInternalButtonCheckedChanged(Object sender, EventArgs args)
        {
            // The args pass through unchanged, but listeners see this wrapper as sender rather
            // than the menu item.
            OnValueChanged(args);
        }
        #endregion
    }
}
