/*
 * Draws a scaled-down map of all connected monitors, labelling each with its resolution and name,
 * and lets the user pick one by clicking it. UpdateScreens collects the monitors and their joint
 * bounding box, shifted so it starts at the origin. _GetScale and _GetRectF map each monitor's
 * bounds into this control, and painting, hover testing and click testing all use that same
 * mapping. While the pointer is over a tile, the tile is tinted and a borderless, translucent,
 * topmost form covers the real monitor as a preview. A left click on a tile stores that monitor in
 * SelectedScreen, hides the preview and raises ScreenClicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Jalrono.Net.GUI
{

  public partial class Screens : Control
  {

    /// <summary>
    /// GWL_EXSTYLE selects the extended window style for the get/set window-long calls. The styles
    /// make the preview non-activating and layered, so alpha applies. They also make it a tool
    /// window, kept off the taskbar and Alt+Tab, and transparent to mouse input, so clicks pass
    /// through it to whatever lies beneath.
    /// </summary>
    private const int GWL_EXSTYLE = -20;
    private const int WS_EX_TRANSPARENT = 0x20;
    private const int WS_EX_TOOLWINDOW = 0x80;
    private const int WS_EX_LAYERED = 0x80000;
    private const int WS_EX_NOACTIVATE = 0x8000000;
    private const uint LWA_ALPHA = 0x2;

    private List<Screens.ScreenInfo> m_lxScreens;
    /// <summary>
    /// Union of all monitor bounds after UpdateScreens has moved it to the origin; only its Width
    /// and Height are read afterwards.
    /// </summary>
    private System.Drawing.Rectangle m_xFullBounds;
    /// <summary>
    /// The union's original top-left corner, negated; adding it to a monitor's position makes that
    /// position non-negative.
    /// </summary>
    private System.Drawing.Point m_xOffset;
    /// <summary>
    /// Tile under the pointer after the last OnMouseMove, or null. If several tiles contain the
    /// point, the last one in the list wins.
    /// </summary>
    private Screens.ScreenInfo m_xInsideScreen;

    public event System.EventHandler ScreenClicked;

    private Screen m_xSelectedScreen;

    /// <summary>
    /// Created once and reused; it is only moved, shown and hidden.
    /// </summary>
    protected Form m_xPreviewForm;

    [DefaultValue(typeof(Color), "White")]
    [RefreshProperties(RefreshProperties.Repaint)]
    [Category("Dorbemex")]
    public Color Color1
    {
      get
      {
        return this.m_xColor1;
      }
      set
      {
        this.m_xColor1 = value;
        Invalidate();
      }
    }

    [Category("Dorbemex")]
    [DefaultValue(typeof(Color), "AliceBlue")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public Color Color2
    {
      get
      {
        return this.m_xColor2;
      }
      set
      {
        this.m_xColor2 = value;
        Invalidate();
      }
    }

    [Category("Dorbemex")]
    [DefaultValue(typeof(Color), "AliceBlue")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public Color Color3
    {
      get
      {
        return this.m_xColor3;
      }
      set
      {
        this.m_xColor3 = value;
        Invalidate();
      }
    }

    /// <summary>
    /// The normal tile gradient runs from Color1 to Color2. A hovered tile gets a Color3 to Color2
    /// gradient on top.
    /// </summary>
    protected Color m_xColor1;

    protected Color m_xColor2;

    protected Color m_xColor3;

    public void UpdateScreens()
    {
      // The list is replaced, so all hover flags start cleared. For example, a 1920x1080 monitor
      // at 0,0 and a 1280x1024 monitor at -1280,0 give a union of -1280,0 at 3200x1080, an offset
      // of 1280,0 and full bounds of 0,0 at 3200x1080.
      this.m_lxScreens = new List<Screens.ScreenInfo>();
      int iScreen = 0;
      foreach (Screen screen in Screen.AllScreens)
      {
        this.m_lxScreens.Add(new Screens.ScreenInfo(screen));
        if (iScreen == 0)
        {
          this.m_xFullBounds = screen.Bounds;
        }
        else
        {
          this.m_xFullBounds = Rectangle.Union(this.m_xFullBounds, screen.Bounds);
        }
        ++iScreen;
      }
      this.m_xOffset = new Point(-this.m_xFullBounds.X, -this.m_xFullBounds.Y);
      this.m_xFullBounds.Offset(this.m_xOffset);
    }

    private partial class ScreenInfo
    {

      public Screen FormScreen;

      public bool Inside;

      public ScreenInfo(Screen xFromScreen)
      {
        this.FormScreen = xFromScreen;
        this.Inside = false;
      }
    }

    public Screens()
    {
      bool bConstructed = false;
      try
      {
        this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        this.UpdateScreens();
        this.m_xColor1 = Color.White;
        this.m_xColor2 = Color.AliceBlue;
        this.m_xColor3 = Color.AliceBlue;
        this.m_xPreviewForm = new Form();
        this.m_xPreviewForm.FormBorderStyle = FormBorderStyle.None;
        this.m_xPreviewForm.StartPosition = FormStartPosition.Manual;
        this.m_xPreviewForm.ShowInTaskbar = false;
        this.m_xPreviewForm.Text = "";
        this.m_xPreviewForm.BackColor = Color.SteelBlue;
        this.m_xPreviewForm.TopMost = true;
        // Where Mono refuses these user32 calls, the preview is made translucent by Opacity instead.
        try
        {
          int windowLong = WinSDK.GetWindowLong(this.m_xPreviewForm.Handle, GWL_EXSTYLE) | WS_EX_NOACTIVATE | WS_EX_LAYERED | WS_EX_TOOLWINDOW | WS_EX_TRANSPARENT;
          WinSDK.SetWindowLong(this.m_xPreviewForm.Handle, GWL_EXSTYLE, windowLong);
          // An alpha of 64 out of 255 is about a quarter, the same as the 0.25 Opacity fallback.
          WinSDK.SetLayeredWindowAttributes(this.m_xPreviewForm.Handle, 0, 64, LWA_ALPHA);
        }
        catch (Exception xRefused) when (xRefused is EntryPointNotFoundException || xRefused is DllNotFoundException)
        {
          this.m_xPreviewForm.Opacity = 0.25;
        }
        bConstructed = true;
      }
      finally
      {
        if (!bConstructed)
        {
          this.Dispose(true);
        }
      }
    }

    public Screen SelectedScreen
    {
      get
      {
        return this.m_xSelectedScreen;
      }
      set
      {
        this.m_xSelectedScreen = value;
      }
    }

    protected float _GetScale()
    {
      // Width-1 and Height-1 keep the last pixel column and row inside the control, and taking the
      // smaller ratio keeps the aspect ratio. A 321x109 control and 3200x1080 bounds give min(0.1,
      // 0.1) = 0.1.
      return Math.Min((float)(this.Width - 1) / (float)this.m_xFullBounds.Width, (float)(this.Height - 1) / (float)this.m_xFullBounds.Height);
    }

    protected RectangleF _GetRectF(Screen xScreen)
    {
      float scale = this._GetScale();
      // Half of the unused space on each axis becomes a margin, which centres the map.
      float left = (float)(((double)(this.Width - 1) - (double)this.m_xFullBounds.Width * (double)scale) * 0.5);
      float top = (float)(((double)(this.Height - 1) - (double)this.m_xFullBounds.Height * (double)scale) * 0.5);
      // Each tile is inset 2 pixels on every side so that neighbouring tiles show a gap. With a
      // scale of 0.1 and no margins, the monitor at -1280 maps to x 2 with width 124, and the one
      // at 0 maps to x 130 with width 188.
      RectangleF rectf = new RectangleF((float)((double)(this.m_xOffset.X + xScreen.Bounds.X) * (double)scale + 2.0 + (double)left), (float)((double)(this.m_xOffset.Y + xScreen.Bounds.Y) * (double)scale + 2.0 + (double)top), (float)((double)xScreen.Bounds.Width * (double)scale - 4.0), (float)((double)xScreen.Bounds.Height * (double)scale - 4.0));
      return rectf;
    }

    public void Reset()
    {
      if (this.m_lxScreens == null)
        return;
      foreach (Screens.ScreenInfo screenInfo in this.m_lxScreens)
        screenInfo.Inside = false;
      this.Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      e.Graphics.TextContrast = 0;
      e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
      e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
      e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
      foreach (Screens.ScreenInfo screenInfo in this.m_lxScreens)
      {
        Screen formScreen = screenInfo.FormScreen;
        RectangleF rectf = this._GetRectF(formScreen);
        string str = string.Format("{0} x {1}", formScreen.Bounds.Width, formScreen.Bounds.Height);
        using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rectf, this.m_xColor1, this.m_xColor2, 45f))
          e.Graphics.FillRectangle(linearGradientBrush, rectf.X, rectf.Y, rectf.Width, rectf.Height);
        if (screenInfo.Inside)
        {
          using (LinearGradientBrush brush = new LinearGradientBrush(rectf, this.m_xColor3, this.m_xColor2, 45f))
            e.Graphics.FillRectangle(brush, rectf.X, rectf.Y, rectf.Width, rectf.Height);
        }
        // An asterisk marks the monitor that currently holds this control.
        if (Screen.FromControl(this).Equals(formScreen))
          str += "*";
        // The second line is the tile's name with any " (Standard)" text removed.
        string text = str + "\n" + screenInfo.GetName().Replace(" (Standard)", "");
        e.Graphics.DrawRectangle(Pens.LightGray, rectf.X, rectf.Y, rectf.Width, rectf.Height);
        Color foreColor = this.ForeColor;
        Rectangle rectangle = Rectangle.Round(rectf);
        // The label is centred and wrapped, and it is cut with an ellipsis when the tile is too
        // small.
        TextRenderer.DrawText(e.Graphics, text, this.Font, rectangle, foreColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
      }
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      if (this.m_xPreviewForm != null && !this.m_xPreviewForm.IsDisposed)
      {
        this.m_xPreviewForm.Hide();
      }
      base.OnMouseLeave(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      // Every tile is re-tested on each move, but the preview, cursor and repaint are touched only
      // when some Inside flag changed, so moving within one tile does nothing more.
      this.m_xInsideScreen = null;
      bool bChanged = false;
      foreach (Screens.ScreenInfo screenInfo in this.m_lxScreens)
      {
        bool inside = this._GetRectF(screenInfo.FormScreen).Contains(e.Location);
        if (screenInfo.Inside != inside)
        {
          screenInfo.Inside = inside;
          bChanged = true;
        }
        if (inside)
          this.m_xInsideScreen = screenInfo;
      }
      if (bChanged)
      {
        if (this.m_xInsideScreen != null)
        {
          // The preview takes the real monitor's desktop bounds, not the bounds of the tile.
          this.m_xPreviewForm.Bounds = this.m_xInsideScreen.FormScreen.Bounds;
          try
          {
            // SW_SHOWNOACTIVATE shows the preview without taking focus from the form that holds
            // this control.
            WinSDK.ShowWindow(m_xPreviewForm.Handle, WinSDK.SW.SW_SHOWNOACTIVATE);
          }
          catch (Exception xRefused) when (xRefused is EntryPointNotFoundException || xRefused is DllNotFoundException)
          {
            this.m_xPreviewForm.Show();
          }
        }
        else
        {
          if (this.m_xPreviewForm != null && !this.m_xPreviewForm.IsDisposed)
          {
            this.m_xPreviewForm.Hide();
          }
        }
        if (this.m_xInsideScreen != null)
          this.Cursor = Cursors.Hand;
        else
          this.Cursor = Cursors.Default;
        // Refresh repaints at once, so the tint follows the pointer without waiting for a queued
        // paint.
        this.Refresh();
      }
      base.OnMouseMove(e);
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
      // Any button other than the left one clears the selection without raising the event.
      if (e.Button != MouseButtons.Left)
      {
        this.m_xSelectedScreen = null;
      }
      else
      {
        foreach (Screens.ScreenInfo screenInfo in this.m_lxScreens)
        {
          // The first tile containing the point wins. This method raises ScreenClicked only for a
          // hit, and a click in a gap clears the selection silently.
          if (this._GetRectF(screenInfo.FormScreen).Contains(e.Location))
          {
            if (this.m_xPreviewForm != null && !this.m_xPreviewForm.IsDisposed)
            {
              this.m_xPreviewForm.Hide();
            }
            this.m_xSelectedScreen = screenInfo.FormScreen;
            this.raise_ScreenClicked(this, EventArgs.Empty);
            return;
          }
        }
        this.m_xSelectedScreen = null;
      }
    }

    protected void raise_ScreenClicked(object sender, EventArgs e)
    {
      // Copying the handler first means a handler removed between the null check and the call
      // cannot lead to a call on null.
      EventHandler screenClickedEvent = this.ScreenClicked;
      if (screenClickedEvent == null)
        return;
      screenClickedEvent(sender, e);
    }
  }
}
