using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Jalrono.Net.GUI
{
  /// <summary>
  /// This little usercontrol can be used to show the progress of a running process
  /// similiar to the SDK progress bar (which is to unflexible in size).
  /// </summary>
  [DefaultProperty("Value")]
  public class RxProgressbar : UserControl
  {
    /// <summary>
    /// Default Constructor: Initalizes the control  
    /// </summary>
    public RxProgressbar()
      : base()
    {
      bool itemOk = false;

      try
      {
        DoubleBuffered = true;
        ResizeRedraw = true;

        InitializeComponent();

        m_iMaximum = 100;
        m_iValue = 0;

        BarColor = Color.DodgerBlue;
        BarBackColor = Color.Gainsboro;

        itemOk = true;
      }
      finally
      {
        if (!itemOk)
        {
          base.Dispose(true);
        }
      }
    }

    /// <summary>
    /// Releases the components and brushes of the progressbar
    /// </summary>
    protected override void Dispose(bool bDisposing)
    {
      if (bDisposing)
      {
        if (components != null)
        {
          components.Dispose();
        }

        if (m_xBarBrush != null)
          m_xBarBrush.Dispose();

        if (m_xBarBackBrush != null)
          m_xBarBackBrush.Dispose();
      }

      base.Dispose(bDisposing);
    }

    #region public Properties

    /// <summary>
    /// Get/Set the Maximum value of the Progressbar
    /// </summary>
    [RefreshProperties(RefreshProperties.Repaint)]
    [DefaultValue(typeof(Int32), "100")]
    [Category("Dorbemex")]
    public int Maximum
    {
      get
      {
        return m_iMaximum;
      }
      set
      {
        try
        {
          if (value < 1)
          {
            throw new Exception("Value of '" + value + "' is not valid for 'Maximum'. " +
                                "'Maximum' must be greater than or equal to 1.");
          }

          m_iMaximum = value;
          // the value never exceeds the maximum, as the Value setter ensures
          if (m_iValue > value)
            m_iValue = value;

          this.Invalidate();
        }
        catch (Exception XCPC)
        {
          throw new Exception("Error setting maximum of progressbar", XCPC);
        }
      }
    }

    /// <summary>
    /// Get/Set the current value of the Progressbar
    /// </summary>
    [RefreshProperties(RefreshProperties.Repaint)]
    [DefaultValue(typeof(Int32), "0")]
    [Category("Dorbemex")]
    public int Value
    {
      get
      {
        return m_iValue;
      }
      set
      {
        try
        {
          int maximum = m_iMaximum;

          if (value > maximum)
          {
            throw new Exception("Value of '" + value + "' is not valid for 'Value'. " +
                                "'Value' must be less than or equal to maximum '" + maximum + "'.");
          }

          m_iValue = value;

          this.Invalidate();
        }
        catch (Exception XCPC)
        {
          throw new Exception("Error setting progress bar value", XCPC);
        }
      }
    }

    [RefreshProperties(RefreshProperties.Repaint)]
    [Category("Dorbemex")]
    public Color BarColor
    {
      get
      {
        return m_xBarColor;
      }
      set
      {
        m_xBarColor = value;

        if (m_xBarBrush != null)
        {
          m_xBarBrush.Dispose();
        }

        m_xBarBrush = new SolidBrush(value);

        this.Invalidate();
      }
    }

    [RefreshProperties(RefreshProperties.Repaint)]
    [Category("Dorbemex")]
    public Color BarBackColor
    {
      get
      {
        return m_xBarBackColor;
      }
      set
      {
        m_xBarBackColor = value;

        if (m_xBarBackBrush != null)
          m_xBarBackBrush.Dispose();

        m_xBarBackBrush = new SolidBrush(value);

        this.Invalidate();
      }
    }
    #endregion

    /// <summary>
    /// Must be overridden to draw individual shapes onto the progressbar that should
    /// be animated or indirectly changed through the framework. 
    /// (The control itself paints onto "Graphics"-object by his own)
    /// </summary>
    protected override void OnPaint(PaintEventArgs paintevargs)
    {
      float ctrlWidth = this.Width - 1;
      float ctrlHeight = this.Height - 1;

      paintevargs.Graphics.FillRectangle(m_xBarBackBrush, 0, 0, ctrlWidth, ctrlHeight);

      float valueWidth = (float)((double)m_iValue / (double)m_iMaximum * (ctrlWidth - 1d));

      paintevargs.Graphics.FillRectangle(m_xBarBrush, 1, 1, valueWidth, ctrlHeight - 1);
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // RxProgressbar
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "RxProgressbar";
      this.Size = new System.Drawing.Size(232, 21);
      this.ResumeLayout(false);
    }

    private Color m_xBarColor;
    private Color m_xBarBackColor;
    private Brush m_xBarBrush;
    private Brush m_xBarBackBrush;

    private System.ComponentModel.Container components = null;
    private int m_iMaximum, m_iValue;
  }
}
