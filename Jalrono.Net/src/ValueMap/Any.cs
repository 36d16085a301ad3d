/*
 * Base value map whose MapToIntern and MapToExtern return their argument unchanged. Subclasses may
 * override both, and m_sType records the map's type name, "Any" here.
 */
namespace Jalrono.Net.ValueMap
{
    public class Any
    {
        #region Construction / Destruction
        public Any()
        {
            m_sType = "Any";
        }
        #endregion
        #region Methods

        public virtual object MapToIntern(object oValue)
        {
            return oValue;
        }

        public virtual object MapToExtern(object oValue)
        {
            return oValue;
        }

        #endregion

        protected string m_sType;
    }
}
