// Stand-in for a network card driver's installation on Windows: writes into Mono's registry
// (/etc/mono/registry) the entries such an installation leaves for one card, keyed to the card's
// interface Id (its name here), which Jalrono.Net.Network.NIC / FilterDriver read:
//   Control\Class\{4D36E972-...}\NNNN      the card driver instance: NetCfgInstanceId = card,
//                                           DriverDesc, *JumboPacket (current value) and
//                                           Ndi\Params\*JumboPacket (enum of frame sizes, default)
//   Control\Class\{4D36E974-...}\NNNN      each filter driver: ComponentId, DriverDesc, Ndi\Service
//   Services\<service>\Linkage (Bind)      the filter's binding to \Device\<card>, enabled
// Run:  csharp -s stubs/testcard/registry.cs <card> [jumbo|nojumbo] [filters 0..2]
//       csharp -s stubs/testcard/registry.cs --remove <card>
using Microsoft.Win32;

static class TestCardRegistry
{
    const string CLASS_NET = @"SYSTEM\CurrentControlSet\Control\Class\{4D36E972-E325-11CE-BFC1-08002BE10318}";
    const string CLASS_NETSERVICE = @"SYSTEM\CurrentControlSet\Control\Class\{4D36E974-E325-11CE-BFC1-08002BE10318}";
    const string SERVICES = @"SYSTEM\CurrentControlSet\Services\";
    static readonly string[][] FILTERS = {
        new[] { "rx_gevfilter", "Test GigE Vision Filter Driver", "rxgevflt", "{6A0D9C7E-1F2B-4C3D-8E4F-5A6B7C8D9E01}" },
        new[] { "rx_capfilter", "Test Capture Filter Driver", "rxcapflt", "{6A0D9C7E-1F2B-4C3D-8E4F-5A6B7C8D9E02}" } };

    static string NextInstance(RegistryKey xClass)
    {
        for (int i = 0; ; i++)
            using (RegistryKey xKey = xClass.OpenSubKey(i.ToString("0000")))
                if (xKey == null)
                    return i.ToString("0000");
    }

