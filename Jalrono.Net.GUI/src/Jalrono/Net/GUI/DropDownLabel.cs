/*
 * Draws a caption followed by a small filled triangle, pointing down or right, and pops up the
 * attached context menu under the caption when it is clicked. The text's pixel size is measured
 * when the caption or font changes and cached, and both painting and sizing read that cache. With
 * auto-size on, the control size is derived from the cached text size and the padding. With it
 * off, the last size set from outside is remembered and restored. Hovering switches text and arrow
 * to the hover colour and shows a hand cursor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Jalrono.Net.GUI {
  public class DropDownLabel : UserControl
  {

    private string m_sText;

    private bool m_bOver;
    private bool m_bRightArrow;
    private bool m_bAutoSize;
    /// <summary>
    /// Cached pixel size of m_sText in the current font, kept up to date by the constructor, the
    /// Caption setter and OnFontChanged.
    /// </summary>
    private Size m_xFontSize;

    /// <summary>
    /// False while InitializeComponent runs and while OnResize applies the auto size, so those size
    /// changes are neither recorded nor handled again.
    /// </summary>
    private bool m_bEventsEnabled;

    /// <summary>
    /// Last size seen by OnResize while auto-size was off; _SetSize goes back to it when auto-size
    /// is switched off. It stays empty until such a resize happens after construction.
    /// </summary>
    private Size m_xControlSize;



    private Color m_xHoverColor;

    private System.ComponentModel.Container components = null;

    public DropDownLabel()
    {
      // If any step below throws, the finally block disposes the half-built control before the
      // exception leaves the constructor.
      bool bConstructed = false;
      try
      {
        this.InitializeComponent();
        this.m_sText = "DropDownLabel";
        this.m_xHoverColor = Color.LightSteelBlue;
        this.ForeColor = Color.SteelBlue;
        this.m_bAutoSize = false;
        this.m_bEventsEnabled = true;
        using (Graphics graphics = this.CreateGraphics())
          this.m_xFontSize = TextRenderer.MeasureText(graphics, this.m_sText, this.Font);
        bConstructed = true;
      }
      finally
      {
        if (!bConstructed)
          this.Dispose(true);
      }
    }

    [Category("Dorbemex")]
    public string Caption
    {
      get
      {
        return this.m_sText;
      }
      set
      {
        this.m_sText = value;
        using (Graphics graphics = this.CreateGraphics())
          this.m_xFontSize = TextRenderer.MeasureText(graphics, this.m_sText, this.Font);
        this._SetSize();
        this.Invalidate();
      }
    }

    [DefaultValue(typeof(bool), "False")]
    public override bool AutoSize
    {
      get
      {
        return this.m_bAutoSize;
      }
      set
      {
        if (this.m_bAutoSize == value)
          return;
        this.m_bAutoSize = value;
        this._SetSize();
      }
    }

    [DefaultValue(typeof(Color), "SteelBlue")]
    public override Color ForeColor
    {
      get
      {
        return base.ForeColor;
      }
      set
      {
        base.ForeColor = value;
        this.Invalidate();
      }
    }

    public Color HoverColor
    {
      get
      {
        return this.m_xHoverColor;
      }
      set
      {
        this.m_xHoverColor = value;
        this.Invalidate();
      }
    }

    public bool RightArrow
    {
      get
      {
        return this.m_bRightArrow;
      }
      set
      {
        this.m_bRightArrow = value;
        this.Invalidate();
      }
    }

    private void _SetSize()
    {
      if (this.m_bAutoSize)
      {
        // The width leaves 8 pixels after the text because the arrow starts 2 pixels past the text
        // and is at most 6 wide. For example, padding 0 and a 80x15 text give a size of 88x15.
        Size size = new Size(this.Padding.Left + (this.m_xFontSize.Width + this.Padding.Right) + 8, this.Padding.Top + (this.m_xFontSize.Height + this.Padding.Bottom));
        if (this.Size != size)
          this.Size = size;
      }
      else if (this.Size != this.m_xControlSize)
      {
        this.Size = this.m_xControlSize;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Base disposal still runs if disposing the components throws.
        try
        {
          this._DisposeComponents();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
        base.Dispose(false);
    }

    private void _DisposeComponents()
    {
      if (this.components == null)
        return;
      this.components.Dispose();
    }

    protected override void OnPaddingChanged(EventArgs e)
    {
      base.OnPaddingChanged(e);
      this._SetSize();
    }

    protected override void OnFontChanged(EventArgs e)
    {
      base.OnFontChanged(e);
      using (Graphics graphics = this.CreateGraphics())
        this.m_xFontSize = TextRenderer.MeasureText(graphics, this.m_sText, this.Font);
      this._SetSize();
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      if (!this.m_bEventsEnabled)
        return;
      if (this.m_bAutoSize)
      {
        // Setting Size inside _SetSize raises OnResize again. With the flag cleared, that nested
        // call returns at once, so the auto size is reapplied without recursion and is not stored
        // as m_xControlSize.
        this.m_bEventsEnabled = false;
        this._SetSize();
        this.m_bEventsEnabled = true;
      }
      else
        this.m_xControlSize = this.Size;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      e.Graphics.TextContrast = 0;
      e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
      e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
      e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
      int height = this.Height;
      Color color = !this.m_bOver ? this.ForeColor : this.m_xHoverColor;
      int x = this.Padding.Left;
      int iArrowX = this.m_xFontSize.Width + x + 2;
      // The text is centred vertically. With a height of 50 and a text height of 15, the centre is
      // 25 and the top of the text is 25 - 7 = 18.
      int iCenterY = height / 2;
      Point p = new Point(x, iCenterY - this.m_xFontSize.Height / 2);
      TextRenderer.DrawText(e.Graphics, this.m_sText, this.Font, p, color);
      SolidBrush solidBrush = !this.m_bOver ? new SolidBrush(Color.DimGray) : new SolidBrush(this.m_xHoverColor);
      if (!this.m_bRightArrow)
      {
        // The down arrow is a triangle 6 pixels wide and 4 tall, running from one pixel above the
        // centre to a tip three pixels below it.
        Point[] points = new Point[3];
        Point point1 = new Point(iArrowX, iCenterY - 1);
        points.SetValue(point1, 0);
        Point point2 = new Point(iArrowX + 6, iCenterY - 1);
        points.SetValue(point2, 1);
        Point point3 = new Point(iArrowX + 3, iCenterY + 3);
        points.SetValue(point3, 2);
        e.Graphics.FillPolygon(solidBrush, points);
      }
      else
      {
        // The right arrow is 4 pixels wide and 6 tall, with its tip one pixel below the centre.
        Point[] points = new Point[3];
        Point point1 = new Point(iArrowX, iCenterY - 2);
        points.SetValue(point1, 0);
        Point point2 = new Point(iArrowX + 4, iCenterY + 1);
        points.SetValue(point2, 1);
        Point point3 = new Point(iArrowX, iCenterY + 4);
        points.SetValue(point3, 2);
        e.Graphics.FillPolygon(solidBrush, points);
      }
      if (solidBrush == null)
        return;
      solidBrush.Dispose();
    }

    protected override void OnMouseEnter(EventArgs e)
    {
      this.m_bOver = true;
      this.Cursor = Cursors.Hand;
      this.Invalidate();
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      this.m_bOver = false;
      this.Cursor = Cursors.Default;
      this.Invalidate();
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
      if (this.ContextMenuStrip == null)
        return;
      // The menu opens at the control's bottom edge, lined up with the left edge of the text.
      this.ContextMenuStrip.Show(this, this.Padding.Left, this.Height);
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.AutoScaleDimensions = new SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Name = "DropDownLabel";
      this.Size = new Size(95, 50);
      this.ResumeLayout(false);
    }
  }
}
