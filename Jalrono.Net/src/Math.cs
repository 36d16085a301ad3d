//----------------------------------------------------------------------------

using System;

//----------------------------------------------------------------------------

namespace Jalrono.Net
{

//----------------------------------------------------------------------------

public class Math
{
/// <summary>
/// Applies the upper bound first, then the lower one, so when fMin exceeds fMax the result is fMin:
/// Clamp(1, 4, 2) gives Min(1,2)=1, then Max(1,4)=4.
/// </summary>
public static float Clamp( float fValue, float fMin, float fMax )
{
    return System.Math.Max( System.Math.Min( fValue, fMax ), fMin );
}

//----------------------------------------------------------------------------

public static int Clamp( int iValue, int iMin, int iMax )
{
    // Same order as the float version: Clamp(7, 0, 5) gives Min(7,5)=5, then Max(5,0)=5.
    return System.Math.Max( System.Math.Min( iValue, iMax ), iMin );
}

//----------------------------------------------------------------------------

public static bool ApproxEqual( double fA, double fB, double fEps )
{
// The test is inclusive on the absolute difference, and the sign of fEps is ignored, so -0.1 acts
// like 0.1.
return (System.Math.Abs(fA-fB) <= System.Math.Abs(fEps));
}

//----------------------------------------------------------------------------

public static bool ApproxEqual( float fA, float fB, float fEps )
{
// Widens both values to double before subtracting, so the difference itself is not rounded to
// float.
return (System.Math.Abs((double)fA-(double)fB) <= System.Math.Abs(fEps));
}

//----------------------------------------------------------------------------

} // class Math

//----------------------------------------------------------------------------

} // namespace Jalrono.Net

//----------------------------------------------------------------------------
