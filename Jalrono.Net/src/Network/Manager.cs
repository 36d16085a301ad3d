using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Security.Principal;

namespace Jalrono.Net.Network
{
    public partial class Manager
    {
        private static Manager sm_xInstance;

        #region Constructor / Destructor

        static Manager()
        {
        }

        private Manager()
        { }

        public static Manager GetInstance()
        {

            if (sm_xInstance == null)
            {
                sm_xInstance = new Manager();
                return sm_xInstance;
            }

            return sm_xInstance;
        }

        #endregion

        /// <summary>
        /// Returns list of network int. cards and their info.
        /// </summary>
        public List<NIC> NICs
        {
            get
            {
                List<NIC> xList = new List<NIC>();

                NetworkInterface[] oNI = NetworkInterface.GetAllNetworkInterfaces();

                foreach (NetworkInterface xNI in oNI)
                    if (xNI.NetworkInterfaceType == NetworkInterfaceType.Ethernet || xNI.NetworkInterfaceType == NetworkInterfaceType.GigabitEthernet)
                        if (!String.IsNullOrEmpty(xNI.Id) && xNI.GetIPProperties().UnicastAddresses.Count > 0)
                            xList.Add(new NIC(xNI));
                
                return xList;
            }
        }

        

        /// <summary>
        /// FireWall enabled and in effect for domain network userr is part of?
        /// </summary>
        public bool IsFireWallActiveDomain { get { return _Firewall_Status(1); } }
        /// <summary>
        /// FireWall enabled and in effect for home networks?
        /// </summary>
        public bool IsFireWallActiveHome { get { return _Firewall_Status(2); } }
        /// <summary>
        /// FireWall enabled and in effect for public networks?
        /// </summary>
        public bool IsFireWallActivePublic { get { return _Firewall_Status(4); } }

        /// <summary>
        /// Firewall state of one profile (1 domain, 2 private/home, 4 public) from the firewall
        /// policy in the registry: group policy where it sets one, else the local policy.
        /// </summary>
        private bool _Firewall_Status(int profile)
        {
            string sProfile;
            switch (profile)
            {
                case 1: sProfile = "DomainProfile"; break;
                case 2: sProfile = "StandardProfile"; break;
                case 4: sProfile = "PublicProfile"; break;
                default: throw new ArgumentOutOfRangeException("profile");
            }
            string[] asPolicies = {
                @"SOFTWARE\Policies\Microsoft\WindowsFirewall\" + sProfile,
                @"SYSTEM\CurrentControlSet\Services\SharedAccess\Parameters\FirewallPolicy\" + sProfile };
            foreach (string sPolicy in asPolicies)
                using (RegistryKey xKey = Registry.LocalMachine.OpenSubKey(sPolicy))
                {
                    object oEnabled = xKey == null ? null : xKey.GetValue("EnableFirewall");
                    if (oEnabled is int)
                        return (int)oEnabled != 0;
                }
            return false;
        }
    }
}
