/*
 * A Button with a fixed light, flat look. The constructor writes the colours, flat style and
 * border and hover colours through base. The overrides hide those properties from designers and
 * discard every assignment, so the look set here cannot be changed from outside.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Jalrono.Net.GUI {
  public class FlatButton : Button
  {

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override Color BackColor
    {
      get
      {
        return base.BackColor;
      }
      // Assignments are discarded, so the value written in the constructor stays.
      set
      {
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public override Color ForeColor
    {
      get
      {
        return base.ForeColor;
      }
      set
      {
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public new FlatStyle FlatStyle
    {
      get
      {
        return base.FlatStyle;
      }
      set
      {
      }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public new FlatButtonAppearance FlatAppearance
    {
      get
      {
        // Returns the base appearance object, so its individual colours can still be changed
        // through it; only replacing the property is a no-op.
        return base.FlatAppearance;
      }
      set
      {
      }
    }

    /// <summary>
    /// Returning false suppresses the dotted focus rectangle even when the button has keyboard
    /// focus.
    /// </summary>
    protected override bool ShowFocusCues
    {
      get
      {
        return false;
      }
    }

    public FlatButton()
    {
      bool bConstructed = false;
      try
      {
        base.BackColor = Color.FromArgb(251, 251, 251);
        base.ForeColor = Color.Black;
        base.FlatStyle = FlatStyle.Flat;
        base.FlatAppearance.BorderColor = Color.LightGray;
        base.FlatAppearance.BorderSize = 1;
        base.FlatAppearance.CheckedBackColor = Color.WhiteSmoke;
        base.FlatAppearance.MouseDownBackColor = Color.Gainsboro;
        base.FlatAppearance.MouseOverBackColor = Color.White;
        bConstructed = true;
      }
      finally
      {
        if (!bConstructed)
          this.Dispose(true);
      }
    }
  }
}
