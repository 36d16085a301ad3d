using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace Jalrono.Net.Network
{
    public partial class FilterDriver : IDisposable
    {
        #region Members
        private string m_sNetworkInterfaceID;
        private string m_sIDName;
        private string m_sDescription;
        #endregion

        #region Methods
        protected virtual void Dispose(bool disposing)
        {
        }

        #region IDisposable Implementation

        /// <summary>
        ///     Releases the driver object and suppresses its finalization
        ///     </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        #endregion // Methods

        #region Properties

        /// <summary>
        ///     Gets the Windows ID name of the selected kernel-mode driver
        ///     </summary>
        public string IDName
        {
            get { return m_sIDName; }
        }

        /// <summary>
        ///     Gets the Windows Description of the selected kernel-mode driver
        ///     </summary>
        public string Description
        {
            get { return m_sDescription; }
        }
        /// <summary>
        ///     Gets a value indicated if the driver and the specified interface element are active
        ///     </summary>
        public bool Active
        {
            get { return _IsActive(); }
            set { _SetActive(value); }
        }

        /// <summary>
        ///     Gets a value indicated if the driver and the specified interface element are installed
        ///     </summary>
        public bool Installed
        {
            get { return _IsInstalled(); }
        }

        #endregion // Properties

        #region Constructors
        /// <summary>
        ///     Creates a New instance of the FilterDriver class
        /// </summary>
        /// <param name="sIDName">
        ///     Name with which the driver is identified in the Windows driver list
        /// </param>
        /// <param name="sDescription">
        ///     Description with which the driver is identified in the Windows driver list
        /// </param>
        /// <param name="sNetworkInterfaceID">
        ///     Interface element ID for which the driver must filter buffers
        ///     </param>
        public FilterDriver(string sIDName, string sDescription, string sNetworkInterfaceID)
        {
            m_sIDName = sIDName;
            m_sDescription = sDescription;
            m_sNetworkInterfaceID = sNetworkInterfaceID;
        }

        #endregion // Constructors

        #region Registry
        /// <summary>Device setup class of network services: one subkey per installed filter driver.</summary>
        private const string CLASS_NETSERVICE = @"SYSTEM\CurrentControlSet\Control\Class\{4D36E974-E325-11CE-BFC1-08002BE10318}";
        private const string SERVICES = @"SYSTEM\CurrentControlSet\Services\";

        /// <summary>
        ///     Every installed filter driver, for the given interface element, in setup class order
        ///     </summary>
        internal static List<FilterDriver> _GetInstalled(string sNetworkInterfaceID)
        {
            List<FilterDriver> lFilters = new List<FilterDriver>();
            using (RegistryKey xClass = Registry.LocalMachine.OpenSubKey(CLASS_NETSERVICE))
            {
                if (xClass == null)
                    return lFilters;
                string[] asSubs = xClass.GetSubKeyNames();
                Array.Sort(asSubs, StringComparer.OrdinalIgnoreCase);
                foreach (string sSub in asSubs)
                {
                    try
                    {
                        using (RegistryKey xKey = xClass.OpenSubKey(sSub))
                        {
                            string sID = xKey == null ? null : xKey.GetValue("ComponentId") as string;
                            if (sID != null)
                                lFilters.Add(new FilterDriver(sID, xKey.GetValue("DriverDesc") as string ?? sID, sNetworkInterfaceID));
                        }
                    }
                    catch (System.Security.SecurityException)
                    {
                    }
                }
            }
            return lFilters;
        }

        /// <summary>
        ///     Name of the kernel service of this driver (the setup class entry's Ndi\Service), or null
        ///     </summary>
        private string _GetServiceName()
        {
            using (RegistryKey xClass = Registry.LocalMachine.OpenSubKey(CLASS_NETSERVICE))
            {
                if (xClass == null)
                    return null;
                foreach (string sSub in xClass.GetSubKeyNames())
                {
                    try
                    {
                        using (RegistryKey xKey = xClass.OpenSubKey(sSub))
                            if (xKey != null && String.Equals(xKey.GetValue("ComponentId") as string, m_sIDName, StringComparison.OrdinalIgnoreCase))
                                using (RegistryKey xNdi = xKey.OpenSubKey("Ndi"))
                                    return xNdi == null ? null : xNdi.GetValue("Service") as string;
                    }
                    catch (System.Security.SecurityException)
                    {
                    }
                }
            }
            return null;
        }

        /// <summary>
        ///     Binding of this driver to the interface element as it stands in the service's Linkage
        ///     (Bind) or Linkage\Disabled (Bind) list
        ///     </summary>
        private string _BindingName()
        {
            return @"\Device\" + m_sNetworkInterfaceID;
        }

        private static List<string> _ReadBind(RegistryKey xKey)
        {
            string[] asBind = xKey == null ? null : xKey.GetValue("Bind") as string[];
            return asBind == null ? new List<string>() : new List<string>(asBind);
        }

        private bool _Contains(List<string> lBind)
        {
            foreach (string sBind in lBind)
                if (String.Equals(sBind, _BindingName(), StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        /// <summary>
        ///     Installed: the setup class entry names a service and the service is there
        ///     </summary>
        internal bool _IsInstalled()
        {
            string sService = _GetServiceName();
            if (sService == null)
                return false;
            using (RegistryKey xService = Registry.LocalMachine.OpenSubKey(SERVICES + sService))
                return xService != null;
        }

        /// <summary>
        ///     Active: installed and bound to the interface element with the binding enabled
        ///     </summary>
        internal bool _IsActive()
        {
            if (!_IsInstalled())
                return false;
            using (RegistryKey xLinkage = Registry.LocalMachine.OpenSubKey(SERVICES + _GetServiceName() + @"\Linkage"))
                return _Contains(_ReadBind(xLinkage));
        }

        /// <summary>
        ///     Bound to the interface element, with the binding enabled or disabled
        ///     </summary>
        internal bool _IsBound()
        {
            if (!_IsInstalled())
                return false;
            using (RegistryKey xLinkage = Registry.LocalMachine.OpenSubKey(SERVICES + _GetServiceName() + @"\Linkage"))
            using (RegistryKey xDisabled = Registry.LocalMachine.OpenSubKey(SERVICES + _GetServiceName() + @"\Linkage\Disabled"))
                return _Contains(_ReadBind(xLinkage)) || _Contains(_ReadBind(xDisabled));
        }

        /// <summary>
        ///     Enables or disables the binding: moves it between the Bind lists of Linkage and
        ///     Linkage\Disabled
        ///     </summary>
        private void _SetActive(bool bActive)
        {
            if (!_IsInstalled() || _IsActive() == bActive)
                return;
            string sLinkage = SERVICES + _GetServiceName() + @"\Linkage";
            using (RegistryKey xFrom = Registry.LocalMachine.CreateSubKey(bActive ? sLinkage + @"\Disabled" : sLinkage))
            using (RegistryKey xTo = Registry.LocalMachine.CreateSubKey(bActive ? sLinkage : sLinkage + @"\Disabled"))
            {
                List<string> lFrom = _ReadBind(xFrom);
                lFrom.RemoveAll(s => String.Equals(s, _BindingName(), StringComparison.OrdinalIgnoreCase));
                List<string> lTo = _ReadBind(xTo);
                lTo.Add(_BindingName());
                xFrom.SetValue("Bind", lFrom.ToArray(), RegistryValueKind.MultiString);
                xTo.SetValue("Bind", lTo.ToArray(), RegistryValueKind.MultiString);
            }
        }
        #endregion
    }
}
