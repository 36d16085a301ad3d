/*
 * Keeps a list of distinct items behind one Mutex. Every member takes the mutex first and releases
 * it in a finally block, so it is freed even when the list throws. TryAddItem checks and inserts
 * under the same hold, so two threads cannot both add the same item, and RemoveAll returns a
 * snapshot and empties the list in one step.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace Jalrono.Net
{
	public class ThreadsafeSet<T> : object
	{
		private List<T> m_lList;

		private Mutex m_mutLock;

		public int Count {
			get {
				this.m_mutLock.WaitOne();
				try
				{
					return this.m_lList.Count;
				}
				finally
				{
					this.m_mutLock.ReleaseMutex();
				}
			}
		}

		public ThreadsafeSet()
		{
			this.m_lList = new List<T>();
			this.m_mutLock = new Mutex();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool TryAddItem(T item)
		{
			this.m_mutLock.WaitOne();
			try
			{
				// Linear search using the type's default equality, so each add costs time
				// proportional to the item count.
				if (this.m_lList.Contains(item))
				{
					return false;
				}
				else
				{
					this.m_lList.Add(item);
					return true;
				}
			}
			finally
			{
				this.m_mutLock.ReleaseMutex();
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Contains(T item)
		{
			this.m_mutLock.WaitOne();
			try
			{
				return this.m_lList.Contains(item);
			}
			finally
			{
				this.m_mutLock.ReleaseMutex();
			}
		}

		public T[] RemoveAll()
		{
			this.m_mutLock.WaitOne();
			try
			{
				T[] atItems = this.m_lList.ToArray();
				this.m_lList.Clear();
				return atItems;
			}
			finally
			{
				this.m_mutLock.ReleaseMutex();
			}
		}
	}
}
