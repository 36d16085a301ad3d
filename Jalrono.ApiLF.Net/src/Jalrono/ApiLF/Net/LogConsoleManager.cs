/*
 * Runs the log window on its own thread and forwards messages to it from the caller's thread.
 * Start launches the thread and waits for the window to appear, and End closes and disposes it.
 * The ManualResetEvent shared with the window gates every call, so messages are forwarded only
 * while it is set.
 */
namespace Jalrono.ApiLF.Net
{
    using System;
    using System.Linq;
    using System.Threading;
    using Jalrono.Net;
    using System.Windows.Forms;

    class LogConsoleManager : IDisposable
    {
        private Thread m_xThread;
        private FormLogConsole m_xWnd;
        private ParameterizedThreadStart m_xDel;
        private ManualResetEvent m_evInitDone;

        public LogConsoleManager()
        {
            m_evInitDone = new ManualResetEvent(false);
        }

        public void Start()
        {
            // WaitOne(0) only tests the state, so a second Start while the window is up does
            // nothing.
            if (!m_evInitDone.WaitOne(0))
            {
                m_xDel = new ParameterizedThreadStart(RunMsgLoop);
                m_xThread = new Thread(m_xDel);
                m_xThread.Start(m_evInitDone);
                // If the window is not shown within 2000 ms, Start returns anyway, and messages
                // are dropped until it appears.
                m_evInitDone.WaitOne(2000);
            }
        }

        public void End()
        {
            if (m_xWnd != null)
            {
                if (m_evInitDone.WaitOne(0))
                {
                    m_xWnd.End();
                    m_xThread.Join(1000);
                }
                if (m_xWnd != null)
                {
                    m_xWnd.Dispose();
                }
            }
        }

        public void AddMessage(EStatusSource eSource, EStatusMessage eMsg, string sSourceName, string sMessage,
            int iValue)
        {
            // Messages sent before the window is shown or after it closes are silently dropped.
            if ((m_xWnd != null) && m_evInitDone.WaitOne(0))
            {
                m_xWnd.AddLogMessage(eSource, eMsg, sSourceName, sMessage, iValue);
            }
        }

        public void SetCudaDeviceInfo(string sInfo)
        {
            if ((m_xWnd != null) && m_evInitDone.WaitOne(0))
            {
                m_xWnd.SetCudaDeviceInfo(sInfo);
            }
        }

        private void RunMsgLoop(object xObj)
        {
            // Creating the form here ties its handle to this thread, and Application.Run blocks
            // until the form closes.
            m_xWnd = new FormLogConsole((ManualResetEvent)xObj);
            Application.Run(m_xWnd);
        }

        protected virtual void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
                End();
                // The window resets the event as it closes, so it is released after that thread.
                if (m_xThread == null || !m_xThread.IsAlive)
                    m_evInitDone.Close();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
