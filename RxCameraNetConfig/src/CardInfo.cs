/*
 * Keeps each setting of one network card as a pair: a current value read from the card, and a
 * pending value that the property setters change. The constructor reads the card right away
 * through UpdateNicProperties, which ends with SyncValues, so each pending value starts equal to
 * its current one. SetChangedValues writes to the card only when some pair differs, then reads the
 * card again. Mac, Description, IsLinkUp and the two full lists are read-only snapshots taken at
 * each read.
 */
using System.Collections.Generic;
using Jalrono.Net.Network;
using System.Net;

class CardInfo
{
    RxTupel<IPAddress> m_3NicIP;
    RxTupel<IPAddress> m_3NicSub;
    RxTupel<IPAddress> m_3NicGate;
    string m_sNicMac;

    RxTupel<bool> m_3bIsDHCP;

    List<string> m_lAllFrameSizes;
    RxTupel<string> m_3sJumbo;

    List<FilterDriver> m_lAllFilters;
    RxTupel<List<FilterDriver>> m_3lActiveFilters;

    string m_sDescr;

    bool m_bIsLinkUp;

    NIC m_NIC;

    /// <summary>
    /// Every pair and list must exist before UpdateNicProperties runs, because it assigns into
    /// them.
    /// </summary>
    public CardInfo(NIC Nic)
    {
        m_3NicIP = new RxTupel<IPAddress>();
        m_3NicSub = new RxTupel<IPAddress>();
        m_3NicGate = new RxTupel<IPAddress>();
        m_3bIsDHCP = new RxTupel<bool>();
        m_sNicMac = "";

        m_NIC = Nic;

        m_lAllFrameSizes = new List<string>();
        m_3sJumbo = new RxTupel<string>();
        m_lAllFilters = new List<FilterDriver>();
        m_3lActiveFilters = new RxTupel<List<FilterDriver>>();

        UpdateNicProperties();
    }

    /// <summary>
    /// These getters return the value last read from the card; the setters only store a pending
    /// value, which takes effect in SetChangedValues.
    /// </summary>
    public IPAddress IP
    {
        get { return m_3NicIP.currValue; }
        set { m_3NicIP.newValue = value; }
    }
    public IPAddress Subnet
    {
        get { return m_3NicSub.currValue; }
        set { m_3NicSub.newValue = value; }
    }
    public IPAddress Gateway
    {
        get { return m_3NicGate.currValue; }
        set { m_3NicGate.newValue = value; }
    }

    public bool DhcpState
    {
        get{return m_3bIsDHCP.currValue;}
        set{m_3bIsDHCP.newValue = value;}
    }

    public List<string> AllFramesizes
    {
        get { return m_lAllFrameSizes; }
    }
    public string CurrFramesize
    {
        get { return m_3sJumbo.currValue; }
        set { m_3sJumbo.newValue = value; }
    }

    public List<FilterDriver> AllFilters
    {
        get { return m_lAllFilters; }
    }
    public List<FilterDriver> ActiveFilters
    {
        get { return m_3lActiveFilters.currValue; }
        set { m_3lActiveFilters.newValue = value; }
    }

    public string Mac
    {
        get { return m_sNicMac; }
    }

    public string Description
    {
        get { return m_sDescr; }
    }

    public bool IsLinkUp
    {
        get { return m_bIsLinkUp; }
    }

    /// <summary>
    /// Drops pending edits: afterwards both sides of each pair hold the same object, so
    /// SetChangedValues finds no change.
    /// </summary>
    public void SyncValues()
    {
        m_3NicIP.newValue = m_3NicIP.currValue;
        m_3NicSub.newValue = m_3NicSub.currValue;
        m_3NicGate.newValue = m_3NicGate.currValue;

        m_3bIsDHCP.newValue = m_3bIsDHCP.currValue;

        m_3sJumbo.newValue = m_3sJumbo.currValue;

        m_3lActiveFilters.newValue = m_3lActiveFilters.currValue;
    }

