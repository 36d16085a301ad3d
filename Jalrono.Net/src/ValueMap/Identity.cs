/*
 * Value map that passes values through unchanged in both directions.
 */
namespace Jalrono.Net.ValueMap
{
    public class Identity : Any 
    {
        /// <summary>
        /// Hides Any.m_sType. Any's constructor sets the base field, so this one stays null.
        /// </summary>
        protected new string m_sType;

        #region Methods

        public override object MapToIntern(object oValue)
        {
            return oValue;
        }

        public override object MapToExtern(object oValue)
        {
            return oValue;
        }
        
        #endregion
    }
}
