/*
 * Drives Form1's camera jobs against the cameras that CameraStandIn provides, always inside
 * CameraStandIn.Run, by reaching the form's members by name. Started puts both cameras into a
 * fixed address state and runs one update pass. That pass replaces the form's manager, card list
 * and camera server, discovers cameras, and hands a WorkerArgs to the completion handler that
 * rebuilds the tree. Each apply or acquisition test calls the worker directly with the WorkerArgs
 * a button click would build, checks the returned flags, and then runs another pass with those
 * args to check the tree and its selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Jalrono.Camera.Net;
using Jalrono.InteropNet.Runtime30;
using Jalrono.InteropNet.Runtime30.Camera;
using Jalrono.Net.Network;
using RxCameraNetConfig;
using Tests.Camera;
using Xunit;

namespace Tests.Program
{
	/// <summary>
	/// The program's camera jobs on the camera stand-in, behind the signature check: the update pass
	/// reads the cards as backgroundWorker_Update_DoWork does and takes the stand-in's server in
	/// place of the one InitializeDriverFiles refuses; the rest is Form1's own code.
	/// </summary>
	[Collection(CameraStandIn.Collection)]
	public class CameraJobTests
	{
		/// <summary>
		/// Image keys the tree gives a camera node: the check mark for a camera inside its card's
		/// subnet, the urgent icon for one outside it.
		/// </summary>
		const string CheckMark = "beta_general_check_mark_16.png";
		const string Urgent = "beta_networking_urgent_16.png";
		/// <summary>
		/// Tree lookups and CamInfo.sMac use the MAC without colons, while txt_CamMac shows it with
		/// them.
		/// </summary>
		static readonly string InMac = CameraStandIn.InSubnetCamera.Replace(":", "");
		static readonly string OutMac = CameraStandIn.OutOfSubnetCamera.Replace(":", "");

		public CameraJobTests()
		{
			FormAccess.InitWinForms();
		}

		/// <summary>The update pass behind the check, then its completion with args.</summary>
		static void Pass(Form1 f, WorkerArgs args)
		{
			// The previous server's devices are released before a new server is loaded, so cameras
			// opened by earlier steps are free again for the new one.
			Server xOld = f.Get<Server>("m_CamServer");
			if (xOld != null)
				xOld.ReleaseDevices();
			f.Set("m_NetManager", Manager.GetInstance());
			// Every NIC is wrapped in a new CardInfo, so card values come from the cards and not
			// from the previous pass.
			f.Set("m_lNICs", Manager.GetInstance().NICs.Select(n => new CardInfo(n)).ToList());
			f.Set("m_CamServer", CameraStandIn.LoadServer(CameraStandIn.DriverFolder));
			f.Call("_DiscoverCams");
			// The completion handler receives the args of the preceding apply, which lets it
			// reselect the same camera in the rebuilt tree.
			f.Call("backgroundWorker_Update_RunWorkerCompleted", null, new RunWorkerCompletedEventArgs(args, null, false));
		}

		/// <summary>The cameras' start state: one inside the test card's subnet, one outside.</summary>
		static void StartState()
		{
			using (Server xServer = CameraStandIn.DiscoveredServer())
			{
				CameraStandIn.FindCamera(xServer, CameraStandIn.InSubnetCamera).SetIpConfiguration(
					IPAddress.Parse("192.168.77.20"), IPAddress.Parse("255.255.255.0"), IPAddress.Parse("192.168.77.1"), false);
				CameraStandIn.FindCamera(xServer, CameraStandIn.OutOfSubnetCamera).SetIpConfiguration(
					IPAddress.Parse("169.254.10.7"), IPAddress.Parse("255.255.0.0"), IPAddress.Parse("0.0.0.0"), false);
				xServer.ReleaseDevices();
			}
		}

		static Form1 Started()
		{
			StartState();
			Form1 f = new Form1();
			Pass(f, new WorkerArgs());
			return f;
		}

		/// <summary>
		/// GetNetworkSettings fills all six values by ref, and only the IP is kept. The address is
		/// read from the device itself, not from CamInfo.
		/// </summary>
		static IPAddress DeviceIp(Device xDevice)
		{
			IPAddress xIp = null, xSubnet = null, xGateway = null;
			EThreeState eDhcp = EThreeState.Unknown, ePersistent = EThreeState.Unknown;
			PhysicalAddress xMac = null;
			xDevice.GetNetworkSettings(ref xIp, ref xSubnet, ref xGateway, ref eDhcp, ref ePersistent, ref xMac);
			return xIp;
		}

		[Fact]
		public void CamerasStandUnderTheirCardWithTheValidityIcon()
		{
			CameraStandIn.Run(() =>
			{
				using (Form1 f = Started())
				{
					TreeNode xCard = f.Tree().Card(CameraStandIn.TestCard);
					// Both cameras hang under the test card's node whatever their address, and
					// sorting the MACs makes the check independent of node order.
					Assert.Equal(new[] { InMac, OutMac }, xCard.Nodes.Cast<TreeNode>().Select(n => ((CamInfo)n.Tag).sMac).OrderBy(s => s));
					TreeNode xIn = f.Tree().Camera(InMac);
					// The node text pads its fields with fixed runs of spaces, so this exact match
					// breaks if that layout changes.
					Assert.Equal("Camera: GigE        MAC: 00:30:53:1A:00:01         IP: 192.168.77.20", xIn.Text);
					Assert.Equal(CheckMark, xIn.ImageKey);
					Assert.Equal(Urgent, f.Tree().Camera(OutMac).ImageKey);
				}
			});
		}

		[Fact]
		public void SelectingACameraShowsItsValuesBesideItsCard()
		{
			CameraStandIn.Run(() =>
			{
				using (Form1 f = Started())
				{
					f.Tree().Select(f.Tree().Camera(InMac));
					Assert.Equal("192.168.77.20", f.Ip("netctrl_CamIp"));
					Assert.Equal("255.255.255.0", f.Ip("netctrl_CamSub"));
					Assert.Equal("192.168.77.1", f.Ip("netctrl_CamGate"));
					Assert.Equal(CameraStandIn.InSubnetCamera, f.Get<TextBox>("txt_CamMac").Text);
					Assert.Equal(CheckState.Unchecked, f.Get<CheckBox>("chkBox_CamDhcp").CheckState);
					Assert.Equal(CameraStandIn.TestCardIp, f.Ip("netctrl_NicIP"));
					// For the camera inside the subnet the acquisition test is enabled and auto
					// configuration is not. For the link-local camera the two swap and DHCP shows
					// as checked.
					Assert.True(f.Get<Button>("but_TestImageAcq").Enabled);
					Assert.False(f.Get<Button>("but_Auto").Enabled);

					f.Tree().Select(f.Tree().Camera(OutMac));
					Assert.Equal("169.254.10.7", f.Ip("netctrl_CamIp"));
					Assert.Equal(CheckState.Checked, f.Get<CheckBox>("chkBox_CamDhcp").CheckState);
					Assert.False(f.Get<Button>("but_TestImageAcq").Enabled);
					Assert.True(f.Get<Button>("but_Auto").Enabled);
				}
			});
		}

		[Fact]
		public void ApplyingACameraAddressWritesItToTheDeviceAndKeepsTheCameraSelected()
		{
			CameraStandIn.Run(() =>
			{
				using (Form1 f = Started())
				{
					TreeNode xNode = f.Tree().Camera(InMac);
					f.Tree().Select(xNode);
					f.SetIp("netctrl_CamIp", "192.168.77.31");
					// What But_Apply_Click hands the apply worker for a camera with the check mark.
					CamInfo xCam = (CamInfo)xNode.Tag;
					// The edited controls are copied into CamInfo because the apply worker takes
					// the addresses from camInfo, not from the form.
					xCam.IP = IPAddress.Parse(f.Ip("netctrl_CamIp"));
					xCam.Subnet = IPAddress.Parse(f.Ip("netctrl_CamSub"));
					xCam.Gateway = IPAddress.Parse(f.Ip("netctrl_CamGate"));
					WorkerArgs args = f.Apply(new WorkerArgs { bSetPermAfter = false, sMac = xCam.sMac, camInfo = xCam, cardInfo = (CardInfo)xNode.Parent.Tag });

					Assert.False(args.bErrorWithString, args.sError);
					// On success bWaitForNewSettings is set, and the device already answers with
					// the new address before any pass runs.
					Assert.True(args.bWaitForNewSettings);
					Assert.Equal(IPAddress.Parse("192.168.77.31"), DeviceIp(xCam.Handle));

					Pass(f, args);
					TreeNode xNew = f.Tree().Camera(InMac);
					Assert.EndsWith("IP: 192.168.77.31", xNew.Text);
					Assert.Equal(CheckMark, xNew.ImageKey);
					// Assert.Same checks that the selection is the rebuilt node, not the object
					// from before the pass.
					Assert.Same(xNew, f.Tree().Selected);
					Assert.Equal("192.168.77.31", f.Ip("netctrl_CamIp"));
				}
			});
		}

		[Fact]
		public void AutoConfigurationBringsACameraIntoItsCardsSubnet()
		{
			CameraStandIn.Run(() =>
			{
				using (Form1 f = Started())
				{
					// No camera selected: the click ends the wait view after its message box.
					f.Tree().Select(f.Tree().Nodes[0]);
					// With no camera selected, the click shows a modal message box. The timer
					// closes modal forms every 100 ms so that the call returns.
					using (Timer xCloser = new Timer { Interval = 100 })
					{
						xCloser.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToList().ForEach(x => x.Close());
						xCloser.Start();
						f.Call("But_Auto_Click", null, EventArgs.Empty);
					}
					Assert.True(f.Get<Button>("but_Refresh").Enabled);

					// A valid camera: the click only ends the wait view.
					f.Tree().Select(f.Tree().Camera(InMac));
					// For a camera already inside the subnet the click starts no apply worker and
					// enables Refresh again.
					f.Call("But_Auto_Click", null, EventArgs.Empty);
					Assert.False(f.Get<BackgroundWorker>("backgroundWorker_Apply").IsBusy);
					Assert.True(f.Get<Button>("but_Refresh").Enabled);

					TreeNode xNode = f.Tree().Camera(OutMac);
					f.Tree().Select(xNode);
					// What But_Auto_Click hands the apply worker for a camera outside the subnet.
					CamInfo xCam = (CamInfo)xNode.Tag;
					WorkerArgs args = f.Apply(new WorkerArgs { bSetPermAfter = true, sMac = xCam.sMac, bForceValid = true, camInfo = xCam });
					Assert.False(args.bErrorWithString, args.sError);

					Pass(f, args);
					TreeNode xNew = f.Tree().Camera(OutMac);
					Assert.Equal(CheckMark, xNew.ImageKey);
					Assert.StartsWith("192.168.77.", ((CamInfo)xNew.Tag).IP.ToString());
					Assert.Equal("255.255.255.0", ((CamInfo)xNew.Tag).Subnet.ToString());
					Assert.Same(xNew, f.Tree().Selected);
				}
			});
		}

		static WorkerArgs TestAcq(Form1 f, CamInfo xCam)
		{
			// The worker is called synchronously, and its result comes back as WorkerArgs in
			// e.Result.
			DoWorkEventArgs e = new DoWorkEventArgs(new WorkerArgs { sMac = xCam.sMac, camInfo = xCam });
			f.Call("backgroundWorker_TestAcq_DoWork", null, e);
			return (WorkerArgs)e.Result;
		}

		[Fact]
		public void AcquisitionTestSucceedsTimesOutAndReportsAnInitializeFailure()
		{
			CameraStandIn.Run(() =>
			{
				using (Form1 f = Started())
				{
					WorkerArgs args = TestAcq(f, (CamInfo)f.Tree().Camera(InMac).Tag);
					Assert.False(args.bErrorWithString, args.sError);
					Assert.True(args.bAcqSuccess);

					// A capturing camera cannot change its video mode: the failed test stops and closes it.
					CamInfo xIn = (CamInfo)f.Tree().Camera(InMac).Tag;
					xIn.Handle.Open();
					// With capture running the worker cannot change the video mode. It then stops
					// capture and closes the device, as the two property reads of 0 show.
					xIn.Handle.StartCapture();
					args = TestAcq(f, xIn);
					Assert.StartsWith("Exception setting video mode: ", args.sError);
					Assert.Equal(0, xIn.Handle.GetProperty(EProperty.IsCapturing));
					Assert.Equal(0, xIn.Handle.GetProperty(EProperty.IsOpen));

					args = TestAcq(f, (CamInfo)f.Tree().Camera(OutMac).Tag);
					Assert.False(args.bErrorWithString, args.sError);
					// The camera outside the subnet gives no error string, only bAcqSuccess false.
					Assert.False(args.bAcqSuccess);

					// Another application holds the camera.
					using (Server xOther = CameraStandIn.DiscoveredServer())
					{
						// The next pass releases the devices that held the cameras since the tests above.
						Pass(f, new WorkerArgs());
						// A second server initializes the camera first, so the worker's own
						// initialize fails and its error text starts with "Exception initializing:
						// ".
						CameraStandIn.FindCamera(xOther, CameraStandIn.OutOfSubnetCamera).Initialize();
						args = TestAcq(f, (CamInfo)f.Tree().Camera(OutMac).Tag);
						xOther.ReleaseDevices();
					}
					Assert.True(args.bErrorWithString);
					Assert.False(args.bAcqSuccess);
					Assert.StartsWith("Exception initializing: ", args.sError);
				}
			});
		}

		[Fact]
		public void ApplyOutcomesBecomeTheFlagsTheUpdatePassReads()
		{
			Form1 f0 = new Form1();
			// Map runs _SetIpCodeToArgs on a fresh WorkerArgs for each code. This part needs no
			// camera, so it runs before CameraStandIn.Run.
			Func<ESetIpCode, WorkerArgs> Map = eCode =>
			{
				WorkerArgs a = new WorkerArgs();
				f0.Call("_SetIpCodeToArgs", eCode, a);
				return a;
			};
			Assert.True(Map(ESetIpCode.AllOK).bWaitForNewSettings);
			Assert.False(Map(ESetIpCode.AllOK).bErrorWithString);
			Assert.True(Map(ESetIpCode.ReenumerateNeeded).bWaitForNewSettings);
			WorkerArgs xPower = Map(ESetIpCode.CameraPowerResetNeeded);
			// A needed power reset is reported as an error, without waiting for new settings and
			// without skipping the next update. A full restart sets bDontUpdateAfterApply, and an
			// unknown error sets bUnknownFail but still waits.
			Assert.True(xPower.bErrorWithString && !xPower.bWaitForNewSettings && !xPower.bDontUpdateAfterApply);
			WorkerArgs xRestart = Map(ESetIpCode.FullRestartNeeded);
			Assert.True(xRestart.bErrorWithString && xRestart.bDontUpdateAfterApply);
			WorkerArgs xUnknown = Map(ESetIpCode.UnknownError);
			Assert.True(xUnknown.bUnknownFail && xUnknown.bErrorWithString && xUnknown.bWaitForNewSettings);
			f0.Dispose();

			// A camera held by another application: the apply reports it in use.
			CameraStandIn.Run(() =>
			{
				using (Form1 f = Started())
				using (Server xOther = CameraStandIn.DiscoveredServer())
				{
					// While another server holds the camera, the apply reports bCameraInUse and
					// the device keeps its start address 192.168.77.20.
					CameraStandIn.FindCamera(xOther, CameraStandIn.InSubnetCamera).Initialize();
					CamInfo xCam = (CamInfo)f.Tree().Camera(InMac).Tag;
					xCam.IP = IPAddress.Parse("192.168.77.32");
					WorkerArgs args = f.Apply(new WorkerArgs { sMac = xCam.sMac, camInfo = xCam });
					xOther.ReleaseDevices();

					Assert.True(args.bCameraInUse && args.bErrorWithString && args.bWaitForNewSettings);
					Assert.Equal(IPAddress.Parse("192.168.77.20"), DeviceIp(xCam.Handle));
				}
			});
		}
	}
}
