/*
 * Builds exceptions that carry a source location: the file and function name and a line number,
 * plus a GUID taken from GetTypeGUID when the exception is built. The constructors are protected,
 * so callers get instances through the static Create overloads, which only forward their
 * arguments. The file and function names arrive as pointers to zero-terminated byte strings and
 * are copied into managed strings at once. So the pointers need to be valid only during
 * construction. ToString joins message, function, file and line and then appends the inner
 * exception.
 */
using System;
using Jalrono.Interop.Runtime30;

namespace Jalrono.Net
{
	// --------------------------------------------------------------------------
	unsafe public partial class RxException : Exception
	{
		protected RxException( string	sMessage, 
							   SByte *  pcFile,
							   SByte *  pcFunction, 
							   uint	    uLine,
							   Exception xInnerException)  :
			  base( sMessage, xInnerException)
		{
			// new string(sbyte*) reads bytes up to the first zero byte and copies them; nothing
			// keeps the pointer afterwards.
			m_sFile			= new string(pcFile);
			m_sFunction		= new string(pcFunction);
			m_uLine			= uLine;
			// The GUID is fixed at construction; GetGUID and Guid_ both return this stored value.
			m_xGuid			= GetTypeGUID();
		} // RxException

		protected RxException( string	sMessage, 
							   SByte *  pcFile,
							   SByte *  pcFunction, 
							   uint	    uLine)  :
			  base( sMessage )
		{
			m_sFile			=  new string( pcFile );
			m_sFunction		=  new string( pcFunction );
			m_uLine			= uLine;
			m_xGuid			= GetTypeGUID();
		} // RxException

		// --------------------------------------------------------------------------
		public System.ValueType GetGUID()
		{
			return m_xGuid;
		} // GetGUID

		// --------------------------------------------------------------------------
		// Create exception to be thrown 
		static public RxException	Create( string sMessage,
											SByte * pcFile,
											SByte * pcFunction,  
											uint uLine)
		{
			return new RxException( sMessage, pcFile, pcFunction, uLine );
		} // Create

		// --------------------------------------------------------------------------
		// Create exception to be thrown 
		static public RxException	Create( string sMessage,
											SByte * pcFile,
											SByte * pcFunction,  
											uint uLine,
											Exception xInnerException)
		{
			return new RxException( sMessage, pcFile, pcFunction, uLine, xInnerException );
		} // Create

		// --------------------------------------------------------------------------
		// Create exception to be thrown 
		static public RxException	Create( string sMessage,
											SByte * pcFile,
											SByte * pcFunction,  
											uint uLine,
											CIException * xInnerException)
		{
			// Takes the inner exception as a pointer to a native CIException rather than a managed
			// Exception, and passes it to a constructor overload taking that pointer.
			return new RxException( sMessage, pcFile, pcFunction, uLine, xInnerException );
		} // Create

		// --------------------------------------------------------------------------
		public override string ToString()
		{
			string	sText;
			string	sSeparator = " - ";

			sText = Message + sSeparator + m_sFunction + sSeparator + m_sFile + " [" + m_uLine + "]";

			// String concatenation calls the inner exception's ToString, so a chain of inner
			// exceptions is printed in full, each after its own "--->" line.
			if( InnerException != null )
				return sText + "--->\n" + InnerException;
			else
				return sText;
		} // ToString


		// --------------------------------------------------------------------------
		// data members
		// --------------------------------------------------------------------------
		protected string					m_sFile;
		protected string					m_sFunction;
		protected uint						m_uLine;
		/// <summary>
		/// Holds the GUID boxed as ValueType, matching the fields of ExceptionGUIDs.
		/// </summary>
		protected System.ValueType			m_xGuid;

		// --------------------------------------------------------------------------
		// properties
		// --------------------------------------------------------------------------
		public virtual string Function
		{
			get
			{
				return m_sFunction;
			}
		} // Function

		// --------------------------------------------------------------------------
		public virtual string File
		{
			get
			{
				return m_sFile;
			}
		} // File

		// --------------------------------------------------------------------------
		public virtual uint Line
		{
			get
			{
				return m_uLine;
			}
		} // Line

		// --------------------------------------------------------------------------
		public virtual System.ValueType Guid_
		{
			get
			{
				return m_xGuid;
			}
		} // Guid_

	} // Class RxException
}
