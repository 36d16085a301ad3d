// Example: the Jalrono.Net.GUI controls on one form.
//   xvfb-run -a mono examples/GuiExample/bin/Debug/net48/GuiExample.exe
extern alias Gradation;

using System;
using System.Drawing;
using System.Windows.Forms;
using Jalrono.Net.GUI;
using RxNET.GUI;
using GradationGraph = Gradation::Jalrono.Net.GUI.GradationGraph;

static class Program
{
	/// <summary>
	/// WinForms needs the single-threaded apartment on its UI thread for features built on COM,
	/// such as the clipboard and drag and drop.
	/// </summary>
	[STAThread]
	static void Main()
	{
		// Visual styles must be enabled before the first control is created, so this call comes
		// before the form is built.
		Application.EnableVisualStyles();
		// Run shows the form and pumps messages until that form closes; Main then returns.
		Application.Run(new ExampleForm());
	}
}

/// <summary>
/// Everything is built and wired in the constructor. The controls are locals, and the event lambdas
/// below capture them, which is how each echo label is reached later.
/// </summary>
class ExampleForm : Form
{
	public ExampleForm()
	{
		Text = "Jalrono.Net.GUI controls";
		ClientSize = new Size(1000, 700);
		BackColor = Color.White;

		RxDialogHeader header = new RxDialogHeader();
		header.Caption = "Control library";
		header.Description = "Every control below is live: type, drag, click.";
		header.Dock = DockStyle.Top;

		RxToolStrip toolStrip = new RxToolStrip();
		RxToolStripTrackBar trackBar = new RxToolStripTrackBar();
		RxToolStripUpDown upDown = new RxToolStripUpDown();
		ToolStripLabel stripLabel = new ToolStripLabel("0");
		// Both handlers write into the same label, so it shows the value of whichever of the two
		// controls changed last.
		trackBar.ValueChanged += (s, e) => stripLabel.Text = trackBar.Value.ToString();
		upDown.ValueChanged += (s, e) => stripLabel.Text = upDown.Value.ToString();
		toolStrip.Items.AddRange(new ToolStripItem[] { trackBar, upDown, stripLabel });
		toolStrip.Dock = DockStyle.Top;

		// left column
		Label ipLabel = new Label { Text = "IP:", Location = new Point(10, 150), AutoSize = true };
		NetworkEditBox ip = new NetworkEditBox { Location = new Point(60, 146) };
		ip.IP = "192.168.0.10";
		// The echo label is filled from ip.IP after the address has been set, so it starts in
		// step, and the ValueChanged handler below keeps it in step.
		Label ipEcho = new Label { Location = new Point(185, 150), AutoSize = true, Text = ip.IP };
		ip.ValueChanged += (s, e) => ipEcho.Text = ip.IP;

		RxPropertySlider propSlider = new RxPropertySlider { Location = new Point(10, 180), Width = 330 };
		propSlider.Caption = "Exposure";
		propSlider.Init(20, 0, 100, 5);
		propSlider.Unit = "ms";

		RxSliderHoriz sliderHoriz = new RxSliderHoriz { Location = new Point(10, 215) };
		sliderHoriz.Title = "Gain";
		sliderHoriz.SetValueRange(0.5, 0, 1, 0.1);

		StepIndicator steps = new StepIndicator { Location = new Point(10, 255), Size = new Size(330, 50) };
		steps.Steps.Add("Connect");
		steps.Steps.Add("Configure");
		steps.Steps.Add("Apply");
		// ActiveStep is set after the three steps have been added, so the index refers to one of
		// them.
		steps.ActiveStep = 1;

		RxProgressbar progress = new RxProgressbar { Location = new Point(10, 315), Size = new Size(330, 18) };
		progress.Value = 60;

		CueTextbox cue = new CueTextbox { Location = new Point(10, 345), Width = 160 };
		RxButton rxButton = new RxButton { Location = new Point(180, 343), Text = "MsgBox" };
		// The button's caption is replaced by the text of the value MsgBox.Show returns, which
		// shows the user's answer on the button.
		rxButton.Click += (s, e) => rxButton.Text = MsgBox.Show("Question", "Apply the settings?", MsgBox.Buttons.YesNo, MsgBox.Icon.Question).ToString();
		FlatButton flat = new FlatButton { Location = new Point(10, 375), Text = "Flat" };

		RxCommandLink link = new RxCommandLink { Location = new Point(110, 375), Size = new Size(230, 24), Text = "Command link" };

		RxLineLabel lineLabel = new RxLineLabel { Location = new Point(10, 430), Width = 330, Caption = "Devices" };
		RxTreeView tree = new RxTreeView { Location = new Point(10, 465), Size = new Size(160, 120) };
		// Nodes.Add returns the new TreeNode, which is kept so a child can be added under it.
		// ExpandAll runs after the child exists, so both levels show.
		TreeNode nic = tree.Nodes.Add("Ethernet 1");
		nic.Nodes.Add("Camera 192.168.0.20");
		tree.ExpandAll();
		RxCheckedListBox checkedList = new RxCheckedListBox { Location = new Point(180, 465), Size = new Size(160, 120), CheckOnClick = true };
		checkedList.Items.Add("Filter driver A", true);
		checkedList.Items.Add("Filter driver B");

		RxComboBoxEx combo = new RxComboBoxEx { Location = new Point(10, 595), Width = 330 };
		combo.Items.Add(new RxComboBoxExItem("Light", "Bright theme", 0));
		combo.Items.Add(new RxComboBoxExItem("Dark", "Dark theme", 0));
		// The selection is set only after both items are in the list.
		combo.SelectedIndex = 0;

		// middle column: parameter groups
		ParamScrollPanel scroll = new ParamScrollPanel { Location = new Point(360, 140), Size = new Size(300, 450) };
		ParamGroupCollection coll = new ParamGroupCollection { Caption = "Acquisition" };
		ParamGroup group = new ParamGroup { Caption = "Trigger", ShowCheckbox = true };
		ParamCheckBox check = new ParamCheckBox { Caption = "External", Width = 260 };
		// Top 22 puts the slider below the check box, which keeps its default top of 0. The
		// content height of 50 is set to hold both.
		ParamSlider paramSlider = new ParamSlider { Caption = "Delay", Width = 260, Top = 22, Maximum = 100, Value = 30 };
		group.Content.Controls.Add(paramSlider);
		group.Content.Controls.Add(check);
		group.Content.Height = 50;
		// The group is filled before it goes into the collection, and the collection is filled
		// before it goes into the scroll panel.
		coll.AddParamGroup(group);
		scroll.AddGroupCollection(coll);

		// right column: gradation graph, bordered panel with theme switch, screens
		GradationGraph graph = new GradationGraph { Location = new Point(680, 140), Size = new Size(300, 200) };
		Label graphEcho = new Label { Location = new Point(680, 345), AutoSize = true, Text = "drag the points" };
		// The handler reads the first two entries of GradationPoints, so the graph must hold at
		// least two points whenever ValuesChanged fires. Each coordinate is shown with two
		// decimals.
		graph.ValuesChanged += (s, e) => graphEcho.Text = string.Format("({0:F2},{1:F2}) - ({2:F2},{3:F2})",
			graph.GradationPoints[0].X, graph.GradationPoints[0].Y, graph.GradationPoints[1].X, graph.GradationPoints[1].Y);

		BorderPanel border = new BorderPanel { Location = new Point(680, 370), Size = new Size(300, 90), Themed = true, Padding = new Padding(6) };
		CheckBox dark = new CheckBox { Text = "Dark theme", Dock = DockStyle.Top, ForeColor = Color.Gray };
		// Checking selects ETheme.Dark and unchecking selects ETheme.Light, through the static
		// ThemeManager rather than through the panel.
		dark.CheckedChanged += (s, e) => ThemeManager.Select(dark.Checked ? ETheme.Dark : ETheme.Light);
		border.Controls.Add(dark);

		Screens screens = new Screens { Location = new Point(680, 470), Size = new Size(300, 120) };
		Label screenEcho = new Label { Location = new Point(680, 595), AutoSize = true, Text = "click a screen" };
		// SelectedScreen is read inside the ScreenClicked handler, and its DeviceName goes to the
		// label.
		screens.ScreenClicked += (s, e) => screenEcho.Text = screens.SelectedScreen.DeviceName;

		RxDialogFooter footer = new RxDialogFooter { Dock = DockStyle.Bottom, Height = 40 };
		// The button is not docked: it has a fixed location at x 900 inside the 40-pixel footer.
		Button close = new Button { Text = "Close", Location = new Point(900, 8) };
		close.Click += (s, e) => Close();
		footer.Controls.Add(close);

		// Every positioned control here starts at y 140 or lower, which leaves room for the header
		// and tool strip docked at the top.
		Controls.AddRange(new Control[] { ipLabel, ip, ipEcho, propSlider, sliderHoriz, steps, progress, cue, rxButton, flat,
			link, lineLabel, tree, checkedList, combo, scroll, graph, graphEcho, border, screens, screenEcho });
		// Docked controls are laid out from the back of the z-order, which is the last control
		// added. The header is added last, so it takes the very top edge and the tool strip sits
		// below it. The footer takes the bottom edge.
		Controls.Add(footer);
		Controls.Add(toolStrip);
		Controls.Add(header);
		cue.CueText = "Camera name";
	}
}
