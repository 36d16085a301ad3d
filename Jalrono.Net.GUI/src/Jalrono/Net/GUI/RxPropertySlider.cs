/*
 * A numeric slider control made of a draggable thumb on a background track, four step buttons and
 * a value text box that can be edited. A value can change in three ways. Dragging maps the thumb's
 * pixel offset to a value rounded to Step. The buttons add or subtract Step or 3×Step, clamped to
 * the range, and repeat while held. Typed text is parsed when editing ends. Each path then calls
 * OnValueChanged, which raises ValueChanged at once or after a timer delay. MoveToValue and
 * SetValueString redraw the thumb position and the text, and the ID-keyed methods act only when
 * their ID equals GetActionID.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

using RxNET.GUI;
using Jalrono.Net.GUI;

namespace Jalrono.Net.GUI
{
    public partial class RxPropertySlider : UserControl,  ISupportInitialize
    {
        #region Initialization

        /// <summary>
        /// Disabling the control also disables the thumb and hides the value text. The Invalidate
        /// after base makes the thumb repaint, so guiPanelSlider_Paint swaps to the gray image.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            guiSlider.Enabled = this.Enabled;
            guiTSValue.Visible = this.Enabled;
            base.OnEnabledChanged(e);
            guiSlider.Invalidate();
        }

        #region ISupportInitialize Members

        /// <summary>
        /// Writes the backing fields directly, then repositions the thumb and text and refreshes.
        /// Convert.ToDecimal throws OverflowException for doubles beyond decimal's range. The
        /// current value also becomes InitialValue.
        /// </summary>
        public void Init(double dValue, double dMin, double dMax, double dStep)
        {
            this.m_decValue    = Convert.ToDecimal(dValue);
            this.InitialValue  = Convert.ToDecimal(dValue);
            this.m_decMinimum  = Convert.ToDecimal(dMin);
            this.m_decMaximum  = Convert.ToDecimal(dMax);
            // Only this overload sets the step; the three-argument overload keeps whatever step
            // was set before.
            this.m_dStep       = dStep;
            // The fields are assigned before this call so that MoveToValue and SetValueString read
            // the new range and value.
            MoveToValue(this.m_decValue);
            SetValueString();
            this.Refresh();
        }

        public void Init(double dValue, double dMin, double dMax)
        {
            this.m_decValue    = Convert.ToDecimal(dValue);
            this.InitialValue  = Convert.ToDecimal(dValue);
            this.m_decMinimum  = Convert.ToDecimal(dMin);
            this.m_decMaximum  = Convert.ToDecimal(dMax);
            MoveToValue(this.m_decValue);
            SetValueString();
            this.Refresh();
        }

        /// <summary>
        /// The flag stays raised until EndInit.
        /// </summary>
        public virtual void BeginInit()
        {
            this.m_bIsInitializing = true;
        }

        public virtual void EndInit()
        {
            this.m_bIsInitializing = false;
            // Once initialization ends, the thumb and text are rebuilt from the stored value, so
            // properties may be set in any order before that.
            this.MoveToValue(this.m_decValue);
            this.SetValueString();
        }

        #endregion

        #endregion

        #region Functions...

        private void SetValueString()
        {
            // The text comes from the ValueToString handler, which is OnValueToString by default
            // or the one given to SetValueToStringHandler. Update repaints at once rather than
            // waiting for the message loop.
            this.guiTSValue.Text = raise_ValueToString(Convert.ToDouble(Value));
            this.Update();
        }

        /// <summary>
        /// Maps a value to the thumb's Left in the range 0..80 px. The endpoints are pinned
        /// exactly, and values in between use the same 100 px scale as the drag code, shifted by
        /// 10.
        /// </summary>
        private void MoveToValue(decimal decValue)
        {
            double fFaktor;

            if (decValue == this.Minimum)
            {
                this.guiSlider.Left = 0;
            }
            else if (decValue == this.Maximum)
            {
                this.guiSlider.Left = 80;
            }
            else
            {
                // fFaktor is the value's position as a percentage of the range. For example, with
                // Min 0, Max 10 and value 5, fFaktor is 50 and Left becomes 40. With value 1,
                // 10−10 gives Left 0; with value 9.5, 95−10 = 85 is clamped to 80. The −10 here
                // matches the +10 in PBSlider_MouseMove.
                fFaktor = (double)((decValue - this.Minimum) / (this.Maximum - this.Minimum)) * 100;
                this.guiSlider.Left = Math.Min(Math.Max((int)(fFaktor - 10), 0), 80);
            }
            this.guiSliderBG.Update();
        }

        #endregion

        #region Form-Events

        /// <summary>
        /// The drag is measured in screen coordinates, which stay fixed while the thumb under the
        /// pointer moves. The start thumb Left and the value are stored for MouseMove and MouseUp.
        /// </summary>
        private void PBSlider_MouseDown(object sender, MouseEventArgs e)
        {
            this.m_bIsDragging = true;

            m_xStartXScreen = Control.MousePosition.X;
            m_iStartSliderLeft = this.guiSlider.Left;
            m_decMouseDownValue = Value;
        }

        private void PBSlider_MouseUp(object sender, MouseEventArgs e)
        {
            this.m_bIsDragging = false;
            this.guiSlider.Focus();

            // ValueCompletely fires only if the drag changed the value. A drag that ends on the
            // starting value raises nothing here.
            if (this.Value != m_decMouseDownValue)
            {
                raise_ValueCompletely(this, new EventArgs());
            }
        }

        private void PBSlider_MouseMove(object sender, MouseEventArgs e)
        {
            // Drags are ignored while SetDecimalValue or SetDecimalRange is writing a value.
            if (m_bIsDragging && m_bEventsDisabled == false)
            {
                int iDif = Control.MousePosition.X - m_xStartXScreen;
                int iNewSliderLeft = iDif + m_iStartSliderLeft;
                // If the thumb would land more than 100 px past either end (Left < −100 or > 180),
                // the drag is abandoned. The value reverts to the one at press, and OnValueChanged
                // is not called.
                if (iNewSliderLeft < -100 || iNewSliderLeft > 180)
                {
                    Value = m_decMouseDownValue;
                    return;
                }

                // Left ≤ 0 snaps to Minimum and Left ≥ 80 snaps to Maximum; only positions between
                // these go through step rounding.
                if (iNewSliderLeft > 0)
                {
                    if (iNewSliderLeft < 80)
                    {
                        double fValue, fDif;
                        // The thumb position is turned into an offset from Minimum and rounded to
                        // the nearest Step. For example, with Min 0, Max 10, Step 0.5 and Left 37,
                        // fValue = 10 × 0.47 = 4.7. fDif = (int)(9.4) × 0.5 = 4.5, and the
                        // remainder 0.2 is below 0.25, so the value becomes 4.5. With Left 38,
                        // fValue is 4.8, the remainder 0.3 rounds up, and the value becomes 5.0.
                        fValue = ((double)(Maximum - Minimum) * ((iNewSliderLeft + 10) / 100.0));
                        fDif = (int)(fValue / Step) * Step;
                        if (fValue - fDif >= Step * 0.5)
                        {
                            fDif += Step;
                        }
                        decimal decValue = Minimum + Convert.ToDecimal(fDif);
                        this.Value = decValue;
                    }
                    else
                    {
                        if (Value != Maximum)
                        {
                            this.Value = this.Maximum;
                        }
                    }
                }
                else
                {
                    if (Value != Minimum)
                    {
                        this.Value = this.Minimum;
                    }
                }
                // This runs on every mouse move during a drag, even when the clamped value did not
                // change. With a delay set, each move restarts the timer.
                this.OnValueChanged();
            }
        }

        #endregion

        #region ValueChanged Event

        private void CtrlEventDelayTimer_Tick(object sender, EventArgs e)
        {
            // The timer is turned off before raising the event, so each countdown raises
            // ValueChanged once.
            this.CtrlEventDelayTimer.Enabled = false;
            raise_ValueChanged(this, new EventArgs());
        }

        private void OnValueChanged()
        {
            if (this.ValueChangedEventDelay == 0)
            {
                raise_ValueChanged(this, new EventArgs());
            }
            else
            {
                // Turning the timer off and on restarts the countdown. A burst of changes
                // therefore raises one ValueChanged, a delay's length after the last change.
                this.CtrlEventDelayTimer.Enabled = false;
                this.CtrlEventDelayTimer.Interval = (int)this.ValueChangedEventDelay;
                this.CtrlEventDelayTimer.Enabled = true;
            }
        }

        #endregion

        #region ValueToString

        public void SetValueToStringHandler(ValueToStringHandler xHandler)
        {
            // Swaps the default formatter for the caller's handler and re-renders the text with
            // it.
            ValueToString -= new ValueToStringHandler(OnValueToString);
            ValueToString += xHandler;
            SetValueString();
        }

        public void RemoveValueToStringHandler(ValueToStringHandler xHandler)
        {
            ValueToString -= xHandler;
            // Restores the default formatter after removing the caller's handler.
            ValueToString += new ValueToStringHandler(OnValueToString);
            SetValueString();
        }

        public string OnValueToString(double dValue)
        {
            // Formats the control's Value rather than the dValue argument, in the current culture.
            // For example, DecimalPlaces 2, Unit "mm" and Value 3.456 give the format "{0:F2} mm",
            // which renders as "3.46 mm".
            return string.Format("{0:F" + Convert.ToString(DecimalPlaces) + "} " + Unit, Value);
        }

        #endregion

        #region Slider

        /// <summary>
        /// Draws one dark gray horizontal line across the track at its vertical middle. For a
        /// height of 21, h is 10. The line is drawn only if the clip rectangle touches that row.
        /// </summary>
        private void guiPanelSliderBG_Paint(object sender, PaintEventArgs e)
        {
            int h;
            int w = this.guiSliderBG.Width - 1;
            h = (this.guiSliderBG.Height - 1) / 2;
            Rectangle rectSBG1 = new Rectangle(0, h, w, 1);
            Rectangle rectEvent = e.ClipRectangle;
            if (rectEvent.IntersectsWith(rectSBG1))
            {
                e.Graphics.DrawLine(Pens.DarkGray, 0, h, w, h);
            }
        }

        private void guiPanelSlider_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            // The thumb image is stretched over the thumb's whole client area: blue when enabled,
            // gray when disabled.
            if (this.guiSlider.Enabled == true)
            {
                Rectangle rectSlider1 = this.guiSlider.ClientRectangle;
                e.Graphics.DrawImage(sm_xSliderImageBlue, rectSlider1, 0, 0, sm_xSliderImageBlue.Width, sm_xSliderImageBlue.Height, GraphicsUnit.Pixel);
            }
            else
            {
                Rectangle rectSlider1 = this.guiSlider.ClientRectangle;
                e.Graphics.DrawImage(sm_xSliderImageGray, rectSlider1, 0, 0, sm_xSliderImageBlue.Width, sm_xSliderImageBlue.Height, GraphicsUnit.Pixel);
            }

        }

        #endregion

        #region Buttons
        
        private void guiTSRightRight_MouseEnter(object sender, EventArgs e)
        { 
            // Each button handler loads the "Icons" resources of this assembly and swaps the
            // button image. Leaving shows the plain image, entering and releasing show "_over",
            // and pressing shows "_press".
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Jalrono.NET.GUI.Icons", 
                System.Reflection.Assembly.GetExecutingAssembly());
            guiTS3R.Image = (Image)resources.GetObject("slide_rightright_over");
        }
        
        private void guiTSRightRight_MouseLeave(object sender, EventArgs e)
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Jalrono.NET.GUI.Icons", 
                System.Reflection.Assembly.GetExecutingAssembly());
            guiTS3R.Image = (Image)resources.GetObject("slide_rightright");
        }

        private void guiTSRightRight_MouseDown(object sender, MouseEventArgs e)
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Jalrono.NET.GUI.Icons", 
                System.Reflection.Assembly.GetExecutingAssembly());
            guiTS3R.Image = (Image)resources.GetObject("slide_rightright_press");
            // The press also starts the auto-repeat timer, so holding the button keeps stepping.
            EnableClickTimer(guiTS3R);
        }

        private void guiTSRightRight_MouseUp(object sender, MouseEventArgs e)
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Jalrono.NET.GUI.Icons", 
                System.Reflection.Assembly.GetExecutingAssembly());
            guiTS3R.Image = (Image)resources.GetObject("slide_rightright_over");
            // Releasing the button stops the auto-repeat.
            DisableClickTimer();
        }


        private void guiTSLeftLeft_MouseDown(object sender, MouseEventArgs e)
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Jalrono.NET.GUI.Icons", 
                System.Reflection.Assembly.GetExecutingAssembly());
            guiTS3L.Image = (Image)resources.GetObject("slide_leftleft_press");
            EnableClickTimer(guiTS3L);
        }

        private void guiTSLeftLeft_MouseEnter(object sender, EventArgs e)
        { 
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Jalrono.NET.GUI.Icons", 
                System.Reflection.Assembly.GetExecutingAssembly());
            guiTS3L.Image = (Image)resources.GetObject("slide_leftleft_over");
        }

        private void guiTSLeftLeft_MouseLeave(object sender, EventArgs e)
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Jalrono.NET.GUI.Icons", 
                System.Reflection.Assembly.GetExecutingAssembly());
            guiTS3L.Image = (Image)resources.GetObject("slide_leftleft");
        }

        private void guiTSLeftLeft_MouseUp(object sender, MouseEventArgs e)
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Jalrono.NET.GUI.Icons", 
                System.Reflection.Assembly.GetExecutingAssembly());
            guiTS3L.Image = (Image)resources.GetObject("slide_leftleft_over");
            DisableClickTimer();
        }

        private void guiToolStripLeft_MouseUp(object sender, MouseEventArgs e)
        {
            // A release reported to the strip itself also ends the auto-repeat.
            DisableClickTimer();
        }


        private void guiTSRight_MouseDown(object sender, MouseEventArgs e)
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Jalrono.NET.GUI.Icons", 
                System.Reflection.Assembly.GetExecutingAssembly());
            guiTS1R.Image = (Image)resources.GetObject("slide_right_press");
            EnableClickTimer(guiTS1R);
        }

        private void guiTSRight_MouseEnter(object sender, EventArgs e)
        { 
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Jalrono.NET.GUI.Icons", 
                System.Reflection.Assembly.GetExecutingAssembly());
            guiTS1R.Image = (Image)resources.GetObject("slide_right_over");
        }

        private void guiTSRight_MouseLeave(object sender, EventArgs e)
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Jalrono.NET.GUI.Icons", 
                System.Reflection.Assembly.GetExecutingAssembly());
            guiTS1R.Image = (Image)resources.GetObject("slide_right");
        }

        private void guiTSRight_MouseUp(object sender, MouseEventArgs e)
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Jalrono.NET.GUI.Icons", 
                System.Reflection.Assembly.GetExecutingAssembly());
            guiTS1R.Image = (Image)resources.GetObject("slide_right_over");
            DisableClickTimer();
        }

        private void guiToolStripRight_MouseUp(object sender, MouseEventArgs e)
        {
            DisableClickTimer();
        }

        private void guiTSLeft_MouseDown(object sender, MouseEventArgs e)
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Jalrono.NET.GUI.Icons", 
                System.Reflection.Assembly.GetExecutingAssembly());
            guiTS1L.Image = (Image)resources.GetObject("slide_left_press");
            EnableClickTimer(guiTS1L);
        }

        private void guiTSLeft_MouseEnter(object sender, EventArgs e)
        { 
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Jalrono.NET.GUI.Icons", 
                System.Reflection.Assembly.GetExecutingAssembly());
            guiTS1L.Image = (Image)resources.GetObject("slide_left_over");
        }

        private void guiTSLeft_MouseLeave(object sender, EventArgs e)
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Jalrono.NET.GUI.Icons", 
                System.Reflection.Assembly.GetExecutingAssembly());
            guiTS1L.Image = (Image)resources.GetObject("slide_left");
        }

        private void guiTSLeft_MouseUp(object sender, MouseEventArgs e)
        {
            
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Jalrono.NET.GUI.Icons", 
                System.Reflection.Assembly.GetExecutingAssembly());
            guiTS1L.Image = (Image)resources.GetObject("slide_left_over");
            DisableClickTimer();
        }

        #endregion

        #region Buttons

        private void guiTSRightRight_Click(object sender, EventArgs e)
        {
            // The value moves by 3×Step and is clamped to Maximum, without rounding to the step
            // grid. For example, with Value 9, Step 0.5 and Max 10, 10.5 becomes 10. From 0.3 with
            // Step 1, 3×Step lands on 3.3.
            this.Value = Math.Min(this.Value + Convert.ToDecimal(this.Step*3), this.Maximum);
            this.OnValueChanged();
        }

        private void guiTSRight_Click(object sender, EventArgs e)
        {
            this.Value = Math.Min(Value + Convert.ToDecimal(this.Step), this.Maximum);
            this.OnValueChanged();
        }

        private void guiTSLeft_Click(object sender, EventArgs e)
        {
            // The value moves down by one Step and is clamped to Minimum.
            this.Value = Math.Max(this.Value - Convert.ToDecimal(this.Step), this.Minimum);
            this.OnValueChanged();
        }

        private void guiTSLeftLeft_Click(object sender, EventArgs e)
        {
            this.Value = Math.Max(this.Value - Convert.ToDecimal(this.Step*3), this.Minimum);
            this.OnValueChanged();
        }

        #endregion

        #region guiClickTimer

        private void EnableClickTimer(ToolStripButton guiButton)
        {
            // Stops any repeat that is still running, so only one button repeats at a time. The
            // first repeat comes 500 ms after the press.
            DisableClickTimer();
            m_guiDownButton = guiButton;
            this.guiClickTimer.Interval = 500;
            this.guiClickTimer.Enabled = true;
        }

        private void DisableClickTimer()
        {
            this.m_guiDownButton = null;
            this.guiClickTimer.Enabled = false;
        }

        private void guiClickTimer_Tick(object sender, EventArgs e)
        {
            if (m_guiDownButton != null)
            {
                // Each tick shortens the interval by a factor of 1.25, down to a floor of 100 ms.
                // The sequence runs 500, 400, 320, 256, 205 (204.8 rounded), 164, 131, 105, then
                // 84, which is raised to 100.
                if (guiClickTimer.Interval > 100)
                {
                    this.guiClickTimer.Interval =
                        Math.Max(Convert.ToInt32(this.guiClickTimer.Interval / 1.25),
                        100);
                }
                // PerformClick raises the button's Click, so each tick steps the value through the
                // same handler as a real click.
                m_guiDownButton.PerformClick();
            }
        }

        #endregion

        #region Edit-Functions

        private void startEditMode()
        {
            // Makes the text writable and marks edit mode with a red background. The unit is
            // removed so that only the number is edited.
            this.guiTSValue.ReadOnly = false;
            this.guiTSValue.BackColor = Color.Red;
            this.bIsInEditMode = true;
            string s = this.guiTSValue.Text;
            if (this.Unit.Length > 0)
            {
                s = s.Replace(this.Unit, "");
            }
            this.guiTSValue.Text = s;
        }

        private void endEditMode()
        {
            this.bIsInEditMode = false;
            this.guiTSValue.ReadOnly = true;
            this.guiTSValue.BackColor = Color.WhiteSmoke;
            string s = this.guiTSValue.Text;
            if (this.Unit.Length > 0)
            {
                s = s.Replace(this.Unit, "");
            }
            // Commas become dots so the invariant parse accepts either decimal mark. For example,
            // "3,46 mm" with Unit "mm" becomes "3.46 " and parses as 3.46 (surrounding spaces are
            // allowed). "1,234.5" becomes "1.234.5", fails to parse, and the value stays as it
            // was.
            s = s.Replace(",", ".");
            decimal value;
            try
            {
                value = Convert.ToDecimal(s, System.Globalization.CultureInfo.InvariantCulture);
                this.Value = value;
                this.OnValueChanged();
            }
            catch (System.FormatException)
            {
                // For unparsable or out-of-range text, the unchanged Value is reassigned and
                // OnValueChanged is not called.
                this.Value = this.Value;
            }
            catch (System.OverflowException)
            {
                this.Value = this.Value;
            }
        }

        private void guiTSValue_Click(object sender, EventArgs e)
        {
            // Clicking the text enters edit mode. Losing focus or pressing Enter commits the edit
            // through endEditMode.
            this.startEditMode();
        }

        private void guiTSValue_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.bIsInEditMode == false)
            {
                this.Cursor = System.Windows.Forms.Cursors.Arrow;
            }
        }

        private void guiTSValue_Leave(object sender, EventArgs e)
        {
            if (this.bIsInEditMode)
            {
                this.endEditMode();
            }
        }

        private void guiTSValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter ('\r') commits from the keyboard.
            if (this.bIsInEditMode && e.KeyChar == '\r')
            {
                this.endEditMode();
            }
        }

        #endregion
        #region RxNET.GUI-Functions...
        public virtual int  GetActionID()
        {
            // The base ID is 0, so the ID-keyed methods below act only for ID 0 unless a subclass
            // overrides this.
            return 0;
        }
        public virtual void SetToolTip(string sToolTipHeader, string sToolTipText)
        {
        }
        public virtual decimal GetDecimalValue(int iActionID)
        {
            // An unmatched ID throws NotImplementedException here, whereas the setters ignore it
            // silently.
            if (GetActionID() == iActionID)
            {
                return Convert.ToDecimal(Value);
            }
            else
            {
                throw new System.NotImplementedException();
            }
        }
        public virtual void SetDecimalValue(int iActionID, decimal dValue)
        {
            if (GetActionID() == iActionID)
            {
                // m_bEventsDisabled is raised while the value is written, which makes
                // PBSlider_MouseMove ignore the mouse.
                this.m_bEventsDisabled = true;
                Value = dValue;
                this.m_bEventsDisabled = false;
            }
        }
        public virtual void SetDecimalRange(int iActionID, decimal dValueMin, decimal dValueMax, decimal dStepSize)
        {
            if (GetActionID() == iActionID)
            {
                this.m_bEventsDisabled = true;
                // Keeps the current value and re-initializes with the new range and step. The
                // decimals pass through double, so digits beyond double precision can be lost.
                // Init also resets InitialValue to the current value.
                Init(Convert.ToDouble(this.Value), Convert.ToDouble(dValueMin), Convert.ToDouble(dValueMax), Convert.ToDouble(dStepSize));
                this.m_bEventsDisabled = false;
            }
        }
        /// <summary>
        /// MarshalAs U1 marshals the bool as a single byte for interop callers.
        /// </summary>
        public virtual void SetEnabled(int iActionID, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
        {
            if (GetActionID() == iActionID)
            {
                this.Enabled = value;
            }
        }
        public virtual void SetVisible(int iActionID, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
        {
            if (GetActionID() == iActionID)
            {
                this.Visible = value;
            }
        }
        #endregion
        /// <summary>
        /// Disposes in use resources.
        /// </summary>
        ///<param name="disposing">when true, releases both the managed and unmanaged resources.</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose(bool disposing)
        {
            // Calls base.Dispose once on every path. When disposing, it runs in the finally,
            // whether or not Cleanup_Dispose throws. When not disposing, it runs in the last
            // check. init_Dispose is true only after a successful cleanup, which stops that last
            // check from running base.Dispose a second time.
            bool init_Dispose = false;
            if (disposing)
            {
                try
                {
                    this.Cleanup_Dispose();
                    init_Dispose = true;
                }
                finally {
                    base.Dispose(disposing);
                }
            }
            if ((init_Dispose == false)) {
                base.Dispose(disposing);
            }
        }
    }
}
