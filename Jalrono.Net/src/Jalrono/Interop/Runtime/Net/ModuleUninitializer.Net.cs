/*
 * Keeps one process-wide stack of event handlers and runs them when the current application domain
 * unloads or the process exits. The static constructor creates the single instance, and its
 * private constructor subscribes the run method to both events. AddHandler and the run method
 * share one lock, so a handler cannot be pushed while the stack is being run.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Jalrono.Interop.Runtime.Net
{
    /// <summary>
    /// For C++/CLI libraries used inside native code.
    /// </summary>
    class ModuleUninitializer : Stack
    {
        static object _lock = new object();
        
        [System.Security.SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            lock (_lock)
            {
                // Prepares the handler's method ahead of time so it can be called from the unload
                // path without further preparation.
                RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
        }

        [System.Security.SecurityCritical]
        static ModuleUninitializer()
        {
            _ModuleUninitializer = new ModuleUninitializer();
        }

        internal static ModuleUninitializer _ModuleUninitializer;

        [System.Security.SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler SingletonDomainUnloadHandler = new EventHandler(SingletonDomainUnload);

            AppDomain.CurrentDomain.DomainUnload += SingletonDomainUnloadHandler;
            AppDomain.CurrentDomain.ProcessExit += SingletonDomainUnloadHandler;
        }

        [System.Security.SecurityCritical]
        [System.Runtime.ConstrainedExecution.PrePrepareMethod]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            lock (_lock)
            {
                // A Stack enumerates last-in first-out, so the most recently added handler runs
                // first.
                foreach (EventHandler handler in this)
                {
                    handler.Invoke(source, arguments);
                }
            }
        }
    }

}
