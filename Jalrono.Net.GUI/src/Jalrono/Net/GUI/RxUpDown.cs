/*
 * Builds one input row from a flat caption button, a NumericUpDown and a unit label, with two thin
 * sunken labels as right and bottom separators. Value and SetValueRange both write the
 * NumericUpDown, and SetValueRange also stores the reset value that a click on the caption button
 * restores. Changes of the inner value are re-raised as this control's ValueChanged. Entering the
 * numeric field selects its text. The ActionID methods act only when the given ID equals
 * GetActionID(), which is 0 here.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Jalrono.Net.GUI
{
  public class RxUpDown : UserControl
  {
    /// <summary>
    /// Reset value, set only by SetValueRange (directly or through SetDecimalRange) and restored by
    /// a caption-button click.
    /// </summary>
    protected double m_dInitValue;
    private System.Windows.Forms.Button butText;
    private System.Windows.Forms.NumericUpDown numUDValue;
    private System.Windows.Forms.Label labUnit;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.ToolTip toolTip;
    private System.ComponentModel.IContainer components;

    public RxUpDown()
    {
      InitializeComponent();
      m_bFirstFocus = false;
    }
    
    /// <summary>
    /// Raised for user edits and for programmatic changes alike, since Value, SetValueRange and the
    /// reset click all change the inner control.
    /// </summary>
    public virtual event EventHandler ValueChanged;

    /// <summary>
    /// Routes to the button caption; the UserControl's own Text stays untouched.
    /// </summary>
    public override string Text 
    {
      get { return butText.Text; }
      set { butText.Text = value; }
    }

    public string Unit
    {
      get { return labUnit.Text; }
      set { labUnit.Text = value; }
    }

    public double Value 
    {
      get { return Convert.ToDouble(numUDValue.Value); }
      // Clamped because NumericUpDown rejects out-of-range values with
      // ArgumentOutOfRangeException; e.g. with limits 0..10, 12.5 becomes 10. NaN or values beyond
      // the decimal range still throw OverflowException in Convert.ToDecimal.
      set
      {
        decimal dValue;
        if (Convert.ToDecimal(value) < numUDValue.Minimum)
          dValue = numUDValue.Minimum;
        else if (Convert.ToDecimal(value) > numUDValue.Maximum)
          dValue = numUDValue.Maximum;
        else
          dValue = Convert.ToDecimal(value);
        numUDValue.Value = dValue;
      }
    }

    public ToolTipIcon ToolTipIcon
    {
      get { return toolTip.ToolTipIcon; }
      set { toolTip.ToolTipIcon = value; }
    }

    public int ToolTipDelay
    {
      get { return toolTip.AutoPopDelay; }
      set { toolTip.AutoPopDelay = value; }
    }


    public string ToolTipTitle
    {
      get { return toolTip.ToolTipTitle; }
      set { toolTip.ToolTipTitle = value; }
    }

    /// <summary>
    /// The button and the numeric field keep separate texts but share one ToolTip, so title, icon
    /// and delay apply to both.
    /// </summary>
    public string ToolTipText
    {
      get { return toolTip.GetToolTip(butText); }
      set { toolTip.SetToolTip(butText, value); }
    }

    public string ToolTipUpDown
    {
      get { return toolTip.GetToolTip(numUDValue); }
      set { toolTip.SetToolTip(numUDValue, value); }
    }

    public NumericUpDown UpDown
    {
      get { return numUDValue; }
    }

    /// <summary>
    /// The start value is clamped first, so the stored reset value lies within dMin..dMax; e.g.
    /// dValue -3 with 0..10 stores and shows 0.
    /// </summary>
    public void SetValueRange(double dValue, double dMin, double dMax, double dStep, int iDecimalPlaces)
    {
      
      if (dValue < dMin)
        dValue = dMin;
      else if (dValue > dMax)
        dValue = dMax;

      m_dInitValue      = dValue;
      // Limits go in before Value, so the new value is checked against the new range rather than
      // the old one.
      numUDValue.Minimum    = Convert.ToDecimal(dMin);
      numUDValue.Maximum    = Convert.ToDecimal(dMax);
      numUDValue.Increment    = Convert.ToDecimal(dStep);
      numUDValue.Value    = Convert.ToDecimal(dValue);
      numUDValue.DecimalPlaces = iDecimalPlaces;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.butText = new System.Windows.Forms.Button();
      this.numUDValue = new System.Windows.Forms.NumericUpDown();
      this.labUnit = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.numUDValue)).BeginInit();
      this.SuspendLayout();
      // 
      // butText
      // 
      this.butText.FlatAppearance.BorderSize = 0;
      this.butText.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
      this.butText.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
      this.butText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.butText.Location = new System.Drawing.Point(1, 5);
      this.butText.Margin = new System.Windows.Forms.Padding(0);
      this.butText.Name = "butText";
      this.butText.Size = new System.Drawing.Size(107, 25);
      this.butText.TabIndex = 0;
      this.butText.Text = "Text";
      this.butText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.butText.UseVisualStyleBackColor = true;
      this.butText.Click += new System.EventHandler(this.butText_Click);
      // 
      // numUDValue
      // 
      this.numUDValue.Location = new System.Drawing.Point(108, 7);
      this.numUDValue.Margin = new System.Windows.Forms.Padding(0);
      this.numUDValue.Name = "numUDValue";
      this.numUDValue.Size = new System.Drawing.Size(81, 22);
      this.numUDValue.TabIndex = 1;
      this.numUDValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.numUDValue.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
      this.numUDValue.ValueChanged += new System.EventHandler(this.numUDValue_ValueChanged);
      this.numUDValue.Click += new System.EventHandler(this.numUDValue_Click);
      this.numUDValue.Enter += new System.EventHandler(this.numUDValue_Enter);
      this.numUDValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numUDValue_KeyDown);
      this.numUDValue.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numUDValue_KeyUp);
      // 
      // labUnit
      // 
      this.labUnit.Location = new System.Drawing.Point(189, 5);
      this.labUnit.Margin = new System.Windows.Forms.Padding(0);
      this.labUnit.Name = "labUnit";
      this.labUnit.Size = new System.Drawing.Size(31, 22);
      this.labUnit.TabIndex = 2;
      this.labUnit.Text = "Unit";
      this.labUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label1
      // 
      this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.label1.Location = new System.Drawing.Point(237, 1);
      this.label1.Margin = new System.Windows.Forms.Padding(0);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(2, 37);
      this.label1.TabIndex = 6;
      this.label1.Text = "label1";
      // 
      // label2
      // 
      this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.label2.Location = new System.Drawing.Point(1, 37);
      this.label2.Margin = new System.Windows.Forms.Padding(0);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(238, 2);
      this.label2.TabIndex = 7;
      this.label2.Text = "label2";
      // 
      // RxUpDown
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.labUnit);
      this.Controls.Add(this.numUDValue);
      this.Controls.Add(this.butText);
      this.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "RxUpDown";
      this.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.Size = new System.Drawing.Size(240, 40);
      ((System.ComponentModel.ISupportInitialize)(this.numUDValue)).EndInit();
      this.ResumeLayout(false);
    }

    private void butText_Click(object sender, EventArgs e)
    {
      numUDValue.Value = Convert.ToDecimal(m_dInitValue);
    }

    private void numUDValue_ValueChanged(object sender, EventArgs e)
    {
      EventHandler handler = ValueChanged;
      if (handler != null) handler(this, e);
    }


    [DllImport("user32.dll", EntryPoint = "SendMessage", SetLastError = true)]
    private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
    protected bool m_bFirstFocus;
    /// <summary>
    /// Selects the whole text on entry and arms m_bFirstFocus, so the click that may come with
    /// entering can redo the selection.
    /// </summary>
    private void numUDValue_Enter(object sender, EventArgs e)
    {
      numUDValue.Select();
      numUDValue.Select(0, numUDValue.Text.Length);
      numUDValue.Select();

      SendMessage(numUDValue.Handle, 0xB1, 0, numUDValue.Text.Length);

      m_bFirstFocus = true;
    }

    private void numUDValue_Click(object sender, EventArgs e)
    {
      // Only the first click after entering reselects; later clicks leave the caret where the user
      // put it.
      if (m_bFirstFocus)
      {
        m_bFirstFocus = false;

        numUDValue.Select();
        numUDValue.Select(0, numUDValue.Text.Length);
        numUDValue.Select();

        SendMessage(numUDValue.Handle, 0xB1, 0, numUDValue.Text.Length);
      }
    }

    protected virtual void OnFocus(EventArgs e)
    {
      numUDValue.Focus();
    }

    private void numUDValue_KeyDown(object sender, KeyEventArgs e)
    {
      
    }

    private void numUDValue_KeyUp(object sender, KeyEventArgs e)
    {
      
    }

    /// <summary>
    /// Base value 0; the action methods below compare against it, so overriding it changes which ID
    /// the control answers to.
    /// </summary>
    public virtual int GetActionID()
    {
      return 0;
    }

    public virtual void SetToolTip(string sToolTipHeader, string sToolTipText)
    {

    }

    /// <summary>
    /// A mismatched ID throws here, whereas the Set methods below ignore it silently.
    /// </summary>
    public virtual decimal GetDecimalValue(int iActionID)
    {
      if (GetActionID() == iActionID)
        return Convert.ToDecimal(Value);
      else
        throw new NotImplementedException();
    }

    public virtual void SetDecimalValue(int iActionID, decimal dValue)
    {
      if (GetActionID() == iActionID)
        Value = Convert.ToDouble(dValue);
    }

    /// <summary>
    /// Keeps the current value as both value and new reset value and fixes the display to 2 decimal
    /// places; e.g. value 7 with a new range 0..5 becomes 5.
    /// </summary>
    public virtual void SetDecimalRange(int iActionID, decimal dValueMin, decimal dValueMax, decimal dStepSize)
    {
      if (GetActionID() == iActionID)
        SetValueRange(Convert.ToDouble(Value), Convert.ToDouble(dValueMin), Convert.ToDouble(dValueMax), Convert.ToDouble(dStepSize), 2);
    }

    public virtual void SetEnabled(int iActionID, [MarshalAs(UnmanagedType.U1)] bool value)
    {
      if (GetActionID() == iActionID)
        this.Enabled = value;
    }

    public virtual void SetVisible(int iActionID, [MarshalAs(UnmanagedType.U1)] bool value)
    {
      if (GetActionID() == iActionID)
        this.Visible = value;
    }
  }
}
