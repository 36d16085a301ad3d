/*
 * Gives ParamSlider its design-time behaviour. The control can only be moved or resized from its
 * left and right edges, Height is hidden from the property grid, and an extra vertical snap line
 * is added at the position the control reports.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections;
using System.Windows.Forms.Design.Behavior;
using System.Drawing.Design;

namespace Jalrono.Net.GUI
{
  public class ParamSliderDesigner : ControlDesigner
  {
    /// <summary>
    /// PreFilterProperties strips these names from the designer's property list.
    /// </summary>
    private static string[] sm_aPropsToRemove = new string[]
    {
      "Height"
    };


    public ParamSliderDesigner()
    {
      bool itemOk = false;

      try
      {
        AutoResizeHandles = true;

        itemOk = true;
      }
      finally
      {
        if (!itemOk)
        {
          // If setting AutoResizeHandles throws, the designer disposes itself before the exception
          // leaves the constructor.
          base.Dispose(true);
        }
      }
    }

    public override SelectionRules SelectionRules
    {
      get
      {
        return SelectionRules.Moveable | SelectionRules.LeftSizeable | SelectionRules.RightSizeable;
      }
    }

    public new virtual ParamSlider Control
    {
      get { return (ParamSlider)base.Control; }
    }

    public override IList SnapLines
    {
      get
      {
        ArrayList masterList = (ArrayList)base.SnapLines;
        // The snap line's offset comes from the control's GetSliderSnapLine. Other controls can
        // snap to it in addition to the base lines.
        SnapLine snapline = new SnapLine(SnapLineType.Vertical, Control.GetSliderSnapLine());
        masterList.Add(snapline);

        return masterList;
      }
    }

    protected override void PreFilterProperties(IDictionary properties)
    {
      base.PreFilterProperties(properties);

      foreach (string sProp in sm_aPropsToRemove)
      {
        if (properties.Contains(sProp))
        {
          properties.Remove(sProp);
        }
      }
    }
  }
}
