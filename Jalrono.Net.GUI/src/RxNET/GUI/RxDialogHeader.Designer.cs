using System.Windows.Forms;
using System.Drawing;

namespace RxNET.GUI
{
    public partial class RxDialogHeader : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Panel guiPanelBackground;
        private System.Windows.Forms.Label guiLabelDescription;
        private System.Windows.Forms.Label guiLabelCaption;
        private System.Windows.Forms.PictureBox guiIcon;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private void InitializeComponent()
        {
            this.guiPanelBackground = new System.Windows.Forms.Panel();
            this.guiLabelDescription = new System.Windows.Forms.Label();
            this.guiLabelCaption = new System.Windows.Forms.Label();
            this.guiIcon = new System.Windows.Forms.PictureBox();
            this.guiPanelBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.guiIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // guiPanelBackground
            // 
            this.guiPanelBackground.Controls.Add(this.guiLabelDescription);
            this.guiPanelBackground.Controls.Add(this.guiLabelCaption);
            this.guiPanelBackground.Controls.Add(this.guiIcon);
            this.guiPanelBackground.Dock = System.Windows.Forms.DockStyle.Top;
            this.guiPanelBackground.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.guiPanelBackground.Location = new System.Drawing.Point(0, 0);
            this.guiPanelBackground.MinimumSize = new System.Drawing.Size(521, 99);
            this.guiPanelBackground.Name = "guiPanelBackground";
            this.guiPanelBackground.Padding = new System.Windows.Forms.Padding(10, 15, 10, 15);
            this.guiPanelBackground.Size = new System.Drawing.Size(662, 99);
            this.guiPanelBackground.TabIndex = 23;
            this.guiPanelBackground.Paint += new System.Windows.Forms.PaintEventHandler(this.guiPanelBackground_Paint);
            // 
            // guiLabelDescription
            // 
            this.guiLabelDescription.AutoEllipsis = true;
            this.guiLabelDescription.BackColor = System.Drawing.Color.Transparent;
            this.guiLabelDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.guiLabelDescription.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.guiLabelDescription.ForeColor = System.Drawing.Color.DimGray;
            this.guiLabelDescription.Location = new System.Drawing.Point(88, 43);
            this.guiLabelDescription.Name = "guiLabelDescription";
            this.guiLabelDescription.Size = new System.Drawing.Size(564, 41);
            this.guiLabelDescription.TabIndex = 21;
            this.guiLabelDescription.Text = "Description";
            // 
            // guiLabelCaption
            // 
            this.guiLabelCaption.BackColor = System.Drawing.Color.Transparent;
            this.guiLabelCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.guiLabelCaption.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.guiLabelCaption.ForeColor = System.Drawing.Color.SteelBlue;
            this.guiLabelCaption.Location = new System.Drawing.Point(88, 15);
            this.guiLabelCaption.MinimumSize = new System.Drawing.Size(0, 24);
            this.guiLabelCaption.Name = "guiLabelCaption";
            this.guiLabelCaption.Size = new System.Drawing.Size(564, 28);
            this.guiLabelCaption.TabIndex = 20;
            this.guiLabelCaption.Text = "Caption";
            // 
            // guiIcon
            // 
            this.guiIcon.BackColor = System.Drawing.Color.Transparent;
            this.guiIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.guiIcon.Location = new System.Drawing.Point(10, 15);
            this.guiIcon.MaximumSize = new System.Drawing.Size(78, 69);
            this.guiIcon.MinimumSize = new System.Drawing.Size(78, 69);
            this.guiIcon.Name = "guiIcon";
            this.guiIcon.Size = new System.Drawing.Size(78, 69);
            this.guiIcon.TabIndex = 19;
            this.guiIcon.TabStop = false;
            // 
            // RxDialogHeader
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.guiPanelBackground);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "RxDialogHeader";
            this.Size = new System.Drawing.Size(662, 99);
            this.guiPanelBackground.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.guiIcon)).EndInit();
            this.ResumeLayout(false);

        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

    }
}
