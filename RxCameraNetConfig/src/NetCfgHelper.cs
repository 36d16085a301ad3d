/*
 * Small helpers of the network configuration: administrator check and the IPv4 filter the card
 * values are read through.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;

static class NetCfgHelper
{
    /// <summary>
    /// True when the process runs with administrator rights.
    /// </summary>
    public static bool IsAdmin()
    {
        WindowsIdentity identity = WindowsIdentity.GetCurrent();
        WindowsPrincipal principal = new WindowsPrincipal(identity);
        return principal.IsInRole(WindowsBuiltInRole.Administrator);
    }

    /// <summary>
    /// Keeps the IPv4 addresses of the array, in their order.
    /// </summary>
    public static LinkedList<IPAddress> _filterIPv4(IPAddress[] addresses)
    {
        LinkedList<IPAddress> l_List = new LinkedList<IPAddress>();
        foreach (IPAddress address in addresses)
        {
            if (address != null && address.AddressFamily == AddressFamily.InterNetwork)
                l_List.AddLast(address);
        }
        return l_List;
    }
}
