/*
 * Builds one form that holds the Jalrono.CoreNet.UI controls, a renderer-styled tool strip and
 * menu, and a painted header. Tool strip and menu items are wrapped so they expose the same
 * interfaces as the panel controls. Every control then passes through one Watch method, whose
 * handlers report each value change or trigger on the status label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jalrono.CoreNet.UI;

namespace CoreUIExample
{
    // The controls of Jalrono.CoreNet.UI on one form; every value change and trigger is written
    // to the status line through the shared interfaces.
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            var form = new Form { Text = "Jalrono.CoreNet.UI example", ClientSize = new Size(420, 260) };
            var status = new Label { Dock = DockStyle.Bottom, Height = 20, Text = "ready" };

            var apply = new ToolStripButton("Apply") { DisplayStyle = ToolStripItemDisplayStyle.Text };
            var live = new ToolStripButton("Live") { CheckOnClick = true, DisplayStyle = ToolStripItemDisplayStyle.Text };
            var save = new ToolStripSplitButton("Save") { DisplayStyle = ToolStripItemDisplayStyle.Text };
            var tools = new UIToolStrip();   // Mono draws no items given to the ToolStrip(items) constructor
            tools.Items.AddRange(new ToolStripItem[] { apply, live, save });
            tools.Renderer = new ToolStripProfessionalRenderer(new CDorbemexColorTable());

            var reset = new ToolStripMenuItem("Reset");
            var grid = new ToolStripMenuItem("Grid") { CheckOnClick = true };
            var menu = new MenuStrip { Renderer = new ToolStripProfessionalRenderer(new RxColorTableHeader()) };
            menu.Items.Add(new ToolStripMenuItem("View", null, reset, grid));

            var header = new Panel { Dock = DockStyle.Top, Height = 18 };
            // The header is painted again on each Paint event, with the background filling the
            // client size first and the caption text drawn over it.
            header.Paint += (s, e) => { RxDraw.HeaderBlue(e.Graphics, header.ClientSize); e.Graphics.DrawString("Parameters", header.Font, Brushes.Black, 4, 2); };

            var slider = new UISlider { Caption = "Exposure", Unit = "ms", DecimalPlaces = 1, StepSize = 0.5m, Value = 12.5m, Location = new Point(10, 10) };
            var number = new UINumericUpDown { Min = 0, Max = 10, StepSize = 1, Location = new Point(10, 40) };
            var text = new UITextBox { Value = "camera 1", Location = new Point(140, 40), Width = 150 };
            var hover = new UIHoverButton { Caption = "Refresh", ToolTipText = "Reads the values again", Location = new Point(300, 38) };
            var panel = new UIControlCollection { Dock = DockStyle.Fill };
            panel.Controls.AddRange(new Control[] { slider, number, text, hover });

            // WinForms docks the controls added last first. So the status label takes the bottom,
            // the menu the top, the tool strip goes below the menu and the header below that, and
            // the fill panel, added first, gets whatever space remains.
            form.Controls.Add(panel);
            form.Controls.Add(header);
            form.Controls.Add(tools);
            form.Controls.Add(menu);
            form.Controls.Add(status);

            // The tool strip and menu items are not IUIControl themselves. The trigger and check
            // wrappers let Watch handle them exactly like the panel's controls.
            var items = new IUIControl[] {
                new UIWrapToolStripTriggerButton(apply), new UIWrapToolStripCheckButton(live), new UIWrapToolStripSplitButton(save),
                new UIWrapToolStripMenuTriggerItem(reset), new UIWrapToolStripMenuCheckItem(grid) };
            foreach (IUIControl control in panel.UIControls)
                Watch(control, status);
            foreach (IUIControl control in items)
                Watch(control, status);

            Application.Run(form);
        }

        /// <summary>
        /// Each test stands alone, so a control that implements several interfaces gets one handler
        /// for each. Every handler overwrites the label, so it shows only the latest event.
        /// </summary>
        static void Watch(IUIControl control, Label status)
        {
            // Decimal and string controls are named by their type, while boolean and trigger
            // controls are named by their caption.
            if (control is IUIDecimalControl d) d.ValueChanged += (s, e) => status.Text = d.GetType().Name + " = " + d.Value;
            if (control is IUIStringControl t) t.ValueChanged += (s, e) => status.Text = t.GetType().Name + " = " + t.Value;
            if (control is IUIBooleanControl b) b.ValueChanged += (s, e) => status.Text = b.Caption + " = " + b.Value;
            // A trigger control with a null caption is named by its type instead.
            if (control is IUITriggerControl g) g.Triggered += (s, e) => status.Text = (g.Caption ?? g.GetType().Name) + " triggered";
        }
    }
}
