/*
 * Checks the controls of Jalrono.CoreNet.UI through the interfaces they implement, along with the
 * ToolStrip wrappers, colour tables, drawing helpers, the collection editor and redraw suspension.
 * Each test drives its controls by property, by simulated click or by a protected handler called
 * through reflection, then counts the events that come back.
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
	/// <summary>
	/// xunit runs the classes of the WinForms collection one at a time, so no two tests drive forms
	/// at once.
	/// </summary>
	[Collection("WinForms")]
	public class UIControlsTests
	{
		[Fact]
		public void NumericTextAndHoverControlsShareOneInterfaceSet()
		{
			using (var form = new Form())
			{
				var num = new UINumericUpDown();
				var text = new UITextBox();
				var hover = new UIHoverButton();
				form.Controls.AddRange(new Control[] { num, text, hover });
				// The form is shown so the child controls get handles and Visible reports their
				// real state; the hover button's Visible checks below depend on it.
				form.Show();
				Application.DoEvents();
				int numChanged = 0, textChanged = 0, triggered = 0, constraintsChanged = 0;

				IUIDecimalControl d = num;
				d.ValueChanged += (s, e) => numChanged++;
				d.Value = 7;
				Assert.Equal(1, numChanged);
				IDecimalRangeStepConstraintParameter range = num;
				range.ConstraintsChanged += (s, e) => constraintsChanged++;
				// Setting Max through the constraint interface writes the control's Maximum and
				// raises ConstraintsChanged exactly once.
				range.Max = 5;
				Assert.Equal(5m, num.Maximum);
				Assert.Equal(1, constraintsChanged);

				IUIStringControl t = text;
				t.ValueChanged += (s, e) => textChanged++;
				t.Value = "set";
				// Setting Value through the interface raises no ValueChanged, while a change of
				// the control's Text does.
				Assert.Equal(0, textChanged);
				text.Text = "typed";
				Assert.Equal(1, textChanged);
				Assert.Equal("typed", t.Value);

				IUITriggerControl h = hover;
				h.Triggered += (s, e) => triggered++;
				h.ToolTipText = "tip";
				var icon = hover.Controls.OfType<PictureBox>().Single();
				var button = hover.Controls.OfType<System.Windows.Forms.Button>().Single();
				Assert.False(button.Visible);
				// OnMouseEnter is protected, so reflection calls it on the icon; the hidden button
				// must be visible afterwards.
				typeof(Control).GetMethod("OnMouseEnter", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(icon, new object[] { EventArgs.Empty });
				Assert.True(button.Visible);
				button.PerformClick();
				Assert.Equal(1, triggered);
				Assert.Equal("tip", h.ToolTipText);
			}
		}

		[Fact]
		public void WrappedTriggerItemsRaiseTriggered()
		{
			var button = new ToolStripButton("b");
			var split = new ToolStripSplitButton("s");
			var menu = new ToolStripMenuItem("m");
			var senders = new List<object>();
			IUITriggerControl[] wrapped = {
				new UIWrapToolStripTriggerButton(button),
				new UIWrapToolStripSplitButton(split),
				new UIWrapToolStripMenuTriggerItem(menu) };
			foreach (var w in wrapped) w.Triggered += (s, e) => senders.Add(s);

			button.PerformClick();
			split.PerformButtonClick();
			menu.PerformClick();
			// Each wrapper raises Triggered with itself as the sender, not the ToolStrip item, in
			// the order the items were clicked.
			Assert.Equal(wrapped, senders);

			wrapped[0].Caption = "caption";
			Assert.Equal("caption", button.Text);
			// Trigger wrappers reject items that check on click; the check wrappers in the next
			// test demand it.
			Assert.Throws<ArgumentException>(() => new UIWrapToolStripTriggerButton(new ToolStripButton { CheckOnClick = true }));
			Assert.Throws<ArgumentException>(() => new UIWrapToolStripMenuTriggerItem(new ToolStripMenuItem { CheckOnClick = true }));
		}

		[Fact]
		public void WrappedCheckItemsRaiseValueChanged()
		{
			var button = new ToolStripButton("b") { CheckOnClick = true };
			var menu = new ToolStripMenuItem("m") { CheckOnClick = true };
			IUIBooleanControl[] wrapped = { new UIWrapToolStripCheckButton(button), new UIWrapToolStripMenuCheckItem(menu) };
			var senders = new List<object>();
			foreach (var w in wrapped) w.ValueChanged += (s, e) => senders.Add(s);

			button.PerformClick();
			menu.PerformClick();
			Assert.True(wrapped[0].Value);
			Assert.True(wrapped[1].Value);
			wrapped[0].Value = false;
			Assert.False(button.Checked);
			// The third sender shows that setting Value through the wrapper also raises
			// ValueChanged.
			Assert.Equal(new object[] { wrapped[0], wrapped[1], wrapped[0] }, senders);

			Assert.Throws<ArgumentException>(() => new UIWrapToolStripCheckButton(new ToolStripButton()));
			Assert.Throws<ArgumentException>(() => new UIWrapToolStripMenuCheckItem(new ToolStripMenuItem()));
		}

		[Fact]
		public void ControlCollectionListsItsUIControls()
		{
			using (var panel = new UIControlCollection())
			{
				var slider = new UISlider();
				var text = new UITextBox();
				panel.Controls.Add(slider);
				panel.Controls.Add(new Label());
				panel.Controls.Add(text);
				// UIControls lists only the IUIControl children, in the order they were added, and
				// skips the Label.
				Assert.Equal(new IUIControl[] { slider, text }, panel.UIControls);
			}
		}

		[Fact]
		public void ColourTablesAndDrawingHelpersPaintHeaders()
		{
			var group = new RxColorTableGroup();
			Assert.Equal(group.ButtonSelectedGradientBegin, group.ButtonPressedGradientBegin);
			Assert.Equal(new RxColorTableHeader().ButtonSelectedGradientBegin, group.ButtonSelectedGradientBegin);
			var slider = new RxColorTableSlider();
			Assert.Equal(slider.ButtonPressedGradientMiddle, slider.ButtonPressedHighlight);

			using (var bitmap = new Bitmap(20, 20))
			using (var g = Graphics.FromImage(bitmap))
			{
				RxDraw.HeaderBlue(g, bitmap.Size);
				// Row 15 of the 20-pixel bitmap lies in the part HeaderBlue fills with Blue1;
				// HeaderGray leaves row 2 white.
				Assert.Equal(RxOldColor.Blue1.ToArgb(), bitmap.GetPixel(5, 15).ToArgb());
				RxDraw.HeaderGray(g, bitmap.Size);
				Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(5, 2).ToArgb());
			}
			// Column 60 of the line image is opaque on row 5 and transparent on row 0, so the line
			// is drawn below the image's top edge.
			Assert.NotEqual(0, RxGUIStatic.SliderLineNormal.GetPixel(60, 5).A);
			Assert.Equal(0, RxGUIStatic.SliderLineNormal.GetPixel(60, 0).A);
		}

		class Editor : RxCollEditor
		{
			/// <summary>
			/// Exposes the protected CreateCollectionForm so the test can show the editor's form
			/// directly.
			/// </summary>
			public Editor() : base(typeof(List<string>)) { }
			public Form Open() { return CreateCollectionForm(); }
		}

		[Fact]
		public void CollectionEditorReportsEdits()
		{
			int reported = 0;
			RxCollEditor.ChangedHandler handler = (s, e) => reported++;
			// SetChanged is static, so the handler is removed in finally to keep later tests from
			// counting edits.
			RxCollEditor.SetChanged += handler;
			try
			{
				using (var form = new Editor().Open())
				{
					form.Show();
					Application.DoEvents();
					form.Close();
				}
				// Showing and closing the form reports exactly one change, although nothing was
				// edited.
				Assert.Equal(1, reported);
			}
			finally
			{
				RxCollEditor.SetChanged -= handler;
			}
		}

		[Fact]
		public void SuspendAndResumeRedraw()
		{
			using (var form = new Form())
			{
				var panel = new Panel { Dock = DockStyle.Fill };
				form.Controls.Add(panel);
				form.Show();
				Application.DoEvents();
				int painted = 0;
				panel.Paint += (s, e) => painted++;

				SuspendHelper.SuspendDrawing(panel);
				SuspendHelper.ResumeDrawing(panel, false);
				// Resuming with false leaves the panel unpainted; the default resume paints at
				// once, without DoEvents.
				Assert.Equal(0, painted);
				SuspendHelper.SuspendDrawing(panel);
				SuspendHelper.ResumeDrawing(panel);
				Assert.True(painted > 0);
				// A null control must pass without an exception.
				SuspendHelper.SuspendDrawing(null);
			}
		}
	}
}
