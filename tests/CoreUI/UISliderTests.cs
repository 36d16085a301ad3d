/*
 * Drives a UISlider hosted on a shown form through its step buttons, a simulated thumb drag, its
 * editable value box and its text formatting. The constructor builds the form and slider and
 * counts ValueChanged into changed, which each test zeroes after its own setup; Dispose closes the
 * form. Items and ValueBox find the slider's ToolStrip items by walking every nested child.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Jalrono.CoreNet.UI;
using Jalrono.Net;
using Xunit;

namespace Tests.CoreUI
{
	[Collection("WinForms")]
	public class UISliderTests : IDisposable
	{
		/// <summary>
		/// xunit creates one instance of the class per test, so each test gets a form and slider of
		/// its own.
		/// </summary>
		readonly Form form = new Form();
		readonly UISlider slider = new UISlider();
		int changed;

		public UISliderTests()
		{
			form.Controls.Add(slider);
			form.Show();
			Application.DoEvents();
			slider.ValueChanged += (s, e) => changed++;
		}

		public void Dispose() { form.Dispose(); }

		internal static IEnumerable<Control> All(Control c)
		{
			// Flattens the tree depth first: each child comes before all of its descendants.
			return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));
		}

		IEnumerable<ToolStripItem> Items()
		{
			return All(slider).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>());
		}

		ToolStripItem Button(string text) { return Items().First(i => i.Text == text); }

		ToolStripTextBox ValueBox() { return Items().OfType<ToolStripTextBox>().Single(); }

		void TypeValue(string text)
		{
			var box = ValueBox();
			box.PerformClick();
			Assert.False(box.ReadOnly);
			box.Text = text;
			// The value box is read-only until clicked; Enter goes through the protected
			// OnKeyPress by reflection to commit the typed text.
			typeof(ToolStripControlHost).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(box, new object[] { new KeyPressEventArgs('\r') });
		}

		[Fact]
		public void StepButtonsMoveByStepAndStopAtLimits()
		{
			slider.Min = 0; slider.Max = 10; slider.StepSize = 2; slider.Value = 6;
			changed = 0;

			// With step 2, "+" goes from 6 to 8 and "++" stops at Max 10. "--" takes three steps,
			// from 10 to 4, then stops at Min 0 from 2. All five clicks change the value.
			Button("+").PerformClick();  Assert.Equal(8m, slider.Value);
			Button("++").PerformClick(); Assert.Equal(10m, slider.Value);
			Button("--").PerformClick(); Assert.Equal(4m, slider.Value);
			Button("-").PerformClick();  Assert.Equal(2m, slider.Value);
			Button("--").PerformClick(); Assert.Equal(0m, slider.Value);
			Assert.Equal(5, changed);

			Assert.Throws<ArgumentOutOfRangeException>(() => slider.Value = 11);
			Assert.Throws<ArgumentException>(() => slider.StepSize = 0);
			slider.Min = 3;
			// Raising Min above the current value 0 pulls the value up to 3.
			Assert.Equal(3m, slider.Value);

			// the slider is its own range/step constraint
			IDecimalRangeStepConstraintParameter constraint = slider;
			int constraintsChanged = 0;
			constraint.ConstraintsChanged += (s, e) => constraintsChanged++;
			constraint.Max = 20;
			Assert.Equal(1, constraintsChanged);
			Assert.True(constraint.IsValid(20));
			// 7 lies within 3 to 20 yet fails, so IsValid checks the step as well as the range; 22
			// is above Max.
			Assert.False(constraint.IsValid(7));
			Assert.False(constraint.IsValid(22));
		}

		[Fact]
		public void DragMovesThumbAndValueInSteps()
		{
			slider.Min = 0; slider.Max = 100; slider.StepSize = 5; slider.Value = 50;
			changed = 0;
			int completed = 0;
			slider.ValueCompletely += (s, e) => completed++;
			var thumb = All(slider).OfType<PictureBox>().Single(p => p.Parent is PictureBox);
			// At value 50 the thumb sits at 40, and at 70 it sits at 60: one pixel per unit with
			// this range.
			Assert.Equal(40, thumb.Left);
			var args = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);

			Cursor.Position = new Point(300, 300);
			// The handlers follow Cursor.Position rather than the event's coordinates, which are
			// all 0 here, so the test moves the real cursor.
			slider.PBSlider_MouseDown(thumb, args);
			Cursor.Position = new Point(322, 300);   // 22 px of 100 px track: 72 -> nearest step 70
			slider.PBSlider_MouseMove(thumb, args);
			Assert.Equal(70m, slider.Value);
			Assert.Equal(60, thumb.Left);
			Assert.Equal(1, changed);

			Cursor.Position = new Point(600, 300);   // far off the track: back to the value at mouse down
			slider.PBSlider_MouseMove(thumb, args);
			Assert.Equal(50m, slider.Value);

			Cursor.Position = new Point(322, 300);
			slider.PBSlider_MouseMove(thumb, args);
			slider.PBSlider_MouseUp(thumb, args);
			Assert.Equal(70m, slider.Value);
			// After the whole drag, which ends in mouse up, ValueCompletely has been raised once.
			Assert.Equal(1, completed);
		}

		[Fact]
		public void TypedValueIsParsedAndClamped()
		{
			slider.Min = 0; slider.Max = 100; slider.Unit = "mm"; slider.Value = 50;
			changed = 0;

			TypeValue("12,5 mm");
			// The comma is read as the decimal point and the unit text is dropped; after the
			// commit the box is read-only again.
			Assert.Equal(12.5m, slider.Value);
			Assert.True(ValueBox().ReadOnly);

			TypeValue("250");
			// 250 is above Max 100 and is clamped to 100.
			Assert.Equal(100m, slider.Value);

			TypeValue("abc");
			Assert.Equal(100m, slider.Value);
			Assert.Equal(2, changed);   // each typed value reaches the subscribers; unreadable text changes nothing
		}

		[Fact]
		public void TextShowsUnitFormatOrProducer()
		{
			slider.DecimalPlaces = 1; slider.Unit = "mm"; slider.Value = 12.5m;
			Assert.Equal(12.5m.ToString("F1") + " mm", ValueBox().Text);
			Assert.Equal(ToolStripItemPlacement.Main, ValueBox().Placement);   // shown, not pushed into the overflow

			slider.SetValueToStringHandler(d => d + " units");
			// The handler receives a double, so 12.5 is formatted as a double, and the new text
			// shows at once.
			Assert.Equal(12.5.ToString() + " units", ValueBox().Text);

			slider.Format = "0.000";
			// A new Format or StringProducer shows only after SetValueString; the producer set
			// later wins over the Format.
			slider.SetValueString();
			Assert.Equal(12.5m.ToString("0.000"), ValueBox().Text);

			slider.StringProducer = v => "x" + v;
			slider.SetValueString();
			Assert.Equal("x" + 12.5m, ValueBox().Text);
		}
	}
}
