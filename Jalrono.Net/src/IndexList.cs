/*
 * Turns index strings into lists of unsigned indices, reports why a string is rejected, and adds
 * small vector and line-strip types. A string is either a comma-separated list of single indices
 * and 'A-B' ranges, or, when it starts with ';', a special form in which ';.N' selects every N-th
 * index from 0. _TryParse chooses between _TryParse_Normal and _TryParse_Special. Both take a list
 * that receives the indices, or null to validate only; the static TryParse uses null to check a
 * string without building anything. Parsing stops at the first error, so a passed list may then
 * hold indices from earlier tokens.
 */
using System;
using System.Collections.Generic;


namespace Jalrono.Net
{
	// ----------------------------------------------------------------------
	public partial class IndexList
	{
		// ----------------------------------------------------------------------
		public enum ParseResult
		{
			/// <summary>
			/// Success is zero; every other value names the first problem found.
			/// </summary>
			Success = 0,
			UnfinishedRange,
			OutOfRange,
			InvalidRangeFormat,
			InvertedRange,
			NotANumber,
			ZeroRange,
			InvalidSpecialEvery
		};

		// ----------------------------------------------------------------------
		List<uint>	m_luIndexList;

		// ----------------------------------------------------------------------
		public List<uint> Indices {get{return m_luIndexList;}}

		// ----------------------------------------------------------------------
		public static ParseResult TryParse(string sIndexString, uint uMaxIndex)
		{
			// ------------------------------------------------------------------
			// Check expr. for symbol for 'every' operator, for example: ';.4'
			if( sIndexString.StartsWith(";") )
			{
				// Mirrors _TryParse_Special without a list: ';.' must be followed by a positive
				// integer, so ';.0' and ';.x' fail; any other text starting with ';' is accepted.
				ParseResult	eParseResult;

                // check '.'
				if(		sIndexString.StartsWith(";.")
					&&	( !uint.TryParse( sIndexString.Remove(0,2), out uint uSteps) || uSteps == 0 ) )
				{
					eParseResult = ParseResult.InvalidSpecialEvery;
				}
				else
				{
					eParseResult = ParseResult.Success;
				}
				return eParseResult;
			} // special IndexString detected
			// ------------------------------------------------------------------ 
			return _TryParse_Normal( null, sIndexString, uMaxIndex );
		} // TryParse


		// --------------------------------------------------------------------------
		public static string ToString( ParseResult eParseResult)
		{
			// Texts for display; a value outside the enum gets a generic message.
			switch( eParseResult )
			{
			case ParseResult.Success:					return "Successfully parsed";
			case ParseResult.UnfinishedRange:			return "Missing index of range, e.g.: '9-' or '-9'";
			case ParseResult.OutOfRange:				return "An index is larger than the maximum";
			case ParseResult.InvalidRangeFormat:		return "Index range 'A-B' is invalid";
			case ParseResult.InvertedRange:				return "Index range is inverted, e.g.: 9-5";
			case ParseResult.NotANumber:				return "Index string contains invalid characters";
			case ParseResult.ZeroRange:					return "Index range contains zero indices, e.g.: '4-4'";
			case ParseResult.InvalidSpecialEvery:		return "The 'every' special string '; .' is invalid. It must follow a positive integer, e.g.: ';.2' for every second index";
		
			default:									return "Unknown parse error";
			}
		} // ToString


		// --------------------------------------------------------------------------
		static private ParseResult _TryParse(	List<uint>	lIndexList, 
												string		sIndexString,
												uint		uMaxIndex)
		{
			// ------------------------------------------------------------------
			// Check expr. for symbol for 'every' operator, for example: ';.4' 
			if( sIndexString.StartsWith(";") )
			{
				// For example ';.4'.
				return _TryParse_Special( lIndexList, sIndexString, uMaxIndex );
			}
			else
			{
				return _TryParse_Normal( lIndexList, sIndexString, uMaxIndex );
			}
		} // _TryParse

