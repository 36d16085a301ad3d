/*
 * A system-drawn button that adds extra window style bits at creation and can show a note line,
 * which is sent straight to the native button as a window message.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Jalrono.Net.GUI
{
	public class RxCommandLink : Button
	{
		private string m_sNote;

		#region Initialization

		public RxCommandLink()
		{
			try
			{
				FlatStyle = FlatStyle.System;
				m_sNote = "";
			}
			catch
			{
				this.Dispose(true);
				throw;
			}
		}
  
		#endregion

		#region Properties

		public string Note
		{
			get { return m_sNote; }
			set {	m_sNote = value;
					SetNote(value);
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// CreateParams is read when the native handle is created, so these two added style bits
		/// apply from the first handle on.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.Style |= 0x00000002;
				cp.Style |= 0x0000000C;
				return cp;
			}
		}


		#endregion

		#region Implementation

        #region Win32 APIs

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(HandleRef hWnd, uint Msg,
            IntPtr wParam, string lParam);
        #endregion
		
		/// <summary>
		/// Reading this.Handle creates the native button if it does not exist yet, so a note set
		/// before the control is shown still reaches the window.
		/// </summary>
		private void SetNote(string sNoteText)
		{
			// This method sends the BCM_SETNOTE message to the handle for a button control.

			const uint BCM_SETNOTE = 0x1609;		//BCM_FIRST + 0x0009

			// Initialize a HandleRef object for the button control
			HandleRef handleRefButton = new HandleRef(this,this.Handle);

			// Send the BCM_SETNOTE message the button.
			SendMessage(handleRefButton,BCM_SETNOTE,IntPtr.Zero,sNoteText);
		}

		#endregion
	}
}
