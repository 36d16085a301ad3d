/*
 * Hosts a MenuStrip inside a panel and frames it with two thin sunken labels: a 3-pixel vertical
 * one at the right edge and a 2-pixel horizontal one along the bottom. Items exposes the strip's
 * own collection, so callers replace the placeholder "Menu 1" entry there.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RxNET.GUI
{
	public class RxMenu : UserControl
	{
		/// <summary>
		/// If InitializeComponent throws, Dispose(true) runs before the exception leaves the
		/// constructor, so the partly built child controls are released.
		/// </summary>
		public RxMenu()
		{
			bool bConstructed = false;
			try
			{
				InitializeComponent();
				bConstructed = true;
			}
			finally
			{
				if (!bConstructed)
				{
					Dispose(true);
				}
			}
		}

		public ToolStripItemCollection Items
		{
			get
			{
				return menuStrip1.Items;
			}
		}

		/// <summary>
		/// base.Dispose sits in finally, so it still runs when components.Dispose throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// The frame lines up with the panel: label2 ends at 36 + 2 = 38 pixels, which matches
		/// label1's height and the control's 38. GrowAndShrink autosizing then fits the control to
		/// these children.
		/// </summary>
		private void InitializeComponent()
		{
			label1 = new Label();
			label2 = new Label();
			menuStrip1 = new MenuStrip();
			menu1ToolStripMenuItem = new ToolStripMenuItem();
			menu1Sub1ToolStripMenuItem = new ToolStripMenuItem();
			panel1 = new Panel();
			menuStrip1.SuspendLayout();
			panel1.SuspendLayout();
			SuspendLayout();
			label1.BorderStyle = BorderStyle.Fixed3D;
			label1.FlatStyle = FlatStyle.Flat;
			label1.Location = new Point(215, 0);
			label1.Margin = new Padding(0);
			label1.Name = "label1";
			label1.Size = new Size(3, 38);
			label1.TabIndex = 6;
			label1.Text = "label1";
			label2.BorderStyle = BorderStyle.Fixed3D;
			label2.Location = new Point(2, 36);
			label2.Margin = new Padding(0);
			label2.Name = "label2";
			label2.Size = new Size(216, 2);
			label2.TabIndex = 7;
			label2.Text = "label2";
			menuStrip1.AllowMerge = false;
			menuStrip1.AutoSize = false;
			menuStrip1.BackColor = SystemColors.GradientInactiveCaption;
			menuStrip1.Dock = DockStyle.Fill;
			menuStrip1.GripStyle = ToolStripGripStyle.Visible;
			menuStrip1.Items.AddRange(new ToolStripItem[] { menu1ToolStripMenuItem });
			menuStrip1.Location = new Point(0, 0);
			menuStrip1.Name = "menuStrip1";
			menuStrip1.Size = new Size(205, 28);
			menuStrip1.TabIndex = 8;
			menuStrip1.Text = "menuStrip1";
			menuStrip1.ItemClicked += menuStrip1_ItemClicked;
			menu1ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { menu1Sub1ToolStripMenuItem });
			menu1ToolStripMenuItem.Name = "menu1ToolStripMenuItem";
			menu1ToolStripMenuItem.Size = new Size(59, 20);
			menu1ToolStripMenuItem.Text = "Menu 1";
			menu1Sub1ToolStripMenuItem.Name = "menu1Sub1ToolStripMenuItem";
			menu1Sub1ToolStripMenuItem.Size = new Size(142, 22);
			menu1Sub1ToolStripMenuItem.Text = "Menu1_Sub1";
			panel1.Controls.Add(menuStrip1);
			panel1.Location = new Point(6, 4);
			panel1.Name = "panel1";
			panel1.Size = new Size(205, 28);
			panel1.TabIndex = 9;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			BackColor = SystemColors.GradientInactiveCaption;
			Controls.Add(panel1);
			Controls.Add(label2);
			Controls.Add(label1);
			Margin = new Padding(0);
			Name = "RxMenu";
			Padding = new Padding(2, 0, 2, 0);
			Size = new Size(220, 38);
			menuStrip1.ResumeLayout(false);
			menuStrip1.PerformLayout();
			panel1.ResumeLayout(false);
			ResumeLayout(false);
		}

		private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
		}

		private Label label1;

		private Label label2;

		private MenuStrip menuStrip1;

		private ToolStripMenuItem menu1ToolStripMenuItem;

		private ToolStripMenuItem menu1Sub1ToolStripMenuItem;

		private Panel panel1;

		private IContainer components = null;
	}
}
