using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Jalrono.Net.GUI
{
	public partial class ParamGroup
	{
        protected static System.Resources.ResourceManager sm_xResources = new System.Resources.ResourceManager("Rx.Net.GUI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
       
		#region private members

		private bool m_bShowCheckbox;
		private bool m_bCheckHighlight;
		private bool m_bChecked;
		private bool m_bEventsEnabled;
		private bool m_bMouseOverFold;
		private bool m_bCollapsed;

		#endregion

		#region private methods

		private void _Dispose()
		{
			if (components != null)
				components.Dispose();
		}

		#endregion
		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParamGroup));
            this.guiTS = new System.Windows.Forms.ToolStrip();
            this.guiTSFold = new System.Windows.Forms.ToolStripButton();
            this.guiTSCheck = new System.Windows.Forms.ToolStripButton();
            this.guiTSGroupCaption = new System.Windows.Forms.ToolStripLabel();
            this.guiContentPanel = new ParamGroupPanel();
            this.guiTS.SuspendLayout();
            this.SuspendLayout();
            // 
            // guiTS
            // 
            this.guiTS.CanOverflow = false;
            this.guiTS.GripMargin = new System.Windows.Forms.Padding(0);
            this.guiTS.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.guiTS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.guiTSFold,
            this.guiTSCheck,
            this.guiTSGroupCaption});
            this.guiTS.Location = new System.Drawing.Point(0, 0);
            this.guiTS.MinimumSize = new System.Drawing.Size(200, 19);
            this.guiTS.Name = "guiTS";
            this.guiTS.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.guiTS.Size = new System.Drawing.Size(215, 19);
            this.guiTS.Stretch = true;
            this.guiTS.TabIndex = 23;
            this.guiTS.Text = "toolStrip1";
            this.guiTS.Paint += new System.Windows.Forms.PaintEventHandler(this.guiTS_Paint);
            // 
            // guiTSFold
            // 
            this.guiTSFold.AutoSize = false;
            this.guiTSFold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.guiTSFold.Image = ((System.Drawing.Image)(resources.GetObject("guiTSFold.Image")));
            this.guiTSFold.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.guiTSFold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.guiTSFold.Margin = new System.Windows.Forms.Padding(0);
            this.guiTSFold.Name = "guiTSFold";
            this.guiTSFold.Size = new System.Drawing.Size(16, 19);
            this.guiTSFold.Click += new System.EventHandler(this.guiTSFold_Click);
            this.guiTSFold.MouseEnter += new System.EventHandler(this.guiTSFold_MouseEnter);
            this.guiTSFold.MouseLeave += new System.EventHandler(this.guiTSFold_MouseLeave);
            // 
            // guiTSCheck
            // 
            this.guiTSCheck.AutoSize = false;
            this.guiTSCheck.Checked = true;
            this.guiTSCheck.CheckOnClick = true;
            this.guiTSCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.guiTSCheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.guiTSCheck.Image = ((System.Drawing.Image)(resources.GetObject("guiTSCheck.Image")));
            this.guiTSCheck.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.guiTSCheck.Margin = new System.Windows.Forms.Padding(0, 1, -2, 2);
            this.guiTSCheck.Name = "guiTSCheck";
            this.guiTSCheck.Size = new System.Drawing.Size(20, 16);
            this.guiTSCheck.Text = "Enable/Disable Group";
            this.guiTSCheck.CheckedChanged += new System.EventHandler(this.guiTSCheck_CheckedChanged);
            // 
            // guiTSGroupCaption
            // 
            this.guiTSGroupCaption.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.guiTSGroupCaption.ForeColor = System.Drawing.Color.Black;
            this.guiTSGroupCaption.Margin = new System.Windows.Forms.Padding(0);
            this.guiTSGroupCaption.Name = "guiTSGroupCaption";
            this.guiTSGroupCaption.Size = new System.Drawing.Size(84, 19);
            this.guiTSGroupCaption.Text = "Group Caption";
            // 
            // guiContentPanel
            // 
            this.guiContentPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.guiContentPanel.MinimumSize = new System.Drawing.Size(215, 31);
            this.guiContentPanel.Name = "guiContentPanel";
            this.guiContentPanel.Size = new System.Drawing.Size(215, 63);
            // 
            // ParamGroup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.guiContentPanel);
            this.Controls.Add(this.guiTS);
            this.MinimumSize = new System.Drawing.Size(215, 19);
            this.Name = "ParamGroup";
            this.Size = new System.Drawing.Size(215, 82);
            this.guiTS.ResumeLayout(false);
            this.guiTS.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		private System.Windows.Forms.ToolStrip guiTS;
		private ToolStripButton guiTSFold;
		private System.Windows.Forms.ToolStripButton guiTSCheck;
		private System.Windows.Forms.ToolStripLabel guiTSGroupCaption;

		private void guiTS_Paint(object sender, PaintEventArgs e)
		{
			// Draws the background gradient and an additional enclosing border.
			int xHeight = guiTS.Height - 1;
			int xWidth = guiTS.Width - 1;
			LinearGradientBrush xBrush = new LinearGradientBrush(new Point(0, 0), new Point(xWidth, 0), Color.FromArgb(250, 250, 250), Color.White);
			e.Graphics.FillRectangle(xBrush, 0, 0, xWidth, xHeight);
			xBrush.Dispose();
			e.Graphics.DrawLine(Pens.LightGray, 0, 0, xWidth, 0);

			if (Collapsed) e.Graphics.DrawLine(Pens.LightGray, 0, xHeight, xWidth, xHeight);

		}

		private void guiTSCheck_CheckedChanged(object sender, EventArgs e)
		{
			if (m_bEventsEnabled)
			{
				_SetCheckedState(guiTSCheck.Checked);
				OnCheckedChanged(sender, e);
			}
		}

		private void guiTSFold_Click(object sender, EventArgs e)
		{
			Collapsed = !Collapsed;
		}

        private void _SetCheckedState(bool bChecked)
        {
            m_bChecked = bChecked;

            System.Resources.ResourceManager xResources = new System.Resources.ResourceManager("Rx.NET.GUI.Icons", System.Reflection.Assembly.GetExecutingAssembly());
            if (bChecked)
            {
                guiTSCheck.Image = (System.Drawing.Image)(xResources.GetObject("group_checkbox"));
            }
            else
            {
                guiTSCheck.Image = (System.Drawing.Image)(xResources.GetObject("group_box"));
            }
            guiContentPanel.Enabled = bChecked || !m_bShowCheckbox;
        }

        private void guiTSFold_MouseEnter(object sender, EventArgs e)
        {
            m_bMouseOverFold = true;
            if (m_bCollapsed)
            {
                guiTSFold.Image = (System.Drawing.Image)(sm_xResources.GetObject("Group3"));
            }
            else
            {
                guiTSFold.Image = (System.Drawing.Image)(sm_xResources.GetObject("Group4"));
            }
        }

        private void guiTSFold_MouseLeave(object sender, EventArgs e)
        {
            m_bMouseOverFold = false;
            if (m_bCollapsed)
            {
                guiTSFold.Image = (System.Drawing.Image)(sm_xResources.GetObject("Group1"));
            }
            else
            {
                guiTSFold.Image = (System.Drawing.Image)(sm_xResources.GetObject("Group2"));
            }
        }
      private ParamGroupPanel guiContentPanel;
      private System.ComponentModel.IContainer components;
		#endregion
	}
}
