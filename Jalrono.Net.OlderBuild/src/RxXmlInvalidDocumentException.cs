/*
 * Exception for an invalid XML document, built on RxException. Its constructors are protected, so
 * code outside derived types creates it through the static Create overloads. Every overload
 * appends "Invalid XML Document" to the caller's message. They differ only in the inner exception
 * passed on: none, a managed Exception or a native CIException pointer.
 */
#pragma warning disable 1591
using System;
using Jalrono.Interop.Runtime30;

namespace Jalrono.Net
{
    public class RxXmlInvalidDocumentException : RxException
    {
        /// <summary>
        /// Wraps an existing native exception; unlike the other constructors, it does not assign
        /// m_xGuid.
        /// </summary>
        protected unsafe RxXmlInvalidDocumentException(CIException* pEx) : base(pEx)
        {
        }

        protected unsafe RxXmlInvalidDocumentException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException* pxInnerException) : base(sMessage, pcFile, pcFunction, uLine, pxInnerException)
        {
            // Stores the GUID from GetTypeGUID in m_xGuid after the base constructor has run.
            this.m_xGuid = this.GetTypeGUID();
        }

        protected unsafe RxXmlInvalidDocumentException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException) : base(sMessage, pcFile, pcFunction, uLine, xInnerException)
        {
            this.m_xGuid = this.GetTypeGUID();
        }

        protected unsafe RxXmlInvalidDocumentException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine) : base(sMessage, pcFile, pcFunction, uLine)
        {
            this.m_xGuid = this.GetTypeGUID();
        }

        public static unsafe RxXmlInvalidDocumentException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine)
        {
            // Example: "Parsing settings" becomes "Parsing settings: Invalid XML Document", while
            // an empty message gives just "Invalid XML Document"; a null message throws at
            // .Length.
            return new RxXmlInvalidDocumentException(sMessage + (sMessage.Length == 0 ? "" : ": ") + "Invalid XML Document", pcFile, pcFunction, uLine);
        }

        public static unsafe RxXmlInvalidDocumentException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException)
        {
            return new RxXmlInvalidDocumentException(sMessage + (sMessage.Length == 0 ? "" : ": ") + "Invalid XML Document", pcFile, pcFunction, uLine, xInnerException);
        }

        public static unsafe RxXmlInvalidDocumentException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException* xInnerException)
        {
            return new RxXmlInvalidDocumentException(sMessage + (sMessage.Length == 0 ? "" : ": ") + "Invalid XML Document", pcFile, pcFunction, uLine, xInnerException);
        }
    }
}
#pragma warning restore 1591