		// --------------------------------------------------------------------------
		static private ParseResult _TryParse_Normal(List<uint>	lIndexList, 
													string		sIndexString,
													uint		uMaxIndex)
		{
			string[]	asIndexText;

			// Each comma-separated token is handled alone, e.g. "1-5,7" gives "1-5" and "7"; an
			// empty token, as in "1,,2" or an empty string, fails as NotANumber.
			asIndexText = sIndexString.Split( new char[] {','} );

			for( int iIndex = 0; iIndex < asIndexText.Length; ++iIndex )
			{
				// Any '-' makes the token a range, so a negative single value such as "-3" is
				// reported as UnfinishedRange.
				if( asIndexText[iIndex].Contains( "-" ) )
				{
					// ----------------------------------------------------------
					// String is a range, for example: '1-5'
					string []	asRangeList;
					uint		uLowValue;
					uint		uHighValue;

					asRangeList = asIndexText[iIndex].Split( new char[] {'-'} );
					// "1-5-7" splits into three parts and fails here.
					if( asRangeList.Length != 2 )
					{
						return ParseResult.InvalidRangeFormat;		// asRangeList element must consists of [%d,-,%d]	 
					} 
					// "9-" and "-9" each leave one part empty.
					if( asRangeList[0].Length == 0 || asRangeList[1].Length == 0 )
						return ParseResult.UnfinishedRange;

					// uint.TryParse's default style accepts surrounding whitespace, so "1 - 5"
					// still parses.
					if( !uint.TryParse( asRangeList[0], out uLowValue ) )
						return ParseResult.InvalidRangeFormat;
					if( !uint.TryParse( asRangeList[1], out uHighValue ) )
						return ParseResult.InvalidRangeFormat;

					// --------------
					// Check Low,High parameters
					if( uLowValue > uHighValue )
						return ParseResult.InvertedRange;

					// A range must cover at least two indices, so "4-4" is rejected rather than
					// read as 4.
					if( uLowValue == uHighValue )
						return ParseResult.ZeroRange;

					// Only the upper end needs checking, since the lower end is already smaller.
					if( uHighValue > uMaxIndex )
						return ParseResult.OutOfRange;
				
					if( lIndexList != null )
					{
						// Both ends are included, so "1-5" adds 1, 2, 3, 4, 5; duplicates across
						// tokens are kept, so "1-3,2" yields 1, 2, 3, 2.
						for( uint u = uLowValue; u <= uHighValue; ++u )
							lIndexList.Add( u );
					}
				}
				else
				{
					// ----------------------------------------------------------
					// Single index
					uint	uIndex;

					if( !uint.TryParse( asIndexText[iIndex], out uIndex ) )
						return ParseResult.NotANumber;

					// uMaxIndex itself is allowed.
					if( uIndex > uMaxIndex )
						return ParseResult.OutOfRange;

					if( lIndexList != null )
					{
						lIndexList.Add( uIndex );
					} 
				} // if single index
			} //for
		
  			return ParseResult.Success;
		} // _TryParse_Normal


		// --------------------------------------------------------------------------
		static private ParseResult _TryParse_Special(List<uint>	lIndexList, 
													 string		sIndexString,
													 uint		uMaxIndex)
		{
			// Only ';.' has a meaning; other strings starting with ';' return Success and add
			// nothing.
			if( sIndexString.StartsWith(";.") )
			{
				uint	uSteps;
				if( !uint.TryParse( sIndexString.Remove(0,2), out uSteps ) || uSteps == 0 )
					return ParseResult.InvalidSpecialEvery;

				if(  lIndexList != null )
				{
					// Starts at 0 and includes uMaxIndex when a step lands on it: ';.4' with
					// maximum 10 adds 0, 4, 8, and ';.1' adds every index from 0 to 10.
					for( uint uIndex = 0; uIndex <= uMaxIndex; uIndex += uSteps ) 
						lIndexList.Add( uIndex );
				}				
			}
			return ParseResult.Success;
		} // _TryParse_Special
	} // Class IndexList

