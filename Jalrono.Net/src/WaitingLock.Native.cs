using System.Windows.Forms;

namespace Jalrono.Net
{
    public partial class WaitingLock
    {
        /// <summary>
        /// Waits for the lock; while waiting, the messages of the GUI thread are processed if a
        /// control is given.
        /// </summary>
        public void Lock(Control xControl)
        {
            while (!m_xMutex.WaitOne(xControl == null ? -1 : 10))
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Releases the lock.
        /// </summary>
        public void Unlock()
        {
            m_xMutex.ReleaseMutex();
        }
    }
}
