/*
 * Implements a compact slider: a caption, a draggable thumb in a 100-pixel track, buttons that
 * step down or up by one or three steps, and a value box that becomes editable when clicked. The
 * value lives in m_decValue. Every path that changes it moves the thumb through MoveToValue and
 * rewrites the text through SetValueString. All paths except the Value setter then call
 * OnValueChanged, which raises ValueChanged at once or after a delay. m_bIsInitializing and
 * m_bEventsDisabled hold back events and updates during designer setup and construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Design;

using Jalrono.Net;
using Image = System.Drawing.Image;
using Timer = System.Windows.Forms.Timer;
using Math = System.Math;

namespace Jalrono.CoreNet.UI
{
	[DefaultEvent("ValueChanged")]
	[DefaultProperty("Value")]
	public class UISlider : UserControl, ISupportInitialize, IUIDecimalControl, IDecimalRangeStepConstraintParameter
	{
		private System.Windows.Forms.ToolTip CtrlToolTip;
		private System.Windows.Forms.Timer CtrlEventDelayTimer;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Panel RootPanel;
		private ToolStrip guiToolStripCaption;
		private ToolStripLabel guiTSCaption;
		private ToolStrip guiToolStripLeft;
		private ToolStripButton guiTS1L;
		private ToolStripButton guiTS3L;
		private PictureBox guiSliderBG;
		private PictureBox guiSlider;
		private ToolStrip guiToolStripRight;
		private ToolStripButton guiTS1R;
		private ToolStripButton guiTS3R;
		private ToolStrip guiToolStripValue;
		private ToolStripButton toolStripButton1;
		private ToolStripButton toolStripButton2;
		private ToolStripLabel toolStripLabel1;
		private bool bIsInEditMode = false;
		private Timer guiClickTimer;
		private ToolStripTextBox guiTSValue;

		/// <summary>
		/// Designer setup runs first because the thumb's size is read below. If any step throws,
		/// the finally block disposes the partly built control through the base class, and the
		/// exception continues to the caller.
		/// </summary>
		public UISlider()
		{
			bool bOk = false;

			try
			{
				InitializeComponent();

				SetStyle(ControlStyles.AllPaintingInWmPaint|ControlStyles.UserPaint|ControlStyles.DoubleBuffer|ControlStyles.FixedHeight|ControlStyles.OptimizedDoubleBuffer, true);
    
    
    
				// While this flag is true, the Min, Max, StepSize, DecimalPlaces and Unit setters
				// and _ApplyValue skip their clamping, events and text updates.
				m_bEventsDisabled = true;
    
    
    
				// AddArc takes a bounding box, so each corner arc fits a 2×2 square. With the
				// designer thumb of 20×8, iwidth is 19, iheight 7, x 17 and y 5. The outline then
				// spans 0..19 by 0..7, inside the 20×8 client area.
				int iRadius = 2; // Radius of corners
    
				int iwidth = guiSlider.Width-1;
				int iheight = guiSlider.Height-1;
    
				// sm_path is static, so each new instance rebuilds the one outline that all
				// instances paint with.
				sm_path = new GraphicsPath();
				sm_path.StartFigure();
				sm_path.AddArc(0, 0, iRadius, iRadius, 180, 90);
				int x = iwidth-iRadius;
    
				sm_path.AddArc(x, 0, iRadius, iRadius, 270, 90);
				int y = iheight-iRadius;
    
				sm_path.AddArc(x, y, iRadius, iRadius, 0, 90);
				sm_path.AddArc(0, y, iRadius, iRadius, 90, 90);
				sm_path.CloseFigure();
    
				// The defaults go straight into fields and bypass the setters. No clamping or
				// events run, and the step buttons have no tooltips until StepSize is set.
				m_decMaximum    = Convert.ToDecimal(100.0);
				m_decMinimum    = Convert.ToDecimal(0.0);
				m_decStep       = Convert.ToDecimal(1.0);
				m_uDecimalPlaces = 2;
				m_sUnit         = "";
				m_decValue       = Convert.ToDecimal(50);
    
				// Set the sliders tool strip renderer
    
				guiToolStripRight.Renderer = new ToolStripProfessionalRenderer(new RxColorTableSlider());
				guiToolStripLeft.Renderer  = new ToolStripProfessionalRenderer(new RxColorTableSlider());
				guiToolStripCaption.Renderer = new ToolStripProfessionalRenderer(new RxColorTableSlider());
				guiToolStripValue.Renderer = new ToolStripProfessionalRenderer(new RxColorTableSlider());
    
				// Installs the default formatter, which SetValueString uses when neither
				// StringProducer nor Format is set.
				ValueToString += new ValueToStringHandler(OnValueToString);
    
				m_bEventsDisabled = false;
    
				CtrlToolTip.ToolTipTitle = "Property";
				CtrlToolTip.SetToolTip(this.guiToolStripValue, "Left click to reset this slider to its default value.\r\nRight click to directly input a new value.");
    
				// A delay of zero makes OnValueChanged raise ValueChanged synchronously instead of
				// through the delay timer.
				this.ValueChangedEventDelay = 0;
    
				bIsInEditMode = false;
    
    
				bOk = true;
			}
			finally
			{
				if (bOk == false)
				{
					base.Dispose(true);
				}
			}
		}


		/// <summary>
		/// Declared without override, this property hides the base one. Both accessors forward to
		/// base.Enabled, whose change reaches OnEnabledChanged below.
		/// </summary>
		public virtual bool Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		[Category("RxProperty"), Browsable(false), Bindable(false)]
		public virtual Image Icon
		{
			get { return null; }
			set { }
		}

		[DefaultValue("Caption"), Category("RxProperty")]
		public virtual string Caption
		{
			get { return guiTSCaption.Text; }
			// The caption doubles as the tool tip title and replaces the title set in the
			// constructor.
			set { guiTSCaption.Text = value; CtrlToolTip.ToolTipTitle = value; }
		}

		[DefaultValue(""), Category("RxPropertyToolTip")]
		[Editor(typeof(MultilineStringEditor), typeof(UITypeEditor))]
		public virtual string ToolTipText
		{
			// The text is read from the caption strip only. The setter writes the same text to
			// both the caption strip and the thumb.
			get { return CtrlToolTip.GetToolTip(guiToolStripCaption); } 
			set
			{
				CtrlToolTip.SetToolTip(guiToolStripCaption, value);
				CtrlToolTip.SetToolTip(guiSlider, value);
			}
		}

		[DefaultValue(typeof(Decimal), "50.0")]
		[Category("RxPropertyValue")]
		public virtual decimal Value
		{
			get { return m_decValue; }
			set
			{
				// Values outside [Min, Max] are rejected before being stored. Values inside are
				// kept as given and are not snapped to StepSize.
				if(value > m_decMaximum)
					throw new ArgumentOutOfRangeException("Value '" + value.ToString() + "' is greater than its maximum '" + m_decMaximum.ToString() + "'");
				if(value < m_decMinimum)
					throw new ArgumentOutOfRangeException("Value '" + value.ToString() + "' is less than its minimum '" + m_decMinimum.ToString() + "'");
    
				m_decValue = value;
				// Passing false means a value set from code moves the thumb and text but never
				// raises ValueChanged.
				_ApplyValue(false);
			}
		}

		#region UIDecimalControl Members

		public virtual string Format
		{
			get { return this.m_sFormat; }
			set { this.m_sFormat = value; }
		}

		public virtual UIStringProducer<decimal> StringProducer
		{
			get { return this.m_xStringProducer; }
			set { this.m_xStringProducer = value; }
		}

		#endregion

		[Category("RxEvent"), Description("Occurs when the slider moves.")]
		public virtual event System.EventHandler ValueChanged;

		protected virtual void raise_ValueChanged(object sender, System.EventArgs args)
		{
			System.EventHandler e = ValueChanged;
			if (e != null)
				e.Invoke(sender, args);
		}

		/// <summary>
		/// Raised only at the end of a thumb drag whose value differs from the value at mouse down.
		/// The step buttons and typed entry do not raise it.
		/// </summary>
		[Category("RxEvent"), Description("Occurs when the user releases the slider with a changed value.")]    
		public event EventHandler ValueCompletely;

		protected void raise_ValueCompletely(object sender, System.EventArgs args)
		{
			System.EventHandler e = ValueCompletely;
			if (e != null)
				e.Invoke(sender, args);
		}

		#region IValueConstraint<decimal> Members

		[Category("RxEvent"), Description("Occurs when minimum, maximum or step size change.")]
		public virtual event EventHandler ConstraintsChanged;

		protected virtual void raise_ConstraintsChanged(object sender, System.EventArgs args)
		{
			System.EventHandler e = ConstraintsChanged;
			if (e != null)
				e.Invoke(sender, args);
		}

		public virtual bool IsValid(decimal decValue)
		{
			return Copy().IsValid(decValue);
		}

		public virtual string GetReport(decimal decValue)
		{
			return Copy().GetReport(decValue);
		}

		public virtual IValueConstraint<decimal> Copy()
		{
			// Each call builds a fresh constraint from the current minimum, maximum and step.
			// IsValid and GetReport go through it, so their answers track the live bounds.
			return new DecimalRangeStepConstraint(m_decMinimum, m_decMaximum, m_decStep);
		}

		#endregion

		[Category("RxPropertyValue")]
		[DefaultValue(typeof(Decimal), "0.0")]
		public virtual decimal Min
		{
			get { return m_decMinimum; }
			set
			{
				m_decMinimum = value;
				if (!m_bIsInitializing && !m_bEventsDisabled)
				{
					// Value is pulled up through its setter, which stays silent. If the new
					// minimum exceeds the maximum, this throws: with Max 100, setting Min to 150
					// leaves m_decMinimum at 150, and the Value setter rejects 150 as above 100.
					// During initialization no clamping happens here or in EndInit.
					if (Min > Value) Value = Min;
					raise_ConstraintsChanged(this, new EventArgs());
				}            
			}
		}

		[Category("RxPropertyValue")]
		[DefaultValue(typeof(Decimal), "100.0")]
		public virtual decimal Max
		{
			get { return m_decMaximum; }
			set
			{
				m_decMaximum = value;
				if (!m_bIsInitializing && !m_bEventsDisabled)
				{
					// This mirrors Min from the other side: Value is pulled down silently, and the
					// setter throws if the new maximum is below the minimum.
					if (Max < Value) Value = Max;
					raise_ConstraintsChanged(this, new EventArgs());
				}
			}
		} 

		[DefaultValue(1.0)]
		[Category("RxPropertyValue")]
		public virtual decimal StepSize
		{
			get { return m_decStep; }
			set
			{
				// The check runs before the value is stored, so a zero or negative step leaves the
				// old step in place.
				if (value <= 0) throw new ArgumentException("Step has to be positive.");
				m_decStep = value;
				// The tool tips state each button's change, formatted in the current culture. A
				// step of 0.5 gives +0.5, +1.5, -0.5 and -1.5.
				this.guiTS1R.ToolTipText = "+" + System.Convert.ToString(m_decStep);
				this.guiTS3R.ToolTipText = "+" + System.Convert.ToString(3 * m_decStep);
				this.guiTS1L.ToolTipText = "-" + System.Convert.ToString(m_decStep);
				this.guiTS3L.ToolTipText = "-" + System.Convert.ToString(3 * m_decStep);
				if (!m_bIsInitializing && !m_bEventsDisabled)
					raise_ConstraintsChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// This is the shared tail of every value change: it updates the thumb first, then the
		/// text. It raises an event only when the caller asks for one and neither flag is set.
		/// </summary>
		private void _ApplyValue(bool bFireEvent)
		{
			MoveToValue(m_decValue);
			SetValueString();

			if (!m_bIsInitializing && !m_bEventsDisabled && bFireEvent)
			{
				OnValueChanged();
			}
		}

		[Category("RxPropertyValue")]
		[DefaultValue(2)]
		public uint DecimalPlaces
		{
			get { return m_uDecimalPlaces;}
			set
			{
				// Only the default formatter reads DecimalPlaces and Unit, so a change here shows
				// only when neither StringProducer nor Format is set.
				m_uDecimalPlaces = value;
				if (!m_bIsInitializing && !m_bEventsDisabled)
				{
					SetValueString();
				}
			}
		}

		[Category("RxProperty")]
		[DefaultValue("")]
		public string Unit
		{
			get { return m_sUnit;}
			set { m_sUnit = value;
			if (!m_bIsInitializing && !m_bEventsDisabled)
			{
				SetValueString();
			}
			}
		}

		[Category("RxProperty")]
		[DefaultValue(0)]
		public uint ValueChangedEventDelay
		{
			get { return m_uValueChangedEventDelay;}
			// The delay is given in milliseconds to the delay timer, and 0 turns the delay off.
			set { m_uValueChangedEventDelay = value;}
		}

		/// <summary>
		/// The font is routed to the caption and the value box. The base control's own Font is left
		/// unchanged.
		/// </summary>
		public override System.Drawing.Font Font
		{
			get
			{
				return this.guiTSCaption.Font;
			}
			set
			{
				this.guiTSCaption.Font = value;
				this.guiTSValue.Font = value;
			}
		}

		/// <summary>
		/// The text is chosen by priority: StringProducer first, then the ValueToString handlers
		/// when Format is empty, then Format. With no handler attached, the text becomes null.
		/// Update repaints at once instead of waiting for the message queue.
		/// </summary>
		public void SetValueString()
		{
			if (this.StringProducer != null)
				this.guiTSValue.Text = StringProducer(m_decValue);
			else if (String.IsNullOrEmpty(this.Format))
				this.guiTSValue.Text = raise_ValueToString(Convert.ToDouble(m_decValue));
			else
				this.guiTSValue.Text = this.m_decValue.ToString(this.Format);

			Update();
		}

		/// <summary>
		/// Maps a value to the thumb's left edge in the range 0..80. The track is 100 pixels and
		/// the thumb 20, so the thumb's centre lands at the value's percentage of the range. With
		/// range 0..100, value 50 gives 50 - 10 = 40, value 5 gives -5 clamped to 0, and value 95
		/// gives 85 clamped to 80. The exact ends skip the division, so a zero range with the value
		/// on it never divides.
		/// </summary>
		public void MoveToValue(decimal decValue)
		{
			if (decValue == m_decMinimum)
				guiSlider.Left = 0;
			else
			{
				if (decValue == m_decMaximum)
				{
					guiSlider.Left = 80;
				}
				else
				{
					double PercentageOfValue;
					decimal decRange = m_decMaximum - m_decMinimum;
					PercentageOfValue = Convert.ToDouble((decValue - m_decMinimum) / decRange) * 100;
					guiSlider.Left   = Math.Min(Math.Max((int) (PercentageOfValue - 10), 0), 80);        
				}
			}
			// Repaints the track at once so the moved thumb leaves no stale pixels.
			this.guiSliderBG.Update();
		}

		#region DragAndDrop
		/// <summary>
		/// The drag state is captured on mouse down: the thumb's starting left edge, the starting
		/// screen X, and the value to restore or compare against.
		/// </summary>
		private int    m_iStartSliderLeft;
		private bool   m_bIsOverSliderButton = false;
		private bool   m_bIsDragging = false;
		private int    m_xStartXScreen;
		private decimal   m_decMouseDownValue;

		public void PBSlider_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bIsDragging       = true;
			// Screen coordinates are used because the thumb moves under the cursor, so e.X, which
			// is relative to the thumb, would shift as it moves.
			m_xStartXScreen     = Control.MousePosition.X;
			m_iStartSliderLeft  = guiSlider.Left;
			m_decMouseDownValue = Value;
		}

		public void PBSlider_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bIsDragging = false;
			guiSlider.Focus();
			// Compares against the value from mouse down, so a drag that ends where it began
			// raises nothing.
			if (Value != m_decMouseDownValue)
				this.raise_ValueCompletely(this, new EventArgs());
		}

		public void PBSlider_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_bIsDragging && !m_bEventsDisabled)
			{
				// The new thumb left edge equals the starting left edge plus the cursor's movement
				// on screen.
				int xMousePosition = Control.MousePosition.X- m_xStartXScreen + m_iStartSliderLeft;

				// Dragging more than 100 pixels past either end of the 0..80 thumb range cancels
				// the drag and restores the value from mouse down.
				if (xMousePosition >= -100 && xMousePosition <= 180)
				{
					if (xMousePosition > 0)
					{
						if (xMousePosition < 80)
						{
							decimal decRange = m_decMaximum - m_decMinimum;
							// This inverts MoveToValue: left + 10 is the percentage of the range,
							// which is rounded to the nearest whole step counted from Min, with
							// halves rounding up. With range 0..100 and step 5, left 41 gives 51,
							// ten full steps give 50, and the rest of 1 is below 2.5, so the
							// result is 50. Left 43 gives 53 with a rest of 3, so the result is
							// 55.
							decimal PercentageOfPosition = ((decimal)(xMousePosition + 10) / 100) * decRange;
							decimal decRest = PercentageOfPosition / StepSize;
							int iFullStep = (int)decRest;
							decimal multiplikator = iFullStep * m_decStep;
							decimal temp_result = multiplikator;
							decimal dec_rest_step_half = m_decStep / 2;
							decimal dec_rest = PercentageOfPosition - (multiplikator);
                

							if (dec_rest >= dec_rest_step_half)
								temp_result = multiplikator + m_decStep;

							m_decValue = m_decMinimum + temp_result;
						}
						else
						{
							if (m_decValue != m_decMaximum) m_decValue = m_decMaximum;
						}
					}
					else
					{
						if (m_decValue != m_decMinimum) m_decValue = m_decMinimum;
					}
				}
				else
				{
					m_decValue = m_decMouseDownValue;
				}

				MoveToValue(m_decValue);
				SetValueString();

				// ValueChanged goes out on every mouse move while dragging, even when the value
				// did not change.
				OnValueChanged();
			}
		}
		#endregion

		public void CtrlEventDelayTimer_Tick(object sender, System.EventArgs e)
		{
			// Disabling the timer first makes it fire once per OnValueChanged call.
			this.CtrlEventDelayTimer.Enabled = false;
			this.raise_ValueChanged(this, new System.EventArgs());
		}

		public void OnValueChanged()
		{
			if (ValueChangedEventDelay == 0)
			{
				this.raise_ValueChanged(this, new System.EventArgs());
			}
			else
			{
				// Stopping and restarting the timer resets its countdown, so a burst of changes
				// yields a single ValueChanged once the delay has passed after the last one. Zero
				// is handled apart because a Windows Forms timer needs an interval of at least 1.
				this.CtrlEventDelayTimer.Enabled = false;
				this.CtrlEventDelayTimer.Interval = (Int32) ValueChangedEventDelay;
				this.CtrlEventDelayTimer.Enabled = true;
			}
		}

		#region panel events
		protected override void OnEnabledChanged(EventArgs e)
		{
			// Keeps the thumb's enabled state in step with the control and hides the value box
			// while disabled. The invalidate repaints the thumb in its gray look.
			guiSlider.Enabled = base.Enabled;
			guiTSValue.Visible = base.Enabled;
    
			base.OnEnabledChanged(e);
			guiSlider.Invalidate();
		}

		public void Init(double dValue, double dMin, double dMax, double dStep)
		{
			// The fields are set directly, so nothing is validated, no event is raised, and the
			// step tooltips stay unchanged. The three-argument overload keeps the current step.
			m_decValue   = Convert.ToDecimal(dValue);
			m_decMinimum = Convert.ToDecimal(dMin);
			m_decMaximum = Convert.ToDecimal(dMax);
			m_decStep    = Convert.ToDecimal(dStep);
			MoveToValue(this.m_decValue);
			SetValueString();
			this.Refresh();        
		}

		public void Init(double dValue, double dMin, double dMax)
		{
			m_decValue   = Convert.ToDecimal(dValue);
			m_decMinimum = Convert.ToDecimal(dMin);
			m_decMaximum = Convert.ToDecimal(dMax);
			MoveToValue(this.m_decValue);
			SetValueString();
			this.Refresh();        
		}

		public virtual void BeginInit()
		{
			// Between BeginInit and EndInit the setters skip clamping, events and text updates.
			// EndInit brings the thumb and text up to date once.
			m_bIsInitializing        = true;
		}

		public virtual void EndInit()
		{
			m_bIsInitializing        = false;
			MoveToValue(this.m_decValue);
			SetValueString();
		}

		public void SetValueToStringHandler(ValueToStringHandler xHandler)
		{
			// Replaces the default formatter with the given one. A multicast delegate returns its
			// last handler's result, so when several are attached, the last one added wins.
			ValueToString -= new ValueToStringHandler(OnValueToString);
			ValueToString += xHandler;
			SetValueString();
		}

		public void RemoveValueToStringHandler(ValueToStringHandler xHandler)
		{
			// Removes the given formatter and puts the default back.
			ValueToString -= xHandler;
			ValueToString += new ValueToStringHandler(OnValueToString);
			SetValueString();
		}

		public string OnValueToString(double dValue)
		{
			decimal decValue = Value;
			// The argument is ignored and Value is formatted instead. Value 50 with DecimalPlaces
			// 2 and Unit mm gives 50.00 mm in the current culture, and with no unit the text ends
			// in a space.
			return string.Format("{0:F" + Convert.ToString(DecimalPlaces) + "} " + Unit, decValue);
		}
		#endregion


		protected string raise_ValueToString(double dValue)
		{
			ValueToStringHandler e = m_xValueToString;
			if (e != null)
				return e.Invoke(dValue);

			// Returns null when no handler is attached, which leaves the value box empty.
			return null;
		}


		#region GUI Painting Functions

		private void guiPanelSliderBG_Paint(object sender, PaintEventArgs e)
		{
			// The 14-pixel-high track gives middle row 6, and the line spans x = 0 to 99. Drawing
			// is skipped when the dirty area misses that row.
			int pyMiddle = (guiSliderBG.Height - 1) / 2;
			int pxright  = (guiSliderBG.Width - 1);

			var clip = new System.Drawing.Rectangle(0, pyMiddle, pxright, 1);            
			if (e.ClipRectangle.IntersectsWith(clip))
			{
				e.Graphics.DrawLine(Pens.DarkGray, 0, pyMiddle, pxright, pyMiddle);
			}

		}


		private void guiPanelSlider_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
    
			// The enabled state chooses between the blue and gray fill and outline, and sm_path
			// supplies the rounded outline.
			if (guiSlider.Enabled)
			{
				var size = guiSlider.ClientSize;
				RxDraw.HeaderBlue(e.Graphics, size);
				e.Graphics.DrawPath(Pens.Gray, sm_path);
			}
			else
			{
				var size = guiSlider.ClientSize;
				RxDraw.HeaderGray(e.Graphics, size);
				e.Graphics.DrawPath(Pens.LightGray, sm_path);
			}
		}
		#endregion
    
		#region RightButtons

		#region RightRight

		private void guiTSRightRight_MouseEnter(object sender, EventArgs e)
		{
			// Each image handler loads a state image from the Icons resources: _over on enter and
			// after release, the plain image on leave, and _press on mouse down.
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Jalrono.CoreNet.UI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
			guiTS3R.Image = (Bitmap) rm.GetObject("slide_rightright_over");
		}

		private void guiTSRightRight_MouseLeave(object sender, EventArgs e)
		{
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Jalrono.CoreNet.UI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
			guiTS3R.Image = (Bitmap) rm.GetObject("slide_rightright");
		}

		private void guiTSRightRight_MouseDown(object sender, MouseEventArgs e)
		{
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Jalrono.CoreNet.UI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
			guiTS3R.Image = (Bitmap) rm.GetObject("slide_rightright_press");
			// Starts auto-repeat for this button. The button's own Click on release still adds one
			// step.
			EnableClickTimer(guiTS3R);
		}

		private void guiTSRightRight_MouseUp(object sender, MouseEventArgs e)
		{
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Jalrono.CoreNet.UI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
			guiTS3R.Image = (Bitmap) rm.GetObject("slide_rightright_over");
			DisableClickTimer();
		}
		#endregion


		#region LeftLeft


		private void guiTSLeftLeft_MouseDown(object sender, MouseEventArgs e)
		{
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Jalrono.CoreNet.UI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
			guiTS3L.Image = (Bitmap) rm.GetObject("slide_leftleft_press");
			EnableClickTimer(guiTS3L);
		}

		private void guiTSLeftLeft_MouseEnter(object sender, EventArgs e)
		{
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Jalrono.CoreNet.UI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
			guiTS3L.Image = (Bitmap) rm.GetObject("slide_leftleft_over");
		}

		private void guiTSLeftLeft_MouseLeave(object sender, EventArgs e)
		{
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Jalrono.CoreNet.UI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
			guiTS3L.Image = (Bitmap) rm.GetObject("slide_leftleft");
		}

		private void guiTSLeftLeft_MouseUp(object sender, MouseEventArgs e)
		{
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Jalrono.CoreNet.UI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
			guiTS3L.Image = (Bitmap) rm.GetObject("slide_leftleft_over");
			DisableClickTimer();
		}
		#endregion


		#region Right

		private void guiTSRight_MouseDown(object sender, MouseEventArgs e)
		{
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Jalrono.CoreNet.UI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
			guiTS1R.Image = (Bitmap) rm.GetObject("slide_right_press");
			EnableClickTimer(guiTS1R);
		}

		private void guiTSRight_MouseEnter(object sender, EventArgs e)
		{
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Jalrono.CoreNet.UI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
			guiTS1R.Image = (Bitmap) rm.GetObject("slide_right_over");
		}

		private void guiTSRight_MouseLeave(object sender, EventArgs e)
		{
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Jalrono.CoreNet.UI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
			guiTS1R.Image = (Bitmap) rm.GetObject("slide_right");
		}

		private void guiTSRight_MouseUp(object sender, MouseEventArgs e)
		{
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Jalrono.CoreNet.UI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
			guiTS1R.Image = (Bitmap) rm.GetObject("slide_right_over");
			DisableClickTimer();
		}
		#endregion


		#region Left

		private void guiTSLeft_MouseDown(object sender, MouseEventArgs e)
		{
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Jalrono.CoreNet.UI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
			guiTS1L.Image = (Bitmap) rm.GetObject("slide_left_press");
			EnableClickTimer(guiTS1L);
		}

		private void guiTSLeft_MouseEnter(object sender, EventArgs e)
		{
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Jalrono.CoreNet.UI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
			guiTS1L.Image = (Bitmap) rm.GetObject("slide_left_over");
		}

		private void guiTSLeft_MouseLeave(object sender, EventArgs e)
		{
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Jalrono.CoreNet.UI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
			guiTS1L.Image = (Bitmap) rm.GetObject("slide_left");
		}

		private void guiTSLeft_MouseUp(object sender, MouseEventArgs e)
		{
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Jalrono.CoreNet.UI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
			guiTS1L.Image = (Bitmap) rm.GetObject("slide_left_over");
			DisableClickTimer();
		}
		#endregion


		private void guiTSRightRight_Click(object sender, EventArgs e)
		{
			// Moves up three steps and clamps at the maximum. The result is not snapped to the
			// step grid, so with step 1, 50.3 becomes 53.3.
			m_decValue = Math.Min(m_decValue + 3 * m_decStep, m_decMaximum);
			_ApplyValue(true);
		}

		private void guiTSRight_Click(object sender, EventArgs e)
		{
			m_decValue = Math.Min(m_decValue + m_decStep, m_decMaximum);
			_ApplyValue(true);
		}

		private void guiTSLeft_Click(object sender, EventArgs e)
		{
			// Moves down one step and clamps at the minimum, with the same lack of snapping as the
			// other step buttons.
			m_decValue = Math.Max(m_decValue - m_decStep, m_decMinimum);
			_ApplyValue(true);
		}

		private void guiTSLeftLeft_Click(object sender, System.EventArgs e)
		{
			m_decValue = Math.Max(m_decValue - 3 * m_decStep, m_decMinimum);
			_ApplyValue(true);
		}

		private void EnableClickTimer(ToolStripButton guiButton)
		{
			// Clears any earlier press before remembering this button, then waits 500 ms before
			// the first repeat.
			DisableClickTimer();

			m_guiDownButton = guiButton;
			this.guiClickTimer.Interval = 500;
			this.guiClickTimer.Enabled = true;
		}

		private void DisableClickTimer()
		{
			m_guiDownButton = null;
			guiClickTimer.Enabled = false;
		}

		private void guiClickTimer_Tick(object sender, EventArgs e)
		{
			// A null button means the press has already ended, so a tick left over after release
			// does nothing.
			if (m_guiDownButton != null)
			{
				// Each repeat shortens the wait by a factor of 1.25, rounded, down to a floor of
				// 100 ms. The waits run 500, 400, 320, 256, 205, 164, 131, 105, then stay at 100.
				if (guiClickTimer.Interval > 100)
					guiClickTimer.Interval = Math.Max(Convert.ToInt32((guiClickTimer.Interval / 1.25)), 100);

				// PerformClick raises the button's Click, so each repeat goes through the same
				// click handler and fires ValueChanged.
				m_guiDownButton.PerformClick();
			}
		}
		#endregion

		private ToolStripButton m_guiDownButton;
		private bool m_bEventsDisabled;
		private bool m_bIsInitializing = false;
		private decimal m_decStep;
		private decimal m_decMaximum;
		private decimal m_decMinimum;
		private decimal m_decValue;
		private string m_sUnit;
		private uint m_uDecimalPlaces;
		private string m_sFormat;
		private UIStringProducer<decimal> m_xStringProducer;
		private uint m_uValueChangedEventDelay;
		private System.ComponentModel.IContainer components;
		public Bitmap m_xSliderImage;

		/// <summary>
		/// The constructor replaces this path, so the initializer only covers the time before the
		/// first instance is built.
		/// </summary>
		static GraphicsPath sm_path = new GraphicsPath();

		private void startEditMode()
		{
			// Makes the box writable and red while editing, and strips the unit so only the number
			// is edited.
			this.guiTSValue.ReadOnly = false;
			this.guiTSValue.BackColor = Color.Red;
			this.bIsInEditMode = true;
			String v = this.guiTSValue.Text;
			if (this.Unit.Length > 0)
				v = v.Replace(this.Unit, "");

			this.guiTSValue.Text = v;
		}

		private void endEditMode()
		{
			this.bIsInEditMode = false;
			this.guiTSValue.ReadOnly = true;
			this.guiTSValue.BackColor = Color.WhiteSmoke;
			String v = this.guiTSValue.Text;

			if (this.Unit.Length > 0)
				v = v.Replace(this.Unit, "");


			// Commas become dots and parsing uses the invariant culture, so 1,5 and 1.5 both give
			// 1.5. Text with both, such as 1,000.5, becomes 1.000.5 and fails to parse.
			v = v.Replace(",", ".");

			decimal NewValue = new decimal();
			try
			{
				NewValue = System.Convert.ToDecimal(v, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (System.FormatException)
			{
				// On unparseable text, assigning Value to itself reruns _ApplyValue(false), which
				// restores the shown text without raising ValueChanged.
				decimal TempValue = this.Value;
				this.Value = TempValue;
				return;
			}
			catch (System.OverflowException)
			{
				decimal TempValue = this.Value;
				this.Value = TempValue;
				return;
			}
			// Accepted input is clamped to [Min, Max] but not snapped to the step, and it goes
			// through _ApplyValue(true).
			NewValue = Math.Min(Math.Max(NewValue, m_decMinimum), m_decMaximum);
			m_decValue = NewValue;
			_ApplyValue(true);

		}

		private ValueToStringHandler m_xValueToString;

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container ();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (Jalrono.CoreNet.UI.UISlider));
			this.CtrlToolTip = new System.Windows.Forms.ToolTip (this.components);
			this.CtrlEventDelayTimer = new System.Windows.Forms.Timer (this.components);
			this.RootPanel = new System.Windows.Forms.Panel ();
			this.guiToolStripCaption = new System.Windows.Forms.ToolStrip ();
			this.guiTSCaption = new System.Windows.Forms.ToolStripLabel ();
			this.guiToolStripLeft = new System.Windows.Forms.ToolStrip ();
			this.guiTS1L = new System.Windows.Forms.ToolStripButton ();
			this.guiTS3L = new System.Windows.Forms.ToolStripButton ();
			this.guiSliderBG = new System.Windows.Forms.PictureBox ();
			this.guiSlider = new System.Windows.Forms.PictureBox ();
			this.guiToolStripRight = new System.Windows.Forms.ToolStrip ();
			this.guiTS1R = new System.Windows.Forms.ToolStripButton ();
			this.guiTS3R = new System.Windows.Forms.ToolStripButton ();
			this.guiToolStripValue = new System.Windows.Forms.ToolStrip ();
			this.guiTSValue = new System.Windows.Forms.ToolStripTextBox ();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton ();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton ();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel ();
			this.guiClickTimer = new System.Windows.Forms.Timer (this.components);
			this.RootPanel.SuspendLayout ();
			this.guiToolStripCaption.SuspendLayout ();
			this.guiToolStripLeft.SuspendLayout ();
			((System.ComponentModel.ISupportInitialize)(this.guiSliderBG)).BeginInit ();
			this.guiSliderBG.SuspendLayout ();
			((System.ComponentModel.ISupportInitialize)(this.guiSlider)).BeginInit ();
			this.guiToolStripRight.SuspendLayout ();
			this.guiToolStripValue.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// CtrlToolTip
			// 
			this.CtrlToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			// 
			// CtrlEventDelayTimer
			// 
			this.CtrlEventDelayTimer.Tick += new System.EventHandler (this.CtrlEventDelayTimer_Tick);
			// 
			// RootPanel
			// 
			this.RootPanel.Controls.Add (this.guiToolStripCaption);
			this.RootPanel.Controls.Add (this.guiToolStripLeft);
			this.RootPanel.Controls.Add (this.guiSliderBG);
			this.RootPanel.Controls.Add (this.guiToolStripRight);
			this.RootPanel.Controls.Add (this.guiToolStripValue);
			this.RootPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.RootPanel.Location = new System.Drawing.Point (0, 0);
			this.RootPanel.Margin = new System.Windows.Forms.Padding (0);
			this.RootPanel.Name = "RootPanel";
			this.RootPanel.Padding = new System.Windows.Forms.Padding (0, 1, 0, 1);
			this.RootPanel.Size = new System.Drawing.Size (300, 16);
			this.RootPanel.TabIndex = 14;
			// 
			// guiToolStripCaption
			// 
			this.guiToolStripCaption.CanOverflow = false;
			this.guiToolStripCaption.Dock = System.Windows.Forms.DockStyle.Fill;
			this.guiToolStripCaption.Font = new System.Drawing.Font ("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.guiToolStripCaption.GripMargin = new System.Windows.Forms.Padding (0);
			this.guiToolStripCaption.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.guiToolStripCaption.ImageScalingSize = new System.Drawing.Size (14, 14);
			this.guiToolStripCaption.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
            this.guiTSCaption});
			this.guiToolStripCaption.Location = new System.Drawing.Point (0, 1);
			this.guiToolStripCaption.MinimumSize = new System.Drawing.Size (80, 14);
			this.guiToolStripCaption.Name = "guiToolStripCaption";
			this.guiToolStripCaption.Padding = new System.Windows.Forms.Padding (0);
			this.guiToolStripCaption.Size = new System.Drawing.Size (100, 14);
			this.guiToolStripCaption.TabIndex = 4;
			this.guiToolStripCaption.Text = "toolStrip2";
			// 
			// guiTSCaption
			// 
			this.guiTSCaption.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.guiTSCaption.Font = new System.Drawing.Font ("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.guiTSCaption.Margin = new System.Windows.Forms.Padding (0);
			this.guiTSCaption.Name = "guiTSCaption";
			this.guiTSCaption.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			this.guiTSCaption.Size = new System.Drawing.Size (37, 14);
			this.guiTSCaption.Text = "Caption";
			// 
			// guiToolStripLeft
			// 
			this.guiToolStripLeft.Dock = System.Windows.Forms.DockStyle.Right;
			this.guiToolStripLeft.Font = new System.Drawing.Font ("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.guiToolStripLeft.GripMargin = new System.Windows.Forms.Padding (0);
			this.guiToolStripLeft.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.guiToolStripLeft.ImageScalingSize = new System.Drawing.Size (14, 14);
			this.guiToolStripLeft.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
            this.guiTS1L,
            this.guiTS3L});
			this.guiToolStripLeft.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.guiToolStripLeft.Location = new System.Drawing.Point (100, 1);
			this.guiToolStripLeft.MinimumSize = new System.Drawing.Size (30, 14);
			this.guiToolStripLeft.Name = "guiToolStripLeft";
			this.guiToolStripLeft.Padding = new System.Windows.Forms.Padding (0);
			this.guiToolStripLeft.Size = new System.Drawing.Size (30, 14);
			this.guiToolStripLeft.TabIndex = 3;
			this.guiToolStripLeft.Text = "toolStrip2";
			// 
			// guiTS1L
			// 
			this.guiTS1L.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.guiTS1L.AutoSize = false;
			this.guiTS1L.AutoToolTip = false;
			this.guiTS1L.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.guiTS1L.Image = ((System.Drawing.Image)(resources.GetObject ("guiTS1L.Image")));
			this.guiTS1L.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.guiTS1L.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.guiTS1L.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.guiTS1L.Margin = new System.Windows.Forms.Padding (0);
			this.guiTS1L.Name = "guiTS1L";
			this.guiTS1L.Size = new System.Drawing.Size (10, 14);
			this.guiTS1L.Text = "-";
			this.guiTS1L.Click += new System.EventHandler (this.guiTSLeft_Click);
			this.guiTS1L.MouseDown += new System.Windows.Forms.MouseEventHandler (this.guiTSLeft_MouseDown);
			this.guiTS1L.MouseEnter += new System.EventHandler (this.guiTSLeft_MouseEnter);
			this.guiTS1L.MouseLeave += new System.EventHandler (this.guiTSLeft_MouseLeave);
			this.guiTS1L.MouseUp += new System.Windows.Forms.MouseEventHandler (this.guiTSLeft_MouseUp);
			// 
			// guiTS3L
			// 
			this.guiTS3L.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.guiTS3L.AutoSize = false;
			this.guiTS3L.AutoToolTip = false;
			this.guiTS3L.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.guiTS3L.Image = ((System.Drawing.Image)(resources.GetObject ("guiTS3L.Image")));
			this.guiTS3L.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.guiTS3L.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.guiTS3L.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.guiTS3L.Margin = new System.Windows.Forms.Padding (0);
			this.guiTS3L.Name = "guiTS3L";
			this.guiTS3L.Size = new System.Drawing.Size (14, 14);
			this.guiTS3L.Text = "--";
			this.guiTS3L.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.guiTS3L.Click += new System.EventHandler (this.guiTSLeftLeft_Click);
			this.guiTS3L.MouseDown += new System.Windows.Forms.MouseEventHandler (this.guiTSLeftLeft_MouseDown);
			this.guiTS3L.MouseEnter += new System.EventHandler (this.guiTSLeftLeft_MouseEnter);
			this.guiTS3L.MouseLeave += new System.EventHandler (this.guiTSLeftLeft_MouseLeave);
			this.guiTS3L.MouseUp += new System.Windows.Forms.MouseEventHandler (this.guiTSLeftLeft_MouseUp);
			// 
			// guiSliderBG
			// 
			this.guiSliderBG.Controls.Add (this.guiSlider);
			this.guiSliderBG.Dock = System.Windows.Forms.DockStyle.Right;
			this.guiSliderBG.Location = new System.Drawing.Point (130, 1);
			this.guiSliderBG.Margin = new System.Windows.Forms.Padding (0);
			this.guiSliderBG.MinimumSize = new System.Drawing.Size (100, 14);
			this.guiSliderBG.Name = "guiSliderBG";
			this.guiSliderBG.Padding = new System.Windows.Forms.Padding (2);
			this.guiSliderBG.Size = new System.Drawing.Size (100, 14);
			this.guiSliderBG.TabIndex = 2;
			this.guiSliderBG.TabStop = false;
			this.guiSliderBG.Paint += new System.Windows.Forms.PaintEventHandler (this.guiPanelSliderBG_Paint);
			// 
			// guiSlider
			// 
			this.guiSlider.BackColor = System.Drawing.Color.White;
			this.guiSlider.Cursor = System.Windows.Forms.Cursors.Hand;
			this.guiSlider.Location = new System.Drawing.Point (35, 3);
			this.guiSlider.Name = "guiSlider";
			this.guiSlider.Size = new System.Drawing.Size (20, 8);
			this.guiSlider.TabIndex = 0;
			this.guiSlider.TabStop = false;
			this.guiSlider.Paint += new System.Windows.Forms.PaintEventHandler (this.guiPanelSlider_Paint);
			this.guiSlider.MouseDown += new System.Windows.Forms.MouseEventHandler (this.PBSlider_MouseDown);
			this.guiSlider.MouseMove += new System.Windows.Forms.MouseEventHandler (this.PBSlider_MouseMove);
			this.guiSlider.MouseUp += new System.Windows.Forms.MouseEventHandler (this.PBSlider_MouseUp);
			// 
			// guiToolStripRight
			// 
			this.guiToolStripRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.guiToolStripRight.GripMargin = new System.Windows.Forms.Padding (0);
			this.guiToolStripRight.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.guiToolStripRight.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
            this.guiTS1R,
            this.guiTS3R});
			this.guiToolStripRight.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.guiToolStripRight.Location = new System.Drawing.Point (230, 1);
			this.guiToolStripRight.MinimumSize = new System.Drawing.Size (30, 14);
			this.guiToolStripRight.Name = "guiToolStripRight";
			this.guiToolStripRight.Padding = new System.Windows.Forms.Padding (0);
			this.guiToolStripRight.Size = new System.Drawing.Size (30, 14);
			this.guiToolStripRight.TabIndex = 1;
			// 
			// guiTS1R
			// 
			this.guiTS1R.AutoSize = false;
			this.guiTS1R.AutoToolTip = false;
			this.guiTS1R.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.guiTS1R.Image = ((System.Drawing.Image)(resources.GetObject ("guiTS1R.Image")));
			this.guiTS1R.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.guiTS1R.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.guiTS1R.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.guiTS1R.Margin = new System.Windows.Forms.Padding (0);
			this.guiTS1R.Name = "guiTS1R";
			this.guiTS1R.Size = new System.Drawing.Size (10, 14);
			this.guiTS1R.Text = "+";
			this.guiTS1R.Click += new System.EventHandler (this.guiTSRight_Click);
			this.guiTS1R.MouseDown += new System.Windows.Forms.MouseEventHandler (this.guiTSRight_MouseDown);
			this.guiTS1R.MouseEnter += new System.EventHandler (this.guiTSRight_MouseEnter);
			this.guiTS1R.MouseLeave += new System.EventHandler (this.guiTSRight_MouseLeave);
			this.guiTS1R.MouseUp += new System.Windows.Forms.MouseEventHandler (this.guiTSRight_MouseUp);
			// 
			// guiTS3R
			// 
			this.guiTS3R.AutoSize = false;
			this.guiTS3R.AutoToolTip = false;
			this.guiTS3R.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.guiTS3R.Image = ((System.Drawing.Image)(resources.GetObject ("guiTS3R.Image")));
			this.guiTS3R.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.guiTS3R.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.guiTS3R.Margin = new System.Windows.Forms.Padding (0);
			this.guiTS3R.Name = "guiTS3R";
			this.guiTS3R.Size = new System.Drawing.Size (14, 14);
			this.guiTS3R.Text = "++";
			this.guiTS3R.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.guiTS3R.Click += new System.EventHandler (this.guiTSRightRight_Click);
			this.guiTS3R.MouseDown += new System.Windows.Forms.MouseEventHandler (this.guiTSRightRight_MouseDown);
			this.guiTS3R.MouseEnter += new System.EventHandler (this.guiTSRightRight_MouseEnter);
			this.guiTS3R.MouseLeave += new System.EventHandler (this.guiTSRightRight_MouseLeave);
			this.guiTS3R.MouseUp += new System.Windows.Forms.MouseEventHandler (this.guiTSRightRight_MouseUp);
			// 
			// guiToolStripValue
			// 
			this.guiToolStripValue.CanOverflow = false;
			this.guiToolStripValue.Dock = System.Windows.Forms.DockStyle.Right;
			this.guiToolStripValue.GripMargin = new System.Windows.Forms.Padding (0);
			this.guiToolStripValue.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.guiToolStripValue.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
            this.guiTSValue});
			this.guiToolStripValue.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.guiToolStripValue.Location = new System.Drawing.Point (260, 1);
			this.guiToolStripValue.MinimumSize = new System.Drawing.Size (34, 14);
			this.guiToolStripValue.Name = "guiToolStripValue";
			this.guiToolStripValue.Padding = new System.Windows.Forms.Padding (0);
			this.guiToolStripValue.Size = new System.Drawing.Size (40, 14);
			this.guiToolStripValue.TabIndex = 5;
			// 
			// guiTSValue
			// 
			this.guiTSValue.AutoSize = false;
			this.guiTSValue.BackColor = System.Drawing.Color.WhiteSmoke;
			this.guiTSValue.Font = new System.Drawing.Font ("Microsoft Sans Serif", 6.75F);
			this.guiTSValue.Margin = new System.Windows.Forms.Padding (0);
			this.guiTSValue.Name = "guiTSValue";
			this.guiTSValue.ReadOnly = true;
			this.guiTSValue.Size = new System.Drawing.Size (40, 12);
			this.guiTSValue.Text = "0000.00";
			this.guiTSValue.Leave += new System.EventHandler (this.guiTSValue_Leave);
			this.guiTSValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler (this.guiTSValue_KeyPress);
			this.guiTSValue.Click += new System.EventHandler (this.guiTSValue_Click);
			this.guiTSValue.MouseMove += new System.Windows.Forms.MouseEventHandler (this.guiTSValue_MouseMove);
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.AutoSize = false;
			this.toolStripButton1.AutoToolTip = false;
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject ("toolStripButton1.Image")));
			this.toolStripButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Margin = new System.Windows.Forms.Padding (0);
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size (10, 14);
			this.toolStripButton1.Text = "+";
			// 
			// toolStripButton2
			// 
			this.toolStripButton2.AutoSize = false;
			this.toolStripButton2.AutoToolTip = false;
			this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject ("toolStripButton2.Image")));
			this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton2.Margin = new System.Windows.Forms.Padding (0);
			this.toolStripButton2.Name = "toolStripButton2";
			this.toolStripButton2.Size = new System.Drawing.Size (14, 14);
			this.toolStripButton2.Text = "++";
			this.toolStripButton2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.toolStripLabel1.Font = new System.Drawing.Font ("Segoe UI", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.toolStripLabel1.Margin = new System.Windows.Forms.Padding (3, 0, 0, 2);
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size (32, 12);
			this.toolStripLabel1.Text = "000.00";
			// 
			// guiClickTimer
			// 
			this.guiClickTimer.Tick += new System.EventHandler (this.guiClickTimer_Tick);
			// 
			// Slider
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add (this.RootPanel);
			this.DoubleBuffered = true;
			this.Name = "Slider";
			this.Size = new System.Drawing.Size (300, 16);
			this.RootPanel.ResumeLayout (false);
			this.RootPanel.PerformLayout ();
			this.guiToolStripCaption.ResumeLayout (false);
			this.guiToolStripCaption.PerformLayout ();
			this.guiToolStripLeft.ResumeLayout (false);
			this.guiToolStripLeft.PerformLayout ();
			((System.ComponentModel.ISupportInitialize)(this.guiSliderBG)).EndInit ();
			this.guiSliderBG.ResumeLayout (false);
			((System.ComponentModel.ISupportInitialize)(this.guiSlider)).EndInit ();
			this.guiToolStripRight.ResumeLayout (false);
			this.guiToolStripRight.PerformLayout ();
			this.guiToolStripValue.ResumeLayout (false);
			this.guiToolStripValue.PerformLayout ();
			this.ResumeLayout (false);

		}
		#endregion

		public event ValueToStringHandler ValueToString
		{
			// The synchronized accessors lock on the instance while the delegate field changes.
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add
			{
				m_xValueToString += value;
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				m_xValueToString -= value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				// components owns the tool tip and both timers, so they are released here before
				// the base class disposes the child controls.
				if(disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
		private void guiTSValue_Click(object sender, EventArgs e)
		{
			// Every click enters edit mode, so a second click while editing strips the unit again.
			this.startEditMode();
		}

		private void guiTSValue_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!this.bIsInEditMode)
			{
				// Sets the cursor of the whole slider, not only that of the value box.
				this.Cursor = Cursors.Arrow;
			}
		}

		private void guiTSValue_Leave(object sender, EventArgs e)
		{
			if (this.bIsInEditMode)
			{
				// Leaving the box commits the edit.
				this.endEditMode();
			}
		}

		private void guiTSValue_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter, character 13, commits the edit.
			if (bIsInEditMode && e.KeyChar == 13) this.endEditMode();
		}
	}
}
