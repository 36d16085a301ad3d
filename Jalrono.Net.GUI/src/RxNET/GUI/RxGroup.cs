/*
 * Wraps a flow panel of child controls in a titled group box whose title check box switches the
 * whole panel on or off. Callers add children through FlowControls, set the cell size with
 * ControlWidth and ControlHeight, then assign ControlCount, which is the only setter that resizes
 * the group. The check box handler sets the panel state and raises ControlsEnabledChanged, so the
 * event fires only when the check box actually changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RxNET.GUI
{
	public class RxGroup : UserControl
	{
		public RxGroup()
		{
			bool bConstructed = false;
			try
			{
				InitializeComponent();
				ControlWidth = 245;
				ControlHeight = 40;
				m_iHorizControlCount = 1;
				m_iVertControlCount = 1;
				UpdateSize();
				// Checked starts false, so this fires chkBoxTitle_CheckedChanged, which enables
				// the flow panel before any listener can be attached.
				chkBoxTitle.Checked = true;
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

		public event EventHandler ControlsEnabledChanged;

		protected void raise_ControlsEnabledChanged(object sender, EventArgs e)
		{
			EventHandler controlsEnabledChanged = ControlsEnabledChanged;
			if (controlsEnabledChanged != null)
			{
				controlsEnabledChanged(sender, e);
			}
		}

		/// <summary>
		/// True leaves the check box indeterminate and disabled so the user cannot toggle it, and
		/// ControlsEnabled then stops mirroring its value onto the check box.
		/// </summary>
		public bool FixedEnableState
		{
			get
			{
				return !chkBoxTitle.Enabled;
			}
			set
			{
				chkBoxTitle.ThreeState = value;
				chkBoxTitle.CheckState = value ? CheckState.Indeterminate : CheckState.Checked;
				chkBoxTitle.Enabled = !value;
			}
		}

		public bool ControlsEnabled
		{
			get
			{
				return flowLayoutPanel1.Enabled;
			}
			set
			{
				flowLayoutPanel1.Enabled = value;
				if (!chkBoxTitle.ThreeState)
				{
					// When the value differs, this raises CheckedChanged, which applies the panel
					// state again and raises ControlsEnabledChanged; in three-state mode no event
					// is raised.
					chkBoxTitle.Checked = value;
				}
			}
		}

		public Control.ControlCollection FlowControls
		{
			get
			{
				return flowLayoutPanel1.Controls;
			}
		}

		public int ControlWidth
		{
			get
			{
				return this.m_iControlWidth;
			}
			set
			{
				this.m_iControlWidth = value;
			}
		}

		public int ControlHeight
		{
			get
			{
				return this.m_iControlHeight;
			}
			set
			{
				this.m_iControlHeight = value;
			}
		}

		public Size ControlCount
		{
			get
			{
				return new Size(this.m_iHorizControlCount, this.m_iVertControlCount);
			}
			set
			{
				this.m_iHorizControlCount = value.Width;
				this.m_iVertControlCount = value.Height;
				this.UpdateSize();
			}
		}

		public override string Text
		{
			get
			{
				return groupBox1.Text;
			}
			set
			{
				groupBox1.Text = value;
			}
		}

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
		/// Width is the check box panel, the one-pixel splitter, one ControlWidth per column and 8
		/// pixels of frame; height is one ControlHeight per row plus 20 for the caption, so the
		/// defaults of 40 and one row give 40 × 1 + 20 = 60.
		/// </summary>
		protected void UpdateSize()
		{
			Size size = default(Size);
			size.Width = splitContainer1.Panel1.Width + splitContainer1.SplitterWidth + m_iControlWidth * m_iHorizControlCount + 8;
			size.Height = m_iControlHeight * m_iVertControlCount + 20;
			Size = size;
			flowLayoutPanel1.ResumeLayout(true);
		}

		private void InitializeComponent()
		{
			splitContainer1 = new SplitContainer();
			chkBoxTitle = new CheckBox();
			flowLayoutPanel1 = new FlowLayoutPanel();
			groupBox1 = new GroupBox();
			((ISupportInitialize)splitContainer1).BeginInit();
			splitContainer1.Panel1.SuspendLayout();
			splitContainer1.Panel2.SuspendLayout();
			splitContainer1.SuspendLayout();
			groupBox1.SuspendLayout();
			SuspendLayout();
			splitContainer1.Dock = DockStyle.Fill;
			splitContainer1.FixedPanel = FixedPanel.Panel1;
			splitContainer1.IsSplitterFixed = true;
			splitContainer1.Location = new Point(3, 18);
			splitContainer1.Name = "splitContainer1";
			splitContainer1.Panel1.Controls.Add(chkBoxTitle);
			splitContainer1.Panel1Collapsed = true;
			splitContainer1.Panel1MinSize = 20;
			splitContainer1.Panel2.Controls.Add(flowLayoutPanel1);
			splitContainer1.Panel2MinSize = 20;
			splitContainer1.Size = new Size(355, 89);
			splitContainer1.SplitterDistance = 25;
			splitContainer1.SplitterWidth = 1;
			splitContainer1.TabIndex = 1;
			chkBoxTitle.AutoSize = true;
			chkBoxTitle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0);
			chkBoxTitle.Location = new Point(3, 0);
			chkBoxTitle.Margin = new Padding(0);
			chkBoxTitle.Name = "chkBoxTitle";
			chkBoxTitle.Size = new Size(15, 14);
			chkBoxTitle.TabIndex = 1;
			chkBoxTitle.UseVisualStyleBackColor = true;
			chkBoxTitle.Visible = false;
			chkBoxTitle.CheckedChanged += chkBoxTitle_CheckedChanged;
			flowLayoutPanel1.Dock = DockStyle.Fill;
			flowLayoutPanel1.Location = new Point(0, 0);
			flowLayoutPanel1.Name = "flowLayoutPanel1";
			flowLayoutPanel1.Size = new Size(355, 89);
			flowLayoutPanel1.TabIndex = 0;
			groupBox1.Controls.Add(splitContainer1);
			groupBox1.Dock = DockStyle.Fill;
			groupBox1.Location = new Point(0, 0);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(361, 110);
			groupBox1.TabIndex = 2;
			groupBox1.TabStop = false;
			groupBox1.Text = "Text";
			AutoScaleMode = AutoScaleMode.None;
			BackColor = SystemColors.Control;
			Controls.Add(groupBox1);
			Font = new Font("Segoe UI", 11f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			Name = "RxGroup";
			Size = new Size(361, 110);
			splitContainer1.Panel1.ResumeLayout(false);
			splitContainer1.Panel1.PerformLayout();
			splitContainer1.Panel2.ResumeLayout(false);
			((ISupportInitialize)splitContainer1).EndInit();
			splitContainer1.ResumeLayout(false);
			groupBox1.ResumeLayout(false);
			ResumeLayout(false);
		}

		private void chkBoxTitle_CheckedChanged(object sender, EventArgs e)
		{
			flowLayoutPanel1.Enabled = chkBoxTitle.Checked;
			raise_ControlsEnabledChanged(this, new EventArgs());
		}

		private int m_iControlWidth;

		private int m_iControlHeight;

		protected int m_iHorizControlCount;

		protected int m_iVertControlCount;

		private SplitContainer splitContainer1;

		private CheckBox chkBoxTitle;

		private FlowLayoutPanel flowLayoutPanel1;

		private GroupBox groupBox1;

		private IContainer components;
	}
}
