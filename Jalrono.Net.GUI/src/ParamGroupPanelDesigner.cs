/*
 * Sets the designer behavior for ParamGroupPanel. The panel can only be resized at its bottom
 * edge, and it gets a dashed design-time outline when it has no border. Many standard properties
 * are hidden from the property grid. BorderPen picks the outline color, and OnPaintAdornments
 * draws the outline through DrawBorder.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

/// <summary>
/// This is the designer class for ParamGroupPanel
/// </summary>
public class ParamGroupPanelDesigner : ScrollableControlDesigner
{
	#region members
	public ParamGroupPanelDesigner()
	{
		this.AutoResizeHandles = true;
	}
	#endregion
	#region properties
	public override SelectionRules SelectionRules 
	{
		get 
		{
			// Without the Moveable flag the panel can only be stretched downward, which matches
			// its Dock being forced to Top.
			return SelectionRules.BottomSizeable;
		}
	}
	protected Pen BorderPen
	{
		get 
		{
			Pen pen;
			 // Dark backgrounds get a lighter line and light backgrounds a darker one, so the
			 // outline stays visible. Each read creates a new Pen that the caller must dispose.
			 if (this.Control.BackColor.GetBrightness() < 0.5F)
            {
	            pen = new Pen(ControlPaint.Light(this.Control.BackColor));
            }
            else
            {
	            pen = new Pen(ControlPaint.Dark(this.Control.BackColor));
            }
			pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
			return pen;
		}
	}
	#endregion

	#region methods
	/// <summary>
	/// Draw a dashed rectangle to show the panel size
	/// </summary>
	/// <param name="graphics"></param>
	protected virtual void DrawBorder(Graphics graphics)
	{
		Panel panel = (Panel)Component;
		if (panel == null || !panel.Visible)
            return;
        Pen pen = BorderPen;
        Rectangle bounds = Control.ClientRectangle;
        // shrink bounds because we want the border to paint on the edge of the control
        --bounds.Width;
        --bounds.Height;
        graphics.DrawRectangle(pen, bounds);
        if (pen != null)
	        pen.Dispose();
	}
	protected override void OnPaintAdornments(PaintEventArgs pe)
	{
		// draw dashed border if frame is neither single nor raised
		if ((((Panel)Component).BorderStyle)==System.Windows.Forms.BorderStyle.None)
		{
			// The outline is drawn only for BorderStyle None, because the single and 3D styles
			// already draw a visible frame.
			DrawBorder(pe.Graphics);
		}
		base.OnPaintAdornments (pe);
	}
	/// <summary>
	/// Strip unused properties from property grid
	/// </summary>
	/// <param name="xProperties"></param>
	protected override void PreFilterProperties(IDictionary xProperties)
	{
		// IDictionary.Remove leaves the dictionary unchanged for a name it does not hold, so these
		// removals never throw.
		xProperties.Remove("AccessibleDescription");
		xProperties.Remove("AccessibleName");
		xProperties.Remove("AccessibleRole");
		xProperties.Remove("BackgroundImage");
		xProperties.Remove("BackgroundImageLayout");
		xProperties.Remove("BorderStyle");
		xProperties.Remove("Cursor");
		xProperties.Remove("RightToLeft");
		xProperties.Remove("UseWaitCursor");
		xProperties.Remove("AllowDrop");
		xProperties.Remove("AutoValidate");
		xProperties.Remove("ContextMenuStrip");
		xProperties.Remove("Enabled");
		xProperties.Remove("ImeMode");
		xProperties.Remove("TabIndex");
		xProperties.Remove("TabStop");
		xProperties.Remove("Visible");
		xProperties.Remove("ApplicationSettings");
		xProperties.Remove("DataBindings");
		xProperties.Remove("Tag");
		xProperties.Remove("GenerateMember");
		xProperties.Remove("Modifiers");
		xProperties.Remove("CausesValidation");
		xProperties.Remove("Anchor");
		xProperties.Remove("AutoScroll");
		xProperties.Remove("AutoScrollMargin");
		xProperties.Remove("AutoScrollMinSize");
		xProperties.Remove("Location");
		xProperties.Remove("Margin");
		xProperties.Remove("MaximumSize");
		base.PreFilterProperties(xProperties);
	}
	#endregion
}
