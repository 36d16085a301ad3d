/*
 * Exception type that records the file, function and line where it was raised, taken from native
 * null-terminated strings, together with a type GUID. The static Create overloads build an
 * instance with or without an inner exception. ToString joins the message, the location and any
 * inner exception into one text.
 */
using System.Runtime.CompilerServices;

namespace Jalrono.Net
{
    using System;
    using Jalrono.Interop.Runtime30;
    using Jalrono.InteropNet.Runtime28;

    public partial class RxException : Exception
    {
        protected string m_sFile;
        protected string m_sFunction;
        protected System.ValueType m_xGuid;
        protected uint m_uLine;
        
        protected unsafe RxException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException) : base(sMessage, xInnerException)
        {
            // The native strings are copied into managed strings here, so the exception keeps no
            // pointer to them.
            this.m_sFile = new string(pcFile);
            this.m_sFunction = new string(pcFunction);
            this.m_uLine = uLine;
            // The GUID is fetched once from GetTypeGUID and stored; GetGUID and Guid_ both return
            // this stored value.
            this.m_xGuid = this.GetTypeGUID();
        }

        protected unsafe RxException(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine) : base(sMessage)
        {
            this.m_sFile = new string(pcFile);
            this.m_sFunction = new string(pcFunction);
            this.m_uLine = uLine;
            this.m_xGuid = this.GetTypeGUID();
        }

        public System.ValueType GetGUID()
        {
            return this.m_xGuid;
        }

        public static unsafe RxException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine)
        {
            return new RxException(sMessage, pcFile, pcFunction, uLine);
        }

        public static unsafe RxException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, Exception xInnerException)
        {
            return new RxException(sMessage, pcFile, pcFunction, uLine, xInnerException);
        }

        /// <summary>
        /// Overload for a native inner exception pointer, which is passed on to a constructor that
        /// takes it directly.
        /// </summary>
        public static unsafe RxException Create(string sMessage, sbyte* pcFile, sbyte* pcFunction, uint uLine, CIException* xInnerException)
        {
            return new RxException(sMessage, pcFile, pcFunction, uLine, xInnerException);
        }

        public override string ToString()
        {
            string sText = this.Message + " - " + this.m_sFunction + " - " + this.m_sFile + " [" + this.m_uLine + "]";
            if (this.InnerException != null)
            {
                return (sText + "--->\n" + this.InnerException.ToString());
            }
            return sText;
        }

        public virtual string Function
        {
            get
            {
                return this.m_sFunction;
            }
        }

        public virtual string File
        {
            get
            {
                return this.m_sFile;
            }
        }

        public virtual uint Line
        {
            get
            {
                return this.m_uLine;
            }
        }

        public virtual System.ValueType Guid_
        {
            get
            {
                return this.m_xGuid;
            }
        }

    }
}
