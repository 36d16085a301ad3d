/*
 * Exception for accessing a property at an index where none exists, derived from RxException.
 * Outside code creates it only through the three Create overloads, because the constructors are
 * protected. Each overload adds the text "Property not found" to the caller's message and passes
 * along the file, function and line pointers, plus an optional managed or native inner exception.
 * The message-taking constructors store the type GUID in m_xGuid.
 */
using System;
using System.Runtime.ExceptionServices;
using Jalrono.Interop.Runtime30;

namespace Jalrono.Net
{
    /// <summary>
    /// Thrown when a property is accessed with an index where no property exists.
    /// </summary>
    public class PropertyNotFoundException : RxException
    {
        #region Construction/Destruction

        /// <summary>
        /// Takes an already existing native exception; this constructor does not assign m_xGuid.
        /// </summary>
        protected unsafe PropertyNotFoundException(CIException* pEx) : base(pEx) { }

        protected unsafe PropertyNotFoundException(string sMessage, sbyte* pcFile, sbyte* pcFunction, UInt32 uLine, CIException* pxInnerException)
            : base(sMessage, pcFile, pcFunction, uLine, pxInnerException)
        {
            m_xGuid = GetTypeGUID();
        }
        protected unsafe PropertyNotFoundException(string sMessage, sbyte* pcFile, sbyte* pcFunction, UInt32 uLine, System.Exception xInnerException)
            : base(sMessage, pcFile, pcFunction, uLine, xInnerException)
        {
            m_xGuid = GetTypeGUID();
        }
        protected unsafe PropertyNotFoundException(string sMessage, sbyte* pcFile, sbyte* pcFunction, UInt32 uLine)
            : base(sMessage, pcFile, pcFunction, uLine)
        {
            m_xGuid = GetTypeGUID();
        }
        #endregion

        public static unsafe PropertyNotFoundException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, UInt32 uLine)
        {
            // An empty message gives just "Property not found", while "Index 3" gives "Index 3:
            // Property not found". A null message throws before construction, because Length is
            // read.
            return new PropertyNotFoundException(sMessage + (sMessage.Length > 0 ? ": " : "") + "Property not found", pcFile, pcFunction, uLine);
        }

        public static unsafe PropertyNotFoundException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, UInt32 uLine, System.Exception xInnerException)
        {
            return new PropertyNotFoundException(sMessage + (sMessage.Length > 0 ? ": " : "") + "Property not found", pcFile, pcFunction, uLine, xInnerException);
        }

        public static unsafe PropertyNotFoundException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, UInt32 uLine, CIException* xInnerException)
        {
            return new PropertyNotFoundException(sMessage + (sMessage.Length > 0 ? ": " : "") + "Property not found", pcFile, pcFunction, uLine, xInnerException);
        }
    } // class PropertyNotFoundException
}
