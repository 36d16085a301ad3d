using System;
using System.Security.Permissions;
using Jalrono.InteropNet;
namespace Jalrono.Net.Constraint
{
    /// <summary>
    /// Range constraint for a generic type
    /// comparable with its own type.
    /// </summary>
    /// <typeparam name="T">
    /// Type to use and that must
    /// be comparable with itself.
    /// </typeparam>
    public partial class Range<T> : Any where T : IComparable<T>
    {
        #region Members
        protected T m_tMin;
        protected T m_tMax;
        #endregion

        #region Methods
        public void SetRange(T tMin, T tMax)
        {
            m_tMin = tMin;
            m_tMax = tMax;
        }

        public void GetRange(ref T tMin, ref T tMax)
        {
            tMin = m_tMin;
            tMax = m_tMax;
        }
        #endregion // Methods
    }
}
