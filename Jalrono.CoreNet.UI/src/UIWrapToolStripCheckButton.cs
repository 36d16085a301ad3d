/*
 * Adapts an existing ToolStripButton that toggles on click into a boolean control. Enabled, Icon,
 * Caption, ToolTipText and Value read and write the wrapped button directly, so the wrapper keeps
 * no copy of them. The button's CheckedChanged is relayed through OnValueChanged as ValueChanged,
 * with this wrapper as sender. Format and StringProducer are plain stored properties held in
 * fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

using Jalrono.Net;
using Image = System.Drawing.Image;

namespace Jalrono.CoreNet.UI
{
    public class UIWrapToolStripCheckButton
        : IUIBooleanControl
        , INoConstraintParameter
    {
        private String m_sFormat;
        private UIStringProducer<Boolean> m_customStringProducer;

        private ToolStripButton m_toolStripButton;

        public UIWrapToolStripCheckButton(ToolStripButton toolStripButton)
        {
            // A null button throws NullReferenceException at this read. A button without
            // CheckOnClick is refused because clicking it would never change Value.
            if (!toolStripButton.CheckOnClick)
            {
                throw new ArgumentException("The given ToolStripButton has CheckOnClick disabled and can't be a boolean control");
            }
            m_toolStripButton = toolStripButton;

            // There is no unsubscribe, so the button's handler list keeps this wrapper reachable
            // for as long as the button lives.
            m_toolStripButton.CheckedChanged += new EventHandler(this.OnInternalButtonCheckedChanged);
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

        #region IUIBooleanControl members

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

        /**
		* @summary Checked state of the wrapped button.
		*/
        public virtual Boolean Value
        {
            get { return m_toolStripButton.Checked; }
            // When Checked actually changes, the button raises CheckedChanged, so a set from code
            // fires ValueChanged just as a click does.
            set { m_toolStripButton.Checked = value; }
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
            // The delegate is copied to a local first, so a handler removed on another thread
            // between the null test and the call cannot leave it null.
            EventHandler handler = ValueChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        #region GUI Event Listener

        /// <summary>
        /// Called when the checked state of the button changes
        /// </summary>
        public void OnInternalButtonCheckedChanged(Object sender, EventArgs args)
        {
            // The original args are passed on, but the sender becomes this wrapper instead of the
            // ToolStripButton.
            OnValueChanged(args);
        }
        #endregion
    }
}
