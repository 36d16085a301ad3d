using System.Windows.Forms;
using System.Threading;

namespace Jalrono.Net
{
    /// <summary>
    /// WaitingLock : based on Mutex; provides a WaitHandle that can be waited on
    /// </summary>
    public partial class WaitingLock
    {
        private Mutex m_xMutex;

        /// <summary>
        /// Constructor
        /// </summary>
        public WaitingLock()
        {
             m_xMutex = new Mutex();
        }

        /// <summary>
        /// Lock without control
        /// </summary>
        public void Lock()
        {
            Lock(null);
        }

        /// <summary>
        /// The internal WaitHandle for waiting on
        /// </summary>
        public WaitHandle WaitHandle
        {
            get { return m_xMutex; }
        }
    }

}
