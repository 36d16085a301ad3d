using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Jalrono.Net.GUI
{
	/// <summary>
	/// Designer class for NetworkEditBox
	/// </summary>
	public class NetworkEditBoxDesigner : ControlDesigner
	{

		#region ctors
		/// <summary>
		/// Ctor
		/// </summary>
		public NetworkEditBoxDesigner()
		{
			AutoResizeHandles = true;
		}
		#endregion

		#region methods
		
		/// <summary>
		/// The NetworkEditBox may only be moved, not resized.
		/// </summary>
		public override SelectionRules SelectionRules
		{
			get 
			{
				return SelectionRules.Moveable;
			}
		}
		#endregion
	}
}
