/*
 * One camera as the program shows it: the values read from its device when the update pass found
 * it, and the network card it is reached through. IP, Subnet and Gateway take the edited values
 * that the apply worker then writes to the device (Handle).
 */
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using Jalrono.Camera.Net;
using Jalrono.InteropNet.Runtime30;
using Jalrono.Net.Network;

class CamInfo
{
    Device m_Device;
    IPAddress m_IP;
    IPAddress m_Subnet;
    IPAddress m_Gateway;
    PhysicalAddress m_Mac;
    EThreeState m_eDhcp;
    NIC m_NIC;

    /// <summary>
    /// Reads the camera's network settings from the device and picks, among the cards, the one
    /// whose MAC the device names as the card it is reached through (NIC stays null when none is).
    /// </summary>
    public CamInfo(Device device, IEnumerable<NIC> nics)
    {
        m_Device = device;

        EThreeState ePersistent = EThreeState.Unknown;
        m_eDhcp = EThreeState.Unknown;
        m_Device.GetNetworkSettings(ref m_IP, ref m_Subnet, ref m_Gateway, ref m_eDhcp, ref ePersistent, ref m_Mac);

        IPAddress adapterIp = null;
        IPAddress adapterSubnet = null;
        PhysicalAddress adapterMac = null;
        m_Device.GetAdapterNetworkSettings(ref adapterIp, ref adapterSubnet, ref adapterMac);
        foreach (NIC nic in nics)
        {
            if (nic.MacAddress == adapterMac.ToString())
            {
                m_NIC = nic;
                break;
            }
        }
    }

    public Device Handle
    {
        get { return m_Device; }
    }

    public IPAddress IP
    {
        get { return m_IP; }
        set { m_IP = value; }
    }
    public IPAddress Subnet
    {
        get { return m_Subnet; }
        set { m_Subnet = value; }
    }
    public IPAddress Gateway
    {
        get { return m_Gateway; }
        set { m_Gateway = value; }
    }

    public PhysicalAddress Mac
    {
        get { return m_Mac; }
    }

    /// <summary>
    /// The camera's MAC as 12 hex digits, the form the update pass reselects by.
    /// </summary>
    public string sMac
    {
        get { return m_Mac == null ? null : m_Mac.ToString(); }
    }

    public NIC NIC
    {
        get { return m_NIC; }
    }

    public string DriverName
    {
        get { return m_Device.DriverName; }
    }

    public EThreeState DhcpState
    {
        get { return m_eDhcp; }
    }
}
