/*
 * Lists the machine's network cards as root nodes of a tree, with their cameras as child nodes. It
 * shows the selected item's addresses, frame size and filter drivers in edit controls, and writes
 * edits back on background workers. Each node's Tag holds its CardInfo or CamInfo, and a camera
 * node's ImageKey doubles as the subnet-validity flag that Apply, Auto and the acquisition test
 * all read. The update worker rebuilds m_lNICs and the camera server, the apply worker's
 * completion chains into another update pass, and the test worker runs one capture. _WaitUI must
 * come before each worker start and _UnWaitUI after its end, because the tree stays hidden in
 * between.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;

using Jalrono.Net;
using Jalrono.Net.GUI;
using Jalrono.Camera.Net;
using Jalrono.Net.Network;

namespace RxCameraNetConfig
{
	public partial class Form1 : Form
	{
		#region private fields
		/// <summary>
		/// Button message sent to but_Elevate in Form1_Shown to draw the elevation shield; it only
		/// takes effect on a button with FlatStyle.System, so that style is set just before the
		/// message is sent.
		/// </summary>
		private const uint BCM_SETSHIELD = 0x160C;

		/// <summary>
		/// Sends a window message straight to a control handle; it is used only for the shield
		/// message, after the form is shown so the button's handle exists.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr SendMessageW(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Manager singleton, stored again on every update pass.
		/// </summary>
		private Manager m_NetManager;
		/// <summary>
		/// Cameras that _InitTreeViewCams places under their card nodes; null until the camera
		/// server is set up.
		/// </summary>
		private List<CamInfo> m_lCamInfo;
		/// <summary>
		/// Released and cleared at the start of each update pass, before a new server is set up,
		/// and released again on dispose.
		/// </summary>
		private Server m_CamServer;
		/// <summary>
		/// Rebuilt on the worker thread each update pass; _InitTreeViewNics relies on a card's
		/// position in this list matching its root node index.
		/// </summary>
		private List<CardInfo> m_lNICs;
		private Progress m_hProgressWin;
		#endregion

		#region status messages

		/// <summary>
		/// Writes one console line per status message: a severity tag, then iValue repetitions of
		/// "... " as indentation, then source, source name and text. For example, Warning with
		/// iValue 2 gives "WARNING  # ... ... " followed by the source enum name, a colon, the
		/// source name, a dash and the message.
		/// </summary>
		public void OnStatusMessage(EStatusSource eSource, EStatusMessage eMsg, string sSourceName, string sMessage, int iValue)
		{
			string msgType;
			switch (eMsg)
			{
				case EStatusMessage.Debug:
					msgType = "DEBUG    # ";
					break;
				case EStatusMessage.Info:
					msgType = "INFO     # ";
					break;
				case EStatusMessage.Warning:
					msgType = "WARNING  # ";
					break;
				case EStatusMessage.Error:
					msgType = "ERROR    # ";
					break;
				case EStatusMessage.Assert:
					msgType = "ASSERT   # ";
					break;
				case EStatusMessage.Exception:
					msgType = "EXCEPT   # ";
					break;
				case EStatusMessage.Fatal:
					msgType = "FATAL    # ";
					break;
				default:
					msgType = "UKNWNMSG # ";
					break;
			}
			if (iValue > 0)
				for (int i = iValue; i > 0; i--)
					msgType += "... ";

			// A null sMessage still produces a line, using this fixed text instead of the
			// formatted one.
			string message = @"ACHTUNG!!!!!!!!!!!!!!! nullptr String delivered to OnStatusMessage";
			// The format puts argument {3}, the severity prefix, first, although it is passed
			// last.
			if(sMessage != null)
				message = string.Format("{3}{0}: {1} - {2}",
					eSource.ToString(),				// eSource
					sSourceName,					// sSourceName
					sMessage,						// sMessage
					msgType);							// message type string
			Console.WriteLine(message);
		}
		#endregion

		#region public members
		/// <summary>
		/// If anything in the setup throws, throwRel stays true and the finally block disposes the
		/// partly built form before the exception leaves the constructor.
		/// </summary>
		public Form1()
		{
			bool throwRel = true;
			try
			{
				InitializeComponent();
				rxTreeView1.ExpandAll();
				// Add version to webView
				webView.DocumentText = @"<body>" +
					string.Format("<h2>Dorbemex IP-Tools v{0}</h2>", "3.0.24.7" + @"</body>");
				// The side browser only holds a static heading; any navigation to a URI containing
				// the rxtools scheme is stopped in WebView_Navigating.
				webView.Update();

				// These stay null until the first update pass; the worker and ReleaseResources
				// check them before use.
				m_CamServer = null;
				m_lCamInfo = null;
				m_lNICs = null;
				throwRel = false;
			}
			finally
			{
				if (throwRel)
					base.Dispose(true);
			}
		}

		#endregion public members

		#region private members
		/// <summary>
		/// Inits the Camera Config Tool
		/// </summary>
		/// <param name="e"></param>
		private void Form1_Shown(object sender, EventArgs e)
		{
			// Set all controls to the correct visibility
			if (NetCfgHelper.IsAdmin())
			{
				// With admin rights the button has nothing left to do, so it turns into a disabled
				// label.
				but_Elevate.Enabled = false;
				but_Elevate.Text = "Running as Administrator";
			}
			else
			{
				but_Elevate.Enabled = true;
				but_Elevate.Text = "Restart as Administrator";
				but_Elevate.FlatStyle = FlatStyle.System;
				// lParam 1 turns the shield on; the button needs a handle, which exists once the
				// form is shown.
				SendMessageW(this.but_Elevate.Handle, BCM_SETSHIELD, IntPtr.Zero, (IntPtr)1);
			}
			// Tree, wait panel and picture all fill the same area; _WaitUI and _UnWaitUI decide
			// which of them is visible.
			rxTreeView1.Dock = DockStyle.Fill;
			borderPanel1.Dock = DockStyle.Fill;
			pictureBox1.Dock = DockStyle.Fill;
			// Docking is laid out from the back of the z-order forward, so sending the menu strip
			// to the back last makes it claim the top edge before the fill-docked controls take
			// the rest.
			borderPanel1.SendToBack();
			menuStrip1.SendToBack();
			// Wait until everything is loaded
			_WaitUI();
			// Disable everything until camera is loaded
			_DisableCamCtrl();
			_DisableNicCtrl();
			// Start update Workerthread
			WorkerArgs args = new WorkerArgs();
			// The first pass gets empty args: no MAC and no wait flags, so it enumerates at once.
			backgroundWorker_Update.RunWorkerAsync(args);
		}

		private void WebView_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			// Any URI containing the scheme anywhere is cancelled, so such links never load a page
			// in the embedded browser.
			if (e.Url.AbsoluteUri.Contains("rxtools://"))
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Filter drivers are kept exclusive: after a click only the clicked item may stay checked,
		/// and then the edit is flagged as pending.
		/// </summary>
		private void rxCheckedListBox_FilterDriver_SelectedIndexChanged(object sender, EventArgs e)
		{
			_CheckOnlySelection(this.rxCheckedListBox_FilterDriver);

			Netctrl_ValueChanged(null, null);
		}

		/// <summary>
		/// Any edit enables Apply and Reset on the button, the menu and the context menu at once;
		/// other handlers call this with null arguments to flag a change.
		/// </summary>
		private void Netctrl_ValueChanged(object sender, EventArgs e)
		{
			but_Apply.Enabled = true;
			applyToolStripMenuItem.Enabled = true;
			applyToolStripMenuItem1.Enabled = true;
			but_Reset.Enabled = true;
			resetToolStripMenuItem.Enabled = true;
			resetToolStripMenuItem1.Enabled = true;
		}

		/// <summary>
		/// Applies changes from UI to the selected object
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void But_Apply_Click(object sender, EventArgs e)
		{
			// Check if something is selected first!
			CamInfo camInfo = null;
			// The Tag type decides the branch: a camera node yields camInfo plus its parent card,
			// a card node yields card, and anything else leaves all of them null so the click does
			// nothing.
			WorkerArgs args = null;
			CardInfo card = null;
			CardInfo parentCard = null;
			if (rxTreeView1.SelectedNode != null)
			{
				camInfo = rxTreeView1.SelectedNode.Tag as CamInfo;
				card = rxTreeView1.SelectedNode.Tag as CardInfo;

				if (rxTreeView1.SelectedNode.Parent != null)
				{
					parentCard = rxTreeView1.SelectedNode.Parent.Tag as CardInfo;
				}
			}

			// Build worker argumentlist
			// Update from UI to Camera
			if (camInfo != null && parentCard != null)
			{
				// We are in the camera node!
				// Verify this camera config
				IPAddress camIp = IPAddress.Parse(netctrl_CamIp.IP);
				// The check uses the values currently in the edit boxes, not the stored ones, and
				// the user may still confirm an invalid pair.
				IPAddress camSubnet = IPAddress.Parse(netctrl_CamSub.IP);
				IPAddress adapterIp = IPAddress.Parse(netctrl_NicIP.IP);
				IPAddress adapterSubnet = IPAddress.Parse(netctrl_NicSub.IP);
				if (!NIC.IsConfigValid(camIp, camSubnet, adapterIp, adapterSubnet))
				{
					if (MessageBox.Show("The camera will not work with these settings. Are you sure you want to set these values?",
						"Warning: Camera and NIC will not be in the same subnet!",
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
					{
						return;
					}
				}

				// Sibling cameras under the same card are checked against the new adapter values,
				// because changing the card can move them out of its subnet.
				bool anotherCamLost = false;

				foreach (TreeNode node in rxTreeView1.SelectedNode.Parent.Nodes)
				{
					// Every child of a card node is assumed to carry a CamInfo; a node with
					// another Tag would make this cast throw.
					CamInfo nodeInfo = (CamInfo)node.Tag;
					// Verify other cameras
					if (nodeInfo != camInfo &&
						!NIC.IsConfigValid(adapterIp, adapterSubnet, nodeInfo.IP, nodeInfo.Subnet))
					{
						anotherCamLost = true;
					}
				}
				if (anotherCamLost)
				{
					if (MessageBox.Show("Another camera will not work with these adapter settings. Are you sure you want to set these values?",
						"Warning: New Adapter Settings will break other camera settings!",
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
					{
						return;
					}
				}

				// The wait view starts only after both prompts, so answering No returns with the
				// UI untouched. The edits are then written into camInfo and parentCard in memory,
				// and bSetPermAfter is true only when the node lacked the check mark before this
				// apply.
				_WaitUI();
				// TreeView Node Changed
				camInfo.IP = IPAddress.Parse(netctrl_CamIp.IP);
				camInfo.Subnet = IPAddress.Parse(netctrl_CamSub.IP);
				camInfo.Gateway = IPAddress.Parse(netctrl_CamGate.IP);
				// Set all NIC values
				_UpdateCardFromUI(parentCard);
				// dhcp and serial are read only ( ya well byte in cam but again who cares!)
				args = new WorkerArgs
				{
					bSetPermAfter = rxTreeView1.SelectedNode.ImageKey != "beta_general_check_mark_16.png",
					sMac = camInfo.sMac,
					camInfo = camInfo,
					cardInfo = parentCard
				};
				_DisableCamCtrl();
				_DisableNicCtrl();
				// When this worker completes, an update pass starts with the same args unless
				// bDontUpdateAfterApply is set.
				backgroundWorker_Apply.RunWorkerAsync(args);
			}
			// Update from UI to NIC
			else if (card != null)
			{
				// For a card node, every child camera is checked against the edited card values.
				bool anotherCamLost = false;

				foreach (TreeNode node in rxTreeView1.SelectedNode.Nodes)
				{
					CamInfo nodeInfo = (CamInfo)node.Tag;
					// Verify other cameras
					if (!NIC.IsConfigValid(IPAddress.Parse(netctrl_NicIP.IP), IPAddress.Parse(netctrl_NicSub.IP),
						nodeInfo.IP, nodeInfo.Subnet))
					{
						anotherCamLost = true;
					}
				}

				if (anotherCamLost)
				{
					if (MessageBox.Show("A camera will not work with these adapter settings. Are you sure you want to set these values?",
						"Warning: New Adapter Settings will break other camera settings!",
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
					{
						// Declining restores the edit boxes from the stored card through the Reset
						// handler, discarding the pending edits.
						_UnWaitUI();
						But_Reset_MouseClick(null, null);
						return;
					}
				}

				// Set all NIC values
				_UpdateCardFromUI(card);

				// Clear workerargs
				args = new WorkerArgs
				{
					sMac = card.Mac,
					cardInfo = card,
					camInfo = null
				};
				// Only the card travels to the worker here; camInfo is null and bSetPermAfter
				// keeps its default.
				_WaitUI();
				_DisableCamCtrl();
				_DisableNicCtrl();
				backgroundWorker_Apply.RunWorkerAsync(args);
			}
		}

		/// <summary>
		/// Refresh config button callback.
		/// Grabs the start params from the selected node and
		/// tells the worker thread to refresh.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void But_Refresh_Click(object sender, EventArgs e)
		{
			WorkerArgs args;
			CamInfo camInfo = null;
			CardInfo card = null;
			_WaitUI();
			if (rxTreeView1.SelectedNode != null)
			{
				camInfo = rxTreeView1.SelectedNode.Tag as CamInfo;
				card = rxTreeView1.SelectedNode.Tag as CardInfo;
			}
			// The selected item's MAC, from sMac for a camera or Mac for a card, rides along in
			// the args; with nothing selected, sMac stays unset.
			args = new WorkerArgs();
			if (camInfo != null)
			{
				args.sMac = camInfo.sMac;
			}
			else if (card != null)
			{
				args.sMac = card.Mac;
			}
			_DisableNicCtrl();
			_DisableCamCtrl();
			// _WaitUI ran first, so the refresh controls are already disabled while this pass
			// runs.
			backgroundWorker_Update.RunWorkerAsync(args);
		}

		/// <summary>
		/// Controls and updates node option when selection changes.
		/// Adapter = Another tab for Adapter, disable
		/// Camera = ...
		/// Error = ...
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rxTreeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// The wait cursor covers the control refresh, which for a camera loads both the camera
			// and its card.
			this.Cursor = Cursors.WaitCursor;
			CardInfo card = e.Node.Tag as CardInfo;
			CamInfo cam = e.Node.Tag as CamInfo;

			// A card node fills the NIC controls, clears the camera group and switches off every
			// action, since nothing is pending right after selection.
			if (card != null)
			{
				_RefreshNicCtrl(card);
				_DisableCamCtrl();
				but_Apply.Enabled = false;
				applyToolStripMenuItem.Enabled = false;
				applyToolStripMenuItem1.Enabled = false;

				but_Auto.Enabled = false;
				automaticToolStripMenuItem.Enabled = false;
				automaticToolStripMenuItem1.Enabled = false;
				but_Reset.Enabled = false;
				resetToolStripMenuItem.Enabled = false;
				resetToolStripMenuItem1.Enabled = false;
				// The context-menu acquisition item is hidden, while the main-menu one is only
				// disabled.
				acquisitionTestToolStripMenuItem1.Enabled = false;
				acquisitionTestToolStripMenuItem1.Visible = false;
				acquisitionTestToolStripMenuItem.Enabled = false;

			}
			else if (cam != null)
			{
				// Camera nodes are always added under a card node, so Parent is set; the card's
				// values are shown next to the camera's because Apply sends both.
				_RefreshCamCtrl(cam);
				// if connected to a NIC switch to corresponding
				if ((card = e.Node.Parent.Tag as CardInfo) != null)
				{
					this._RefreshNicCtrl(card);
				}
				but_Apply.Enabled = false;
				applyToolStripMenuItem.Enabled = false;
				applyToolStripMenuItem1.Enabled = false;
				but_Reset.Enabled = false;
				resetToolStripMenuItem.Enabled = false;
				resetToolStripMenuItem1.Enabled = false;

				// The check mark set by _UpdateValidity is the only gate for the acquisition test.
				if (e.Node.ImageKey == "beta_general_check_mark_16.png")
				{
					acquisitionTestToolStripMenuItem.Enabled = true;
					but_TestImageAcq.Enabled = true;
				}
				else
				{
					acquisitionTestToolStripMenuItem.Enabled = false;
					but_TestImageAcq.Enabled = false;
				}
			}
			else
			{
				// A node with no recognised Tag clears and disables both groups.
				_DisableNicCtrl();
				_DisableCamCtrl();
				but_Apply.Enabled = false;
				applyToolStripMenuItem.Enabled = false;
				applyToolStripMenuItem1.Enabled = false;
				but_Auto.Enabled = false;
				automaticToolStripMenuItem.Enabled = false;
				automaticToolStripMenuItem1.Enabled = false;
				but_Reset.Enabled = false;
				resetToolStripMenuItem.Enabled = false;
				resetToolStripMenuItem1.Enabled = false;
				acquisitionTestToolStripMenuItem.Enabled = false;
				acquisitionTestToolStripMenuItem1.Visible = false;
				acquisitionTestToolStripMenuItem1.Enabled = false;
			}

			this.Cursor = Cursors.Default;
		}

		private void But_Auto_Click(object sender, EventArgs e)
		{
			// The wait view is shown before the checks, and the no-camera and valid-camera branches
			// undo it.
			_WaitUI();
			WorkerArgs args;
			// Check if something is selected first!
			CamInfo info = null;

			if (rxTreeView1.SelectedNode != null)
			{
				info = rxTreeView1.SelectedNode.Tag as CamInfo;
			}

			if (info == null)
			{
				MessageBox.Show("Please select a Camera", "No target for auto configuration",
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
				_UnWaitUI();
			}
			else
			{
				// A camera already in its card's subnet needs no change, so the click only ends
				// the wait view.
				bool isValid = (rxTreeView1.SelectedNode.ImageKey == "beta_general_check_mark_16.png");
				if (isValid)
				{
					_UnWaitUI();
				}
				else
				{
					// Camera is set within some other subnet
					args = new WorkerArgs();
					// Unlike a manual apply, only the camera travels here, with bForceValid set
					// and no cardInfo.
					args.bSetPermAfter = true;
					args.sMac = info.sMac;
					args.bForceValid = true;
					args.camInfo = info;
					_DisableCamCtrl();
					_DisableNicCtrl();
					backgroundWorker_Apply.RunWorkerAsync(args);
				}
			}
		}


		/// <summary>
		/// Reloads the controls from the stored CardInfo or CamInfo; edits only reach those objects
		/// through Apply, so this discards anything not yet applied. A node must be selected.
		/// </summary>
		private void But_Reset_MouseClick(object sender, EventArgs e)
		{
			CardInfo card = rxTreeView1.SelectedNode.Tag as CardInfo;
			CamInfo cam = rxTreeView1.SelectedNode.Tag as CamInfo;
			if (card != null)
			{
				_RefreshNicCtrl(card);
			}
			else if (cam != null)
			{
				// We need also nic infos
				CardInfo cardInfo = (CardInfo)rxTreeView1.SelectedNode.Parent.Tag;
				_RefreshCamCtrl(cam);
				_RefreshNicCtrl(cardInfo);
			}
			but_Reset.Enabled = false;
		}


		/// <summary>
		/// SelectionChangeCommitted fires only for user choices, not for the SelectedIndex set in
		/// _RefreshNicCtrl, so loading a card does not flag a change.
		/// </summary>
		private void ComboBox_Jumbo_SelectionChangeCommitted(object sender, EventArgs e)
		{
			Netctrl_ValueChanged(null, null);
		}

		private void But_Close_MouseClick(object sender, EventArgs e)
		{
			Application.Exit();
		}

		/// <summary>
		/// Starts a second copy of this executable with the runas verb, which asks Windows for
		/// elevation, and exits this copy only once that start succeeded.
		/// </summary>
		private void But_Elevate_Click(object sender, EventArgs e)
		{
			ProcessStartInfo startInfo = new ProcessStartInfo();
			startInfo.Verb = "runas";
			startInfo.FileName = System.Reflection.Assembly.GetExecutingAssembly().Location;
			startInfo.WorkingDirectory = Environment.CurrentDirectory;

			try
			{
				// If the user declines the elevation prompt, Process.Start throws Win32Exception,
				// which is swallowed so the current unelevated copy keeps running.
				Process.Start(startInfo);
				Application.Exit();
			}
			catch (System.ComponentModel.Win32Exception)
			{
				// Do Nothing.
			}
		}

		/// <summary>
		/// Both a selected camera and the check mark are required; each refusal ends the wait view
		/// itself.
		/// </summary>
		private void But_TestImageAcq_Click(object sender, EventArgs e)
		{
			_WaitUI();
			CamInfo info = null;

			if(rxTreeView1.SelectedNode != null)
				info = rxTreeView1.SelectedNode.Tag as CamInfo;

			if (info == null)
			{
				MessageBox.Show("Please select a camera first.");
				_UnWaitUI();
				return;
			}

			if(rxTreeView1.SelectedNode.ImageKey != "beta_general_check_mark_16.png")
			{
				MessageBox.Show("The camera and the associated network card need to be in the same subnet first!");
				_UnWaitUI();
				return;
			}

			WorkerArgs args = new WorkerArgs();
			args.sMac = info.sMac;
			args.camInfo = info;

			// Only the camera group is disabled; the wait view stays up until the completion
			// handler clears it and re-enables the group.
			groupBox_Cam.Enabled = false;
			backgroundWorker_TestAcq.RunWorkerAsync(args);
		}

		// Select Node on right click
		private void rxTreeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// Any click, left or right, selects the node first, so AfterSelect can set the button
			// states that the context items then copy.
			rxTreeView1.SelectedNode = e.Node;

			if (MouseButtons.Right == e.Button)
			{
				Point p = MousePosition;
				this.contextMenuStrip1.Show(p);

				// The context items mirror the enabled state of the matching buttons at the moment
				// of the click.
				applyToolStripMenuItem1.Enabled = but_Apply.Enabled;
				automaticToolStripMenuItem1.Enabled = but_Auto.Enabled;
				resetToolStripMenuItem1.Enabled = but_Reset.Enabled;
				refreshToolStripMenuItem1.Enabled = but_Refresh.Enabled;
				if (e.Node.Tag is CamInfo)
				{
					acquisitionTestToolStripMenuItem1.Visible = true;
					if (e.Node.ImageKey == "beta_general_check_mark_16.png")
					{
						acquisitionTestToolStripMenuItem1.Enabled = true;
					}
					else
					{
						acquisitionTestToolStripMenuItem1.Enabled = false;
					}
				}
				else
				{
					acquisitionTestToolStripMenuItem1.Visible = false;
				}
			}
		}

		/// <summary>
		/// A right click on empty space offers only Refresh, since there is no item to act on.
		/// </summary>
		private void rxTreeView1_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				System.Drawing.Point mouseDownLocation = e.Location;

				if (this.rxTreeView1.GetNodeAt(mouseDownLocation) == null)
				{
					Point p = MousePosition;
					this.contextMenuStrip1.Show(p);

					applyToolStripMenuItem1.Enabled = false;
					automaticToolStripMenuItem1.Enabled = false;
					resetToolStripMenuItem1.Enabled = false;
					refreshToolStripMenuItem1.Enabled = true;
					acquisitionTestToolStripMenuItem1.Visible = false;
				}
			}
		}

		/// <summary>
		/// Spawned thread to query cameras
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void backgroundWorker_Update_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on a worker thread and touches no control, only data. The old card list and
			// camera server are dropped first so the new enumeration starts from nothing.
			if (m_lNICs != null)
			{
				m_lNICs.Clear();
				m_lNICs = null;
			}

			if (m_CamServer != null)
			{
				m_CamServer.ReleaseDevices();
				m_CamServer = null;
			}

			WorkerArgs args = (WorkerArgs)e.Argument;

			// Much too fast, but usually needed because FilterDriver is busy reconfiguring!
			if(args.bWaitForNewSettings)
			{
				// The flag is reset on the same args object that becomes e.Result, so a later pass
				// with these args does not wait again; the five-second wait happens only when
				// neither failure flag is set.
				args.bWaitForNewSettings = false; // Reset flag

				// Wait for camera system initialization
				if (!args.bUnknownFail && !args.bCameraInUse)
					Thread.Sleep(5000);
			}
			
			// Each NIC the Manager reports is wrapped in a CardInfo in the Manager's order, which
			// fixes the root node order later.
			m_lNICs = new System.Collections.Generic.List<CardInfo>();
			Manager manager = Manager.GetInstance();
			m_NetManager = manager;

			foreach (NIC card in manager.NICs)
			{
				m_lNICs.Add(new CardInfo(card));
			}
			_InitCamServer();

			// The incoming args go back unchanged apart from the wait flag, so values such as sMac
			// reach the completion handler.
			e.Result = args;
		}

		/// <summary>
		/// Fills the tree from the pass's cards and cameras, marks each camera's validity, ends the
		/// wait view and selects again the card or camera whose MAC came back in the args. An apply
		/// error carried in the args is shown once the tree is back.
		/// </summary>
		private void backgroundWorker_Update_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				_UnWaitUI();
				MessageBox.Show("An error occurred reading the network configuration: " + e.Error.Message,
					"Error reading network configuration!",
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			WorkerArgs args = (WorkerArgs)e.Result;

			_InitTreeViewNics();
			if (m_lCamInfo != null)
				_InitTreeViewCams();
			_UpdateValidity();
			_UnWaitUI();

			// Reselect the item of the last action; AfterSelect fills the groups.
			if (args.sMac != null)
			{
				foreach (TreeNode node in rxTreeView1.Nodes)
				{
					CardInfo card = node.Tag as CardInfo;
					if (card != null && card.Mac == args.sMac)
						rxTreeView1.SelectedNode = node;
					foreach (TreeNode childNode in node.Nodes)
					{
						CamInfo cam = childNode.Tag as CamInfo;
						if (cam != null && cam.sMac == args.sMac)
							rxTreeView1.SelectedNode = childNode;
					}
				}
			}

			if (args.bErrorWithString)
			{
				args.bErrorWithString = false;
				MessageBox.Show("An error occurred applying the settings: " + args.sError,
					"Error applying settings!",
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Sets up the camera server for this update pass: its status messages go to
		/// OnStatusMessage, the drivers come from the camera installation path, then the cameras
		/// are discovered.
		/// </summary>
		private void _InitCamServer()
		{
			m_CamServer = new Server();
			m_CamServer.StatusMessage += new StatusMessageHandler(OnStatusMessage);
			m_CamServer.InitializeDriverFiles(Jalrono.Net.Path.GetCameraInstallationPath());
			_DiscoverCams();
		}

		/// <summary>
		/// Discovers the devices of the server's drivers and makes a CamInfo of each, with the card
		/// it is reached through; a camera behind a card not in the list is reported and left out.
		/// </summary>
		private void _DiscoverCams()
		{
			m_lCamInfo = new List<CamInfo>();
			m_CamServer.DiscoverDevices();
			for (int i = 0; i < m_CamServer.DeviceCount; i++)
			{
				CamInfo camInfo = new CamInfo(m_CamServer.GetDevice(i), m_NetManager.NICs);
				if (camInfo.NIC != null)
					m_lCamInfo.Add(camInfo);
				else
					OnStatusMessage(EStatusSource.ECG_CameraServer, EStatusMessage.Warning, "Camera Config",
						"Camera " + camInfo.sMac + " is reached through no listed network card", 1);
			}
		}

		/// <summary>
		/// Writes the selected camera's address through its device (or lets it choose a valid one
		/// with bForceValid), then the card's pending values, and leaves the outcome in the args for
		/// the update pass that follows.
		/// </summary>
		private void backgroundWorker_Apply_DoWork(object sender, DoWorkEventArgs e)
		{
			WorkerArgs args = (WorkerArgs)e.Argument;
			CamInfo camInfo = args.camInfo;
			try
			{
				if (camInfo != null)
				{
					Jalrono.InteropNet.Runtime30.Camera.ESetIpCode code;
					if (args.bForceValid)
					{
						code = camInfo.Handle.SetIpConfiguration();
						// The address the camera chose is then stored in it.
						if (args.bSetPermAfter && code == Jalrono.InteropNet.Runtime30.Camera.ESetIpCode.AllOK)
						{
							IPAddress ip = null, subnet = null, gateway = null;
							Jalrono.InteropNet.Runtime30.EThreeState dhcp = Jalrono.InteropNet.Runtime30.EThreeState.Unknown;
							Jalrono.InteropNet.Runtime30.EThreeState persistent = Jalrono.InteropNet.Runtime30.EThreeState.Unknown;
							System.Net.NetworkInformation.PhysicalAddress mac = null;
							camInfo.Handle.GetNetworkSettings(ref ip, ref subnet, ref gateway, ref dhcp, ref persistent, ref mac);
							code = camInfo.Handle.SetIpConfiguration(ip, subnet, gateway, true);
						}
					}
					else
					{
						code = camInfo.Handle.SetIpConfiguration(camInfo.IP, camInfo.Subnet, camInfo.Gateway, args.bSetPermAfter);
					}
					_SetIpCodeToArgs(code, args);
				}
				if (args.cardInfo != null)
				{
					args.cardInfo.SetChangedValues();
					args.bWaitForNewSettings = true;
				}
			}
			catch (Jalrono.RxCameraInUseException)
			{
				args.bCameraInUse = true;
				args.bWaitForNewSettings = true;
				args.sError = "The camera is in use by another application.";
				args.bErrorWithString = true;
			}
			catch (Exception exe)
			{
				args.bUnknownFail = true;
				args.bWaitForNewSettings = true;
				args.sError = exe.Message;
				args.bErrorWithString = true;
			}

			// No update pass follows, so the reason is shown here.
			if (args.bDontUpdateAfterApply && args.bErrorWithString)
			{
				MessageBox.Show(args.sError, "Camera settings applied", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			e.Result = args;
		}

		/// <summary>
		/// Turns the result of a camera's SetIpConfiguration into the args' flags: the camera comes
		/// back after a wait (AllOK, ReenumerateNeeded), only after a power cycle, only after a
		/// restart (no update pass then), or failed.
		/// </summary>
		private void _SetIpCodeToArgs(Jalrono.InteropNet.Runtime30.Camera.ESetIpCode code, WorkerArgs args)
		{
			switch (code)
			{
				case Jalrono.InteropNet.Runtime30.Camera.ESetIpCode.AllOK:
				case Jalrono.InteropNet.Runtime30.Camera.ESetIpCode.ReenumerateNeeded:
					args.bWaitForNewSettings = true;
					break;
				case Jalrono.InteropNet.Runtime30.Camera.ESetIpCode.CameraPowerResetNeeded:
					args.sError = "The camera takes its new settings after it is switched off and on again. Refresh afterwards.";
					args.bErrorWithString = true;
					break;
				case Jalrono.InteropNet.Runtime30.Camera.ESetIpCode.FullRestartNeeded:
					args.sError = "The new settings take effect after a restart of the computer.";
					args.bErrorWithString = true;
					args.bDontUpdateAfterApply = true;
					break;
				default:
					args.bUnknownFail = true;
					args.bWaitForNewSettings = true;
					args.sError = "Unknown error setting the camera's IP configuration.";
					args.bErrorWithString = true;
					break;
			}
		}

		/// <summary>
		/// bDontUpdateAfterApply skips the update pass and ends the wait view here; otherwise the
		/// update pass starts with the same args and the wait view stays up through it.
		/// </summary>
		private void backgroundWorker_Apply_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			WorkerArgs args = (WorkerArgs)e.Result;
			if(args.bDontUpdateAfterApply)
			{
				args.bDontUpdateAfterApply = false;
				_UnWaitUI();
			}
			else
			{
				backgroundWorker_Update.RunWorkerAsync(args);
			}
		}

		/// <summary>
		/// Opens the camera and grabs one frame: initialize if needed, open, set the VMReg property
		/// to 1, start capture, get an image prototype, capture, then stop and close. Each failing
		/// step stores its exception text in sError and sets bErrorWithString; after the open, it
		/// stops and closes what was started. Only a failing capture goes on to the shutdown.
		/// </summary>
		private void backgroundWorker_TestAcq_DoWork(object sender, DoWorkEventArgs e)
		{
			WorkerArgs args = (WorkerArgs)e.Argument;
			CamInfo camInfo = args.camInfo;
			Jalrono.Net.Image image = new Jalrono.Net.Image();

			double timestamp = 0;
			uint seqNum = 0;

			// Assume fail
			args.bAcqSuccess = false;

			// Make sure that the camera is held!
			try { if (!camInfo.Handle.IsInitialized) camInfo.Handle.Initialize(); }
			catch (Jalrono.RxCameraInitializeException exe)
			{ args.sError = "Exception initializing: " + exe.ToString(); args.bErrorWithString = true; e.Result = args; return; }
			catch (Jalrono.RxInvalidIPConfigException )
			{ args.sError = "Exception initializing: Can't acquire! The camera needs a valid IP configuration!";
				args.bErrorWithString = true; e.Result = args; return; }
			catch (Exception exe)
			{ args.sError = "Exception initializing: " + exe.ToString(); args.bErrorWithString = true; e.Result = args; return;}

			// Open it!
			try { camInfo.Handle.Open(); }
			catch (Exception exe) 
			{
				args.sError = "Exception opening camera: " + exe.ToString();
				args.bErrorWithString = true;
				e.Result = args;
				return;
			}

			// Set video mode!
			try { camInfo.Handle.SetProperty(Jalrono.InteropNet.Runtime30.Camera.EProperty.VMReg, 1); }
			catch (Exception exe)
			{
				args.sError = "Exception setting video mode: " + exe.ToString();
				args.bErrorWithString = true;
				camInfo.Handle.Close();
				e.Result = args;
				return;
			}

			// Gear up:
			try { camInfo.Handle.StartCapture(); }
			catch (Exception exe)
			{
				args.sError = "Exception starting capture: " + exe.ToString();
				args.bErrorWithString = true;
				camInfo.Handle.Close();
				e.Result = args;
				return;
			}

				try { camInfo.Handle.GetImagePrototype(ref image); }
				catch (Exception exe)
				{
					args.sError = "Exception getting image prototype: " + exe.ToString();
					args.bErrorWithString = true;
					camInfo.Handle.StopCapture();
					camInfo.Handle.Close();
					e.Result = args;
					return;
				}
			
			// One capture decides the result; a false return is reported to the user as a timeout,
			// an exception as an error.
			try
			{
				args.bAcqSuccess = camInfo.Handle.DoCapture(image, ref timestamp, ref seqNum);
			}
			catch (Exception exe)
			{
				args.sError = "Exception capturing: " + exe.ToString();
				args.bErrorWithString = true;
			}
			// Clean shutdown
			camInfo.Handle.StopCapture();
			// Shutdown reverses the start order: capture stops before the camera closes.
			camInfo.Handle.Close();
			e.Result = args;
		}

		/// <summary>
		/// Reports the outcome, then ends the wait view and re-enables the camera group in every
		/// branch, undoing what But_TestImageAcq_Click disabled.
		/// </summary>
		private void backgroundWorker_TestAcq_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			WorkerArgs args = (WorkerArgs)e.Result;
			if(args.bErrorWithString)
			{
				MessageBox.Show("An error occurred testing the image acquisition: " + args.sError,
					"Error testing image acquisition!",
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
				_UnWaitUI();
				groupBox_Cam.Enabled = true;
			}
			else
			{
				_UnWaitUI();

				if(args.bAcqSuccess)
				{
					MessageBox.Show("The image acquisition was successful.",
						"Success!",
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					MessageBox.Show("THe image acquisition timed out.",
						"Something went wrong!",
						MessageBoxButtons.OK, MessageBoxIcon.Hand);
					MessageBox.Show("Fail!");
				}

				groupBox_Cam.Enabled = true;
			}
		}

		#region GUI manipulations
		/// <summary>
		/// Updates/Inits the TreeView with all NICs found in the system
		/// </summary>
		private void _InitTreeViewNics()
		{
			// Init Debug Information & Colors for TreeView Nodes
			rxTreeView1.BeginUpdate();
			// Each card node's Name is its Description, which _InitTreeViewCams uses to find it.
			rxTreeView1.Nodes.Clear();
			foreach(CardInfo card in m_lNICs)
			{
				rxTreeView1.Nodes.Add(new TreeNode(card.Description));
				// IndexOf(card) equals the new node's index only because nodes are added in list
				// order to a cleared tree; the third card, at list index 2, is Nodes[2]. The same
				// entry twice in m_lNICs would map both to the first node.
				rxTreeView1.Nodes[m_lNICs.IndexOf(card)].Tag = card;
				rxTreeView1.Nodes[m_lNICs.IndexOf(card)].Name = card.Description;
				// Link state only picks the card icon.
				if (card .IsLinkUp)
				{
					rxTreeView1.Nodes[m_lNICs.IndexOf(card)].SelectedImageKey = "beta_networking_connect_16.png";
					rxTreeView1.Nodes[m_lNICs.IndexOf(card)].ImageKey = "beta_networking_connect_16.png";
				}
				else
				{
					rxTreeView1.Nodes[m_lNICs.IndexOf(card)].SelectedImageKey = "beta_networking_disconnect_16.png";
					rxTreeView1.Nodes[m_lNICs.IndexOf(card)].ImageKey = "beta_networking_disconnect_16.png";
				}
			}
			rxTreeView1.EndUpdate();
		}

		/// <summary>
		/// Updates/Inits the TreeView with all Cameras in the system
		/// </summary>
		private void _InitTreeViewCams()
		{
			// Needs the card nodes from _InitTreeViewNics, because it looks them up by
			// description; camera nodes get no icon until _UpdateValidity sets one.
			foreach(CamInfo caminfo in m_lCamInfo)
			{
				// Find node containing this NIC
				TreeNode[] searched = rxTreeView1.Nodes.Find(caminfo.NIC.Description, true);

				// Make a Addition TreeNode for the camera and the fields needed
				byte[] adress = caminfo.Mac.GetAddressBytes();
				// Bytes become two-digit upper-case hex joined by colons; bytes 0x00, 0x1A, 0x2B,
				// 0x3C, 0x4D, 0x5E give "00:1A:2B:3C:4D:5E".
				string mac = "";
				for (int iCount = 0; iCount < adress.Length; iCount++)
				{
					mac += adress[iCount].ToString("X2");
					if (iCount != adress.Length - 1)
						mac += ":";
				}
				TreeNode newNode = new TreeNode("Camera: " + caminfo.DriverName + "        MAC: " + mac + "         IP: " + caminfo.IP.ToString());
				// The first node whose Name matches the camera's NIC description receives the
				// camera. Cameras of cards that share a description all collect under the first
				// one, and with no match the array is empty and indexing it throws.
				searched[0].Nodes.Add(newNode);
				searched[0].Nodes[searched[0].Nodes.IndexOf(newNode)].Tag = caminfo;
			}
		}

		/// <summary>
		/// Updates the Validity Icon inside the TreeView between Camera's and NIC's and their
		/// associated values.
		/// </summary>
		private void _UpdateValidity()
		{
			// Only cameras one level below a card are checked; the ImageKey set here is what
			// Apply, Auto, the acquisition test and AfterSelect later read as the validity flag.
			foreach(TreeNode node in rxTreeView1.Nodes)
			{
				foreach (TreeNode childNode in node.Nodes)
				{
					// If childnodes are nodes (we have a camera node) we need to check the validity
					CamInfo camInfo = childNode.Tag as CamInfo;
					if (camInfo == null)
						continue;
					// Sanity check
					if (camInfo.NIC.IpAddresses.Length != camInfo.NIC.Subnets.Length)
						throw new Exception("Error checking validity: subnet & IP address array length doesn't match");


					// The subnet enumerator advances in step with the address loop, so the nth
					// address is paired with the nth subnet.
					var NicSubnets = camInfo.NIC.Subnets.GetEnumerator();
					bool isValid = false;
					// Compare with all nics
					foreach (IPAddress adapterIp in camInfo.NIC.IpAddresses)
					{
						if(!NicSubnets.MoveNext())
							throw new Exception("Error: subnet list unexpectedly too short");
						// Internetwork = IPv4
						//Otherwise too much usabilityproblems with IPv6 addresses internetwork v4
						if (adapterIp.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && 
							NIC.IsConfigValid(camInfo.IP, camInfo.Subnet, adapterIp, (IPAddress)NicSubnets.Current))
						{
							isValid = true;
							break;
						}
					}
					if (isValid)
					{
						childNode.SelectedImageKey = "beta_general_check_mark_16.png";
						childNode.ImageKey = "beta_general_check_mark_16.png";
					}
					else
					{
						childNode.SelectedImageKey = "beta_networking_urgent_16.png";
						childNode.ImageKey = "beta_networking_urgent_16.png";
					}
				}
			}
		}

		/// <summary>
		/// Checks the given ChecklistCtrl to only have the selected element
		/// checked.
		/// </summary>
		/// <param name="cbox"></param>
		private void _CheckOnlySelection(RxCheckedListBox cbox)
		{
			// After a CheckOnClick toggle, every item except the selected one is unchecked and the
			// selected one keeps its state, so at most one filter stays checked. With nothing
			// selected, the list is left as it is.
			Object check = cbox.SelectedItem;
			if (check != null)
			{
				for (int i = 0; i < cbox.Items.Count; i++)
				{
					if (cbox.Items[i] == check)
					{
						cbox.SetItemChecked(i, cbox.GetItemChecked(i));
					}
					else
						cbox.SetItemChecked(i, false);
				}
			}
		}

		/// <summary>
		/// Refresh the NIC UI with the given card
		/// </summary>
		/// <param name="card"></param>
		private void _RefreshNicCtrl(CardInfo card)
		{
			// Enable control first
			_EnableNicCtrl();
			// Check params
			if (card == null)
				throw new Exception("error _refreshNicCtrl: null pointer as argument");
			// Refresh all textboxes & controls values
			netctrl_NicIP.IP = card.IP.ToString();
			// Card IP, subnet and gateway are shown through ToString, so none of them may be null.
			netctrl_NicSub.IP = card.Subnet.ToString();
			netctrl_NicGate.IP = card.Gateway.ToString();

			// Refresh the Framesize combobox
			List<string> framesizes = card.AllFramesizes;
			// The combobox is refilled from AllFramesizes. A first entry of "FrameSize not
			// supported" selects that entry; otherwise the entry equal to CurrFramesize is
			// selected, and with no equal entry nothing is.
			comboBox_Jumbo.BeginUpdate();
			comboBox_Jumbo.Items.Clear();
			foreach (string size in framesizes)
			{
				comboBox_Jumbo.Items.Add(size);
			}
			// The list must hold at least one entry, since index 0 is read unconditionally.
			if (framesizes[0] != "FrameSize not supported")
			{
				string currSize = card.CurrFramesize;
				for (int i = 0; i < comboBox_Jumbo.Items.Count; i++)
				{
					if (currSize == comboBox_Jumbo.Items[i].ToString())
						comboBox_Jumbo.SelectedIndex = i;
				}
			}
			else
				comboBox_Jumbo.SelectedIndex = 0;
			comboBox_Jumbo.EndUpdate();


			// Refresh MAC
			string macString = card.Mac;
			// card.Mac is read as bare hex digits, and each insert shifts the rest right by one,
			// hence the step of 3: "001A2B3C4D5E" becomes "00:1A:2B:3C:4D:5E" after inserts at 2,
			// 5, 8, 11 and 14.
			for (int i = 2; i < 17; i += 3)
			{
				macString = macString.Insert(i, ":");
			}
			txt_NicMac.Text = macString;

			// Refresh Filterdrivers
			rxCheckedListBox_FilterDriver.BeginUpdate();
			rxCheckedListBox_FilterDriver.Items.Clear();
			// AllFilters and ActiveFilters are walked together, advancing the active one only on a
			// match, so active filters must appear in the same relative order as in AllFilters.
			// With all [A, B, C] and active [B, C], both get checked; with active [C, B], B is
			// compared against C and fails, so only C gets checked.
			var activeFilter = card.ActiveFilters.GetEnumerator();
			bool activeSel = activeFilter.MoveNext();
			foreach (FilterDriver filter in card.AllFilters)
			{
				rxCheckedListBox_FilterDriver.Items.Add(filter.Description);
				if (activeSel)
				{
					FilterDriver fd = activeFilter.Current;
					if (filter.Description == fd.Description)
					{
						rxCheckedListBox_FilterDriver.SetItemChecked(rxCheckedListBox_FilterDriver.Items.IndexOf(filter.Description), true);
						activeSel = activeFilter.MoveNext();
					}
				}
			}
			rxCheckedListBox_FilterDriver.EndUpdate();

			// Nothing to "apply"
			but_Apply.Enabled = false;
			applyToolStripMenuItem.Enabled = false;
			applyToolStripMenuItem1.Enabled = false;
		}

		/// <summary>
		/// Refresh the Cam UI
		/// </summary>
		/// <param name="camInfo"></param>
		private void _RefreshCamCtrl(CamInfo camInfo)
		{
			// enable control first
			_EnableCamCtrl();
			// refresh Text values
			netctrl_CamIp.IP = camInfo.IP.ToString();
			netctrl_CamIp.IP = camInfo.IP.ToString();
			if (camInfo.IP == null)
				netctrl_CamIp.IP = "0.0.0.0";
			else
				netctrl_CamIp.IP = camInfo.IP.ToString();
			// A null subnet or gateway is shown as 0.0.0.0.
			if (camInfo.Subnet == null)
				netctrl_CamSub.IP = "0.0.0.0";
			else
				netctrl_CamSub.IP = camInfo.Subnet.ToString();
			if (camInfo.Gateway == null)
				netctrl_CamGate.IP = "0.0.0.0";
			else
				netctrl_CamGate.IP = camInfo.Gateway.ToString();
			// A missing MAC shows zeros and disables the box; otherwise the bytes are formatted as
			// in _InitTreeViewCams.
			if (camInfo.Mac == null)
			{
				txt_CamMac.Text = "00:00:00:00:00:00";
				txt_CamMac.Enabled = false;
			}
			else
			{
				// Convert to presentable hex string
				byte[] adress = camInfo.Mac.GetAddressBytes();
				string mac = "";
				for (int i = 0; i < adress.Length; i++)
				{
					mac += adress[i].ToString("X2");
					if (i != adress.Length - 1)
						mac += ":";
				}
				txt_CamMac.Text = mac;
			}

			// Three-state DHCP maps onto the three-state checkbox: UNSET becomes indeterminate and
			// disabled, and any other unlisted value throws.
			switch (camInfo.DhcpState)
			{
			case Jalrono.InteropNet.Runtime30.EThreeState.PTGREY_FALSE :
				chkBox_CamDhcp.Enabled = true;
				chkBox_CamDhcp.CheckState = CheckState.Unchecked;
				break;
			case Jalrono.InteropNet.Runtime30.EThreeState.PTGREY_TRUE :
				chkBox_CamDhcp.Enabled = true;
				chkBox_CamDhcp.CheckState = CheckState.Checked;
				break;
			case Jalrono.InteropNet.Runtime30.EThreeState.PTGREY_UNSET :
				chkBox_CamDhcp.Enabled = false;
				chkBox_CamDhcp.CheckState = CheckState.Indeterminate;
				break;
			default:
				throw new Exception("unknown dhcp state found");
			}

			// Disable "apply" and configuration button if valid
			if(rxTreeView1.SelectedNode.ImageKey == "beta_general_check_mark_16.png")
			{
				// _EnableCamCtrl switched Auto on; it is switched off again here only for a camera
				// already in its card's subnet. This reads SelectedNode, so a node must be
				// selected.
				but_Auto.Enabled = false;
				automaticToolStripMenuItem.Enabled = false;
				automaticToolStripMenuItem1.Enabled = false;
			}
			// Nothing to "apply"
			but_Apply.Enabled = false;
			applyToolStripMenuItem.Enabled = false;
			applyToolStripMenuItem1.Enabled = false;
		}

		/// <summary>
		/// Enables/Disables parts of the UI
		/// </summary>
		private void _DisableCamCtrl()
		{
			netctrl_CamIp.IP = "0.0.0.0";
			netctrl_CamSub.IP = "0.0.0.0";
			netctrl_CamGate.IP = "0.0.0.0";
			txt_CamMac.Text = "";
			txt_CamSerial.Text = "";
			chkBox_CamDhcp.CheckState = CheckState.Indeterminate;
			groupBox_Cam.Enabled = false;
			// Beginning configs
			but_Auto.Enabled = false;
			automaticToolStripMenuItem.Enabled = false;
			automaticToolStripMenuItem1.Enabled = false;
		}

		/// <summary>
		/// Enable camera UI options that are accessable
		/// </summary>
		private void _EnableCamCtrl()
		{
			groupBox_Cam.Enabled = true;
			but_Reset.Enabled = true;
			resetToolStripMenuItem.Enabled = true;
			resetToolStripMenuItem1.Enabled = true;
			but_Auto.Enabled = true;
			automaticToolStripMenuItem.Enabled = true;
			automaticToolStripMenuItem1.Enabled = true;
		}

		/// <summary>
		/// Enables/Disables parts of the UI
		/// </summary>
		private void _DisableNicCtrl()
		{
			// Camera controls need to be disabled
			_DisableCamCtrl();
			// Card fields, the jumbo list and the filter list are emptied, and every action except
			// Refresh is switched off.
			netctrl_NicIP.IP = "0.0.0.0";
			netctrl_NicSub.IP = "0.0.0.0";
			netctrl_NicGate.IP = "0.0.0.0";
			txt_NicMac.Text = "";
			comboBox_Jumbo.Items.Clear();
			rxCheckedListBox_FilterDriver.Items.Clear();
			panel_NetCardConf.Enabled = false;
			groupBox_Nic.ForeColor = SystemColors.ControlDark;
			// Beginning configs
			but_Auto.Enabled = false;
			automaticToolStripMenuItem.Enabled = false;
			automaticToolStripMenuItem1.Enabled = false;
			but_Apply.Enabled = false;
			applyToolStripMenuItem.Enabled = false;
			applyToolStripMenuItem1.Enabled = false;
			but_Reset.Enabled = false;
			resetToolStripMenuItem.Enabled = false;
			resetToolStripMenuItem1.Enabled = false;
		}

		/// <summary>
		/// Enable NIC UI options that are accessable
		/// </summary>
		private void _EnableNicCtrl()
		{
			// Without admin rights the card panel stays disabled and greyed, so card settings can
			// be viewed but not edited.
			if (NetCfgHelper.IsAdmin())
			{
				panel_NetCardConf.Enabled = true;
				groupBox_Nic.ForeColor = SystemColors.ControlText;
				but_Reset.Enabled = true;
				resetToolStripMenuItem.Enabled = true;
				resetToolStripMenuItem1.Enabled = true;
			}
		}

		/// <summary>
		/// Writes UI changes into fields.
		/// !!CommitChanges must be called afterwards!!
		/// </summary>
		private void _UpdateCardFromUI(CardInfo card)
		{
			// Assign values from UI to cardinfo
			card.IP = IPAddress.Parse(netctrl_NicIP.IP);
			// IPAddress.Parse throws FormatException on text it cannot read, leaving the card
			// partly updated.
			card.Subnet = IPAddress.Parse(netctrl_NicSub.IP);
			card.Gateway = IPAddress.Parse(netctrl_NicGate.IP);

			// FilterDriver need a more elaborate way
			List<FilterDriver> activeFds = new List<FilterDriver>();
			// Checked entries are matched to FilterDriver objects by display text. FindStringExact
			// gives -1 for a missing text, which is never among the checked indices, and duplicate
			// descriptions all map to the first matching entry.
			CheckedListBox.CheckedIndexCollection checked_Fds = rxCheckedListBox_FilterDriver.CheckedIndices;
			foreach (FilterDriver fd in card.AllFilters)
			{
				int indexOrg = rxCheckedListBox_FilterDriver.FindStringExact(fd.Description);
				if (checked_Fds.Contains(indexOrg))
					activeFds.Add(fd);
			}
			// The active list is replaced as a whole, in AllFilters order.
			card.ActiveFilters = activeFds;

			// Framesize
			// No selected size (the card's size is not listed) leaves the frame size as it is.
			card.CurrFramesize = comboBox_Jumbo.SelectedItem as string;
		}

		/// <summary>
		/// Hide/Show corresponding controls for camera or network card handling
		/// </summary>
		private void _WaitUI()
		{
			// Hides the tree behind the busy picture and disables closing, the menus and refresh;
			// ControlBox false also removes the title-bar close button while a worker runs.
			pictureBox1.Show();
			borderPanel1.Show();
			rxTreeView1.Hide();
			ControlBox = false;
			but_Close.Enabled = false;
			closeToolStripMenuItem.Enabled = false;
			menuStrip1.Enabled = false;
			but_Refresh.Enabled = false;
			refreshToolStripMenuItem.Enabled = false;
			refreshToolStripMenuItem1.Enabled = false;
		}

		/// <summary>
		/// Hide/Show corresponding controls for camera or network card handling
		/// </summary>
		private void _UnWaitUI()
		{
			// Reverses _WaitUI and expands the tree, so a freshly built tree opens with every
			// camera visible.
			pictureBox1.Hide();
			borderPanel1.Hide();
			rxTreeView1.Show();
			// Expand TreeView
			rxTreeView1.ExpandAll();
			ControlBox = true;
			but_Close.Enabled = true;
			closeToolStripMenuItem.Enabled = true;
			menuStrip1.Enabled = true;
			but_Refresh.Enabled = true;
			refreshToolStripMenuItem.Enabled = true;
			refreshToolStripMenuItem1.Enabled = true;
		}
		#endregion
		#endregion


		#region private destructors
		/// <summary>
		/// Called from Dispose(true); it disposes the designer components and releases the camera
		/// server's devices.
		/// </summary>
		private void ReleaseResources()
		{
			if (components != null)
			{
				components.Dispose();
			}
			if (m_CamServer != null)
			{
				m_CamServer.ReleaseDevices();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// The finally block makes sure the base form is disposed even when releasing
					// the devices throws.
					ReleaseResources();
				}
				finally
				{
					// Chain through
					base.Dispose(true);
				}
			}
			else
			{
				// The finalizer path touches no managed objects and only chains to the base.
				base.Dispose(false);
			}
		}
		#endregion
	}
}
