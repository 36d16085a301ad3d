/*
 * Adapts the standard NumericUpDown to this library's decimal-control and range-step-constraint
 * contracts. Value, Enabled and ValueChanged pass straight to the base control. Min, Max and
 * StepSize map onto Minimum, Maximum and Increment, and each change is announced through
 * ConstraintsChanged. Validity checks go to a DecimalRangeStepConstraint built from the current
 * bounds, while Icon, Caption and ToolTipText hold nothing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Jalrono.Net;
using Image = System.Drawing.Image;

namespace Jalrono.CoreNet.UI
{
    public class UINumericUpDown
        : NumericUpDown
        , IUIDecimalControl
        , IDecimalRangeStepConstraintParameter
    {
        /// <summary>
        /// Format is kept only for the IUIDecimalControl contract. The shown code uses neither it
        /// nor StringProducer to render the displayed number.
        /// </summary>
        private String m_sFormat;

        private UIStringProducer<Decimal> m_customStringProducer;

        public UINumericUpDown()
            : base()
        {

        }

        #region IUIControl properties

        /// <summary>
        /// The property is redeclared with new to satisfy the interface, but reads and writes still
        /// go to the base control.
        /// </summary>
        public virtual new Boolean Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        [Browsable(false)]
        [Bindable(false)]
        public virtual Image Icon
        {
            get
            {
                // The getter always returns null, and the setters of Icon, Caption and ToolTipText
                // discard the value.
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

        #region IUIDecimalControl properties

        public virtual new Decimal Value
        {
            get { return base.Value; }
            set
            {
                base.Value = value;
            }
        }

        public virtual String Format
        {
            get { return m_sFormat; }
            set
            {
                m_sFormat = value;
            }
        }

        public virtual new event EventHandler ValueChanged
        {
            add
            {
                // Handlers attach to the base event, so they run whenever NumericUpDown raises
                // ValueChanged, including for edits made by the user.
                base.ValueChanged += value;
            }
            remove
            {
                base.ValueChanged -= value;
            }
        }

        public virtual UIStringProducer<Decimal> StringProducer
        {
            get { return m_customStringProducer; }
            set
            {
                m_customStringProducer = value;
            }
        }
        #endregion

        #region IDecimalRangeStepConstraintParameter properties

        /**
		* @summary Range minimum. Inclusive, Step must resolve within.
		* @see <ul>
		*		<li><see cref="IDecimalRangeStepConstraintParameter"/></li>
		* 	  </ul>
		*/
        [DefaultValue(typeof(Decimal), "0.0")]
        [Category("RxPropertyValue")]
        public virtual Decimal Min
        {
            get
            {
                return Minimum;
            }
            set
            {
                Minimum = value;
                // ConstraintsChanged is raised only from these three setters. Setting Minimum,
                // Maximum or Increment directly on the base does not raise it.
                OnConstraintsChanged(EventArgs.Empty);
            }
        }

        /**
		* @summary Range maximum. Inclusive, Step must resolve within.
		* @see <ul>
		*		<li><see cref="IDecimalRangeStepConstraintParameter"/></li>
		* 	  </ul>
		*/
        [Category("RxPropertyValue")]
        [DefaultValue(typeof(Decimal), "100.0")]
        public virtual Decimal Max
        {
            get
            {
                return Maximum;
            }
            set
            {
                Maximum = value;
                OnConstraintsChanged(EventArgs.Empty);
            }
        }

        [Category("RxPropertyValue")]
        [DefaultValue(1.0)]
        public virtual Decimal StepSize
        {
            get
            {
                return Increment;
            }
            set
            {
                Increment = value;
                OnConstraintsChanged(EventArgs.Empty);
            }
        }
        #endregion

        #region IValueConstraint<decimal> members

        public virtual event EventHandler ConstraintsChanged;

        protected virtual void OnConstraintsChanged(EventArgs args)
        {
            EventHandler handler = ConstraintsChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// A new DecimalRangeStepConstraint is built on every call, so the check always uses the
        /// bounds and increment as they stand at that moment.
        /// </summary>
        public virtual Boolean IsValid(Decimal decValue)
        {
            return Copy().IsValid(decValue);
        }

        public virtual String GetReport(Decimal decValue)
        {
            return Copy().GetReport(decValue);
        }

        public virtual IValueConstraint<Decimal> Copy()
        {
            // Decimals are value types, so the returned constraint is a snapshot. Later changes to
            // Min, Max or StepSize do not reach it.
            return new DecimalRangeStepConstraint(Minimum, Maximum, Increment);
        }
        #endregion
    }

}
