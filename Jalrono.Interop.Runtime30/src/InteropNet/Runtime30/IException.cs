using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Jalrono.InteropNet.Runtime30
{
    /// <summary>
    /// This interface is implemented to obtain all the interesting stuff from the native exception
    /// to the managed world
    /// </summary>
    public interface IException
    {
        /// <summary>
        /// Checks whether the exception with the given ID occurred
        /// </summary>
        /// <param name="guid">The unique ID of the exception</param>
        /// <returns>True if this exception occured</returns>
        [return: MarshalAs(UnmanagedType.U1)] bool HasException(ValueType guid);

        System.ValueType Guid_ { get; }

        string ToString();
        string Function { get; }
        string File { get; }
        uint Line { get; }
    }
}
