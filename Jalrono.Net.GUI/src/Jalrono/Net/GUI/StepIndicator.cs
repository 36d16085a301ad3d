/*
 * Paints a caption with an optional icon at its left, a rule under it, and a centred row of
 * circles, one per entry in Steps; only the entry count is used. Circles before ActiveStep, at it,
 * and after it get three different pens and brushes, and ShowNumbers writes 1-based numbers inside
 * them. Property setters invalidate, while changes inside the Steps collection force an immediate
 * Refresh. OnPaint stores the height it laid out in m_iAutoHeight, which GetAutoSize hands to
 * SetBoundsCore when AutoSize is on.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.ObjectModel;
using System.Drawing.Drawing2D;

namespace Jalrono.Net.GUI
{
  public class StepIndicator : UserControl
  {

    private ObservableCollection<string>  m_lSteps;
    private int                 m_iActiveStep;
    /// <summary>
    /// ActiveStep's value before its last assignment, even if the same value was assigned again.
    /// </summary>
    private int                 m_iLastActiveStep;
    private bool                m_bCenterText;
    private bool                m_bShowNumbers;    
    private bool                m_bAllArrows;
    private string              m_sCaption;
    /// <summary>
    /// Height last laid out by OnPaint; 0 until the first paint, and GetAutoSize estimates it
    /// meanwhile.
    /// </summary>
    private int                 m_iAutoHeight;
    private Color               m_xInactiveTextColor;
    /// <summary>
    /// Public: assigning this field directly skips the Invalidate that the Icon setter does.
    /// </summary>
    public Image               m_xIcon;
    private System.ComponentModel.Container components = null;
    public StepIndicator()
    {
      InitializeComponent();
      // All drawing happens in OnPaint into a back buffer; ResizeRedraw matters because the circle
      // row is centred on Width.
      SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
               ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
       
      Steps = new ObservableCollection<string>();
      m_iActiveStep = 0;
      m_iLastActiveStep = 0;
      m_xInactiveTextColor = Color.DimGray;
      m_bShowNumbers = false;
      m_bAllArrows = true;
      m_sCaption = "Caption";
    }

    [Category("Dorbemex")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public ObservableCollection<string> Steps 
    { 
      get { return m_lSteps; } 
      set 
      { 
        // Unhooks the old collection so it stops repainting this control; reassigning the same
        // collection leaves exactly one subscription. A null value cannot be subscribed and
        // throws.
        if (m_lSteps != null)
          m_lSteps.CollectionChanged -= OnCollectionChanged;
        m_lSteps = value; 
        m_lSteps.CollectionChanged += OnCollectionChanged;
      }
    }

    
    
    [Category("Dorbemex")]
    public int StepCount 
    {
      get
      {
        return m_lSteps != null ? m_lSteps.Count : 0;
      }
    }

    [Category("Dorbemex")]
    [DefaultValue(0)]
    [RefreshProperties(RefreshProperties.Repaint)]
    public int ActiveStep 
    {
      get{return m_iActiveStep;} 
      // No range check: a value of StepCount or more draws every circle as completed, a negative
      // one draws all as pending.
      set
      {
        m_iLastActiveStep = m_iActiveStep;
        m_iActiveStep = value;
        Invalidate();
      } 
    }
    
    [DefaultValue(0)]
    [RefreshProperties(RefreshProperties.Repaint)]
    [Category("Dorbemex")]
    public int LastActiveStep
    {
      get { return m_iLastActiveStep; }
    }

    [Category("Dorbemex")]
    [RefreshProperties(RefreshProperties.Repaint)]
    [DefaultValue(false)]
    public bool CenterText
    {
      get { return m_bCenterText; }
      set 
      { 
        m_bCenterText = value; 
        Invalidate(); 
      }
    }

    [Category("Dorbemex")]
    [DefaultValue(true)]
    [RefreshProperties(RefreshProperties.Repaint)]
    public bool AllArrows
    {
      get { return m_bAllArrows; }
      set 
      { 
        m_bAllArrows = value; 
        Invalidate(); 
      }
    }

    [Category("Dorbemex")]
    [RefreshProperties(RefreshProperties.Repaint)]
    [DefaultValue(typeof(Color), "DimGray")]
    public Color InactiveTextColor
    {
      get { return m_xInactiveTextColor; }
      set 
      { 
        m_xInactiveTextColor = value; 
        Invalidate();
      }
    }

    [Category("Dorbemex")]
    [DefaultValue(false)]
    [RefreshProperties(RefreshProperties.Repaint)]
    public bool ShowNumbers
    {
      get { return m_bShowNumbers; }
      set 
      { 
        m_bShowNumbers = value; Invalidate(); 
      }
    }

    [Category("Dorbemex")]
    [RefreshProperties(RefreshProperties.Repaint)]
    [DefaultValue("Caption")]
    public string Caption
    {
      get { return m_sCaption; }
      set 
      { 
        m_sCaption = value; 
        Invalidate(); 
      }
    }
    
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [DefaultValue(typeof(Image), "null")]
    [Category("Dorbemex")]
    [Description("Icon")]
    public Image Icon
    {
      get { return m_xIcon; }
      set { m_xIcon = value; Invalidate(); }
    }

    /// <summary>
    /// Refresh repaints at once, unlike the Invalidate used by the property setters.
    /// </summary>
    protected void OnCollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
    {
      Refresh();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      float fXPos, fYPos;
      var xCaptionStringSize = TextRenderer.MeasureText(e.Graphics, m_sCaption, Font);

      // position for icon
      fXPos = -3;
      if (m_xIcon != null)
      {
        fXPos = m_xIcon.Width + 5;
        var halfHeight = m_xIcon.Height / 2;
        // Centres the icon on the caption, whose top is at 11; e.g. a 15 px caption and a 16 px
        // icon give y = 7 - 8 + 11 = 10.
        e.Graphics.DrawImageUnscaled(m_xIcon, 0, xCaptionStringSize.Height / 2 - halfHeight + 11);
      }
        var xCaptionRect = new Rectangle((int)fXPos, 11, xCaptionStringSize.Width, xCaptionStringSize.Height);
     

      
      // The rule sits 8 px below the caption; with a 15 px caption at y 11 it lands at 34.
      fYPos = xCaptionRect.Top + xCaptionRect.Height + 8;
      e.Graphics.DrawLine(RxPen.DorbemexBorder, 0, fYPos,Width, fYPos);
      // These settings come after the rule is drawn, so the rule uses the previous ones.
      e.Graphics.TextContrast = 0;
      e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
      e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
      e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
      TextRenderer.DrawText(e.Graphics, m_sCaption, Font, xCaptionRect, ForeColor);

      //Draw steps
      int iStepWidth = ((StepCount)*40) - 40;
      int iCircleWidth = (StepCount*20) + iStepWidth;
      int fCirclePos = (Width - iCircleWidth)/2;
      int iCirclePosY = (int)fYPos + 15;
      int i;

      // the circles reach 10 pixels below their centres, and their outline one more
      m_iAutoHeight = iCirclePosY + 11;
      // The height is stored even with no steps; painting never resizes the control, the value
      // only counts when GetAutoSize is next asked for a size.
      if(StepCount > 0)
        for(i=0; i< StepCount; i++)
        {
          float fX;
          int fY;
          
          string sStepname;
          
          fY = iCirclePosY;
          sStepname = string.Format("{0}", i + 1);          
          
          var xStepNumberLabel = TextRenderer.MeasureText(e.Graphics, sStepname, Font);
         fY -= 10;
          fX = fCirclePos - 2;
          // The outer circle spans fCirclePos - 2 to fCirclePos + 18; the inner fill is inset 2 px
          // on each side, so both share the centre fCirclePos + 8.
          var xCircleRect = new Rectangle((int)fX, (int)fY, 20, 20);
          fY += 2;
          fX += 2;
          var xInnerCircleRect = new Rectangle((int)fX, (int)fY, 16, 16);


          
          fY = iCirclePosY - (xStepNumberLabel.Height / 2);
          // Centres the number on fCirclePos + 8; e.g. a 10 px wide label starts at fCirclePos +
          // 3.
          fX += 8 - xStepNumberLabel.Width/2;
          var xTxtRect = new Rectangle((int)fX, (int)fY, xStepNumberLabel.Width, xStepNumberLabel.Height);
          e.Graphics.FillEllipse(Brushes.White, xCircleRect);

          if (i < ActiveStep )
          {
            e.Graphics.DrawEllipse(RxPen.DorbemexBlue80, xCircleRect);
            e.Graphics.FillEllipse(RxBrushes.DorbemexBlue80, xInnerCircleRect);
            if (ShowNumbers)
            {
              Color fontcolor = Color.White;
              TextRenderer.DrawText(e.Graphics, sStepname, Font, xTxtRect, fontcolor);
            }
          }
          else if(i == ActiveStep)
          {

            e.Graphics.DrawEllipse(RxPen.DorbemexBlue, xCircleRect);
            e.Graphics.FillEllipse(RxBrushes.DorbemexBlue, xInnerCircleRect);
            if (ShowNumbers)
            {
              Color fontcolor = Color.White;
              TextRenderer.DrawText(e.Graphics, sStepname, Font, xTxtRect, fontcolor);
            }
            
          }
          else
          {
            e.Graphics.DrawEllipse(RxPen.DorbemexBorder, xCircleRect);
            e.Graphics.FillEllipse(RxBrushes.DorbemexBorder, xInnerCircleRect);
            if (ShowNumbers)
              TextRenderer.DrawText(e.Graphics, sStepname, Font, xTxtRect, m_xInactiveTextColor);
          } 

          // 20 px circle plus 40 px gap, matching the width used to centre the row.
          fCirclePos += 60;
        }
    }


    private void ResizeForAutoSize()
    {
      if (AutoSize)
      {
        SetBoundsCore(Left, Top, Width, Height, BoundsSpecified.Size);
      }
    }
    private Size GetAutoSize()
    {
      
      // before the first paint, the height OnPaint lays out: caption at 11, line 8 below it,
      // circle centres 15 below the line
      if (m_iAutoHeight == 0)
        m_iAutoHeight = 11 + TextRenderer.MeasureText(m_sCaption, Font).Height + 8 + 15 + 11;
      // Width is fixed at 100 whatever the step count; a 15 px caption estimates 11 + 15 + 8 + 15
      // + 11 = 60, the same height OnPaint would store.
      Size xSize = new Size(100,  m_iAutoHeight);

      return xSize;
    }
    /// <summary>
    /// Ignores proposedSize, so layout always gets GetAutoSize's result.
    /// </summary>
    public override Size GetPreferredSize(Size proposedSize)
    {
      return GetAutoSize();
    }


    protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
    {
      // Substitutes only when both width and height are specified; moves alone pass through
      // unchanged.
      if (AutoSize && ((specified & BoundsSpecified.Size) == BoundsSpecified.Size))
      {
        Size xNewSize = GetAutoSize();
        width = xNewSize.Width;
        height = xNewSize.Height;
      }


      base.SetBoundsCore(x, y, width, height, specified);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// No automatic scaling, so OnPaint's fixed pixel offsets stay as written.
    /// </summary>
    private void InitializeComponent()
    {
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
    }

  }
}
