#pragma warning disable 1591
using System;
using System.Runtime.InteropServices;

namespace Jalrono.Net
{
    /// <summary>
    /// This class represents a property or setting of an Jalrono device.
    /// 
    /// 
    /// Implementation Note: Since there are common properties such as pel size, ect., the
    /// desire is to put the raw property set functions to the most basic class in the hiearchy,
    /// and to convert all property sets/gets to raw types (i.e. COMPASS_VALUE, USHORT ...)
    /// This will minimize the need for virtual functions at the point of access (UI).
    /// 
    /// For example, the UI does not want to know whether the property its getting or setting
    /// is of type pel_size or something else (i.e. object type).
    /// It wants only one function to get the ID (or pointer value) and change its value.
    /// </summary>
    public class Property
    {

        public Property(string sName, [MarshalAs(UnmanagedType.U1)] bool bReadOnly,
                        [MarshalAs(UnmanagedType.U1)] bool bActive, [MarshalAs(UnmanagedType.U1)] bool bAvailable, PropertyEventHandler OnPropChanged)
        {
            this.m_bActive = bActive;
            this.m_bReadOnly = bReadOnly;
            this.m_sName = sName;
            this.m_bAvailable = bAvailable;
            this.m_oValue = 0;

            this.m_xValueConstraint = new Jalrono.Net.Constraint.Any();
            this.m_xValueMapping = new Jalrono.Net.ValueMap.Identity();

            OnPropertyChanged += OnPropChanged;
        }

        public Property(string sName, [MarshalAs(UnmanagedType.U1)] bool bReadOnly,
                        [MarshalAs(UnmanagedType.U1)] bool bActive, [MarshalAs(UnmanagedType.U1)] bool bAvailable)
        {
            this.m_bActive = bActive;
            this.m_bReadOnly = bReadOnly;
            this.m_sName = sName;
            this.m_bAvailable = bAvailable;
            this.m_oValue = 0;

            this.m_xValueConstraint = new Jalrono.Net.Constraint.Any();
            this.m_xValueMapping = new Jalrono.Net.ValueMap.Identity();
        }

        public Property(string sName, [MarshalAs(UnmanagedType.U1)] bool bReadOnly, [MarshalAs(UnmanagedType.U1)] bool bActive)
        {
            this.m_bActive = bActive;
            this.m_bReadOnly = bReadOnly;
            this.m_sName = sName;
            this.m_bAvailable = true;
            this.m_oValue = 0;

            this.m_xValueConstraint = new Jalrono.Net.Constraint.Any();
            this.m_xValueMapping = new Jalrono.Net.ValueMap.Identity();
        }

        private Jalrono.Net.Constraint.Any m_xValueConstraint;
        private Jalrono.Net.ValueMap.Any m_xValueMapping;

        public string Name { get { return this.m_sName; } }

        public bool ReadOnly
        {
            [return:MarshalAs (UnmanagedType.U1)]
            get { return this.m_bReadOnly; }
        }

        public bool Active
        {
            [return:MarshalAs (UnmanagedType.U1)]
            get { return this.m_bActive; }

            [param:MarshalAs (UnmanagedType.U1)]
            set
            {
                bool bWasActive = this.m_bActive;
                if (!bWasActive && value)
                {
                    this.m_bActive = value;
                    PropertyEventHandler xActivated = this.m_xPropertyActivated;
                    if (xActivated != null)
                    {
                        xActivated(this);
                    }
                    this.raise_OnPropertyChanged(this);
                }
                else
                {
                    if (bWasActive && !value)
                    {
                        this.m_bActive = false;
                        PropertyEventHandler xDeactivated = this.m_xPropertyDeactivated;
                        if (xDeactivated != null)
                        {
                            xDeactivated(this);
                        }
                        this.raise_OnPropertyChanged(this);
                    }
                }
            }
        }

        /// <summary>
        /// If this is an assistant, this will be updated by the camera whenever the assisted property is updated.
        /// For non-assistcur properties, this will always be true.
        /// 
        /// Additional Info:
        /// 
        /// For example, if the ROI subregion width is CGM_ROI_SUBREGION_WIDTH (1280), this paramter will be false,
        /// as the height according to the camera can only be full height.
        /// Properties which are not available are ot considered valid.
        /// Do not call any of the ROI lens assistance properties when this value is false
        /// (read-only property for UI)
        /// 
        /// </summary>
        public bool Available
        {
            [return:MarshalAs (UnmanagedType.U1)]
            get { return this.m_bAvailable; }

            [param:MarshalAs (UnmanagedType.U1)]
            set { this.m_bAvailable = value; }
        }


