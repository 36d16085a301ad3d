using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;

namespace Jalrono.Net.Network
{
    /// <summary>
    /// One network interface card: its addresses through System.Net.NetworkInformation, the advanced
    /// properties of its driver (jumbo packet) and the filter drivers bound to it through the
    /// registry, written back through netsh and the registry.
    /// </summary>
    public partial class NIC
    {
        #region Members
        /// <summary>Device setup class of network adapters: one subkey per card driver instance.</summary>
        internal const string CLASS_NET = @"SYSTEM\CurrentControlSet\Control\Class\{4D36E972-E325-11CE-BFC1-08002BE10318}";
        /// <summary>Standardized keyword of the jumbo packet advanced property.</summary>
        private const string JUMBO_KEYWORD = "*JumboPacket";
        private const string FRAMESIZE_NOT_SUPPORTED = "FrameSize not supported";

        private NetworkInterface m_xNI;
        #endregion

        #region Constructor
        public NIC(NetworkInterface xNI)
        {
            m_xNI = xNI;
        }
        #endregion

        #region Properties
        /// <summary>
        /// All unicast addresses of the card
        /// </summary>
        public IPAddress[] IpAddresses
        {
            get
            {
                UnicastIPAddressInformationCollection xUni = m_xNI.GetIPProperties().UnicastAddresses;
                IPAddress[] aIP = new IPAddress[xUni.Count];
                for (int i = 0; i < aIP.Length; i++)
                    aIP[i] = xUni[i].Address;
                return aIP;
            }
        }

        /// <summary>
        /// Subnet masks; Subnets[i] belongs to IpAddresses[i]
        /// </summary>
        public IPAddress[] Subnets
        {
            get
            {
                UnicastIPAddressInformationCollection xUni = m_xNI.GetIPProperties().UnicastAddresses;
                IPAddress[] aMask = new IPAddress[xUni.Count];
                for (int i = 0; i < aMask.Length; i++)
                    aMask[i] = xUni[i].IPv4Mask ?? IPAddress.Any;
                return aMask;
            }
        }

        public IPAddress[] Gateways
        {
            get
            {
                GatewayIPAddressInformationCollection xGw = m_xNI.GetIPProperties().GatewayAddresses;
                IPAddress[] aGw = new IPAddress[xGw.Count];
                for (int i = 0; i < aGw.Length; i++)
                    aGw[i] = xGw[i].Address;
                return aGw;
            }
        }

        public bool IsDhcp
        {
            get
            {
                IPv4InterfaceProperties xV4 = m_xNI.GetIPProperties().GetIPv4Properties();
                return xV4 != null && xV4.IsDhcpEnabled;
            }
        }

        /// <summary>
        /// Hardware address as 12 hex digits without separators
        /// </summary>
        public string MacAddress
        {
            get { return m_xNI.GetPhysicalAddress().ToString(); }
        }

        public string Description
        {
            get { return m_xNI.Description; }
        }

        public bool IsCableConnected
        {
            get { return m_xNI.OperationalStatus == OperationalStatus.Up; }
        }
        #endregion

        #region Frame size
        /// <summary>
        /// Frame sizes the card driver offers (the texts of its jumbo packet property), in ascending
        /// order; entry 0 is "FrameSize not supported" when the driver has no such property.
        /// </summary>
        public List<string> GetAvailableFrameSizes()
        {
            List<string> lSizes = new List<string>();
            foreach (KeyValuePair<string, string> xSize in _GetFrameSizeEnum())
                lSizes.Add(xSize.Value);
            if (lSizes.Count == 0)
                lSizes.Add(FRAMESIZE_NOT_SUPPORTED);
            return lSizes;
        }