    public void SetChangedValues()
    {
        // A pair counts as changed when its two values are unequal by !=; for IPAddress and the
        // filter list that compares the objects held, so a setter given a new object counts as a
        // change. One changed pair writes filters and frame size together, and the address as
        // below.
        if (m_3NicIP.currValue != m_3NicIP.newValue
            || m_3NicSub.currValue != m_3NicSub.newValue
            || m_3NicGate.currValue != m_3NicGate.newValue
            || m_3bIsDHCP.currValue != m_3bIsDHCP.newValue
            || m_3sJumbo.currValue != m_3sJumbo.newValue
            || m_3lActiveFilters.currValue != m_3lActiveFilters.newValue)
        {
            /* apply new values */
            if (m_3NicGate.newValue == null)
            {
                m_3NicGate.newValue = new IPAddress(0);
            }
            // A card to be on DHCP is switched to it, or keeps it while its address is unedited;
            // otherwise the pending address is written as a static one.
            if (m_3bIsDHCP.newValue && !m_3bIsDHCP.currValue)
            {
                m_NIC.SetDhcp();
            }
            else if (!m_3bIsDHCP.newValue || !Equals(m_3NicIP.newValue, m_3NicIP.currValue)
                || !Equals(m_3NicSub.newValue, m_3NicSub.currValue) || !Equals(m_3NicGate.newValue, m_3NicGate.currValue))
            {
                m_NIC.SetIpAddress(m_3NicIP.newValue, m_3NicSub.newValue, m_3NicGate.newValue);
            }

            // Only the first pending filter is used, and it is activated exclusively. An empty
            // pending list, or one that starts with null, instead turns off every filter active at
            // the last read. The pending list itself must not be null.
            if (m_3lActiveFilters.newValue.Count != 0 && m_3lActiveFilters.newValue[0] != null)
            {
                m_NIC.ActivateExclusive(m_3lActiveFilters.newValue[0]);
            }
            else
            {
                foreach (FilterDriver filter in m_3lActiveFilters.currValue)
                {
                    filter.Active = false;
                }
            }

            // A null pending frame size leaves the card's frame size as it is.
            if (m_3sJumbo.newValue != null)
            {
                m_NIC.SetFrameSize(m_3sJumbo.newValue);
            }

            // Reading back makes the current values show what the card accepted, and resyncs the
            // pending ones.
            UpdateNicProperties();
        }
    }

    public void UpdateNicProperties()
    {
        LinkedList<IPAddress> l_ListIP = NetCfgHelper._filterIPv4(m_NIC.IpAddresses);
        LinkedList<IPAddress> l_ListSub = NetCfgHelper._filterIPv4(m_NIC.Subnets);
        LinkedList<IPAddress> l_ListGate = NetCfgHelper._filterIPv4(m_NIC.Gateways);

        // Only the first entry of each list is kept; an empty list gives 0.0.0.0.
        if (l_ListIP.First != null)
        {
            m_3NicIP.currValue = l_ListIP.First.Value;
        }
        else
        {
            m_3NicIP.currValue = IPAddress.Parse("000.000.000.000");
        }

        if (l_ListSub.First != null)
        {
            m_3NicSub.currValue = l_ListSub.First.Value;
        }
        else
        {
            m_3NicSub.currValue = IPAddress.Parse("000.000.000.000");
        }

        if (l_ListGate.First != null)
        {
            m_3NicGate.currValue = l_ListGate.First.Value;
        }
        else
        {
            m_3NicGate.currValue = IPAddress.Parse("000.000.000.000");
        }

        m_3bIsDHCP.currValue = m_NIC.IsDhcp;

        List<string> l_AllFrames = m_NIC.GetAvailableFrameSizes();
        m_lAllFrameSizes = l_AllFrames;
        // The list needs at least one entry. When the first entry is the "FrameSize not supported"
        // marker, that marker becomes the current frame size and the card is not queried.
        if (l_AllFrames[0] != "FrameSize not supported")
            m_3sJumbo.currValue = m_NIC.GetCurrentFrameSize();
        else
            m_3sJumbo.currValue = m_lAllFrameSizes[0];

        m_sNicMac = m_NIC.MacAddress;

        m_lAllFilters = m_NIC.GetFilterDrivers(false);
        m_3lActiveFilters.currValue = m_NIC.GetFilterDrivers(true);

        m_sDescr = m_NIC.Description;

        m_bIsLinkUp = m_NIC.IsCableConnected;

        // Runs last, so no earlier edit survives a read.
        SyncValues();
    }
}
