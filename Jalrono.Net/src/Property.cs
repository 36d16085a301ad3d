/*
 * A named value with read-only, active and available flags, a value constraint and a value
 * mapping, whose Active changes are reported through three events. Every constructor starts the
 * value at boxed integer 0 with an Any constraint and an Identity mapping. Value has no public
 * setter, so Init is the only path here that changes it, and Init does so without checking
 * ReadOnly or the constraint and without raising an event.
 */
using System;
using Jalrono.Net.Constraint;
using Jalrono.Net.ValueMap;

namespace Jalrono.Net
{
    public partial class Property
    {
        #region Construction / Destruction

        public Property (string sName, bool bReadOnly, bool bActive, bool bAvailable, PropertyEventHandler OnPropChanged)
	    {
		    m_bActive = bActive;
		    m_bReadOnly = bReadOnly;
		    m_sName = sName;
		    m_bAvailable = bAvailable;
            m_oValue = 0;

            m_xValueConstraint = new Jalrono.Net.Constraint.Any();
            m_xValueMapping = new Identity();

		    // Adding a null handler leaves the event without subscribers; only this constructor
		    // subscribes a handler.
		    OnPropertyChanged += OnPropChanged;
	    }

        public Property (string sName, bool bReadOnly, bool bActive, bool bAvailable)
	    {
		    m_bActive = bActive;
		    m_bReadOnly = bReadOnly;
		    m_sName = sName;
		    m_bAvailable = bAvailable;
            m_oValue = 0;

            m_xValueConstraint = new Jalrono.Net.Constraint.Any();
            m_xValueMapping = new Identity();
	    }

        public Property (string sName, bool bReadOnly, bool bActive)
	    {
		    m_bActive = bActive;
		    m_bReadOnly = bReadOnly;
		    m_sName = sName;
		    // Lacking the availability argument, this form always makes the property available.
		    m_bAvailable = true;
		    m_oValue = 0;

            m_xValueConstraint = new Jalrono.Net.Constraint.Any();
            m_xValueMapping = new Identity();
	    }

        #endregion
        #region Properties

        public string Name { get { return m_sName; } }
        public bool ReadOnly { get { return m_bReadOnly; } }
        public bool Active
        {
            get
            {
                return m_bActive;
            }
            set
            {
                // The flag is stored before any handler runs, so handlers read the new state; the
                // specific event fires before OnPropertyChanged. Setting the value it already has
                // raises nothing.
                if (m_bActive == false && value == true)
                {
                    m_bActive = value;

                    if (OnPropertyActivated != null)
                        OnPropertyActivated(this);
                    raise_OnPropertyChanged(this);
                    return;
                }

                if (m_bActive == true && value == false)
                {
                    m_bActive = false;

                    if (OnPropertyDeactivated != null)
                        OnPropertyDeactivated(this);
                    raise_OnPropertyChanged(this);
                    return;
                }
            }
        }

        public bool Available { get { return m_bAvailable; } set { m_bAvailable = value; } }
        /// <summary>
        /// Boxed object: before Init it holds the int 0, so GetValueType returns Int32.
        /// </summary>
        public object Value { get { return m_oValue; } }

        public Jalrono.Net.Constraint.Any ValueConstraint { get { return m_xValueConstraint; } set { m_xValueConstraint = value; } }
        public Jalrono.Net.ValueMap.Any ValueMapping { get { return m_xValueMapping; } set { m_xValueMapping = value; } }

        #endregion
        #region Methods

        public virtual void Init(object oVal)
        {
            m_oValue = oVal;
        }

        public override string ToString()
        {
            // Uses the current culture, so a stored double 1.5 may read "1,5"; a null value gives
            // an empty string.
            return Convert.ToString(m_oValue);
        }

        public Type GetValueType()
        {
            // Throws NullReferenceException after Init(null), since GetType is called on null.
            return m_oValue.GetType();
        }

        #endregion
        #region Events / Delegates

        public event PropertyEventHandler OnPropertyChanged;
        public event PropertyEventHandler OnPropertyActivated;
        public event PropertyEventHandler OnPropertyDeactivated;
        #endregion

        protected string m_sName;
        protected bool m_bReadOnly;
        protected bool m_bActive;
        protected bool m_bAvailable;
        protected object m_oValue;

        private Jalrono.Net.Constraint.Any m_xValueConstraint;
        private Jalrono.Net.ValueMap.Any m_xValueMapping;
    }
}
