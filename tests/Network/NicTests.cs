using System.Collections.Generic;
using System.Linq;
using System.Net;
using Jalrono.Net.Network;
using Microsoft.Win32;
using Xunit;

namespace Tests.Network
{
	/// <summary>
	/// NIC and FilterDriver on test cards in a network namespace (see TestCardNamespace), read back
	/// the way the program's update pass does: a fresh NIC from Manager.NICs.
	/// </summary>
	[Collection("Network")]
	public class NicTests : IClassFixture<TestCardNamespace>
	{
		readonly TestCardNamespace m_xNs;

		public NicTests(TestCardNamespace xNs)
		{
			m_xNs = xNs;
			m_xNs.InstallDrivers();
		}

		static NIC Card(string sDescription)
		{
			return Manager.GetInstance().NICs.Single(n => n.Description == sDescription);
		}

		static string[] Names(List<FilterDriver> lFilters)
		{
			return lFilters.Select(f => f.IDName).ToArray();
		}

		[Fact]
		public void AppliedAddressFrameSizeAndFilterReadBack()
		{
			m_xNs.Run(() =>
			{
				NIC xNic = Card(m_xNs.Card);
				Assert.Equal(new[] { "Disabled", "4088 Bytes", "9014 Bytes" }, xNic.GetAvailableFrameSizes());
				Assert.Equal("Disabled", xNic.GetCurrentFrameSize());
				Assert.Equal(new[] { "rx_gevfilter", "rx_capfilter" }, Names(xNic.GetFilterDrivers(true)));

				xNic.SetIpAddress(IPAddress.Parse("10.20.30.40"), IPAddress.Parse("255.255.0.0"), IPAddress.Parse("10.20.0.1"));
				xNic.SetFrameSize("9014 Bytes");
				xNic.ActivateExclusive(xNic.GetFilterDrivers(false)[1]);

				NIC xRead = Card(m_xNs.Card);
				Assert.Equal(IPAddress.Parse("10.20.30.40"), xRead.IpAddresses[0]);
				Assert.Equal(IPAddress.Parse("255.255.0.0"), xRead.Subnets[0]);
				Assert.Equal(new[] { IPAddress.Parse("10.20.0.1") }, xRead.Gateways);
				Assert.Equal("9014 Bytes", xRead.GetCurrentFrameSize());
				Assert.Equal(new[] { "rx_capfilter" }, Names(xRead.GetFilterDrivers(true)));
				// The card restart kept address and gateway, and is up again with the driver's frame.
				Assert.True(xRead.IsCableConnected);
				Assert.Equal(9000, System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
					.Single(n => n.Name == m_xNs.Card).GetIPProperties().GetIPv4Properties().Mtu);
				Assert.Matches("^[0-9A-F]{12}$", xRead.MacAddress);
			});
		}

		[Fact]
		public void ActivateExclusiveLeavesExactlyOneFilterActive()
		{
			m_xNs.Run(() =>
			{
				NIC xNic = Card(m_xNs.Card);
				List<FilterDriver> lAll = xNic.GetFilterDrivers(false);
				Assert.Equal(2, xNic.GetFilterDrivers(true).Count);
				xNic.ActivateExclusive(lAll[0]);
				Assert.Equal(new[] { "rx_gevfilter" }, Names(xNic.GetFilterDrivers(true)));
				// Exclusive again with the other one: still one, and both remain bound to the card.
				xNic.ActivateExclusive(lAll[1]);
				Assert.Equal(new[] { "rx_capfilter" }, Names(xNic.GetFilterDrivers(true)));
				Assert.Equal(new[] { "rx_gevfilter", "rx_capfilter" }, Names(xNic.GetFilterDrivers(false)));
			});
		}

		[Fact]
		public void DeactivatingEveryActiveFilterLeavesNoneActive()
		{
			// What the apply does for an empty pending filter list: Active = false on each active one.
			m_xNs.Run(() =>
			{
				NIC xNic = Card(m_xNs.Card);
				foreach (FilterDriver xFilter in xNic.GetFilterDrivers(true))
					xFilter.Active = false;
				NIC xRead = Card(m_xNs.Card);
				Assert.Empty(xRead.GetFilterDrivers(true));
				Assert.Equal(2, xRead.GetFilterDrivers(false).Count);
				Assert.All(xRead.GetFilterDrivers(false), f => Assert.True(f.Installed));
				// Filters are per card: the other card's binding stays active.
				Assert.Equal(new[] { "rx_gevfilter" }, Names(Card(m_xNs.PlainCard).GetFilterDrivers(true)));
			});
		}

