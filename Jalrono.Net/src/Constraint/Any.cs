using System;
using System.Security.Permissions;
using Jalrono.InteropNet;
namespace Jalrono.Net.Constraint
{
    /// <summary>
    /// Structure to holder the values of the constraints
    /// available through generic types
    /// </summary>
    /// <remarks>
    /// Documentation <see cref="Jalrono.Net.Constraint.Range{T}">Range</see>
    /// </remarks>
    public class Any
    {
        #region Members
        protected string m_sType;
        #endregion // Members

        #region Methods

        /// <summary>
        /// Clamps a value given to a range defined in the
        /// children classes such as Constraints.Range
        /// </summary>
        /// <param name="oValue">Value to clamp</param>
        /// <returns>Clamped value</returns>
        public virtual object Clamp(object oValue)
        {
            return oValue;
        }
        /// <summary>
        /// Evaluates the validity of the value given on the
        /// evaluation rule defined in the children classes
        /// such as Constraints.Range
        /// </summary>
        /// <param name="oValue">Value to validate</param>
        /// <returns>True if the value is valid</returns>
        public virtual bool Valid(object oValue)
        {
            return true;
        }
        #endregion // Methods

        #region Constructors
        /// <summary>
        /// Constructs a new basic constraint accepting any value
        /// </summary>
        public Any()
        {
            m_sType = "Any";
        }
        #endregion // Constructors
        #region Properties
        public string Type
        {
            get
            {
                return m_sType;
            }
        }
        #endregion // Properties
    }
}
