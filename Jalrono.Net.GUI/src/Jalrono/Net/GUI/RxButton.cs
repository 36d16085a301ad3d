/*
 * Combines a flat button, two check boxes, a tooltip and two thin bordered labels into one
 * control, and exposes their texts, states and tooltips as its own properties. Private handlers
 * catch clicks and checked-state changes from the children and re-raise them as this control's
 * Click, CheckChanged and AuxCheckChanged events. The auxiliary check box starts hidden, and
 * showing or hiding it also resizes the main button. SetEnabled and SetVisible act only when the
 * given action ID equals GetActionID, which returns 0 unless overridden.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace Jalrono.Net.GUI
{
	public class RxButton : UserControl
	{
		private Button butMain;

		private CheckBox chkFixed;

		private Label label1;

		private Label label2;

		private CheckBox chkAux;

		private ToolTip toolTip;

		private IContainer components;

		/// <summary>
		/// Hides Control.Click so handlers receive main-button clicks, raised with this control as
		/// the sender.
		/// </summary>
		public new event EventHandler Click;

		public event EventHandler CheckChanged;

		public event EventHandler AuxCheckChanged;

		protected void raise_Click(object sender, EventArgs e)
		{
			// Copying the delegate first means a handler removed on another thread cannot leave a
			// null between the check and the call.
			EventHandler handler = this.Click;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		protected void raise_CheckChanged(object sender, EventArgs e)
		{
			EventHandler handler = this.CheckChanged;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		protected void raise_AuxCheckChanged(object sender, EventArgs e)
		{
			EventHandler handler = this.AuxCheckChanged;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		public override string Text
		{
			get
			{
				return this.butMain.Text;
			}
			set
			{
				this.butMain.Text = value;
			}
		}

		public string CheckText
		{
			get
			{
				return this.chkFixed.Text;
			}
			set
			{
				this.chkFixed.Text = value;
			}
		}

		public string AuxCheckText
		{
			get
			{
				return this.chkAux.Text;
			}
			set
			{
				this.chkAux.Text = value;
			}
		}

		public bool Checked
		{
			get
			{
				return this.chkFixed.Checked;
			}
			set
			{
				this.chkFixed.Checked = value;
			}
		}

		public bool AuxChecked
		{
			get
			{
				return this.chkAux.Checked;
			}
			set
			{
				this.chkAux.Checked = value;
			}
		}

		public bool CheckEnabled
		{
			get
			{
				return this.chkFixed.Enabled;
			}
			set
			{
				// Disabling the check box also hides it, while the getter reports only Enabled.
				if (value)
				{
					this.chkFixed.Enabled = true;
					this.chkFixed.Visible = true;
				}
				else
				{
					this.chkFixed.Enabled = false;
					this.chkFixed.Visible = false;
				}
			}
		}

		public bool AuxCheckEnabled
		{
			get
			{
				return this.chkAux.Enabled;
			}
			set
			{
				// Showing the aux box shrinks the button to 75 pixels to make room, and hiding it
				// widens the button to 150 to take that space. The constructor hides it, so the
				// initial width is 150 rather than 79.
				if (value)
				{
					this.chkAux.Enabled = true;
					this.chkAux.Visible = true;
					this.butMain.Width = 75;
				}
				else
				{
					this.chkAux.Enabled = false;
					this.chkAux.Visible = false;
					this.butMain.Width = 150;
				}
			}
		}

		public bool ButtonEnabled
		{
			get
			{
				return this.butMain.Enabled;
			}
			set
			{
				this.butMain.Enabled = value;
				if (value)
				{
					this.butMain.FlatAppearance.BorderSize = 1;
				}
				else
				{
					this.butMain.FlatAppearance.BorderSize = 0;
				}
			}
		}

		public ToolTipIcon ToolTipIcon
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
				// AutoPopDelay is in milliseconds and sets how long a tip stays visible.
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

		public string ToolTipButton
		{
			get
			{
				// Each tooltip text is stored in the one shared ToolTip, keyed by the child
				// control.
				return this.toolTip.GetToolTip(this.butMain);
			}
			set
			{
				this.toolTip.SetToolTip(this.butMain, value);
			}
		}

		public string ToolTipCheck
		{
			get
			{
				return this.toolTip.GetToolTip(this.chkFixed);
			}
			set
			{
				this.toolTip.SetToolTip(this.chkFixed, value);
			}
		}

		public string ToolTipAuxCheck
		{
			get
			{
				return this.toolTip.GetToolTip(this.chkAux);
			}
			set
			{
				this.toolTip.SetToolTip(this.chkAux, value);
			}
		}

		public RxButton()
		{
			try
			{
				this.InitializeComponent();
				// Must run after InitializeComponent because it changes the width of butMain.
				this.AuxCheckEnabled = false;
			}
			catch
			{
				// If construction fails partway, what was already created is disposed before the
				// exception is rethrown.
				base.Dispose(true);
				throw;
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			try
			{
				// The components container owns the ToolTip, which was created with it, so
				// disposing the container disposes the tooltip; base.Dispose handles the child
				// controls.
				if (disposing && this.components != null)
				{
					this.components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Lays out a 240x40 surface: label1 is a 2-pixel vertical line at the right edge and
		/// label2 a 2-pixel horizontal line along the bottom, both drawn by their Fixed3D borders.
		/// Layout is suspended while the children are placed and resumed without forcing a layout
		/// pass.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.butMain = new Button();
			this.chkFixed = new CheckBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.chkAux = new CheckBox();
			this.toolTip = new ToolTip(this.components);
			base.SuspendLayout();
			this.butMain.FlatAppearance.BorderColor = SystemColors.ActiveBorder;
			this.butMain.FlatAppearance.MouseDownBackColor = SystemColors.ActiveCaption;
			this.butMain.FlatAppearance.MouseOverBackColor = SystemColors.GradientActiveCaption;
			this.butMain.FlatStyle = FlatStyle.Flat;
			this.butMain.Location = new Point(4, 6);
			this.butMain.Margin = new Padding(0);
			this.butMain.Name = "butMain";
			this.butMain.Size = new Size(79, 27);
			this.butMain.TabIndex = 0;
			this.butMain.Text = "Button";
			this.butMain.UseVisualStyleBackColor = true;
			this.butMain.Click += this.butMain_Click;
			this.chkFixed.Location = new Point(167, 7);
			this.chkFixed.Margin = new Padding(0);
			this.chkFixed.Name = "chkFixed";
			this.chkFixed.Size = new Size(70, 27);
			this.chkFixed.TabIndex = 1;
			this.chkFixed.Text = "Fixed";
			this.chkFixed.UseVisualStyleBackColor = true;
			this.chkFixed.CheckedChanged += this.chkFixed_CheckedChanged;
			this.label1.BorderStyle = BorderStyle.Fixed3D;
			this.label1.FlatStyle = FlatStyle.Flat;
			this.label1.Location = new Point(237, 1);
			this.label1.Margin = new Padding(0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(2, 37);
			this.label1.TabIndex = 5;
			this.label1.Text = "label1";
			this.label2.BorderStyle = BorderStyle.Fixed3D;
			this.label2.Location = new Point(1, 37);
			this.label2.Margin = new Padding(0);
			this.label2.Name = "label2";
			this.label2.Size = new Size(238, 2);
			this.label2.TabIndex = 6;
			this.label2.Text = "label2";
			this.chkAux.Location = new Point(87, 9);
			this.chkAux.Margin = new Padding(4);
			this.chkAux.Name = "chkAux";
			this.chkAux.Size = new Size(76, 23);
			this.chkAux.TabIndex = 7;
			this.chkAux.Text = "Check2";
			this.chkAux.UseVisualStyleBackColor = true;
			this.chkAux.CheckedChanged += this.chkAux_CheckedChanged;
			base.AutoScaleMode = AutoScaleMode.None;
			this.BackColor = SystemColors.Control;
			base.Controls.Add(this.chkAux);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.chkFixed);
			base.Controls.Add(this.butMain);
			base.Font = new Font("Segoe UI", 11f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			base.Margin = new Padding(0);
			base.Name = "RxButton";
			base.Padding = new Padding(2, 0, 2, 0);
			base.Size = new Size(240, 40);
			base.ResumeLayout(false);
		}

		private void butMain_Click(object sender, EventArgs e)
		{
			this.raise_Click(this, e);
		}

		/// <summary>
		/// Forwards the check box itself as the sender, unlike the Click path, which passes this
		/// control.
		/// </summary>
		private void chkFixed_CheckedChanged(object sender, EventArgs e)
		{
			this.raise_CheckChanged(sender, e);
		}

		private void chkAux_CheckedChanged(object sender, EventArgs e)
		{
			this.raise_AuxCheckChanged(sender, e);
		}

		public virtual int GetActionID()
		{
			return 0;
		}

		public virtual void SetToolTip(string sToolTipHeader, string sToolTipText)
		{
		}

		/// <summary>
		/// Subscribers to ValueChanged are attached to Click, so a main-button click counts as the
		/// value change.
		/// </summary>
		public virtual event EventHandler ValueChanged
		{
			add
			{
				this.Click += value;
			}
			remove
			{
				this.Click -= value;
			}
		}

		public virtual void SetEnabled(int iActionID, bool value)
		{
			// With the base GetActionID, only calls that pass 0 change anything.
			if (this.GetActionID() == iActionID)
			{
				base.Enabled = value;
			}
		}

		public virtual void SetVisible(int iActionID, bool value)
		{
			if (this.GetActionID() == iActionID)
			{
				base.Visible = value;
			}
		}
	}
}
