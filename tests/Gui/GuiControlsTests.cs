// Jalrono.Net.GUI and Jalrono.Net.GUI.Gradation: each control created on a shown form, set, driven
// through its own events, read back. The first is referenced under the alias "Gui" and the second
// under "Gradation" (both hold a Jalrono.Net.GUI.GradationGraph).
extern alias Gui;
extern alias Gradation;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Gui::Jalrono.Net.GUI;
using Gui::RxNET.GUI;
using Xunit;

namespace Tests.Gui
{
	/// <summary>
	/// The WinForms collection keeps these tests from running beside the other form tests.
	/// </summary>
	[Collection("WinForms")]
	public class GuiControlsTests : IDisposable
	{
		/// <summary>
		/// Each test instance gets one 800 by 600 form, shown in the constructor and disposed after
		/// the test, which holds every control the test adds.
		/// </summary>
		readonly Form form = new Form { ClientSize = new Size(800, 600) };

		public GuiControlsTests()
		{
			form.Show();
			Application.DoEvents();
		}

		public void Dispose() { form.Dispose(); }

		/// <summary>
		/// Adds the control to the shown form, lays it out and pumps messages, so the control has a
		/// handle and a size before the test reads it.
		/// </summary>
		T Add<T>(T c) where T : Control
		{
			form.Controls.Add(c);
			form.PerformLayout();
			Application.DoEvents();
			return c;
		}

