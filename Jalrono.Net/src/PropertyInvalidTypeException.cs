/*
 * Exception for setting a property with a value of the wrong type, built on RxException. The
 * constructors are protected, so outside code makes instances through the Create overloads. These
 * differ only in the inner exception they take: none, a managed exception or a native pointer.
 * Each Create puts the caller's message before a fixed text, and every constructor that takes a
 * message records the type GUID in m_xGuid.
 */
using System;
using System.Runtime.ExceptionServices;
using Jalrono.Interop.Runtime30;

namespace Jalrono.Net
{
    /// <summary>
    /// Thrown when a property is set with a value of an invalid type.
    /// </summary>
    public class PropertyInvalidTypeException : RxException
    {
        #region Construction/Destruction

        /// <summary>
        /// Wraps an existing native exception and sets no m_xGuid here, unlike the other
        /// constructors.
        /// </summary>
        protected unsafe PropertyInvalidTypeException(CIException* pEx) : base(pEx) { }

        protected unsafe PropertyInvalidTypeException(string sMessage, sbyte* pcFile, sbyte* pcFunction, UInt32 uLine, CIException* pxInnerException)
            : base(sMessage, pcFile, pcFunction, uLine, pxInnerException)
        {
            m_xGuid = GetTypeGUID();
        }
        protected unsafe PropertyInvalidTypeException(string sMessage, sbyte* pcFile, sbyte* pcFunction, UInt32 uLine, System.Exception xInnerException)
            : base(sMessage, pcFile, pcFunction, uLine, xInnerException)
        {
            m_xGuid = GetTypeGUID();
        }
        protected unsafe PropertyInvalidTypeException(string sMessage, sbyte* pcFile, sbyte* pcFunction, UInt32 uLine)
            : base(sMessage, pcFile, pcFunction, uLine)
        {
            m_xGuid = GetTypeGUID();
        }
        #endregion

        public static unsafe PropertyInvalidTypeException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, UInt32 uLine)
        {
            // The ": " separator appears only for a non-empty message, so "Gain" yields "Gain:
            // Property attempted set with invalid type" and "" yields the fixed text alone.
            // sMessage must not be null, since its Length is read.
            return new PropertyInvalidTypeException(sMessage + (sMessage.Length > 0 ? ": " : "") + "Property attempted set with invalid type", pcFile, pcFunction, uLine);
        }

        public static unsafe PropertyInvalidTypeException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, UInt32 uLine, System.Exception xInnerException)
        {
            return new PropertyInvalidTypeException(sMessage + (sMessage.Length > 0 ? ": " : "") + "Property attempted set with invalid type", pcFile, pcFunction, uLine, xInnerException);
        }

        public static unsafe PropertyInvalidTypeException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, UInt32 uLine, CIException* xInnerException)
        {
            return new PropertyInvalidTypeException(sMessage + (sMessage.Length > 0 ? ": " : "") + "Property attempted set with invalid type", pcFile, pcFunction, uLine, xInnerException);
        }
    } // class PropertyInvalidTypeException
}
