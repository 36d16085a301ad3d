/*
 * Parses index strings such as '1,2-7,9' into lists of uint bounded by an inclusive maximum, plus
 * the special form ';.N' for every N-th index from 0. TryParse only validates, passing no list,
 * while _TryParse chooses the special or normal parser and fills the list it is given; both
 * parsers stop at the first invalid part. ToString turns a ParseResult into a message.
 */
using System.Linq;

namespace Jalrono.Net
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Class to represent a list of indices
    /// </summary>
    public class IndexList
    {
        /// <summary>
        /// Backs Indices, which returns this list itself, so callers see and change the same
        /// instance.
        /// </summary>
        List<uint> m_luIndexList;

        /// <summary>
        /// Get the indices.
        /// </summary>
        public List<uint> Indices
        {
            get
            {
                return this.m_luIndexList;
            }
        }        

        /// <summary>
        /// Try convert string to indices
        /// Valid examples: '1,2,3', '1,2-7,9', '1-5,9-11'
        /// </summary>
        /// <param name="sIndexString">String to convert.</param>
        /// <param name="uMaxIndex">Inclusive maximum index</param>
        public static IndexList.ParseResult TryParse(string sIndexString, uint uMaxIndex)
        {
            // Any text beginning with ';' is treated as special; only ';.' forms are checked, and
            // any other ';' string counts as success.
            if (sIndexString.StartsWith(";"))
            {
                if (sIndexString.StartsWith(";."))
                {
                    uint uValue;
                    // ';.3' gives 3 and succeeds; ';.0', ';.' and ';.x' give InvalidSpecialEvery.
                    if (!uint.TryParse(sIndexString.Remove(0, 2), out uValue) || uValue == 0)
                        return ParseResult.InvalidSpecialEvery;
                }
                return ParseResult.Success;
            }
            // A null list means every part is checked but no index is stored.
            return _TryParse_Normal(null, sIndexString, uMaxIndex);
        }
        /// <summary>
        /// Convert a parse result to a string.
        /// </summary>
        public static string ToString(ParseResult eParseResult)
        {
            switch(eParseResult)
            {
                case ParseResult.Success: return "Successfully parsed";
                case ParseResult.UnfinishedRange: return "Missing index of range, e.g.: '9-' or '-9'";
                case ParseResult.OutOfRange: return "An index is larger than the maximum";
                case ParseResult.InvalidRangeFormat: return "Index range 'A-B' is invalid";
                case ParseResult.InvertedRange: return "Index range is inverted, e.g.: 9-5";
                case ParseResult.NotANumber: return "Index string contains invalid characters";
                case ParseResult.ZeroRange: return "Index range contains zero indices, e.g.: '4-4'";
                case ParseResult.InvalidSpecialEvery: return "The 'every' special string '; .' is invalid. It must follow a positive integer, e.g.: ';.2' for every second index";
            }
            // Any value outside the named cases, such as an integer cast to ParseResult, falls
            // through to here.
            return "Unknown parse error";
        }        

        static ParseResult _TryParse(List<uint> lIndexList, string sIndexString, uint uMaxIndex)
        {
            if (sIndexString.StartsWith(";"))
                return _TryParse_Special(lIndexList, sIndexString, uMaxIndex);
            return _TryParse_Normal(lIndexList, sIndexString, uMaxIndex);
        }

        static ParseResult _TryParse_Normal(List<uint> lIndexList, string sIndexString, uint uMaxIndex)
        {
            // Each comma part is a single index or an 'A-B' range; an empty string or a trailing
            // comma yields an empty part that fails as NotANumber.
            string[] asCommaSeparated = sIndexString.Split(',');
            for (int i = 0; i < asCommaSeparated.Length; ++i)
            {
                string sCommaPart = asCommaSeparated[i];
                if (sCommaPart.Contains("-"))
                {
                    string[] asMinusSeparated = sCommaPart.Split('-');
                    // '1-2-3' splits into three parts and is rejected here.
                    if (asMinusSeparated.Length != 2)
                        return ParseResult.InvalidRangeFormat;
                    // '9-' and '-9' leave an empty side, so a negative number such as '-9' is
                    // reported as an unfinished range.
                    if (asMinusSeparated[0].Length == 0 || asMinusSeparated[1].Length == 0)
                        return ParseResult.UnfinishedRange;

                    uint uA;
                    if (!uint.TryParse(asMinusSeparated[0], out uA))
                        return ParseResult.InvalidRangeFormat;
                    uint uB;
                    if (!uint.TryParse(asMinusSeparated[1], out uB))
                        return ParseResult.InvalidRangeFormat;

                    // Ends must be ascending and distinct: '9-5' is inverted, '4-4' is a zero
                    // range. Since uA < uB, checking uB against the maximum also covers uA.
                    if (uA > uB)
                        return ParseResult.InvertedRange;
                    if (uA == uB)
                        return ParseResult.ZeroRange;
                    if (uB > uMaxIndex)
                        return ParseResult.OutOfRange;

                    // The range is inclusive, so '2-7' adds 2 through 7. Indices from earlier
                    // parts stay in the list if a later part fails, and duplicates such as '1,1'
                    // or '1-3,2' are kept.
                    if (lIndexList != null)
                        for (uint uC = uA; uC <= uB; ++uC)
                            lIndexList.Add(uC);
                }
                else
                {
                    uint uC;
                    // uint.TryParse with the default style accepts surrounding whitespace, so '1,
                    // 2' is valid, while letters give NotANumber.
                    if (!uint.TryParse(sCommaPart, out uC))
                        return ParseResult.NotANumber;

                    if (uC > uMaxIndex)
                        return ParseResult.OutOfRange;

                    if (lIndexList != null)
                        lIndexList.Add(uC);
                }
            }
            return ParseResult.Success;
        }

        static ParseResult _TryParse_Special(List<uint> lIndexList, string sIndexString, uint uMaxIndex)
        {
            if (sIndexString.StartsWith(";."))
            {
                uint uValue;
                if (!uint.TryParse(sIndexString.Remove(0, 2), out uValue) || uValue == 0)
                    return ParseResult.InvalidSpecialEvery;
                // Adds 0, N, 2N and so on up to and including uMaxIndex; ';.3' with maximum 10
                // gives 0, 3, 6, 9.
                if(lIndexList != null)
                    for (uint uC = 0; uC <= uMaxIndex; uC = uValue+uC)
                        lIndexList.Add(uC);
            }
            // Strings starting with ';' but not ';.' succeed and add nothing.
            return ParseResult.Success;
        }

        /// <summary>
        /// Parse result enumeration.
        /// </summary>
        public enum ParseResult : int
        {
            /// <summary>
            /// Values are fixed explicitly: Success is 0 and each failure has its own nonzero code.
            /// </summary>
            InvalidSpecialEvery = 7,
            ZeroRange = 6,
            NotANumber = 5,
            InvertedRange = 4,
            InvalidRangeFormat = 3,
            OutOfRange = 2,
            UnfinishedRange = 1,
            Success = 0,
        }
    }
}
