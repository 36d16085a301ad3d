/*
 * A Windows Forms text box used as a string control: its text is the value, and edits are reported
 * through ValueChanged. The constructor hooks the native TextChanged event to a listener that
 * forwards it unless the Value setter is the one changing the text. Format and the string producer
 * are only stored, and icon, caption and tooltip ignore what is set and return null.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;
using System.Drawing;

using Jalrono.Net;
using Image = System.Drawing.Image;

namespace Jalrono.CoreNet.UI
{
	public class UITextBox
		: TextBox
		, IUIStringControl
    {
        private String m_sFormat;
        private UIStringProducer<String> m_fPreProcessor;

        /// <summary>
        /// True only during the Value setter's assignment, so text set through Value raises no
        /// ValueChanged while typing does.
        /// </summary>
        private Boolean m_bEventsDisabled;

        public UITextBox()
            : base()
        {
            this.TextChanged += new EventHandler(this.OnNativeTextBoxTextChanged);
        }

        #region IUIControl properties

        public virtual new Boolean Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        [Bindable(false)]
        [Browsable(false)]
        public virtual Image Icon
        {
            get
            {
                return null;
            }
            set
            {
                // nothing here...
            }
        }

        public virtual String Caption
        {
            get { return null; }
            set
            {
                // nothing here...
            }
        }

        public virtual String ToolTipText
        {
            get { return null; }
            set
            {
                // nothing here...
            }
        }
        #endregion

        #region IUIStringControl properties

        public virtual new String Value
        {
            get { return base.Text; }
            set
            {
                m_bEventsDisabled = true;
                base.Text = value;
                m_bEventsDisabled = false;
            }
        }

        /// <summary>
        /// Stored only; nothing in this class formats with it.
        /// </summary>
        public virtual String Format
        {
            get { return m_sFormat; }
            set
            {
                m_sFormat = value;
            }
        }

        public virtual event EventHandler ValueChanged;

        public virtual UIStringProducer<String> StringProducer
        {
            get { return m_fPreProcessor; }
            set
            {
                m_fPreProcessor = value;
            }
        }
        #endregion

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed in between
        /// cannot lead to a null call.
        /// </summary>
        protected virtual void OnValueChanged(EventArgs args)
        {
            EventHandler handler = ValueChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        #region GUI Event Listener

        public void OnNativeTextBoxTextChanged(Object sender, EventArgs arg)
        {
            if (!m_bEventsDisabled)
            {
                this.OnValueChanged(arg);
            }
        }
        #endregion
    }
}