		/// <summary>
		/// Calls a method of any access level on target, searching each type from the runtime type
		/// upward. DeclaredOnly combined with the walk reaches private methods of base classes,
		/// which a single search on the derived type would miss. Parameters are matched by the
		/// types of args, so no argument may be null.
		/// </summary>
		static object Call(object target, string method, params object[] args)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly,
					null, args.Select(a => a.GetType()).ToArray(), null);
				if (m != null)
					return m.Invoke(target, args);
			}
			throw new MissingMethodException(target.GetType().Name, method);
		}

		/// <summary>
		/// Returns every nested child, depth first, including those inside user controls.
		/// </summary>
		static IEnumerable<Control> All(Control c)
		{
			return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));
		}

		// the control's own children, not those of nested user controls
		static IEnumerable<Control> Own(Control c)
		{
			return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(k is UserControl ? Enumerable.Empty<Control>() : Own(k)));
		}

		/// <summary>
		/// Returns the first item with the given name on any ToolStrip among the control's own
		/// children.
		/// </summary>
		static ToolStripItem Item(Control owner, string name)
		{
			return Own(owner).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Name == name);
		}

		/// <summary>
		/// Returns the first descendant with the given name, searching into nested user controls
		/// too.
		/// </summary>
		static Control Child(Control owner, string name)
		{
			return All(owner).First(c => c.Name == name);
		}

		// ---- IP address entry ----

		[Fact]
		public void NetworkEditBoxTakesAndGivesDottedAddress()
		{
			NetworkEditBox box = Add(new NetworkEditBox());
			int changed = 0;
			box.ValueChanged += (s, e) => changed++;

			// A leading zero in a field is dropped; ValueChanged may come more than once for one
			// address.
			box.IP = "010.1.20.255";
			Assert.Equal("10.1.20.255", box.IP);
			Assert.True(changed > 0);
			Assert.Throws<ArgumentException>(() => box.IP = "1.2.3");
			Assert.Throws<ArgumentException>(() => box.IP = "1.256.3.4");
			// Rejected addresses leave the last valid one in place.
			Assert.Equal("10.1.20.255", box.IP);
		}

		/// <summary>
		/// Sends KeyDown and then KeyPress, as typing would, and returns Handled: true means the
		/// box refused the character.
		/// </summary>
		bool Press(TextBox field, Keys key, char ch)
		{
			Call(field, "OnKeyDown", new KeyEventArgs(key));
			KeyPressEventArgs e = new KeyPressEventArgs(ch);
			Call(field, "OnKeyPress", e);
			return e.Handled;
		}

		[Fact]
		public void NetworkEditBoxAcceptsOnlyDigitsUpTo255()
		{
			NetworkEditBox box = Add(new NetworkEditBox());
			box.IP = "1.2.3.4";
			TextBox first = (TextBox)Child(box, "textBox1");

			first.Text = "2"; first.Select(1, 0);
			// With "2" and the caret at the end, a letter is refused and '5' is accepted to make
			// 25. Then '6' would make 256 and is refused, and a fourth digit after 255 is refused.
			Assert.True(Press(first, Keys.A, 'a'));
			Assert.False(Press(first, Keys.D5, '5'));
			first.Text = "25"; first.Select(2, 0);
			Assert.True(Press(first, Keys.D6, '6'));
			first.Text = "255"; first.Select(3, 0);
			Assert.True(Press(first, Keys.D1, '1'));
			first.SelectAll();
			// With all the text selected, the typed digit replaces it, so '9' is accepted.
			Assert.False(Press(first, Keys.D9, '9'));
		}

		[Fact]
		public void NetworkEditBoxMovesToTheNextField()
		{
			NetworkEditBox box = Add(new NetworkEditBox());
			box.IP = "1.2.3.4";
			TextBox first = (TextBox)Child(box, "textBox1");
			TextBox second = (TextBox)Child(box, "textBox2");
			TextBox fourth = (TextBox)Child(box, "textBox4");

			// a period jumps on and selects the next field
			first.Focus();
			Call(first, "OnKeyDown", new KeyEventArgs(Keys.OemPeriod));
			Assert.True(second.Focused);
			Assert.Equal(second.Text.Length, second.SelectionLength);

			// a third digit, or two digits above 25, complete the field
			second.Text = "3"; second.Select(1, 0);
			// '0' turns "3" into 30, which is above 25, so it is accepted and focus moves on to
			// the third field.
			Assert.False(Press(second, Keys.D0, '0'));
			Assert.True(((TextBox)Child(box, "textBox3")).Focused);

			// the last field wraps to the first
			fourth.Focus();
			// Space moves on just as the period does.
			Call(fourth, "OnKeyDown", new KeyEventArgs(Keys.Space));
			Assert.True(first.Focused);
		}

		// ---- sliders bound to a value ----

		[Fact]
		public void PropertySliderStepsWithinItsLimits()
		{
			RxPropertySlider slider = Add(new RxPropertySlider());
			// Init gives value 20 in 0 to 100 with step 5, as the moves below show: guiTS1R adds
			// one step (20 to 25) and guiTS3R adds three (25 to 40).
			slider.Init(20, 0, 100, 5);
			int changed = 0;
			slider.ValueChanged += (s, e) => changed++;

			Item(slider, "guiTS1R").PerformClick();
			Assert.Equal(25m, slider.Value);
			Item(slider, "guiTS3R").PerformClick();
			Assert.Equal(40m, slider.Value);
			Assert.Equal(2, changed);

			slider.Value = 95;
			Item(slider, "guiTS3R").PerformClick();
			// From 95, three steps would reach 110, so the value stops at Maximum 100; from 3, one
			// step down stops at Minimum 0.
			Assert.Equal(100m, slider.Value);
			slider.Value = 3;
			Item(slider, "guiTS1L").PerformClick();
			Assert.Equal(0m, slider.Value);

			slider.Value = 10;
			slider.Minimum = 30;
			// A new Minimum above the value lifts it, and a new Maximum below it lowers it.
			Assert.Equal(30m, slider.Value);
			slider.Maximum = 20;
			Assert.Equal(20m, slider.Value);
			Assert.Throws<ArgumentException>(() => slider.Step = 0);
		}

		[Fact]
		public void PropertySliderTakesATypedValue()
		{
			RxPropertySlider slider = Add(new RxPropertySlider());
			slider.Init(20, 0, 100, 1);
			slider.Unit = "ms";
			int changed = 0;
			slider.ValueChanged += (s, e) => changed++;
			ToolStripTextBox box = (ToolStripTextBox)Item(slider, "guiTSValue");
			// The box shows two decimals followed by the unit.
			Assert.Equal("20.00 ms", box.Text);

			box.PerformClick();
			box.Text = "42,5";
			// The click opens the box for typing, and Enter goes through the protected OnKeyPress
			// by reflection. "42,5" is read with the comma as the decimal point and shown back as
			// "42.50 ms".
			typeof(ToolStripControlHost).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(box, new object[] { new KeyPressEventArgs('\r') });
			Assert.Equal(42.5m, slider.Value);
			Assert.Equal(1, changed);
			Assert.Equal("42.50 ms", box.Text);
		}

		[Fact]
		public void HorizontalSliderSnapsToStepsAndClamps()
		{
			RxSliderHoriz slider = Add(new RxSliderHoriz());
			// Sets value 0.5 in the range 0 to 1 with step 0.1.
			slider.SetValueRange(0.5, 0, 1, 0.1);
			int changed = 0;
			slider.ValueChanged += (s, e) => changed++;
			Label value = (Label)Child(slider, "labVal");

			slider.Value = 0.83;
			// 0.83 snaps to the step 0.8; the 6 digits of precision absorb floating-point error in
			// the step arithmetic.
			Assert.Equal(0.8, slider.Value, 6);
			Assert.Equal(1, changed);
			// within the same step the bar stays: the value stays on it
			slider.Value = 0.82;
			Assert.Equal(0.8, slider.Value, 6);
			Assert.Equal(1, changed);
			// 5 is clamped to Max 1, and the label shows the F2 text followed by a space.
			slider.Value = 5;
			Assert.Equal(1.0, slider.Value, 6);
			Assert.Equal((1.0).ToString("F2") + " ", value.Text);

			slider.SetValueToStringHandler(v => (v * 100) + " %");
			Assert.Equal("100 %", value.Text);

			// a click on the value label goes back to the first value assigned, snapped to a step
			slider.Max = 0.6;
			Assert.Equal(0.6, slider.Value, 6);
			slider.Max = 1;
			Call(value, "OnClick", EventArgs.Empty);
			Assert.Equal(0.8, slider.Value, 6);

			// a new range that keeps the bar's position still shows the new value
			slider.SetValueRange(0.9, 0.1, 1.1);
			Assert.Equal(0.9, slider.Value, 6);
			Assert.Equal((0.9 * 100) + " %", value.Text);
		}

		[Fact]
		public void ToolbarTrackbarAndUpDownReportChanges()
		{
			RxToolStrip strip = Add(new RxToolStrip());
			Gui::RxToolStripTrackBar track = new Gui::RxToolStripTrackBar();
			Gui::RxToolStripUpDown upDown = new Gui::RxToolStripUpDown();
			strip.Items.Add(track);
			strip.Items.Add(upDown);
			int tracked = 0, upDowned = 0;
			track.ValueChanged += (s, e) => tracked++;
			upDown.ValueChanged += (s, e) => upDowned++;

			track.Value = 4;
			// Setting Value on each hosted item passes it to the wrapped TrackBar or NumericUpDown
			// and raises that item's ValueChanged once.
			Assert.Equal(4, track.TrackBar.Value);
			upDown.Value = 7;
			Assert.Equal(7m, upDown.UpDown.Value);
			Assert.Equal(1, tracked);
			Assert.Equal(1, upDowned);
		}

		// ---- parameter groups ----

		[Fact]
		public void ParamGroupCheckEnablesItsContent()
		{
			ParamGroup group = Add(new ParamGroup { ShowCheckbox = true });
			TextBox inner = new TextBox();
			group.Content.Controls.Add(inner);
			int changed = 0;
			group.CheckedChanged += (s, e) => changed++;

			// The group starts checked. One click on the check item unchecks it, disables Content
			// together with its child, and raises CheckedChanged.
			Item(group, "guiTSCheck").PerformClick();
			Assert.False(group.Checked);
			Assert.False(group.Content.Enabled);
			Assert.False(inner.Enabled);
			Assert.Equal(1, changed);

			// Checked set in code enables Content again without raising CheckedChanged.
			group.Checked = true;
			Assert.True(group.Content.Enabled);
			Assert.Equal(1, changed);

			bool shown = group.Content.Visible;
			// The fold item toggles the visibility of Content.
			Item(group, "guiTSFold").PerformClick();
			Assert.Equal(!shown, group.Content.Visible);
		}

		[Fact]
		public void ParamGroupCollectionStacksAndFoldsItsGroups()
		{
			ParamGroupCollection coll = Add(new ParamGroupCollection { Width = 300 });
			ParamGroup a = new ParamGroup { Caption = "A" }, b = new ParamGroup { Caption = "B" };
			coll.AddParamGroup(a);
			coll.AddParamGroup(b);
			coll.PerformLayout();
			Application.DoEvents();

			// Both groups go into one shared container, stacked in the order they were added.
			Assert.Same(a.Parent, b.Parent);
			Assert.True(a.Top < b.Top, "order");
			coll.CtrlEnabled = false;
			Assert.False(a.Enabled, "a enabled");
			Assert.False(b.Enabled, "b enabled");

			// The fold item hides that shared container.
			Item(coll, "guiTSFold").PerformClick();
			Assert.False(coll.Collapsed, "collapsed");
			Assert.False(a.Parent.Visible, "visible");
			// Removing a group from ParamGroups takes it off the container.
			coll.ParamGroups.Remove(a);
			Assert.Null(a.Parent);
		}

		[Fact]
		public void ParamScrollPanelShowsCollectionsInListOrder()
		{
			ParamScrollPanel panel = Add(new ParamScrollPanel());
			ParamGroupCollection first = new ParamGroupCollection(), second = new ParamGroupCollection();
			panel.AddGroupCollection(first);
			panel.AddGroupCollection(second);
			panel.PerformLayout();
			Application.DoEvents();

			// Each collection is docked to the top, so the container stacks them in list order.
			Assert.Equal(DockStyle.Top, first.Dock);
			Assert.True(first.Top < second.Top);
			// Move(1, 0) puts the second collection first; the test lays out the parent itself
			// before comparing positions.
			panel.GroupCollections.Move(1, 0);
			first.Parent.PerformLayout();
			Assert.True(second.Top < first.Top);
		}

		[Fact]
		public void ParamCheckBoxTogglesOnBoxOrCaptionClick()
		{
			ParamCheckBox box = Add(new ParamCheckBox { Width = 200, Caption = "Trigger" });
			int changed = 0;
			box.CheckedChanged += (s, e) => changed++;
			// The control has a fixed height of 20.
			Assert.Equal(20, box.Height);

			// The box starts checked. A left click at x 82 on the caption and one at x 5 on the
			// box each toggle it. A click at x 190, beyond the caption of the 200-pixel control,
			// and a right click change nothing, so only two changes are counted.
			Call(box, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 82, 10, 0));
			Assert.False(box.Checked);
			Call(box, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 10, 0));
			Assert.True(box.Checked);
			Call(box, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 190, 10, 0));
			Call(box, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 82, 10, 0));
			Assert.True(box.Checked);
			Assert.Equal(2, changed);
		}

		// ---- gradation graph, both copies ----

		static void CheckGradation(Control graph, Func<PointF[]> get, Action<PointF[]> set, Action<EventHandler> subscribe)
		{
			// Runs the same checks on either GradationGraph through delegates, since the two types
			// come from different assemblies.
			int changed = 0;
			subscribe((s, e) => changed++);
			PointF[] start = get();
			// A fresh graph holds the straight line from (0, 0) to (1, 1).
			Assert.Equal(0f, start[0].X, 3); Assert.Equal(0f, start[0].Y, 3);
			Assert.Equal(1f, start[1].X, 3); Assert.Equal(1f, start[1].Y, 3);

			set(new[] { new PointF(0.2f, 0.1f), new PointF(0.8f, 0.9f) });
			PointF[] now = get();
			Assert.Equal(0.2f, now[0].X, 3); Assert.Equal(0.9f, now[1].Y, 3);
			// A Y of 1.5 lies outside 0 to 1 and is refused.
			Assert.Throws<ArgumentOutOfRangeException>(() => set(new[] { new PointF(0.2f, 1.5f), new PointF(0.8f, 0.9f) }));

			graph.Width = 400;
			Assert.Equal(0.2f, get()[0].X, 2);
			// Widening the graph keeps the points, to two decimals, and raises no ValuesChanged.
			Assert.Equal(0, changed);

			// OnResetClicked takes a sender and EventArgs, with the graph itself passed as the
			// sender. It raises ValuesChanged once and brings the end point back to X 1.
			Call(graph, "OnResetClicked", graph, EventArgs.Empty);
			Assert.Equal(1, changed);
			Assert.Equal(1f, get()[1].X, 3);
			// Drawing to a bitmap must still succeed after the edits.
			using (Bitmap bmp = new Bitmap(graph.Width, graph.Height))
				graph.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
		}

		[Fact]
		public void GradationGraphsEditTheLine()
		{
			// drawable straight after construction, before any resize
			foreach (Control fresh in new Control[] { new Gradation::Jalrono.Net.GUI.GradationGraph(), new Gui::Jalrono.Net.GUI.GradationGraph() })
				using (fresh)
				using (Bitmap bmp = new Bitmap(fresh.Width, fresh.Height))
					fresh.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));

			var full = Add(new Gradation::Jalrono.Net.GUI.GradationGraph { Size = new Size(300, 200) });
			// The copy from the Gradation assembly and the one from Gui run through the same
			// checks.
			CheckGradation(full, () => full.GradationPoints, p => full.GradationPoints = p, h => full.ValuesChanged += h);
			var older = Add(new Gui::Jalrono.Net.GUI.GradationGraph { Size = new Size(300, 200) });
			CheckGradation(older, () => older.GradationPoints, p => older.GradationPoints = p, h => older.ValuesChanged += h);
		}

		// ---- bordered panels and the theme switch ----

		[Fact]
		public void BorderPanelKeepsChildrenInsideAndFollowsTheTheme()
		{
			BorderPanel themed = Add(new BorderPanel { Themed = true });
			BorderPanel plain = Add(new BorderPanel { BackColor = Color.Red });
			// A themed panel disposed before the switch checks that Select copes with panels that
			// no longer exist.
			BorderPanel gone = new BorderPanel { Themed = true };
			gone.Dispose();
			try
			{
				ThemeManager.Select(ETheme.Dark);
				// Dark turns a themed panel black, while the panel with its own BackColor and no
				// Themed flag stays red.
				Assert.Equal(Color.Black, themed.BackColor);
				Assert.Equal(Color.Red, plain.BackColor);
				ThemeManager.Select(ETheme.Light);
				Assert.Equal(Color.White, themed.BackColor);
			}
			finally
			{
				// The default theme is restored even when an assertion fails, since ThemeManager's
				// selection outlives this test.
				ThemeManager.Select(ThemeManager.DefaultTheme);
			}

			plain.Borders = AnchorStyles.Left | AnchorStyles.Top;
			plain.BorderDistance = new Padding(2, 3, 4, 5);
			plain.Padding = new Padding(1);
			// The Padding of 1 is widened on the bordered sides: left 4 = 1 + distance 2 + the
			// 1-pixel line, and top 5 = 1 + 3 + 1, while right and bottom stay 1. The cast reads
			// Panel's own Padding, which differs from the value set on BorderPanel.
			Assert.Equal(new Padding(4, 5, 1, 1), ((Panel)plain).Padding);
			plain.ShowBorder = false;
			// Without the border, the base padding is just the one that was set.
			Assert.Equal(new Padding(1), ((Panel)plain).Padding);

			plain.ShowBorder = true;
			plain.BorderColor = Color.Blue;
			plain.Size = new Size(20, 20);
			int painted = 0;
			plain.Paint += (s, e) => painted++;
			using (Bitmap bmp = new Bitmap(20, 20))
			{
				plain.DrawToBitmap(bmp, new Rectangle(0, 0, 20, 20));
				// The border lines lie at their distances: x 2 on the left and y 3 on the top.
				Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(2, 6).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(10, 3).ToArgb());
			}
			Assert.True(painted > 0, "Paint event");
		}

		// ---- dialog parts ----

		static void WhenShown<T>(Action<T> act) where T : Form
		{
			// A modal Show call blocks the test, so a WinForms timer, which ticks inside the modal
			// message loop, looks every 50 ms for a visible form of type T. When it finds one, it
			// stops and runs act on that form once.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				T open = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (open == null)
					return;
				timer.Stop();
				act(open);
			};
			timer.Start();
		}

		[Fact]
		public void MsgBoxShowsItsContentAndReturnsThePressedButton()
		{
			string text = null, title = null;
			WhenShown<MsgBox>(box =>
			{
				title = box.Text;
				text = Child(box, "guiText").Text;
				Assert.NotNull(Child(box, "guiIcon"));
				((Button)Child(box, "guiNo")).PerformClick();
			});
			// Pressing No ends Show with Result.No; the title and text reach the form's caption
			// and its guiText label.
			Assert.Equal(MsgBox.Result.No, MsgBox.Show("Title", "Apply?", MsgBox.Buttons.YesNo, MsgBox.Icon.Question));
			Assert.Equal("Title", title);
			Assert.Equal("Apply?", text);

			WhenShown<MsgBox>(box => ((Button)Child(box, "guiRetry")).PerformClick());
			Assert.Equal(MsgBox.Result.Retry, MsgBox.Show("t", "x", MsgBox.Buttons.AbortRetryIgnore, MsgBox.Icon.Error));
			WhenShown<MsgBox>(box => ((Button)box.AcceptButton).PerformClick());
			// Without buttons given, the box's accept button answers OK.
			Assert.Equal(MsgBox.Result.OK, MsgBox.Show("t", "x"));
			// Enter on a fresh box answers the first button
			WhenShown<MsgBox>(box =>
			{
				// Enter is sent as a key-down message through PreProcessMessage, the path dialog
				// keys take.
				Message enter = Message.Create(box.ActiveControl.Handle, 0x100 /* WM_KEYDOWN */, (IntPtr)Keys.Enter, IntPtr.Zero);
				box.ActiveControl.PreProcessMessage(ref enter);
			});
			Assert.Equal(MsgBox.Result.Yes, MsgBox.Show("t", "x", MsgBox.Buttons.YesNo, MsgBox.Icon.Question));
		}

		[Fact]
		public void DialogPartsTakeInputAndShowProgress()
		{
			using (RxEditDialog dialog = new RxEditDialog("Name:"))
			{
				WhenShown<RxEditDialog>(d =>
				{
					// The dialog holds exactly one text box; its text comes back as InputText
					// after the accept button closes the dialog with OK.
					All(d).OfType<TextBox>().Single().Text = "cam1";
					((Button)d.AcceptButton).PerformClick();
				});
				Assert.Equal(DialogResult.OK, dialog.ShowDialog());
				Assert.Equal("cam1", dialog.InputText);
			}

			StepIndicator steps = Add(new StepIndicator { Size = new Size(300, 50) });
			steps.Steps.Add("Connect");
			steps.Steps.Add("Apply");
			steps.ActiveStep = 1;
			steps.ActiveStep = 2;
			// LastActiveStep keeps the step that was active before the last change, 1 here.
			Assert.Equal(1, steps.LastActiveStep);
			Assert.Equal(2, steps.StepCount);
			// sized to its caption, line and circles before it has painted
			StepIndicator auto = Add(new StepIndicator { AutoSize = true, Size = new Size(300, 50) });
			auto.Steps.Add("Connect");
			Assert.True(auto.Height > 45, "auto height " + auto.Height);

			RxProgressbar bar = Add(new RxProgressbar { Size = new Size(100, 10), BarColor = Color.Blue });
			bar.Value = 50;
			// Assert.Throws needs the exact type, so both the value 101 and a Maximum of 0 must
			// throw a plain Exception; the value stays 50.
			Assert.Throws<Exception>(() => bar.Value = 101);
			Assert.Throws<Exception>(() => bar.Maximum = 0);
			Assert.Equal(50, bar.Value);
			using (Bitmap bmp = new Bitmap(100, 10))
			{
				bar.DrawToBitmap(bmp, new Rectangle(0, 0, 100, 10));
				// At 50 the bar fills the left half: blue at x 20, but not at x 80.
				Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(20, 5).ToArgb());
				Assert.NotEqual(Color.Blue.ToArgb(), bmp.GetPixel(80, 5).ToArgb());
			}

			RxDialogHeader header = Add(new RxDialogHeader { Caption = "Caption", Description = "Text" });
			Add(new RxDialogFooter());
			Add(new RxDialogSplitter());
			// The description appears as the text of some child of the header.
			Assert.Contains(All(header), c => c.Text == "Text");
		}

		// ---- monitor picker ----

		[Fact]
		public void ScreensPicksTheClickedMonitor()
		{
			Screens screens = Add(new Screens { Size = new Size(200, 150) });
			int clicked = 0;
			screens.ScreenClicked += (s, e) => clicked++;

			// The mouse first moves over the centre of the picker, then left-clicks there; the
			// click selects the first screen and raises ScreenClicked once.
			Call(screens, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 100, 75, 0));
			Call(screens, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 100, 75, 0));
			Assert.Equal(1, clicked);
			Assert.Equal(Screen.AllScreens[0].Bounds, screens.SelectedScreen.Bounds);

			// A right click clears the selection without raising ScreenClicked.
			Call(screens, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 100, 75, 0));
			Assert.Null(screens.SelectedScreen);
			Assert.Equal(1, clicked);
		}

		// ---- buttons and inputs ----

		[Fact]
		public void InputsReportValuesAndButtonsSwapImages()
		{
			RxUpDown upDown = Add(new RxUpDown());
			upDown.SetValueRange(5, 0, 10, 0.5, 1);
			int changed = 0;
			upDown.ValueChanged += (s, e) => changed++;
			upDown.Value = 20;
			// 20 is clamped to Max 10 with one ValueChanged, and the control's single button
			// brings back the initial value 5.
			Assert.Equal(10.0, upDown.Value);
			Assert.Equal(1, changed);
			All(upDown).OfType<Button>().Single().PerformClick();
			Assert.Equal(5.0, upDown.Value);

			RxTextBox text = Add(new RxTextBox());
			int edited = 0;
			text.ValueChanged += (s, e) => edited++;
			// Text typed into the inner TextBox becomes the control's Text and raises
			// ValueChanged.
			All(text).OfType<TextBox>().Single().Text = "typed";
			Assert.Equal("typed", text.Text);
			Assert.True(edited > 0);

			CueTextbox cue = Add(new CueTextbox());
			cue.CueText = "name";
			Assert.Equal("name", cue.CueText);

			Button button = Add(new Button());
			ResourceManager icons = new ResourceManager("Jalrono.NET.GUI.Icons", typeof(NetworkEditBox).Assembly);
			new RxButModImage(button, icons, new[] { "slide_left", "slide_left_press", "slide_left_over" });
			Assert.Equal(3, button.ImageList.Images.Count);
			// The three images keep the list order: normal 0, pressed 1, hover 2. Mouse down shows
			// pressed, mouse up leaves hover because the pointer is still over the button, and
			// leaving returns to normal.
			Call(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
			Assert.Equal(1, button.ImageIndex);
			Call(button, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
			Assert.Equal(2, button.ImageIndex);
			Call(button, "OnMouseLeave", EventArgs.Empty);
			Assert.Equal(0, button.ImageIndex);

			// Each remaining control only has to lay out and paint with a caption without
			// throwing.
			foreach (Control c in new Control[] { new FlatButton(), new ImageButton(), new RxButton(), new RxCommandLink(), new SplitButton(), new DropDownLabel() })
				Add(c).Text = "x";
			form.Refresh();
		}

		// ---- themed lists ----

		[Fact]
		public void ThemedListsHoldAndDrawTheirItems()
		{
			RxCheckedListBox list = Add(new RxCheckedListBox());
			list.Items.Add("A");
			list.Items.Add("B", true);
			list.SetItemChecked(0, true);
			list.SetItemChecked(1, false);
			// SetItemChecked overrides the state given to Add, so only item 0 ends up checked.
			Assert.Equal(new[] { 0 }, list.CheckedIndices.Cast<int>().ToArray());

			RxTreeView tree = new RxTreeView();
			tree.Nodes.Add("node");
			Add(tree);
			// Adding the tree to the shown form creates its handle.
			Assert.True(tree.IsHandleCreated, "tree");
			Add(new RxListView()); Add(new RxFlickerFreeListView()); Add(new RxListBox());

			RxComboBoxEx combo = Add(new RxComboBoxEx());
			combo.Items.Add(new RxComboBoxExItem("Head", "Description", 0));
			using (Bitmap bmp = new Bitmap(100, 30))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				// Drawing item 0 as selected fills its rectangle with the highlight colour, seen
				// at pixel (1, 1).
				Call(combo, "OnDrawItem", new DrawItemEventArgs(g, combo.Font, new Rectangle(0, 0, 100, 30), 0, DrawItemState.Selected));
				Assert.Equal(SystemColors.Highlight.ToArgb(), bmp.GetPixel(1, 1).ToArgb());
			}

			RxPropertyTable table = Add(new RxPropertyTable());
			TextBox editor = new TextBox();
			Assert.True(table.AddProp("gain", "Gain", editor));
			// A second AddProp with the same key is refused and keeps the first editor.
			Assert.False(table.AddProp("gain", "Again", new TextBox()));
			Assert.Same(editor, table.GetPropCtrl("gain"));
			table.Clear();
			Assert.Null(table.GetPropCtrl("gain"));

			RxGroup group = Add(new RxGroup());
			int toggled = 0;
			group.ControlsEnabledChanged += (s, e) => toggled++;
			// The group's single check box starts checked; unchecking it disables the group's
			// controls and raises ControlsEnabledChanged once.
			All(group).OfType<CheckBox>().Single().Checked = false;
			Assert.False(group.ControlsEnabled);
			Assert.Equal(1, toggled);

			RxLineLabel line = Add(new RxLineLabel { Caption = "Devices", LineColor = Color.Red, Width = 200 });
			PictureBox drawing = All(line).OfType<PictureBox>().Single();
			using (Bitmap bmp = new Bitmap(drawing.Width, drawing.Height))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				// OnPaint of the drawing box is called on a bitmap. Six pixels right of the
				// caption, at mid height, the line must be mostly red, a loose check that allows
				// for smoothing.
				Call(drawing, "OnPaint", new PaintEventArgs(g, drawing.ClientRectangle));
				Label caption = All(line).OfType<Label>().Single();
				Color c = bmp.GetPixel(caption.Right + 6, caption.Top + caption.Height / 2);
				Assert.True(c.R > 150 && c.G < 100, c.ToString());
			}
		}

		// ---- tool and menu strips with their colour tables ----

		[Fact]
		public void StripsPaintTheirGradientAndBottomLine()
		{
			RxToolStrip tool = Add(new RxToolStrip { AutoSize = false, Size = new Size(100, 25) });
			// Dock None lets the menu keep the 100 by 24 size that was set.
			Gui::Jalrono.Net.GUI.RxMenuStrip menu = Add(new Gui::Jalrono.Net.GUI.RxMenuStrip { AutoSize = false, Size = new Size(100, 24), Dock = DockStyle.None });
			using (Bitmap bmp = new Bitmap(100, 25))
			{
				tool.GradientColor = RxToolStripColor.Blue;
				tool.DrawToBitmap(bmp, new Rectangle(0, 0, 100, 25));
				// The bottom row of each strip is its dividing line: MenuLine under the blue and
				// black gradients, Border under the gray one.
				Assert.Equal(RxColor.MenuLine.ToArgb(), bmp.GetPixel(50, 24).ToArgb());
				tool.GradientColor = RxToolStripColor.Gray;
				tool.DrawToBitmap(bmp, new Rectangle(0, 0, 100, 25));
				Assert.Equal(RxColor.Border.ToArgb(), bmp.GetPixel(50, 24).ToArgb());
				menu.GradientColor = RxMenuStripColor.Black;
				menu.DrawToBitmap(bmp, new Rectangle(0, 0, 100, 24));
				Assert.Equal(RxColor.MenuLine.ToArgb(), bmp.GetPixel(50, 23).ToArgb());
			}

			RxMenu rxMenu = Add(new RxMenu());
			rxMenu.Items.Add("File");
			Assert.Contains(rxMenu.Items.Cast<ToolStripItem>(), i => i.Text == "File");
			ToolStripProfessionalRenderer renderer = new ToolStripProfessionalRenderer(new ViewButtonColorTable());
			tool.Renderer = renderer;
			// A checked button painted with this colour table must render without error.
			tool.Items.Add(new ToolStripButton("b") { Checked = true });
			tool.Refresh();
		}

		// ---- RoundedRectangle, SuspendHelper, RxCollEditor ----

		[Fact]
		public void RoundedRectangleRoundsOnlyTheChosenCorners()
		{
			using (var all = RoundedRectangle.Create(0, 0, 40, 20, 5))
			using (var none = RoundedRectangle.Create(0, 0, 40, 20, 5, RoundedRectangle.RectangleCorners.None))
			using (var bmp = new Bitmap(41, 21))
			using (var g = Graphics.FromImage(bmp))
			{
				// The bounds span the full 40 by 20 rectangle. The point (0.5, 0.5) lies in the
				// cut-off corner when all corners are rounded with radius 5, and inside the shape
				// when none are.
				Assert.Equal(new RectangleF(0, 0, 40, 20), all.GetBounds());
				Assert.True(all.IsVisible(20, 10));
				Assert.False(all.IsVisible(0.5f, 0.5f));
				Assert.True(none.IsVisible(0.5f, 0.5f));
			}
		}

		/// <summary>
		/// Exposes the protected CreateCollectionForm of Gui's RxCollEditor.
		/// </summary>
		class Editor : Gui::RxCollEditor
		{
			public Editor() : base(typeof(List<string>)) { }
			public Form Open() { return CreateCollectionForm(); }
		}

		[Fact]
		public void RedrawSuspensionAndCollectionEditorReportEdits()
		{
			Panel panel = Add(new Panel { Size = new Size(50, 50) });
			int painted = 0;
			panel.Paint += (s, e) => painted++;
			SuspendHelper.SuspendDrawing(panel);
			SuspendHelper.ResumeDrawing(panel, false);
			// ResumeDrawing with false leaves the panel unpainted; the default call paints at
			// once.
			Assert.Equal(0, painted);
			SuspendHelper.ResumeDrawing(panel);
			Assert.True(painted > 0);

			int reported = 0;
			Gui::RxCollEditor.ChangedHandler handler = (s, e) => reported++;
			Gui::RxCollEditor.SetChanged += handler;
			try
			{
				using (Form editor = new Editor().Open())
				{
					editor.Show();
					Application.DoEvents();
					editor.Close();
				}
				// The static SetChanged reports one change for showing and closing the editor, and
				// the handler is removed in finally so it cannot count in later tests.
				Assert.Equal(1, reported);
			}
			finally
			{
				Gui::RxCollEditor.SetChanged -= handler;
			}
		}
	}
}
