/*
 * Tests that drive Form1 and Progress through the FormAccess reflection helpers and check the
 * controls against the cards reported by Manager.GetInstance(). Most tests hand a static body to
 * InOwnDomain, which runs it in a fresh application domain. Inside that domain, Started shows the
 * form and pumps messages until the start's update pass has replaced the wait picture with the
 * tree. The status-line and progress tests instead run in the test's own domain without showing a
 * window.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalrono.Net;
using Jalrono.Net.Network;
using RxCameraNetConfig;
using Xunit;

namespace Tests.Program
{
	/// <summary>
	/// The program's start and its read-only jobs on this machine's cards: the window and its update
	/// pass, selecting a card, refresh, reset, status lines, close, the progress dialog.
	/// </summary>
	[Collection("WinForms")]
	public class StartTests
	{
		/// <summary>
		/// Runs a test body in an application domain of its own: Mono's WinForms keeps its message
		/// handling per domain, and a message loop ended elsewhere (Application.Exit, a window
		/// thread's end) stops it for the whole domain.
		/// Each domain's WinForms installs its own X error handler, and Xlib has one per process:
		/// once the domain is unloaded, the next X error would call into it and crash the process,
		/// so this domain's handler is installed again.
		/// </summary>
		static void InOwnDomain(CrossAppDomainDelegate xBody)
		{
			// This makes the display connection in the current domain before any other domain is
			// created.
			FormAccess.InitWinForms();
			// Copying the current setup lets the new domain find the test and program assemblies
			// in the same base directory.
			AppDomain xDomain = AppDomain.CreateDomain("Program", null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				// The bodies are static methods, so no state of this test object is needed inside
				// the other domain.
				xDomain.DoCallBack(xBody);
			}
			finally
			{
				// The unload sits in finally, so it also runs when the body fails; the error
				// handler is restored only after the domain is gone.
				AppDomain.Unload(xDomain);
				Type xX11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
				const System.Reflection.BindingFlags Static = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic;
				// This reads this domain's static ErrorHandler delegate and passes it back to
				// XSetErrorHandler.
				xX11.GetMethod("XSetErrorHandler", Static).Invoke(null, new[] { xX11.GetField("ErrorHandler", Static).GetValue(null) });
			}
		}

		static Form1 Started()
		{
			Form1 f = new Form1();
			f.Show();
			// With the default 60-second time-out, a pass that never finishes makes this assertion
			// fail with the message below.
			Assert.True(FormAccess.Pump(() => f.Get<TreeView>("rxTreeView1").Visible && !f.Get<PictureBox>("pictureBox1").Visible),
				"the update pass did not end the wait view");
			return f;
		}

		[Fact]
		public void StartListsTheCardsWithTheirLinkIcons()
		{
			InOwnDomain(StartListsTheCardsWithTheirLinkIconsBody);
		}

		static void StartListsTheCardsWithTheirLinkIconsBody()
		{
			using (Form1 f = Started())
			{
				NIC[] aNics = Manager.GetInstance().NICs.ToArray();
				RxNodes xTree = f.Tree();
				// The tree must list the cards in the same order as the manager's NICs, compared
				// by their description text.
				Assert.Equal(aNics.Select(n => n.Description), xTree.Nodes.Cast<TreeNode>().Select(n => n.Text));
				foreach (NIC xNic in aNics)
					Assert.Equal(xNic.IsCableConnected ? "beta_networking_connect_16.png" : "beta_networking_disconnect_16.png",
						xTree.Card(xNic.Description).ImageKey);
				// The designer's image list holds the four keys the tree uses.
				Assert.Equal(new[] { "beta_general_check_mark_16.png", "beta_networking_connect_16.png",
					"beta_networking_disconnect_16.png", "beta_networking_urgent_16.png" },
					f.Get<ImageList>("imageList1").Images.Keys.Cast<string>());
				Assert.NotNull(f.Icon);
				// The elevate button's text depends on whether the process already has
				// administrator rights.
				Assert.Equal(NetCfgHelper.IsAdmin() ? "Running as Administrator" : "Restart as Administrator",
					f.Get<Button>("but_Elevate").Text);
			}
		}

		[Fact]
		public void SelectingACardFillsTheCardGroupAndApplyWaitsForAnEdit()
		{
			InOwnDomain(SelectingACardFillsTheCardGroupAndApplyWaitsForAnEditBody);
		}

		static void SelectingACardFillsTheCardGroupAndApplyWaitsForAnEditBody()
		{
			using (Form1 f = Started())
			{
				// This requires at least one card; on a machine with none, the index throws.
				TreeNode xNode = f.Tree().Nodes[0];
				CardInfo xCard = (CardInfo)xNode.Tag;
				// Select creates the tree's handle so that AfterSelect fills the card group.
				f.Tree().Select(xNode);

				Assert.Equal(xCard.IP.ToString(), f.Ip("netctrl_NicIP"));
				Assert.Equal(xCard.Subnet.ToString(), f.Ip("netctrl_NicSub"));
				Assert.Equal(xCard.Gateway.ToString(), f.Ip("netctrl_NicGate"));
				// Pairs of the stored MAC are joined with colons, so "001122334455" is expected as
				// "00:11:22:33:44:55".
				Assert.Equal(string.Join(":", Enumerable.Range(0, 6).Select(i => xCard.Mac.Substring(2 * i, 2))),
					f.Get<TextBox>("txt_NicMac").Text);
				ComboBox xJumbo = f.Get<ComboBox>("comboBox_Jumbo");
				Assert.Equal(xCard.AllFramesizes, xJumbo.Items.Cast<string>());
				Assert.Equal(xCard.CurrFramesize, (string)xJumbo.SelectedItem);
				Assert.Equal(xCard.AllFilters.Select(d => d.Description),
					f.Get<CheckedListBox>("rxCheckedListBox_FilterDriver").Items.Cast<string>());
				Button xApply = f.Get<Button>("but_Apply");
				Assert.False(xApply.Enabled);

				// Any edit enables Apply, which was disabled right after the selection.
				f.SetIp("netctrl_NicIP", "10.9.8.7");
				Assert.True(xApply.Enabled);
			}
		}

		[Fact]
		public void ResetShowsTheStoredValuesAgain()
		{
			InOwnDomain(ResetShowsTheStoredValuesAgainBody);
		}

		static void ResetShowsTheStoredValuesAgainBody()
		{
			using (Form1 f = Started())
			{
				TreeNode xNode = f.Tree().Nodes[0];
				f.Tree().Select(xNode);
				f.SetIp("netctrl_NicIP", "10.9.8.7");
				f.SetIp("netctrl_NicGate", "10.9.8.1");

				// The handler is called directly with a null sender, as a click would call it.
				f.Call("But_Reset_MouseClick", null, EventArgs.Empty);

				Assert.Equal(((CardInfo)xNode.Tag).IP.ToString(), f.Ip("netctrl_NicIP"));
				Assert.Equal(((CardInfo)xNode.Tag).Gateway.ToString(), f.Ip("netctrl_NicGate"));
				Assert.False(f.Get<Button>("but_Reset").Enabled);
			}
		}

		[Fact]
		public void RefreshEnumeratesAgainAndKeepsTheSelectedCard()
		{
			InOwnDomain(RefreshEnumeratesAgainAndKeepsTheSelectedCardBody);
		}

		static void RefreshEnumeratesAgainAndKeepsTheSelectedCardBody()
		{
			using (Form1 f = Started())
			{
				// The last card is selected, so keeping the selection means more than falling back
				// to the first node.
				TreeNode xOld = f.Tree().Nodes[f.Tree().Nodes.Count - 1];
				f.Tree().Select(xOld);

				f.Get<ToolStripMenuItem>("refreshToolStripMenuItem").PerformClick();
				Assert.True(FormAccess.Pump(() => f.Get<TreeView>("rxTreeView1").Visible && f.Tree().Selected != null));

				TreeNode xNew = f.Tree().Selected;
				// A new Tag object with the same MAC shows that the cards were enumerated again
				// and that the selection was matched by MAC.
				Assert.NotSame(xOld.Tag, xNew.Tag);
				Assert.Equal(((CardInfo)xOld.Tag).Mac, ((CardInfo)xNew.Tag).Mac);
				Assert.Equal(((CardInfo)xNew.Tag).IP.ToString(), f.Ip("netctrl_NicIP"));
			}
		}

		[Fact]
		public void CameraServerStatusMessagesPrintAsConsoleLines()
		{
			// The form is never shown here, so there is no update pass; the test sets the manager
			// field itself before initialising the camera server.
			using (Form1 f = new Form1())
			{
				TextWriter xOut = Console.Out;
				StringWriter xLines = new StringWriter();
				Console.SetOut(xLines);
				try
				{
					f.Set("m_NetManager", Manager.GetInstance());
					f.Call("_InitCamServer");
					// A Warning with level 2 is expected to print as "WARNING  # ... ... "
					// followed by the source and the text.
					f.OnStatusMessage(EStatusSource.ECG_CameraServer, EStatusMessage.Warning, "Src", "text", 2);
					f.OnStatusMessage(EStatusSource.ECG_CameraServer, EStatusMessage.Assert, "Src", null, 0);
				}
				finally
				{
					// The console and the camera server's devices are restored even if
					// initialisation throws.
					Console.SetOut(xOut);
					f.Get<Jalrono.Camera.Net.Server>("m_CamServer").ReleaseDevices();
				}
				// The output is split on NewLine so that Contains compares whole lines exactly.
				string[] aLines = xLines.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
				Assert.Contains("INFO     # ECG_CameraServer: Camera Server - Discover and initialize devices", aLines);
				Assert.Contains("WARNING  # ... ... ECG_CameraServer: Src - text", aLines);
				Assert.Contains("ACHTUNG!!!!!!!!!!!!!!! nullptr String delivered to OnStatusMessage", aLines);
			}
		}

		[Fact]
		public void CloseEndsTheProgram()
		{
			InOwnDomain(CloseEndsTheProgramBody);
		}

		/// <summary>The program's own message loop; Close is pressed once the start's update pass is done.</summary>
		static void CloseEndsTheProgramBody()
		{
			// There is no using block: Application.Run ends when the form closes, and the
			// assertion checks that the form was then disposed.
			Form1 f = new Form1();
			bool bClicked = false;
			System.Windows.Forms.Timer xTimer = new System.Windows.Forms.Timer { Interval = 100 };
			xTimer.Tick += (s, e) =>
			{
				// The timer ticks on the UI thread. bClicked allows a single click, and Close
				// being enabled with the tree visible marks the end of the start's pass.
				if (!bClicked && f.Get<Button>("but_Close").Enabled && f.Get<TreeView>("rxTreeView1").Visible)
				{
					bClicked = true;
					f.Get<Button>("but_Close").PerformClick();
				}
			};
			xTimer.Start();
			Application.Run(f);
			xTimer.Dispose();

			Assert.True(bClicked);
			Assert.True(f.IsDisposed);
		}

		[Fact]
		public void ProgressStepsUpToItsMaximum()
		{
			// With a range of 0 to 3, the fourth step is expected to leave Value at the maximum of
			// 3.
			using (Progress p = new Progress(0, 3))
			{
				p.Label = "Reading cards";
				p.DoStep();
				p.DoStep();
				Assert.Equal(2, p.Value);
				p.DoStep();
				p.DoStep();
				Assert.Equal(3, p.Value);
				Assert.Equal("Reading cards", p.Label);
			}
		}
	}
}
