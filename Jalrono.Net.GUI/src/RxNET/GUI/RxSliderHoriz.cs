/*
 * Turns a horizontal scroll bar into a slider over a real-valued range, with a title, an optional
 * icon, border lines, tooltips and a value label. RxScrollValue holds Min, Max and a clamped
 * Value, and maps that value linearly to and from the bar's integer position, whose Maximum is the
 * number of steps. Setting Value, the range or the step pushes the value to the bar. The bar's
 * ValueChanged then reads it back, refreshes the label through the ValueToString handler and
 * raises ValueChanged; while the mouse holds the bar, a restarting timer delays that notification.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Jalrono.Net.GUI;

namespace RxNET.GUI
{
	public class RxSliderHoriz : System.Windows.Forms.UserControl
	{
		private string m_sUnit;
		private string m_sFormat;
		/// <summary>
		/// The value is multiplied by this before formatting, so the label can show another unit
		/// than the stored one.
		/// </summary>
		private double m_dValueStringScale;
		/// <summary>
		/// Milliseconds to wait after the last change of a drag before ValueChanged is raised; 0
		/// raises it at once.
		/// </summary>
		private uint m_nValueChangedEventDelay;
		/// <summary>
		/// The value restored by a click on the label. It is set by the first Value assignment or
		/// by SetValueRange.
		/// </summary>
		protected double m_dInitValue;
		protected double m_dSteps;
		protected bool m_bFirst;
		protected bool m_bShowIcon;
		protected RxScrollValue m_xValue;
		private System.Windows.Forms.HScrollBar hscrlValue;
		private System.Windows.Forms.Label labTitle;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Label labVal;
		private System.Windows.Forms.PictureBox pbIcon;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components = null;

		public RxSliderHoriz()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			ValueChangedEventDelay = 80;
			// This is the default formatter; SetValueToStringHandler swaps in a custom one.
			ValueToString += new ValueToStringHandler( this.OnValueToString );
			m_xValue = new RxScrollValue( 0.0, 0.0, 1.0 );
			hscrlValue.ValueChanged += new EventHandler(this.hscrlValue_ValueChanged);

			hscrlValue.MouseCaptureChanged +=new EventHandler(this.hscrlValue_MouseCaptureChanged);
			
			this.UpdateScrollbar();
			Unit = "";
			Format = "F2";
			m_dInitValue = 0;
			ValueStringScale = 1;
			m_dSteps = 0.1;
			m_bFirst = true;
			ShowIcon = false;
		}

		#region Event

		public event EventHandler ValueChanged;

		protected void raise_ValueChanged( object sender, EventArgs e )
		{
			// The delegate is copied so that the null check and the call see the same handler
			// list.
			EventHandler xHandler = ValueChanged;
			if( xHandler != null )
			{
				xHandler( sender, e );
			}
		}

		protected event ValueToStringHandler ValueToString;

		protected string raise_ValueToString( double dValue )
		{
			ValueToStringHandler xHandler = ValueToString;
			if( xHandler != null )
			{
				return xHandler( dValue );
			}
			// With no handler attached, the label text becomes null and shows as empty.
			return null;
		}

		#endregion
		
		#region Property

		public string Unit
		{
			get { return m_sUnit;}
			set { m_sUnit = value; }
		}

		public string Format
		{
			get { return m_sFormat; }
			set { m_sFormat = value; }
		}

		public double ValueStringScale 
		{
			get { return m_dValueStringScale;  }
			set { m_dValueStringScale = value; }
		}

		public bool ShowBorder
		{
			get { return label1.Visible; }
			set {  label1.Visible = value;  label2.Visible = value;  }
		}

		public string Title
		{
			get { return labTitle.Text; }
			set { labTitle.Text = value; }
		}

		public PictureBoxSizeMode SizeMode
		{
			get{ return pbIcon.SizeMode; }
			set{ pbIcon.SizeMode = value;}
		}

		public ToolTipIcon ToolTipIcon
		{
			get{ return toolTip.ToolTipIcon; }
			set{ toolTip.ToolTipIcon = value;}
		}

		public int ToolTipDelay
		{
			get{ return toolTip.AutoPopDelay; }
			set{ toolTip.AutoPopDelay = value;}
		}

		public string ToolTipTitle
		{
			get{ return toolTip.ToolTipTitle; }
			set{ toolTip.ToolTipTitle = value;}
		}

		public string ToolTipSlider
		{
			get{ return toolTip.GetToolTip(this.hscrlValue); }
			// The same text is set on the bar and the title; the getter reads it back from the
			// bar.
			set{ toolTip.SetToolTip( this.hscrlValue, value ); 
				toolTip.SetToolTip( labTitle, value );}
		}

		public string ToolTipValue
		{
			get{ return toolTip.GetToolTip(this.labVal); }
			set{ toolTip.SetToolTip( this.labVal, value ); }
		}	

		
		public double Value
		{
			get{ return m_xValue.Value; }
			set
			{
				// Only the first assignment after construction is kept as the reset value.
				if( m_bFirst )
				{
					m_dInitValue = value;
					m_bFirst = false;
				}

				m_xValue.Value = value;
				// Moving the bar raises its ValueChanged when the position changes, which
				// refreshes the label and notifies listeners. A bar that keeps its position
				// raises nothing, so the value is read back from it here as well: a value within
				// the same step stays on the bar's value.
				this.UpdateScrollbar();
				m_xValue.UpdateValue( hscrlValue );
				this.UpdateValueText();
			}
		}

		public double Min
		{
			get{ return m_xValue.Min; }
			set
			{
				m_xValue.Min = value;
				// The public bound fields do not clamp by themselves, so the value is pulled into
				// the new range here.
				m_xValue.Value = Math.Max( value, m_xValue.Value  );
	
				// This is skipped for an empty range, because the mapping divides by Max - Min.
				if( m_xValue.Max != m_xValue.Min ) this.UpdateScrollbar();
			}
		}

		public double Max
		{
			get{ return m_xValue.Max; }
			set
			{
				m_xValue.Max = value;
				m_xValue.Value = Math.Min( value, m_xValue.Value );
	
				if( m_xValue.Max != m_xValue.Min ) this.UpdateScrollbar();
			}
		}

		public double Step
		{
			get{ return m_dSteps; }
			set
			{
				m_dSteps = value;
				RxScrollValue xVal = m_xValue;
				// The bar gets one position per step, truncated and at least 2. For Min 0, Max 1
				// and step 0.3, (int)3.33 gives 3.
				int nStep = (int)((xVal.Max - xVal.Min )/value);
				nStep = (nStep >= 2)? nStep: 2;

				// With LargeChange 1 the user can drag the bar all the way to Maximum.
				hscrlValue.SmallChange = 1;
				hscrlValue.LargeChange = 1;
				hscrlValue.Maximum = nStep;
				this.UpdateScrollbar();
			}
		}

		
		public Image Icon
		{
			get{ return pbIcon.Image; }
			set
			{ 
				pbIcon.Image = value;
				ShowIcon = value != null;
			}

		}
		
		public bool ShowIcon
		{
			get{ return m_bShowIcon; }
			set
			{
				m_bShowIcon = value;
				// The 32-pixel icon sits at the left edge, so the title and bar shift right and
				// the bar narrows. Without the icon they move back and widen.
				if( value )
				{
					pbIcon.Visible = true;
					hscrlValue.Location = new Point(46, 19);
					labTitle.Location = new Point(46, 3);
					hscrlValue.Width = 135;
				}
				else
				{  
					pbIcon.Visible = false;
					hscrlValue.Location = new Point( 5, 19 );
					labTitle.Location = new Point(5, 3);
					hscrlValue.Width = 170;
				}
			}
		}

		public uint ValueChangedEventDelay 
		{
			get { return m_nValueChangedEventDelay; }
			set{ m_nValueChangedEventDelay = value; }
		}

		#endregion

		#region method

		public void UpdateScrollbar()
		{
			try 
			{
				// Convert.ToInt32 throws OverflowException when the mapped position is NaN or
				// beyond Int32, for example when Max equals Min. The rethrow adds the control
				// name, title and range.
				m_xValue.UpdateScrollBar( hscrlValue );
			}
			catch( OverflowException xOver )
			{ 
				throw new OverflowException(this.Name + ": " + Title +" ==> " + m_xValue.ToString(), xOver );
			}	
		}

		public void SetValueRange( double dValue, double dMin, double dMax, double dStep )
		{
			RxScrollValue xVal = m_xValue;
			// The bounds are set before the value because the Value setter clamps against the
			// current Min and Max.
			xVal.Min   = dMin;
			xVal.Max   = dMax;
			xVal.Value = dValue;

			m_dInitValue = dValue;
			m_dSteps = dStep;

			// For example, value 0.5 on range 0 to 1 with step 0.1 gives 10 bar positions, and the
			// bar is set to 5.
			int nStep = (int)((dMax - dMin )/dStep);
			nStep = (nStep >= 1)? nStep: 1;

			hscrlValue.SmallChange = 1;
			hscrlValue.LargeChange = 1;
			hscrlValue.Maximum = nStep;

			m_xValue.Value = dValue;
			this.UpdateScrollbar();
			this.UpdateValueText();
		}

		public void SetValueRange( double dValue, double dMin, double dMax  )
		{
			RxScrollValue xVal = m_xValue;
			xVal.Min   = dMin;
			xVal.Max   = dMax;
			xVal.Value = dValue;

			m_dInitValue = dValue;

			// This keeps the bar's current number of positions.
			this.UpdateScrollbar();
			this.UpdateValueText();
		}

		public void SetValueToStringHandler( ValueToStringHandler xHandler )
		{
			// Removing a new delegate for the same method detaches the default formatter, leaving
			// the custom handler on its own.
			this.ValueToString -= new ValueToStringHandler( this.OnValueToString );
			this.ValueToString += xHandler;

			this.UpdateValueText();
		}

		public void RemoveValueToStringHandler( ValueToStringHandler xHandler )
		{
			this.ValueToString -= xHandler ;
			this.ValueToString += new ValueToStringHandler( this.OnValueToString );

			this.UpdateValueText();
		}

		public void UpdateValueText()
		{
			// The scaled value is passed, so a handler sees the number as it is displayed.
			labVal.Text = this.raise_ValueToString( m_xValue.Value*this.ValueStringScale );
		}
		#endregion

		#region component designer

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.hscrlValue = new System.Windows.Forms.HScrollBar();
			this.labTitle = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip( this.components );
			this.labVal = new System.Windows.Forms.Label();
			this.pbIcon = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer( this.components );
			((System.ComponentModel.ISupportInitialize)(this.pbIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// hscrlValue
			// 
			this.hscrlValue.Location = new System.Drawing.Point(46, 19);
			this.hscrlValue.Name = "hscrlValue";
			this.hscrlValue.Size = new System.Drawing.Size(134, 14);
			this.hscrlValue.TabIndex = 0;
			// 
			// labTitle
			// 
			this.labTitle.Location = new System.Drawing.Point(46, 3);
			this.labTitle.Name = "labTitle";
			this.labTitle.Size = new System.Drawing.Size(187, 16);
			this.labTitle.TabIndex = 2;
			this.labTitle.Text = "Name";
			this.labTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labVal
			// 
			this.labVal.AutoSize = true;
			this.labVal.Location = new System.Drawing.Point(183, 20);
			this.labVal.Name = "labVal";
			this.labVal.Size = new System.Drawing.Size(13, 13);
			this.labVal.TabIndex = 3;
			this.labVal.Text = "1";
			this.labVal.Click += new System.EventHandler(this.butValue_Click);
			// 
			// pbIcon
			// 
			this.pbIcon.Location = new System.Drawing.Point(6, 3);
			this.pbIcon.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.pbIcon.Name = "pbIcon";
			this.pbIcon.Size = new System.Drawing.Size(32, 32);
			this.pbIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pbIcon.TabIndex = 4;
			this.pbIcon.TabStop = false;
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label1.Location = new System.Drawing.Point(237, 1);
			this.label1.Margin = new System.Windows.Forms.Padding(0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(2, 37);
			this.label1.TabIndex = 7;
			this.label1.Text = "label1";
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label2.Location = new System.Drawing.Point(1, 37);
			this.label2.Margin = new System.Windows.Forms.Padding(0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(238, 2);
			this.label2.TabIndex = 8;
			this.label2.Text = "label2";
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// RxSliderHoriz
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pbIcon);
			this.Controls.Add(this.labVal);
			this.Controls.Add(this.labTitle);
			this.Controls.Add(this.hscrlValue);
			this.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "RxSliderHoriz";
			this.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.Size = new System.Drawing.Size(240, 40);
			this.Load += new System.EventHandler(this.RxSliderHoriz_Load);
			((System.ComponentModel.ISupportInitialize)(this.pbIcon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		protected void hscrlValue_ValueChanged(object sender, EventArgs e)
		{
			// Position 3 on a bar from 0 to 10, with range 0 to 1, gives 0.3.
			m_xValue.UpdateValue( hscrlValue );
			this.UpdateValueText();

			if( ValueChangedEventDelay != 0 )
			{
				// While the bar holds mouse capture, each change restarts the timer. Only one
				// ValueChanged then follows, once the drag pauses for the delay.
				if( hscrlValue.Capture ) 
				{
					timer1.Stop();
					timer1.Interval = (int)ValueChangedEventDelay;
					timer1.Start();
					return;
				}
			}
			
			// Changes without mouse capture, and a zero delay, notify at once.
			this.raise_ValueChanged( this, new EventArgs() );
		}

		private void butValue_Click( object sender, System.EventArgs e )
		{	
			// The reset value is clamped to the current range and pushed to the bar. The bar's
			// event then updates the label and raises ValueChanged if the position moved.
			m_xValue.Value = m_dInitValue;
			try 
			{
				m_xValue.UpdateScrollBar( hscrlValue );
			}
			catch( OverflowException xOver )
			{ 
				throw new OverflowException(m_xValue.ToString(), xOver );
			}
		}
		#endregion
		#endregion
		private void RxSliderHoriz_Load(object sender, System.EventArgs e)
		{
		}

		protected void hscrlValue_MouseCaptureChanged(object sender, System.EventArgs e)
		{
		}

		protected string OnValueToString( double dValue )
		{
			// The inner Format builds a pattern such as "{0:F2} mm" from Format and Unit, so 1.5
			// at scale 1 shows "1.50 mm". An empty Unit leaves a trailing space.
			return String.Format( String.Format( "{{0:{0}}} {1}", this.Format, this.Unit ),
				(m_xValue.Value*this.ValueStringScale));
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// The timer is stopped first so that each pause raises the event only once.
			timer1.Stop();
			
			this.raise_ValueChanged( this, new EventArgs() );
		}
		
	}

	/// <summary>
	/// Holds a bounded value and maps it between Min..Max and a scroll bar's integer positions.
	/// </summary>
	public class RxScrollValue
	{
		public double Min;
		public double Max;
		
		private double m_Value;    
		public double Value
		{
			get { return m_Value; }
			set
			{	double dMax;
				double dMin = this.Min;
				
				// With Min 0 and Max 10, 12 becomes 10 and -3 becomes 0. If Min exceeds Max,
				// values below Min get Min and all others get Max.
				if( value < dMin )  
				{
					this.m_Value = dMin;
					return;
				}

				dMax = this.Max;
				if( value > dMax ) 
				{
					this.m_Value = dMax;
					return;
				}

				this.m_Value = value;
			}
		}

		public RxScrollValue( double _Value, double _Min, double _Max )
		{
			// The bounds are assigned before Value, so the starting value is clamped against them.
			this.Min = _Min;
			this.Max = _Max;
			this.Value = _Value;
		}

		public override string ToString()
		{
			double Val = m_Value;
			return  "[RxScrollValue: { Min = " + this.Min + ", Max = " + this.Max + ", Value = " + Val + " }]";
		}
		
		public void UpdateValue( HScrollBar srlBar )
		{
			// The bar position becomes a fraction of the bar's span, which is then scaled onto
			// Min..Max.
			double sb_Value = Convert.ToDouble( srlBar.Value - srlBar.Minimum );
			double rate = sb_Value /Convert.ToDouble( srlBar.Maximum - srlBar.Minimum);

			this.Value = Convert.ToDouble( this.Max - this.Min ) * rate  +  this.Min;
		}


		public void UpdateScrollBar( HScrollBar srlBar )
		{
			double val;
			double pos = this.m_Value;
			val = Convert.ToDouble( pos );

			val = val - Convert.ToDouble( this.Min );
			val = val/Convert.ToDouble(this.Max - this.Min);

			// Convert.ToInt32 rounds ties to even, so 0.25 on range 0 to 1 with a bar from 0 to 10
			// gives 2.5, which becomes 2.
			srlBar.Value = Convert.ToInt32(
				Convert.ToDouble( srlBar.Maximum - srlBar.Minimum )* val) + srlBar.Minimum;
		}
	}
}
