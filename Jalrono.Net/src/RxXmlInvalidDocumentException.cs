/*
 * Exception raised for an invalid XML document, built on RxException, which carries a native
 * source file, function and line along with the message. The constructors are protected, so
 * callers go through the static Create overloads. These append a fixed suffix to the message and
 * pass an optional inner exception, either as a managed Exception or as a native CIException
 * pointer.
 */
using System;
using Jalrono.Interop.Runtime30;

namespace Jalrono.Net
{
	public class RxXmlInvalidDocumentException : RxException
	{
		/// <summary>
		/// Wraps an existing native exception as it is; unlike the other constructors it does not
		/// set m_xGuid here.
		/// </summary>
		unsafe protected RxXmlInvalidDocumentException(CIException* pEx) : base(pEx)
		{
		}

		unsafe protected RxXmlInvalidDocumentException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException* pxInnerException) : base(sMessage, pcFile, pcFunction, uLine, pxInnerException)
		{
			m_xGuid = this.GetTypeGUID();
		}

		unsafe protected RxXmlInvalidDocumentException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException) : base(sMessage, pcFile, pcFunction, uLine, xInnerException)
		{
			m_xGuid = this.GetTypeGUID();
		}

		unsafe protected RxXmlInvalidDocumentException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine) : base(sMessage, pcFile, pcFunction, uLine)
		{
			m_xGuid = this.GetTypeGUID();
		}

		unsafe public static RxXmlInvalidDocumentException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine)
		{
			// A non-empty message gets a colon separator, so "Load" becomes "Load: Invalid XML
			// Document" while "" gives just "Invalid XML Document"; a null message throws at the
			// Length check.
			return new RxXmlInvalidDocumentException(sMessage + ((sMessage.Length == 0) ? "" : ": ") + "Invalid XML Document", pcFile, pcFunction, uLine);
		}

		unsafe public static RxXmlInvalidDocumentException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException)
		{
			return new RxXmlInvalidDocumentException(sMessage + ((sMessage.Length == 0) ? "" : ": ") + "Invalid XML Document", pcFile, pcFunction, uLine, xInnerException);
		}

		unsafe public static RxXmlInvalidDocumentException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException* xInnerException)
		{
			return new RxXmlInvalidDocumentException(sMessage + ((sMessage.Length == 0) ? "" : ": ") + "Invalid XML Document", pcFile, pcFunction, uLine, xInnerException);
		}
	}
}