	// --------------------------------------------------------------------------
	public struct Vector2D
	{
		/// <summary>
		/// Plain value type; each operator returns a new value and leaves its operands unchanged.
		/// </summary>
		public double X;
		public double Y;

		public Vector2D(double _X, double _Y) 
		{ 
			X = _X; 
			Y = _Y;  
		}
		
		public void Set(double _X, double _Y)
		{
			X = _X; 
			Y = _Y;
		} // Set

		public static Vector2D operator -(Vector2D vA, Vector2D vB)
		{
			Vector2D vC;

			vC.X = vA.X - vB.X;
			vC.Y = vA.Y - vB.Y;

			return vC;
		}

		public static Vector2D operator +(Vector2D vA, Vector2D vB)
		{
			Vector2D vC;

			vC.X = vA.X + vB.X;
			vC.Y = vA.Y + vB.Y;

			return vC;
		}

		/// <summary>
		/// The scalar may stand on either side; division by zero follows double rules and gives
		/// infinities or NaN.
		/// </summary>
		public static Vector2D operator *(double dScalar, Vector2D vA)
		{
			Vector2D vC;

			vC.X = vA.X * dScalar;
			vC.Y = vA.Y * dScalar;

			return vC;
		}

		public static Vector2D operator *(Vector2D vA, double dScalar)
		{
			Vector2D vC;

			vC.X = vA.X * dScalar;
			vC.Y = vA.Y * dScalar;

			return vC;
		}

		public static Vector2D operator /(Vector2D vA, double dScalar)
		{
			Vector2D vC;

			vC.X = vA.X / dScalar;
			vC.Y = vA.Y / dScalar;

			return vC;
		}

		public static double Length(Vector2D vA)
		{
			double x, y;

			x = vA.X;
			y = vA.Y;

			return System.Math.Sqrt( x*x + y*y );
		}

		/// <summary>
		/// Length of the difference: (1,1) to (4,5) gives sqrt(3*3 + 4*4) = 5.
		/// </summary>
		public static double Distance(Vector2D vA, Vector2D vB)
		{
			double x,y;
            Vector2D vC;

			vC = vA-vB;
			x = vC.X;
			y = vC.Y;

			return System.Math.Sqrt( x*x + y*y );
		}
				
		public override string ToString()
		{
			return String.Format( "{0}, {1}", X, Y );
		}
	}

	// --------------------------------------------------------------------------
	public struct Vector3D
	{
		public double X;
		public double Y;
		public double Z;

		public Vector3D(double _X, double _Y, double _Z) 
		{ 
			X = _X; 
			Y = _Y;  
			Z = _Z;
		}

		public void Set(double _X, double _Y, double _Z)
		{
			X = _X; 
			Y = _Y;
			Z = _Z;
		} // Set

		public static Vector3D operator -(Vector3D vA, Vector3D vB)
		{
			Vector3D vC;

			vC.X = vA.X - vB.X;
			vC.Y = vA.Y - vB.Y;
			vC.Z = vA.Z - vB.Z;

			return vC;
		}

		public static Vector3D operator +(Vector3D vA, Vector3D vB)
		{
			Vector3D vC;

			vC.X = vA.X + vB.X;
			vC.Y = vA.Y + vB.Y;
			vC.Z = vA.Z + vB.Z;

			return vC;
		}

		public static Vector3D operator *(double dScalar, Vector3D vA)
		{
			Vector3D vC;

			vC.X = vA.X * dScalar;
			vC.Y = vA.Y * dScalar;
			vC.Z = vA.Z * dScalar;

			return vC;
		}

		public static Vector3D operator *(Vector3D vA, double dScalar)
		{
			Vector3D vC;

			vC.X = vA.X * dScalar;
			vC.Y = vA.Y * dScalar;
			vC.Z = vA.Z * dScalar;

			return vC;
		}

		public static Vector3D operator /(Vector3D vA, double dScalar)
		{
			Vector3D vC;

			vC.X = vA.X / dScalar;
			vC.Y = vA.Y / dScalar;
			vC.Z = vA.Z / dScalar;

			return vC;
		}