    static void RemoveCard(string sCard)
    {
        using (RegistryKey xClass = Registry.LocalMachine.CreateSubKey(CLASS_NET))
            foreach (string sSub in xClass.GetSubKeyNames())
            {
                string sId;
                using (RegistryKey xKey = xClass.OpenSubKey(sSub))
                    sId = xKey.GetValue("NetCfgInstanceId") as string;
                if (string.Equals(sId, sCard, System.StringComparison.OrdinalIgnoreCase))
                    xClass.DeleteSubKeyTree(sSub);
            }
        // Unbind the filters from the card; a filter bound to no card any more is uninstalled.
        using (RegistryKey xClass = Registry.LocalMachine.CreateSubKey(CLASS_NETSERVICE))
            foreach (string sSub in xClass.GetSubKeyNames())
            {
                string sService;
                using (RegistryKey xNdi = xClass.OpenSubKey(sSub + @"\Ndi"))
                    sService = xNdi == null ? null : xNdi.GetValue("Service") as string;
                if (sService == null || System.Array.FindIndex(FILTERS, f => f[2] == sService) < 0)
                    continue;
                int iLeft = 0;
                foreach (string sLinkage in new[] { @"\Linkage", @"\Linkage\Disabled" })
                    using (RegistryKey xLink = Registry.LocalMachine.CreateSubKey(SERVICES + sService + sLinkage))
                    {
                        List<string> lBind = new List<string>((xLink.GetValue("Bind") as string[]) ?? new string[0]);
                        lBind.RemoveAll(s => string.Equals(s, @"\Device\" + sCard, System.StringComparison.OrdinalIgnoreCase));
                        xLink.SetValue("Bind", lBind.ToArray(), RegistryValueKind.MultiString);
                        iLeft += lBind.Count;
                    }
                if (iLeft == 0)
                {
                    xClass.DeleteSubKeyTree(sSub);
                    Registry.LocalMachine.DeleteSubKeyTree(SERVICES + sService);
                }
            }
    }

    /// <summary>
    /// On Windows these keys are written by the system's network setup when a card or filter driver
    /// is installed. Here they are set directly, and only with the values listed at the top.
    /// </summary>
    static void InstallCard(string sCard, bool bJumbo, int iFilters)
    {
        RemoveCard(sCard);
        using (RegistryKey xClass = Registry.LocalMachine.CreateSubKey(CLASS_NET))
        using (RegistryKey xCard = xClass.CreateSubKey(NextInstance(xClass)))
        {
            xCard.SetValue("NetCfgInstanceId", sCard);
            xCard.SetValue("DriverDesc", "Test Ethernet Adapter " + sCard);
            xCard.SetValue("ComponentId", "rx_testcard");
            if (bJumbo)
            {
                xCard.SetValue("*JumboPacket", "1514");
                using (RegistryKey xParam = xCard.CreateSubKey(@"Ndi\Params\*JumboPacket"))
                {
                    xParam.SetValue("ParamDesc", "Jumbo Packet");
                    xParam.SetValue("type", "enum");
                    xParam.SetValue("default", "1514");
                    using (RegistryKey xEnum = xParam.CreateSubKey("enum"))
                    {
                        xEnum.SetValue("1514", "Disabled");
                        xEnum.SetValue("4088", "4088 Bytes");
                        xEnum.SetValue("9014", "9014 Bytes");
                    }
                }
            }
        }
        for (int i = 0; i < iFilters && i < FILTERS.Length; i++)
        {
            string[] f = FILTERS[i];
            using (RegistryKey xClass = Registry.LocalMachine.CreateSubKey(CLASS_NETSERVICE))
            {
                bool bInstalled = false;
                foreach (string sSub in xClass.GetSubKeyNames())
                    using (RegistryKey xKey = xClass.OpenSubKey(sSub))
                        bInstalled |= (xKey.GetValue("ComponentId") as string) == f[0];
                if (!bInstalled)
                    using (RegistryKey xFilter = xClass.CreateSubKey(NextInstance(xClass)))
                    {
                        xFilter.SetValue("ComponentId", f[0]);
                        xFilter.SetValue("DriverDesc", f[1]);
                        xFilter.SetValue("NetCfgInstanceId", f[3]);
                        using (RegistryKey xNdi = xFilter.CreateSubKey("Ndi"))
                        {
                            xNdi.SetValue("Service", f[2]);
                            xNdi.SetValue("FilterClass", "custom");
                        }
                    }
            }
            using (RegistryKey xService = Registry.LocalMachine.CreateSubKey(SERVICES + f[2]))
            {
                xService.SetValue("DisplayName", f[1]);
                xService.SetValue("Type", 1, RegistryValueKind.DWord);
                xService.SetValue("Start", 1, RegistryValueKind.DWord);
                using (RegistryKey xLink = xService.CreateSubKey("Linkage"))
                {
                    List<string> lBind = new List<string>((xLink.GetValue("Bind") as string[]) ?? new string[0]);
                    lBind.Add(@"\Device\" + sCard);
                    xLink.SetValue("Bind", lBind.ToArray(), RegistryValueKind.MultiString);
                }
            }
        }
    }

    public static void Main(string[] Args)
    {
        if (Args.Length >= 2 && Args[0] == "--remove")
            RemoveCard(Args[1]);
        else if (Args.Length >= 1)
            InstallCard(Args[0], Args.Length < 2 || Args[1] != "nojumbo", Args.Length < 3 ? 2 : int.Parse(Args[2]));
        else
            System.Console.Error.WriteLine("usage: csharp -s registry.cs <card> [jumbo|nojumbo] [filters 0..2] | --remove <card>");
    }
}

TestCardRegistry.Main(Args);
