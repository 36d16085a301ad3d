using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

/// <summary>
/// A simple but functional GroupBox
/// </summary>
[Designer(typeof(ParamGroupPanelDesigner))]
[Docking(DockingBehavior.Never)]
public class ParamGroupPanel : Panel
{
	#region members
	/// <summary>
	/// Internal padding stored
	/// </summary>
	private Padding m_xPadding;
	#endregion
	#region properties
	/// <summary>
	/// Keep padding internally
	/// </summary>
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Bindable(false)]
	public new Padding Padding
	{
		get
		{
			return this.m_xPadding;
		}
		set
		{
			this.m_xPadding = value;
			return;
		}
	}

	/// <summary>
	/// Keep Dock style private and block it in designer
	/// </summary>
	[Browsable(false)]
	[Bindable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public override DockStyle Dock
	{
		get
		{
			return base.Dock;
		}
		set
		{
			base.Dock = DockStyle.Top;
			return;
		}
	}
	/// <summary>
	/// Keep min size private and block it in designer
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	[Bindable(false)]
	public override Size MinimumSize
	{
		get
		{
			return base.MinimumSize;
		}
		set
		{
			base.MinimumSize = value;
		}
	}

	#endregion
	#region ctors
	public ParamGroupPanel()
	{
		base.Padding = new Padding(0x5);
	}
	#endregion
}
