using System;
using System.Collections.Generic;

namespace Jalrono.Net
{
	// ----------------------------------------------------------------------
	public partial class IndexList
	{
		// ----------------------------------------------------------------------
		public IndexList()
		{
			m_luIndexList = new List<uint>();
		}

		// ----------------------------------------------------------------------
		// Parses the index string (e.g. "1-5,7" or ";.2") and, on success, makes its indices
		// the list's Indices; on failure Indices stay as they were.
		public ParseResult Parse( string sIndexString, uint uMaxIndex )
		{
			List<uint>	luIndexList = new List<uint>();
			ParseResult	eParseResult = _TryParse( luIndexList, sIndexString, uMaxIndex );

			if( eParseResult == ParseResult.Success )
				m_luIndexList = luIndexList;

			return eParseResult;
		} // Parse
	} // Class IndexList
}
