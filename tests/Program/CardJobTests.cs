/*
 * Runs Form1's card settings path and CardInfo against the cards of a TestCardNamespace, inside
 * its Run so that every read and write reaches only those cards. The constructor rewrites the
 * driver entries before each test, so frame size and filter state start from the same values.
 * Values assigned to a CardInfo stay pending until SetChangedValues writes them, and a fresh
 * CardInfo from Card() shows what actually reached the card.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Jalrono.Net.Network;
using RxCameraNetConfig;
using Tests.Network;
using Xunit;

namespace Tests.Program
{
	/// <summary>
	/// Card settings written from the program, on test cards in a network namespace
	/// (TestCardNamespace): the card group and apply worker of Form1, and CardInfo's pairs.
	/// </summary>
	[Collection("WinForms")]
	public class CardJobTests : IClassFixture<TestCardNamespace>
	{
		readonly TestCardNamespace m_xNs;

		public CardJobTests(TestCardNamespace xNs)
		{
			FormAccess.InitWinForms();
			m_xNs = xNs;
			m_xNs.InstallDrivers();
		}

		CardInfo Card()
		{
			// The NIC is enumerated anew on every call, so the returned values come from the card
			// and not from an earlier object.
			return new CardInfo(Manager.GetInstance().NICs.Single(n => n.Description == m_xNs.Card));
		}

		[Fact]
		public void AppliedCardGroupValuesAreShownAsReadBackAfterTheUpdatePass()
		{
			m_xNs.Run(() =>
			{
				using (Form1 f = new Form1())
				{
					f.Update(new WorkerArgs());
					TreeNode xNode = f.Tree().Card(m_xNs.Card);
					f.Tree().Select(xNode);
					f.SetIp("netctrl_NicIP", "10.20.30.40");
					f.SetIp("netctrl_NicSub", "255.255.0.0");
					f.SetIp("netctrl_NicGate", "10.20.0.1");
					f.Get<ComboBox>("comboBox_Jumbo").SelectedItem = "9014 Bytes";
					CheckedListBox xFilters = f.Get<CheckedListBox>("rxCheckedListBox_FilterDriver");
					// Only the second filter stays checked, so after the apply and the pass
					// CheckedIndices reads back as just index 1.
					xFilters.SetItemChecked(0, false);
					xFilters.SetItemChecked(1, true);

					// What But_Apply_Click hands the apply worker for a card.
					CardInfo xCard = (CardInfo)xNode.Tag;
					// _UpdateCardFromUI copies the form's values into the CardInfo as pending
					// values, and the apply worker writes them.
					f.Call("_UpdateCardFromUI", xCard);
					WorkerArgs args = f.Apply(new WorkerArgs { sMac = xCard.Mac, cardInfo = xCard, camInfo = null });
					Assert.False(args.bErrorWithString, args.sError);
					f.Update(args);

					TreeNode xNew = f.Tree().Selected;
					Assert.Equal(m_xNs.Card, ((CardInfo)xNew.Tag).Description);
					Assert.Equal("10.20.30.40", f.Ip("netctrl_NicIP"));
					Assert.Equal("255.255.0.0", f.Ip("netctrl_NicSub"));
					Assert.Equal("10.20.0.1", f.Ip("netctrl_NicGate"));
					Assert.Equal("9014 Bytes", f.Get<ComboBox>("comboBox_Jumbo").SelectedItem);
					xFilters = f.Get<CheckedListBox>("rxCheckedListBox_FilterDriver");
					Assert.Equal(new[] { 1 }, xFilters.CheckedIndices.Cast<int>());

					// No size selected, as for a card whose frame size is not listed: it stays.
					f.Get<ComboBox>("comboBox_Jumbo").SelectedIndex = -1;
					xCard = (CardInfo)xNew.Tag;
					f.Call("_UpdateCardFromUI", xCard);
					args = f.Apply(new WorkerArgs { sMac = xCard.Mac, cardInfo = xCard, camInfo = null });
					Assert.False(args.bErrorWithString, args.sError);
					Assert.Equal("9014 Bytes", xCard.CurrFramesize);
				}
			});
		}

		[Fact]
		public void PendingValuesReachTheCardOnlyThroughSetChangedValues()
		{
			m_xNs.Run(() =>
			{
				CardInfo xCard = Card();
				IPAddress xOld = xCard.IP;
				// Picks an address that differs from the current one in either case, so the later
				// write is a real change.
				IPAddress xNew = IPAddress.Parse(xOld.ToString() == "192.168.150.9" ? "192.168.150.10" : "192.168.150.9");
				xCard.IP = xNew;
				// The assignment stays pending: the getter still reports the card's address until
				// SetChangedValues runs.
				Assert.Equal(xOld, xCard.IP);

				// SyncValues drops the edit: nothing differs, nothing is written.
				xCard.SyncValues();
				xCard.SetChangedValues();
				Assert.Equal(xOld, Card().IP);

				xCard.IP = xNew;
				xCard.Subnet = IPAddress.Parse("255.255.255.0");
				xCard.Gateway = IPAddress.Parse("192.168.150.1");
				xCard.SetChangedValues();
				Assert.Equal(xNew, xCard.IP);
				Assert.Equal(xNew, Card().IP);
				Assert.Equal("Disabled", xCard.CurrFramesize);
			});
		}

		[Fact]
		public void EmptyPendingFilterListTurnsFiltersOffAndNullFrameSizeLeavesIt()
		{
			m_xNs.Run(() =>
			{
				CardInfo xCard = Card();
				xCard.CurrFramesize = "4088 Bytes";
				// Writing only the frame size also applies the pending filters, which leaves the
				// first one active exclusively.
				xCard.SetChangedValues();
				// Any write applies the pending filters too: the first one, exclusively.
				Assert.Equal(new[] { xCard.AllFilters[0].Description }, xCard.ActiveFilters.Select(d => d.Description));

				xCard.ActiveFilters = new List<FilterDriver>();
				xCard.CurrFramesize = null;
				// An empty pending list turns every active filter off, and a null frame size
				// writes none, so 4088 Bytes remains and both filters stay listed in AllFilters.
				xCard.SetChangedValues();

				CardInfo xRead = Card();
				Assert.Empty(xRead.ActiveFilters);
				Assert.Equal(2, xRead.AllFilters.Count);
				Assert.Equal("4088 Bytes", xRead.CurrFramesize);
			});
		}
	}
}