		public static double Length(Vector3D vA)
		{
			double x, y, z;

			x = vA.X;
			y = vA.Y;
			z = vA.Z;

			return System.Math.Sqrt( x*x + y*y + z*z );
		}

		public static double Distance(Vector3D vA, Vector3D vB)
		{
			double x,y,z;

			Vector3D vC = vA-vB;

			x = vC.X;
			y = vC.Y;
			z = vC.Z;

			return System.Math.Sqrt( x*x + y*y + z*z );
		}
			
		public override string ToString()
		{
			return String.Format( "{0}, {1}, {2}", X, Y, Z );
		}
	}

	// --------------------------------------------------------------------------
	public struct Vector4D
	{
		/// <summary>
		/// Unlike the 2D and 3D types, it defines no scalar multiply or divide.
		/// </summary>
		public double X;
		public double Y;
		public double Z;
		public double W;

		public Vector4D(double _X, double _Y, double _Z, double _W) 
		{ 
			X = _X; 
			Y = _Y;  
			Z = _Z;
			W = _W;
		}

		public void Set(double _X, double _Y, double _Z, double _W)
		{
			X = _X; 
			Y = _Y;
			Z = _Z;
			W = _W;
		} // Set

		public static Vector4D operator -(Vector4D vA, Vector4D vB)
		{
			Vector4D vC;

			vC.X = vA.X - vB.X;
			vC.Y = vA.Y - vB.Y;
			vC.Z = vA.Z - vB.Z;
			vC.W = vA.W - vB.W;

			return vC;
		}

		public static Vector4D operator +(Vector4D vA, Vector4D vB)
		{
			Vector4D vC;

			vC.X = vA.X + vB.X;
			vC.Y = vA.Y + vB.Y;
			vC.Z = vA.Z + vB.Z;
			vC.W = vA.W + vB.W;

			return vC;
		}

		public static double Length(Vector4D vA)
		{
			double x, y, z, w;

			x = vA.X;
			y = vA.Y;
			z = vA.Z;
			w = vA.W;

			return System.Math.Sqrt( x*x + y*y + z*z + w*w );
		}

		public static double Distance(Vector4D vA, Vector4D vB)
		{
			// Length of the difference, as in the other vector types.
			return Length(vA-vB);
		}
			
		public override string ToString()
		{
			return String.Format( "{0}, {1}, {2}, {3}", X, Y, Z, W );
		}
	};

	// --------------------------------------------------------------------------
	public class LineStrip2D
	{
		public Vector2D[]	PntList;
		public Vector4D		Col;
		
		public LineStrip2D(int iPntCnt) 
		{
			// The array has the requested size, with every point at (0,0) until set.
			PntList = new Vector2D[iPntCnt];
			// All four colour components start at 1.0.
			Col.X = 1.0;
			Col.Y = 1.0;
			Col.Z = 1.0;
			Col.W = 1.0;
		}

		public LineStrip2D()
		{
			// An empty array rather than null, so callers can iterate without a check.
			PntList = new Vector2D[0];
			Col.X = 1.0;
			Col.Y = 1.0;
			Col.Z = 1.0;
			Col.W = 1.0;
		}

	}

	// --------------------------------------------------------------------------
	public class LineStrip3D
	{
		/// <summary>
		/// Same layout as LineStrip2D, with 3D points.
		/// </summary>
		public Vector3D[]	PntList;
		public Vector4D		Col;
		
		public LineStrip3D(int iPntCnt) 
		{
			PntList = new Vector3D[iPntCnt];
			Col.X = 1.0;
			Col.Y = 1.0;
			Col.Z = 1.0;
			Col.W = 1.0;
		}

		public LineStrip3D()
		{
			PntList = new Vector3D[0];
			Col.X = 1.0;
			Col.Y = 1.0;
			Col.Z = 1.0;
			Col.W = 1.0;
		}
	}
}
