using System;

namespace Jalrono.Net.Constraint
{
    // The evaluation rules of the range and value-list constraints (Any.Valid / Any.Clamp).
    public partial class Range<T>
    {
        /// <summary>True if the value lies within [min, max].</summary>
        public override bool Valid(object oValue)
        {
            T tValue = (T)oValue;
            return tValue.CompareTo(m_tMin) >= 0 && tValue.CompareTo(m_tMax) <= 0;
        }

        /// <summary>The value limited to [min, max].</summary>
        public override object Clamp(object oValue)
        {
            T tValue = (T)oValue;
            if (tValue.CompareTo(m_tMin) < 0) return m_tMin;
            if (tValue.CompareTo(m_tMax) > 0) return m_tMax;
            return tValue;
        }
    }

    public partial class ValueList<T>
    {
        public void SetValueList(T[] atList)
        {
            m_atList = atList;
        }

        /// <summary>True if the value is one of the list.</summary>
        public override bool Valid(object oValue)
        {
            T tValue = (T)oValue;
            if (m_atList == null) return false;
            foreach (T tItem in m_atList)
                if (tItem.CompareTo(tValue) == 0)
                    return true;
            return false;
        }
    }
}
