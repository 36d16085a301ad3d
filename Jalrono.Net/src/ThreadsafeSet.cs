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
				int count;
				try
				{
					count = this.m_lList.Count;
				}
				finally
				{
					this.m_mutLock.ReleaseMutex();
				}
				return count;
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
			bool bAdded;
			this.m_mutLock.WaitOne();
			try
			{
				if (this.m_lList.Contains(item))
				{
					bAdded = false;
				}
				else
				{
					this.m_lList.Add(item);
					bAdded = true;
				}
			}
			finally
			{
				this.m_mutLock.ReleaseMutex();
			}
			return bAdded;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Contains(T item)
		{
			bool bContains;
			this.m_mutLock.WaitOne();
			try
			{
				bContains = this.m_lList.Contains(item);
			}
			finally
			{
				this.m_mutLock.ReleaseMutex();
			}
			return bContains;
		}

		public T[] RemoveAll()
		{
			T[] atItems;
			this.m_mutLock.WaitOne();
			try
			{
				T[] atCopy = this.m_lList.ToArray();
				this.m_lList.Clear();
				atItems = atCopy;
			}
			finally
			{
				this.m_mutLock.ReleaseMutex();
			}
			return atItems;
		}
	}
}
