using System;
using System.Security.Permissions;
using Jalrono.InteropNet;
namespace Jalrono.Net.Constraint
{
    /// <summary>
    /// Value list constraint for a generic type
    /// comparable with its own type.
    /// </summary>
    /// <typeparam name="T">
    /// Type to use and that must
    /// be comparable with itself.
    /// </typeparam>
    public partial class ValueList<T> : Any where T : IComparable<T>
    {
        #region Members
        protected T[] m_atList;
        #endregion // Members

        #region Methods
        public T[] GetValueList()
        {
            return m_atList;
        }
        #endregion // Methods
    }
}