        /// <summary>
        /// Text of the driver's current jumbo packet value (its default when none is set yet)
        /// </summary>
        public string GetCurrentFrameSize()
        {
            using (RegistryKey xDriver = _OpenDriverKey(false))
            {
                if (xDriver == null)
                    return FRAMESIZE_NOT_SUPPORTED;
                string sValue = xDriver.GetValue(JUMBO_KEYWORD) as string;
                if (sValue == null)
                    using (RegistryKey xParam = xDriver.OpenSubKey(@"Ndi\Params\" + JUMBO_KEYWORD))
                        sValue = xParam == null ? null : xParam.GetValue("default") as string;
                foreach (KeyValuePair<string, string> xSize in _GetFrameSizeEnum())
                    if (xSize.Key == sValue)
                        return xSize.Value;
                return sValue ?? FRAMESIZE_NOT_SUPPORTED;
            }
        }

        /// <summary>
        /// Stores the frame size with the given text as the driver's jumbo packet value and restarts
        /// the card so the driver takes it. A text the driver does not offer changes nothing.
        /// </summary>
        public void SetFrameSize(string sFrameSize)
        {
            string sValue = null;
            foreach (KeyValuePair<string, string> xSize in _GetFrameSizeEnum())
                if (xSize.Value == sFrameSize)
                    sValue = xSize.Key;
            if (sValue == null || GetCurrentFrameSize() == sFrameSize)
                return;

            using (RegistryKey xDriver = _OpenDriverKey(true))
                xDriver.SetValue(JUMBO_KEYWORD, sValue, RegistryValueKind.String);

            _Netsh("interface set interface name=\"" + m_xNI.Name + "\" admin=disabled");
            _Netsh("interface set interface name=\"" + m_xNI.Name + "\" admin=enabled");
            _Refresh();
        }

        /// <summary>
        /// Value names and texts of the jumbo packet enumeration, ascending by value
        /// </summary>
        private List<KeyValuePair<string, string>> _GetFrameSizeEnum()
        {
            List<KeyValuePair<string, string>> lEnum = new List<KeyValuePair<string, string>>();
            using (RegistryKey xDriver = _OpenDriverKey(false))
            {
                if (xDriver == null)
                    return lEnum;
                using (RegistryKey xEnum = xDriver.OpenSubKey(@"Ndi\Params\" + JUMBO_KEYWORD + @"\enum"))
                {
                    if (xEnum == null)
                        return lEnum;
                    foreach (string sName in xEnum.GetValueNames())
                        lEnum.Add(new KeyValuePair<string, string>(sName, xEnum.GetValue(sName) as string ?? sName));
                }
            }
            lEnum.Sort((a, b) =>
            {
                long la, lb;
                if (long.TryParse(a.Key, out la) && long.TryParse(b.Key, out lb))
                    return la.CompareTo(lb);
                return string.CompareOrdinal(a.Key, b.Key);
            });
            return lEnum;
        }

        /// <summary>
        /// Opens the card driver's instance key, the one whose NetCfgInstanceId is the card's Id;
        /// null when the card has none
        /// </summary>
        private RegistryKey _OpenDriverKey(bool bWritable)
        {
            using (RegistryKey xClass = Registry.LocalMachine.OpenSubKey(CLASS_NET))
            {
                if (xClass == null)
                    return null;
                foreach (string sSub in xClass.GetSubKeyNames())
                {
                    RegistryKey xKey;
                    try
                    {
                        xKey = xClass.OpenSubKey(sSub, bWritable);
                    }
                    catch (System.Security.SecurityException)
                    {
                        continue;
                    }
                    if (xKey == null)
                        continue;
                    if (String.Equals(xKey.GetValue("NetCfgInstanceId") as string, m_xNI.Id, StringComparison.OrdinalIgnoreCase))
                        return xKey;
                    xKey.Close();
                }
            }
            return null;
        }
        #endregion

        #region Address
        /// <summary>
        /// Sets a static address, mask and gateway (0.0.0.0: none) through netsh
        /// </summary>
        public void SetIpAddress(IPAddress ip, IPAddress mask, IPAddress gw)
        {
            string sGateway = (gw == null || gw.Equals(IPAddress.Any)) ? "none" : gw.ToString();
            _Netsh("interface ipv4 set address name=\"" + m_xNI.Name + "\" source=static address=" + ip
                + " mask=" + mask + " gateway=" + sGateway);
            _Refresh();
        }

        /// <summary>
        /// Lets the card get its address from DHCP, through netsh
        /// </summary>
        public void SetDhcp()
        {
            _Netsh("interface ipv4 set address name=\"" + m_xNI.Name + "\" source=dhcp");
            _Refresh();
        }

        /// <summary>
        /// True when both addresses lie in the same subnet under both masks
        /// </summary>
        public static bool IsConfigValid(IPAddress ip1, IPAddress mask1, IPAddress ip2, IPAddress mask2)
        {
            byte[] abIp1 = ip1.GetAddressBytes();
            byte[] abMask1 = mask1.GetAddressBytes();
            byte[] abIp2 = ip2.GetAddressBytes();
            byte[] abMask2 = mask2.GetAddressBytes();
            if (abIp1.Length != abIp2.Length || abMask1.Length != abIp1.Length || abMask2.Length != abIp2.Length)
                return false;
            for (int i = 0; i < abIp1.Length; i++)
            {
                if ((abIp1[i] & abMask1[i]) != (abIp2[i] & abMask1[i]))
                    return false;
                if ((abIp1[i] & abMask2[i]) != (abIp2[i] & abMask2[i]))
                    return false;
            }
            return true;
        }
        #endregion

        #region Filter drivers
        /// <summary>
        /// Filter drivers bound to this card, all or only the active ones, in the same order
        /// </summary>
        public List<FilterDriver> GetFilterDrivers(bool activeOnly)
        {
            List<FilterDriver> lFilters = new List<FilterDriver>();
            foreach (FilterDriver xFilter in FilterDriver._GetInstalled(m_xNI.Id))
                if (xFilter._IsBound() && (!activeOnly || xFilter._IsActive()))
                    lFilters.Add(xFilter);
            return lFilters;
        }

        /// <summary>
        /// Activates the given filter driver on this card and deactivates every other one
        /// </summary>
        public void ActivateExclusive(FilterDriver xFilter)
        {
            List<FilterDriver> lFilters = GetFilterDrivers(false);
            foreach (FilterDriver xOther in lFilters)
                if (xOther.IDName != xFilter.IDName && xOther.Active)
                    xOther.Active = false;
            foreach (FilterDriver xOther in lFilters)
                if (xOther.IDName == xFilter.IDName)
                    xOther.Active = true;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Reads the card again after a change: NetworkInterface holds the state of its enumeration
        /// </summary>
        private void _Refresh()
        {
            foreach (NetworkInterface xNI in NetworkInterface.GetAllNetworkInterfaces())
                if (xNI.Id == m_xNI.Id)
                    m_xNI = xNI;
        }

        private static void _Netsh(string sArguments)
        {
            ProcessStartInfo xInfo = new ProcessStartInfo("netsh", sArguments);
            xInfo.UseShellExecute = false;
            xInfo.CreateNoWindow = true;
            xInfo.RedirectStandardOutput = true;
            xInfo.RedirectStandardError = true;
            using (Process xProc = Process.Start(xInfo))
            {
                string sOut = xProc.StandardOutput.ReadToEnd() + xProc.StandardError.ReadToEnd();
                xProc.WaitForExit();
                if (xProc.ExitCode != 0)
                    throw new Exception("netsh " + sArguments + " failed: " + sOut.Trim());
            }
        }
        #endregion
    }
}