        public object Value { get { return this.m_oValue; } }

        public Jalrono.Net.Constraint.Any ValueConstraint
        {
            get { return this.m_xValueConstraint; }

            set { this.m_xValueConstraint = value; }
        }

        public Jalrono.Net.ValueMap.Any ValueMapping
        {
            get { return this.m_xValueMapping; }

            set { this.m_xValueMapping = value; }
        }

        public virtual void Init(object oVal) { this.m_oValue = oVal; }


        public override string ToString()
        {
            return Convert.ToString(this.m_oValue);
        }

        public Type GetValueType()
        {
            return this.m_oValue.GetType();
        }

        #region Property Changed
        protected string m_sName;
        protected object m_oValue;


        /// <summary>
        /// If true this paramter is read-only from the GUI-side.
        /// Value can still be set programatically.
        /// </summary>
        protected bool m_bReadOnly;

        /// <summary>
        /// If true the parameter is importnt and should not be hidden.
        /// If false, parameter is irrelevant to GUI, and may be hidden.
        /// </summary>
        protected bool m_bActive;

        /// <summary>
        /// If this is an assistant, this will be updated by the camera whenever the assisted property is updated.
        /// For non-assistcur properties, this will always be true.
        /// 
        /// Additional Info:
        /// 
        /// For example, if the ROI subregion width is CGM_ROI_SUBREGION_WIDTH (1280), this paramter will be false,
        /// as the height according to the camera can only be full height.
        /// Properties which are not available are ot considered valid.
        /// Do not call any of the ROI lens assistance properties when this value is false.
        /// (read-only property for UI)
        /// 
        /// </summary>
        protected bool m_bAvailable;


        /// <summary>
        /// Fires on Any Change, including activation-state.
        /// </summary>
        private PropertyEventHandler m_xPropertyChanged;
        public event PropertyEventHandler OnPropertyChanged { add { m_xPropertyChanged = (PropertyEventHandler)System.Delegate.Combine(m_xPropertyChanged, value); } remove { m_xPropertyChanged = (PropertyEventHandler)System.Delegate.Remove(m_xPropertyChanged, value); } }
        [System.Runtime.CompilerServices.SpecialName()]
        protected void raise_OnPropertyChanged(Property xProperty) { PropertyEventHandler t = m_xPropertyChanged; if (t != null) { t(xProperty); } }

        /// <summary>
        /// Fires ONLY when this Property is Marked to change its
        /// Active state from false to true.
        /// </summary>
        private PropertyEventHandler m_xPropertyActivated;
        public event PropertyEventHandler OnPropertyActivated { add { m_xPropertyActivated = (PropertyEventHandler)System.Delegate.Combine(m_xPropertyActivated, value); } remove { m_xPropertyActivated = (PropertyEventHandler)System.Delegate.Remove(m_xPropertyActivated, value); } }
        [System.Runtime.CompilerServices.SpecialName()]
        protected void raise_OnPropertyActivated(Property xProperty) { PropertyEventHandler t = m_xPropertyActivated; if (t != null) { t(xProperty); } }

        /// <summary>
        /// Fires ONLY when this Property is Marked to change its
        /// Active state from true to false.
        /// </summary>
        private PropertyEventHandler m_xPropertyDeactivated;
        public event PropertyEventHandler OnPropertyDeactivated { add { m_xPropertyDeactivated = (PropertyEventHandler)System.Delegate.Combine(m_xPropertyDeactivated, value); } remove { m_xPropertyDeactivated = (PropertyEventHandler)System.Delegate.Remove(m_xPropertyDeactivated, value); } }
        [System.Runtime.CompilerServices.SpecialName()]
        protected void raise_OnPropertyDeactivated(Property xProperty) { PropertyEventHandler t = m_xPropertyDeactivated; if (t != null) { t(xProperty); } }

        #endregion
    }
}
#pragma warning restore 1591
