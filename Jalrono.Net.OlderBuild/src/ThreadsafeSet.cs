#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;

namespace Jalrono.Net
{
    public class ThreadsafeSet<T>
    {
        List<T> m_lList;
        Mutex m_mutLock;

        public ThreadsafeSet()
        {
            m_lList = new List<T>();
            m_mutLock = new Mutex();
        }

        /// <summary>
        /// Adds an item to the set, if it is not already in it.
        /// </summary>
        /// <param name="item">the item to add</param>
        /// <returns>true, if adding was successful, false if the item was already in the set.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool TryAddItem(T item)
        {
            m_mutLock.WaitOne();
            try
            {
                if (!m_lList.Contains(item))
                {
                    m_lList.Add(item);
                    return true;
                }
                return false;
            }
            finally
            {
                m_mutLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Returns a value indicating whether the item is in the set.
        /// </summary>
        /// <param name="item">the item to search for</param>
        /// <returns>true, if the item is in the set, false otherwise</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Contains(T item)
        {
            m_mutLock.WaitOne();
            try
            {
                return m_lList.Contains(item);
            }
            finally
            {
                m_mutLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Empties the set and returns all contained items as an array.
        /// </summary>
        /// <returns>all contained items</returns>
        public T[] RemoveAll()
        {
            m_mutLock.WaitOne();
            try
            {
                T[] xCopy = m_lList.ToArray();
                m_lList.Clear();
                return xCopy;
            }
            finally
            {
                m_mutLock.ReleaseMutex();
            }
        }

        public int Count
        {
            get
            {
                m_mutLock.WaitOne();
                try
                {
                    return m_lList.Count;
                }
                finally
                {
                    m_mutLock.ReleaseMutex();
                }
            }
        }
    }
}
#pragma warning restore 1591
