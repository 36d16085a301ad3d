/*
 * Wraps a caption label and a text box in one 240 by 40 user control, with two thin sunken labels
 * drawn as its right and bottom edges. Caption, text, colors and tool tip settings pass straight
 * through to the inner label, text box and ToolTip component, so the control keeps no state of its
 * own beyond its children. Edits in the inner text box are raised again as this control's
 * TextChanged, which ValueChanged also subscribes to. SetEnabled and SetVisible act only when the
 * given ID matches GetActionID, which subclasses can override.
 */
using System;
using System.Windows.Forms;
namespace Jalrono.Net.GUI
{
    public class RxTextBox : UserControl
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labTitle;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TextBox guiTextBox;
        /// <summary>
        /// Owns the ToolTip component, so disposing it in Dispose also disposes the tool tip.
        /// </summary>
        private System.ComponentModel.IContainer components;
        public RxTextBox()
        {
            this.InitializeComponent();
        }
        public event EventHandler TextChanged;
        public virtual string Caption
        {
            get
            {
                return this.labTitle.Text;
            }
            set
            {
                this.labTitle.Text = value;
            }
        }
        public override string Text
        {
            get
            {
                return this.guiTextBox.Text;
            }
            set
            {
                this.guiTextBox.Text = value;
            }
        }
        /// <summary>
        /// Enables only the inner text box; the caption label and the user control itself keep
        /// their own Enabled state.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.guiTextBox.Enabled;
            }
            set
            {
                this.guiTextBox.Enabled = value;
            }
        }
        public System.Drawing.Color TextBackColor
        {
            get
            {
                return this.guiTextBox.BackColor;
            }
            set
            {
                this.guiTextBox.BackColor = value;
            }
        }
        public System.Drawing.Color TextForeColor
        {
            get
            {
                return this.guiTextBox.ForeColor;
            }
            set
            {
                this.guiTextBox.ForeColor = value;
            }
        }
        public System.Windows.Forms.ToolTipIcon ToolTipIcon
        {
            get
            {
                return this.toolTip.ToolTipIcon;
            }
            set
            {
                this.toolTip.ToolTipIcon = value;
            }
        }
        public int ToolTipDelay
        {
            get
            {
                return this.toolTip.AutoPopDelay;
            }
            set
            {
                this.toolTip.AutoPopDelay = value;
            }
        }
        public string ToolTipTitle
        {
            get
            {
                return this.toolTip.ToolTipTitle;
            }
            set
            {
                this.toolTip.ToolTipTitle = value;
            }
        }
        /// <summary>
        /// Reading returns only the text box's tip, while writing sets the same tip on both the
        /// text box and the caption label, so hovering either one shows it.
        /// </summary>
        public string ToolTip
        {
            get
            {
                return this.toolTip.GetToolTip(this.guiTextBox);
            }
            set
            {
                this.toolTip.SetToolTip(this.guiTextBox, value);
                this.toolTip.SetToolTip(this.labTitle, value);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// label1 (2 px wide at x 237) and label2 (2 px high at y 37) are Fixed3D labels that form
        /// the right and bottom edges of the 240 by 40 control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labTitle = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.guiTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label1.Location = new System.Drawing.Point(237, 1);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(2, 37);
            this.label1.TabIndex = 6;
            this.label1.Text = "label1";
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label2.Location = new System.Drawing.Point(1, 37);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(238, 2);
            this.label2.TabIndex = 7;
            this.label2.Text = "label2";
            this.labTitle.Location = new System.Drawing.Point(4, 6);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(80, 23);
            this.labTitle.TabIndex = 9;
            this.labTitle.Text = "Title";
            this.labTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.guiTextBox.Location = new System.Drawing.Point(90, 8);
            this.guiTextBox.Name = "guiTextBox";
            this.guiTextBox.Size = new System.Drawing.Size(144, 22);
            this.guiTextBox.TabIndex = 10;
            this.guiTextBox.TextChanged += new System.EventHandler(this.guiTextBox_TextChanged);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.guiTextBox);
            this.Controls.Add(this.labTitle);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "RxTextBox";
            this.Size = new System.Drawing.Size(240, 40);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Raises the inner box's change again with this control as sender, so handlers see the
        /// RxTextBox rather than the TextBox; with no subscribers nothing happens.
        /// </summary>
        private void guiTextBox_TextChanged(object sender, System.EventArgs e)
        {
            if (this.TextChanged != null)
            {
                this.TextChanged(this, e);
            }
        }
        /// <summary>
        /// Zero here, so on this class SetEnabled and SetVisible react only to ID 0.
        /// </summary>
        public virtual int GetActionID()
        {
            return 0;
        }
        public virtual void SetToolTip(string sToolTipHeader, string sToolTipText)
        {
        }
        /// <summary>
        /// Handlers added here go onto TextChanged, so they fire on every edit of the inner text
        /// box.
        /// </summary>
        public virtual event EventHandler ValueChanged
        {
            add
            {
                this.TextChanged += value;
            }
            remove
            {
                this.TextChanged -= value;
            }
        }
        public virtual void SetEnabled(int iActionID, bool value)
        {
            if (this.GetActionID() == iActionID)
            {
                this.Enabled = value;
            }
        }
        public virtual void SetVisible(int iActionID, bool value)
        {
            if (this.GetActionID() == iActionID)
            {
                this.Visible = value;
            }
        }
    }
}
