/*
 * A tab control that, outside the designer and while HideTabs is true, answers window message
 * 0x1328 itself with result 1 instead of passing it to the base control.
 */
namespace Jalrono.Net.GUI
{
    using System;
    using System.Windows.Forms;

    public class RxTabControl : TabControl
    {
		#region Constructors

		public RxTabControl()
		{
			m_bHideTabs = false;
		}

		#endregion
		#region Properties

		public bool HideTabs
		{
			get
			{
				return m_bHideTabs;
			}
			set
			{
				// Only stores the flag and invalidates nothing, so a change takes effect when that
				// message next arrives.
				m_bHideTabs = value;
			}
		}

		#endregion
		#region Function overrides

		protected override void WndProc( ref Message m )
		{
			if( ( m.Msg == 0x1328 ) && ( this.DesignMode == false ) && m_bHideTabs )
			{
				m.Result = (IntPtr)1;
			}
			else
			{
				base.WndProc( ref m );
			}
		}

		#endregion
		#region Member variables

		private bool m_bHideTabs;

		#endregion
    }
}
