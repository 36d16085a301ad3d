using System;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RxCameraNetConfig;

// The program's tests share test cards (Tests.Network.TestCardNamespace, one namespace per
// process) with the network tests, and Mono's WinForms with everyone: test classes run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.Program
{
	/// <summary>
	/// Reaches Form1's private controls, handlers and workers the way the designer wires them.
	/// </summary>
	static class FormAccess
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		public static T Get<T>(this object o, string sName)
		{
			FieldInfo xField = o.GetType().GetField(sName, All);
			if (xField != null)
				return (T)xField.GetValue(o);
			return (T)o.GetType().GetProperty(sName, All).GetValue(o);
		}

		public static void Set(this object o, string sName, object oValue)
		{
			FieldInfo xField = o.GetType().GetField(sName, All);
			if (xField != null)
				xField.SetValue(o, oValue);
			else
				o.GetType().GetProperty(sName, All).SetValue(o, oValue);
		}

		public static object Call(this object o, string sName, params object[] aArgs)
		{
			try
			{
				return o.GetType().GetMethod(sName, All).Invoke(o, aArgs);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>
		/// Mono's WinForms connects to the display once per process, and needs this process's
		/// loopback for it: done here, before a test enters a test card's network namespace.
		/// </summary>
		public static void InitWinForms()
		{
			new Control().Dispose();
		}

		/// <summary>The IP text of one of Form1's NetworkEditBox controls.</summary>
		public static string Ip(this Form1 f, string sControl)
		{
			return f.Get<object>(sControl).Get<string>("IP");
		}

		public static void SetIp(this Form1 f, string sControl, string sIp)
		{
			f.Get<object>(sControl).Set("IP", sIp);
		}

		public static RxNodes Tree(this Form1 f)
		{
			return new RxNodes(f.Get<TreeView>("rxTreeView1"));
		}

		/// <summary>
		/// One update pass on this thread, as the update worker runs it, then its completion.
		/// </summary>
		public static WorkerArgs Update(this Form1 f, WorkerArgs args)
		{
			DoWorkEventArgs e = new DoWorkEventArgs(args);
			f.Call("backgroundWorker_Update_DoWork", null, e);
			f.Call("backgroundWorker_Update_RunWorkerCompleted", null, new RunWorkerCompletedEventArgs(e.Result, null, false));
			return (WorkerArgs)e.Result;
		}

		/// <summary>The apply worker on this thread; gives its result.</summary>
		public static WorkerArgs Apply(this Form1 f, WorkerArgs args)
		{
			DoWorkEventArgs e = new DoWorkEventArgs(args);
			f.Call("backgroundWorker_Apply_DoWork", null, e);
			return (WorkerArgs)e.Result;
		}

		/// <summary>Runs the message loop until the condition holds (false after the time-out).</summary>
		public static bool Pump(Func<bool> xUntil, int iTimeoutMs = 60000)
		{
			DateTime xEnd = DateTime.Now.AddMilliseconds(iTimeoutMs);
			while (!xUntil())
			{
				if (DateTime.Now > xEnd)
					return false;
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return true;
		}
	}

	/// <summary>Finds tree nodes by the item they carry.</summary>
	class RxNodes
	{
		readonly TreeView m_xTree;
		public RxNodes(TreeView xTree) { m_xTree = xTree; }

		public TreeNodeCollection Nodes { get { return m_xTree.Nodes; } }

		public TreeNode Card(string sDescription)
		{
			foreach (TreeNode xNode in m_xTree.Nodes)
				if (((CardInfo)xNode.Tag).Description == sDescription)
					return xNode;
			return null;
		}

		public TreeNode Camera(string sMac)
		{
			foreach (TreeNode xNode in m_xTree.Nodes)
				foreach (TreeNode xChild in xNode.Nodes)
					if (((CamInfo)xChild.Tag).sMac == sMac)
						return xChild;
			return null;
		}

		public TreeNode Selected { get { return m_xTree.SelectedNode; } }

		/// <summary>Selects as a click does (the tree raises AfterSelect once it has its window).</summary>
		public void Select(TreeNode xNode)
		{
			IntPtr hTree = m_xTree.Handle;
			m_xTree.SelectedNode = xNode;
		}
	}
}
