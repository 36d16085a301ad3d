using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

public class FixedHeightUserControlDesigner : System.Windows.Forms.Design.ControlDesigner
{
    public FixedHeightUserControlDesigner()
    {
        bool bDisposeIt = true;

        try
        {
            this.AutoResizeHandles = true;
            bDisposeIt = false;
        }
        finally
        {
            if (bDisposeIt)
                this.Dispose(true);
        }
    }

    #region Designer Rules

    // our control is horizontally sizeable, but not 
    // vertically sizeable, so we need to override the
    // SelectionRules property and leave out the SelectionRules.TopSizeable
    // and SelectionRules.BottomSizeable enumerations
    public override SelectionRules SelectionRules
    {
        get
        {
            SelectionRules rules;

            // the control can be moved and the control's 
            // left and right edges can be changed, but
            // the top and bottom edges cannot be changed
            rules = SelectionRules.Moveable
                    | SelectionRules.LeftSizeable
                    | SelectionRules.RightSizeable;

            return rules;
        }
    }

    #endregion

    #region Property Management

    // specifies the list of properties which will be filtered
    // out when the designer is hosted and passed to a site
    private static string[] sm_aPropsToRemove = new string[] { "Height" };

    // override the base implementation of PreFilterProperties() to
    // handle the other properties which need to be removed
    // from the designer
    protected override void PreFilterProperties(System.Collections.IDictionary properties)
    {
        base.PreFilterProperties( properties );

        // remove the specified properties
        for (int i = 0; i < sm_aPropsToRemove.Length; i++)
        {
            String sPropName = sm_aPropsToRemove[i];
            if (properties.Contains( sPropName ))
                properties.Remove( sPropName );
        }
    }    

    #endregion
}
