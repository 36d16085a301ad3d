/*
 * A white text box that passes its hint text to the native control by sending message 0x1501 with
 * the text each time CueText is set.
 */
namespace Jalrono.Net.GUI
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	public class CueTextbox : TextBox
	{
		private string m_sCueText;

		public CueTextbox() : base()
		{
			m_sCueText = "";
			BackColor = Color.White;
		}

		[DefaultValue( "" )]
		[Category( "Dorbemex" )]
		public string CueText
		{
			set
			{
				m_sCueText = value;
				// Reading Handle forces the native window to exist, so the message is sent even
				// before the control is shown.
				SendMessage( Handle, 0x1501, IntPtr.Zero, value );
			}
			get
			{
				return m_sCueText;
			}
		}

		protected override void OnEnabledChanged( EventArgs e )
		{
			base.OnEnabledChanged( e );
			// Restores white after the base handling on every Enabled change.
			BackColor = Color.White;
		}

		[DllImport( "user32.dll", CharSet = CharSet.Auto )]
		static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam);
	}
}