		[Fact]
		public void CardWithoutJumboPacketReportsFrameSizeNotSupported()
		{
			m_xNs.Run(() =>
			{
				NIC xNic = Card(m_xNs.PlainCard);
				Assert.Equal("FrameSize not supported", xNic.GetAvailableFrameSizes()[0]);
				// The apply passes the marker on as pending frame size: nothing changes, no restart.
				xNic.SetFrameSize("FrameSize not supported");
				Assert.Equal(new[] { "FrameSize not supported" }, Card(m_xNs.PlainCard).GetAvailableFrameSizes());
			});
		}

		[Fact]
		public void RejectedAddressThrowsAndKeepsTheCardsAddress()
		{
			m_xNs.Run(() =>
			{
				NIC xNic = Card(m_xNs.PlainCard);
				Assert.ThrowsAny<System.Exception>(() => xNic.SetIpAddress(IPAddress.Any, IPAddress.Any, IPAddress.Any));
				Assert.Equal(IPAddress.Parse("192.168.151.2"), Card(m_xNs.PlainCard).IpAddresses[0]);
			});
		}
	}

	/// <summary>Rules needing no test card; in the same collection, as they write the registry too.</summary>
	[Collection("Network")]
	public class NicRuleTests
	{
		[Theory]
		[InlineData("192.168.1.10", "255.255.255.0", "192.168.1.200", "255.255.255.0", true)]
		[InlineData("192.168.1.10", "255.255.255.0", "192.168.2.10", "255.255.255.0", false)]
		// Same subnet under the wider mask only: invalid, whichever side holds which mask.
		[InlineData("10.0.1.5", "255.255.0.0", "10.0.2.9", "255.255.255.0", false)]
		[InlineData("10.0.1.5", "255.255.0.0", "10.0.1.9", "255.255.255.0", true)]
		public void IsConfigValidGivesTheSameAnswerBothWaysRound(string ip1, string mask1, string ip2, string mask2, bool bValid)
		{
			IPAddress a = IPAddress.Parse(ip1), am = IPAddress.Parse(mask1), b = IPAddress.Parse(ip2), bm = IPAddress.Parse(mask2);
			Assert.Equal(bValid, NIC.IsConfigValid(a, am, b, bm));
			Assert.Equal(bValid, NIC.IsConfigValid(b, bm, a, am));
		}

		[Fact]
		public void FirewallStatusPerProfileFromPolicy()
		{
			const string sLocal = @"SYSTEM\CurrentControlSet\Services\SharedAccess\Parameters\FirewallPolicy\";
			const string sGroup = @"SOFTWARE\Policies\Microsoft\WindowsFirewall\";
			string[] asCreated = { FirstMissing(sLocal + "PublicProfile"), FirstMissing(sGroup + "PublicProfile") };
			try
			{
				foreach (var p in new[] { ("DomainProfile", 1), ("StandardProfile", 0), ("PublicProfile", 0) })
					using (RegistryKey xKey = Registry.LocalMachine.CreateSubKey(sLocal + p.Item1))
						xKey.SetValue("EnableFirewall", p.Item2, RegistryValueKind.DWord);
				// Group policy overrides the local policy of its profile.
				using (RegistryKey xKey = Registry.LocalMachine.CreateSubKey(sGroup + "PublicProfile"))
					xKey.SetValue("EnableFirewall", 1, RegistryValueKind.DWord);

				Manager xManager = Manager.GetInstance();
				Assert.True(xManager.IsFireWallActiveDomain);
				Assert.False(xManager.IsFireWallActiveHome);
				Assert.True(xManager.IsFireWallActivePublic);
			}
			finally
			{
				foreach (string sCreated in asCreated)
					if (sCreated != null)
						Registry.LocalMachine.DeleteSubKeyTree(sCreated, false);
			}
		}

		/// <summary>The first key of the path that does not exist yet, to be removed afterwards</summary>
		static string FirstMissing(string sPath)
		{
			string[] asParts = sPath.Split('\\');
			for (int i = 1; i <= asParts.Length; i++)
				using (RegistryKey xKey = Registry.LocalMachine.OpenSubKey(string.Join("\\", asParts, 0, i)))
					if (xKey == null)
						return string.Join("\\", asParts, 0, i);
			return null;
		}
	}
}
