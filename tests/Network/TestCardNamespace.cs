using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace Tests.Network
{
	/// <summary>
	/// A network namespace holding test cards (veth pairs), so that settings are written to no card
	/// of this machine. Run executes code on a thread that entered the namespace (setns) in a mount
	/// namespace of its own, where /sys and /proc/net show the namespace's cards as well: there
	/// NetworkInterface, netsh (stubs/, put first on PATH) and its `ip` calls see only the test cards.
	/// The card drivers' registry entries come from stubs/testcard/registry.cs. Needs root.
	/// </summary>
	public sealed class TestCardNamespace : IDisposable
	{
		[DllImport("libc", SetLastError = true)] static extern int setns(int fd, int nstype);
		[DllImport("libc", SetLastError = true)] static extern int unshare(int flags);
		[DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
		[DllImport("libc", SetLastError = true)] static extern int close(int fd);
		[DllImport("libc", SetLastError = true)] static extern int mount(string source, string target, string fstype, ulong flags, IntPtr data);
		[DllImport("libc")] static extern long syscall(long number);
		const int CLONE_NEWNET = 0x40000000, CLONE_NEWNS = 0x00020000;
		const ulong MS_BIND = 4096, MS_REC = 16384, MS_PRIVATE = 1 << 18;
		const long SYS_gettid = 186;

		public readonly string Name = "rxnt" + Process.GetCurrentProcess().Id;
		/// <summary>Card with jumbo frames and two filter drivers, 192.168.150.2/24, gateway .1</summary>
		public readonly string Card = "rxa" + Process.GetCurrentProcess().Id % 100000;
		/// <summary>Card whose driver has no jumbo-packet property, one filter driver</summary>
		public readonly string PlainCard = "rxc" + Process.GetCurrentProcess().Id % 100000;
		readonly string m_sStubs;

		public TestCardNamespace()
		{
			string sDir = AppDomain.CurrentDomain.BaseDirectory;
			while (sDir != null && !File.Exists(Path.Combine(sDir, "stubs", "netsh")))
				sDir = Path.GetDirectoryName(sDir.TrimEnd('/'));
			m_sStubs = Path.Combine(sDir, "stubs");
			Environment.SetEnvironmentVariable("PATH", m_sStubs + ":" + Environment.GetEnvironmentVariable("PATH"));

			Dispose();
			Sh("ip netns add " + Name);
			Sh("ip -n " + Name + " link add " + Card + " type veth peer name rxb" + Card.Substring(3));
			Sh("ip -n " + Name + " link add " + PlainCard + " type veth peer name rxd" + PlainCard.Substring(3));
			foreach (string sLink in new[] { Card, "rxb" + Card.Substring(3), PlainCard, "rxd" + PlainCard.Substring(3) })
				Sh("ip -n " + Name + " link set " + sLink + " up");
			Sh("ip -n " + Name + " addr add 192.168.150.2/24 dev " + Card);
			Sh("ip -n " + Name + " route add default via 192.168.150.1 dev " + Card);
			Sh("ip -n " + Name + " addr add 192.168.151.2/24 dev " + PlainCard);
			InstallDrivers();
		}

		/// <summary>Writes both cards' driver entries afresh: frame size 1514, every filter active</summary>
		public void InstallDrivers()
		{
			Sh("csharp -s " + m_sStubs + "/testcard/registry.cs " + Card + " jumbo 2");
			Sh("csharp -s " + m_sStubs + "/testcard/registry.cs " + PlainCard + " nojumbo 1");
		}

		public void Run(Action xAction)
		{
			Exception xError = null;
			Thread xThread = new Thread(() =>
			{
				try
				{
					int fd = open("/var/run/netns/" + Name, 0);
					if (fd < 0 || setns(fd, CLONE_NEWNET) != 0)
						throw new InvalidOperationException("setns failed: " + Marshal.GetLastWin32Error());
					close(fd);
					string sPid = Process.GetCurrentProcess().Id.ToString();
					if (unshare(CLONE_NEWNS) != 0
						|| mount("none", "/", null, MS_REC | MS_PRIVATE, IntPtr.Zero) != 0
						|| mount("sysfs", "/sys", "sysfs", 0, IntPtr.Zero) != 0
						|| mount("/proc/" + sPid + "/task/" + syscall(SYS_gettid) + "/net", "/proc/" + sPid + "/net", null, MS_BIND, IntPtr.Zero) != 0)
						throw new InvalidOperationException("mount namespace failed: " + Marshal.GetLastWin32Error());
					xAction();
				}
				catch (Exception e)
				{
					xError = e;
				}
			});
			xThread.Start();
			xThread.Join();
			if (xError != null)
				ExceptionDispatchInfo.Capture(xError).Throw();
		}

		public void Dispose()
		{
			Sh("ip netns del " + Name, false);
			Sh("csharp -s " + m_sStubs + "/testcard/registry.cs --remove " + Card, false);
			Sh("csharp -s " + m_sStubs + "/testcard/registry.cs --remove " + PlainCard, false);
		}

		static void Sh(string sCommand, bool bCheck = true)
		{
			ProcessStartInfo xInfo = new ProcessStartInfo("/bin/sh", "-c \"" + sCommand + " 2>&1\"");
			xInfo.UseShellExecute = false;
			xInfo.RedirectStandardOutput = true;
			using (Process xProc = Process.Start(xInfo))
			{
				string sOut = xProc.StandardOutput.ReadToEnd();
				xProc.WaitForExit();
				if (bCheck && xProc.ExitCode != 0)
					throw new InvalidOperationException(sCommand + ": " + sOut);
			}
		}
	}
}
