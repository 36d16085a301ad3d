/*
 * Exception raised for an invalid XML element, derived from RxException with a native file,
 * function and line for the source location. Callers reach the protected constructors only through
 * the Create overloads, which add a fixed suffix to the message and accept no inner exception, a
 * managed one, or a native CIException pointer.
 */
using System;
using Jalrono.Interop.Runtime30;

namespace Jalrono.Net
{
	public class RxXmlInvalidElementException : RxException
	{
		/// <summary>
		/// Wraps an existing native exception without setting m_xGuid, unlike the message-based
		/// constructors.
		/// </summary>
		unsafe protected RxXmlInvalidElementException(CIException* pEx) : base(pEx)
		{
		}

		unsafe protected RxXmlInvalidElementException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException* pxInnerException) : base(sMessage, pcFile, pcFunction, uLine, pxInnerException)
		{
			m_xGuid = this.GetTypeGUID();
		}

		unsafe protected RxXmlInvalidElementException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException) : base(sMessage, pcFile, pcFunction, uLine, xInnerException)
		{
			m_xGuid = this.GetTypeGUID();
		}

		unsafe protected RxXmlInvalidElementException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine) : base(sMessage, pcFile, pcFunction, uLine)
		{
			m_xGuid = this.GetTypeGUID();
		}

		unsafe public static RxXmlInvalidElementException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine)
		{
			// A non-empty message is joined with a colon, so "Parse" becomes "Parse: Invalid XML
			// Element" and "" stays just the suffix; a null message throws at the Length check.
			return new RxXmlInvalidElementException(sMessage + ((sMessage.Length == 0) ? "" : ": ") + "Invalid XML Element", pcFile, pcFunction, uLine);
		}

		unsafe public static RxXmlInvalidElementException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException)
		{
			return new RxXmlInvalidElementException(sMessage + ((sMessage.Length == 0) ? "" : ": ") + "Invalid XML Element", pcFile, pcFunction, uLine, xInnerException);
		}

		unsafe public static RxXmlInvalidElementException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException* xInnerException)
		{
			return new RxXmlInvalidElementException(sMessage + ((sMessage.Length == 0) ? "" : ": ") + "Invalid XML Element", pcFile, pcFunction, uLine, xInnerException);
		}
	}
}
