/*
 * A list view that sets double buffering and does all its painting in WM_PAINT, to reduce flicker.
 */
using System.Windows.Forms;

namespace RxNET.GUI
{
	public class RxFlickerFreeListView : ListView
	{
		public RxFlickerFreeListView()
		{
			try
			{
				SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
			}
			catch
			{//release all resources
				this.Dispose(true);
				throw;
			}	
		}	
	}
}
