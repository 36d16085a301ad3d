/*
 * A parameter row for parameter groups laid out like ParamCheckBox: fixed height, caption on the
 * left, the slider starting at 40% of the width. ParamSliderDesigner offers a vertical snap line
 * at the slider's left edge (GetSliderSnapLine) and hides Height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jalrono.Net.GUI
{
	[Designer(typeof(ParamSliderDesigner))]
	[DefaultEvent("ValueChanged")]
	public class ParamSlider : UserControl
	{
		private static int sm_iFixedHeight = 20;
		private Label guiCaption;
		private TrackBar guiSlider;

		public ParamSlider()
		{
			guiCaption = new Label();
			guiCaption.AutoEllipsis = true;
			guiCaption.TextAlign = ContentAlignment.MiddleLeft;
			guiCaption.Font = new Font("Segoe UI", 8.25F);
			guiCaption.Text = "Param Slider";
			guiSlider = new TrackBar();
			guiSlider.AutoSize = false;
			guiSlider.TickStyle = TickStyle.None;
			guiSlider.ValueChanged += (s, e) => { if (ValueChanged != null) ValueChanged(this, e); };
			Controls.Add(guiSlider);
			Controls.Add(guiCaption);
			BackColor = Color.White;
			Size = new Size(358, sm_iFixedHeight);
			_UpdateLayout();
		}

		[Category("Dorbemex")]
		public event EventHandler ValueChanged;

		[Category("Dorbemex")]
		public string Caption
		{
			get { return guiCaption.Text; }
			set { guiCaption.Text = value; }
		}

		[Category("Dorbemex")]
		public int Value
		{
			get { return guiSlider.Value; }
			set { guiSlider.Value = value; }
		}

		[Category("Dorbemex")]
		public int Minimum
		{
			get { return guiSlider.Minimum; }
			set { guiSlider.Minimum = value; }
		}

		[Category("Dorbemex")]
		public int Maximum
		{
			get { return guiSlider.Maximum; }
			set { guiSlider.Maximum = value; }
		}

		/// <summary>
		/// X of the slider's left edge in client coordinates (40% of the width).
		/// </summary>
		public int GetSliderSnapLine()
		{
			return guiSlider.Left;
		}

		protected override void OnResize(EventArgs e)
		{
			if (Height != sm_iFixedHeight)
				Height = sm_iFixedHeight;
			_UpdateLayout();
			base.OnResize(e);
		}

		private void _UpdateLayout()
		{
			if (guiSlider == null)
				return;
			int iSliderLeft = (int)(Width * 0.4f);
			guiCaption.SetBounds(2, 0, Math.Max(iSliderLeft - 12, 0), sm_iFixedHeight);
			guiSlider.SetBounds(iSliderLeft, 0, Math.Max(Width - iSliderLeft, 0), sm_iFixedHeight);
		}
	}
}
