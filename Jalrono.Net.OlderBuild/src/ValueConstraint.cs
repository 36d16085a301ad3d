#pragma warning disable 1591
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Jalrono.Net
{
    /// <summary>
    /// Base class for constraints.
    /// </summary>
    public abstract class ValueConstraint<TValue> : IValueConstraint<TValue> where TValue : IComparable
    {

        protected bool IsInitializing;
        public ValueConstraint() { IsInitializing = false; }

        private EventHandler m_xConstraintsChanged;
        public virtual event EventHandler ConstraintsChanged { add { m_xConstraintsChanged = (EventHandler)System.Delegate.Combine(m_xConstraintsChanged, value); } remove { m_xConstraintsChanged = (EventHandler)System.Delegate.Remove(m_xConstraintsChanged, value); } }
        [System.Runtime.CompilerServices.SpecialName()]
        protected virtual void raise_ConstraintsChanged(object sender, EventArgs e) { EventHandler t = m_xConstraintsChanged; if (t != null) { t(sender, e); } }

        /// <summary>
        /// Overrideable.
        /// </summary>
        /// <param name="tValue"></param>
        /// <returns>Whether the Value is valid w.r.t. the constraint.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsValid(TValue tValue) { return true; }

        /// <summary>
        /// Overrideable. Some implementation may provide a more detailed report than Invalid/Valid.
        /// </summary>
        /// <param name="tValue"></param>
        /// <returns>A string report.</returns>
        public virtual string GetReport(TValue tValue) { return "Valid"; }

        /// <summary>
        /// Overrideable. 
        /// </summary>
        /// <param name="tValue"></param>
        /// <returns>A valid copy of tValue. Identity, if tValue is valid already.</returns>
        public virtual TValue MakeValid(TValue tValue) { return tValue; }

        public virtual void BeginInit() { IsInitializing = true; }
        public virtual void EndInit()
        {
            IsInitializing = false;
            this.raise_ConstraintsChanged(this, new EventArgs());
        }

        public virtual IValueConstraint<TValue> Copy() { return null; }
    }

    /// <summary>
    /// Constraints that only impose a type (as per interface generic parameter)
    /// constraint are groupd in this family. They are considered 'NoConstraint'.
    /// 
    /// It will not be allowed to set the two Connstraint interfaces of this family
    /// together. This is done to avoid conflicts with distinct internal IP cores
    /// requiring a format and the camera software, requireing another one.
    /// </summary>
    /// <remarks>Should be superseeded by empty interface.</remarks>
    /// <seealso cref="PyRxAPI.UIHelper.NoConstraint"/>
    public class NoConstraint<TValue> : ValueConstraint<TValue>, INoConstraintParameter
        where TValue : IComparable
    {
        public override IValueConstraint<TValue> Copy()
        {
            return new NoConstraint<TValue>();
        }
    }
}
#pragma warning restore 1591
