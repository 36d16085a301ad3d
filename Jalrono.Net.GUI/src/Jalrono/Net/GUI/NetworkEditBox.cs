/*
 * Edits an IPv4 address in four borderless text boxes with dot labels between them, inside a fixed
 * 117x22 frame drawn by OnPaint. The IP property joins or splits the four box texts, and a text
 * change in any box raises ValueChanged. Each box's Tag points to the next box, forming a ring
 * that the key handlers follow to move focus. For each keystroke KeyDown runs first and sets two
 * flags, and KeyPress reads them to decide what happens to the character.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;
using System.Windows.Forms.Layout;

namespace Jalrono.Net.GUI
{
	[DefaultProperty("IP")]
	[DefaultEvent("ValueChanged")]
	[Designer(typeof(NetworkEditBoxDesigner))]
	public class NetworkEditBox : UserControl
	{
		#region members
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		#region properties
		public String IP
		{
			// Each box is read as it stands, so an empty box gives a result like "10..0.1".
			get {return textBox1.Text+"."+textBox2.Text+"."+textBox3.Text+"."+textBox4.Text;}
			set 
			{
				String[] sl = value.Split('.');
				if (sl.Length != 4) throw new ArgumentException("Given string isn't a well formed IP address of form XXX.XXX.XXX.XXX");
				if (int.Parse(sl[0]) < 0 || int.Parse(sl[0]) > 255) throw new ArgumentException("Given string isn't a well formed IP address of form XXX.XXX.XXX.XXX");
				if (int.Parse(sl[1]) < 0 || int.Parse(sl[1]) > 255) throw new ArgumentException("Given string isn't a well formed IP address of form XXX.XXX.XXX.XXX");
				if (int.Parse(sl[2]) < 0 || int.Parse(sl[2]) > 255) throw new ArgumentException("Given string isn't a well formed IP address of form XXX.XXX.XXX.XXX");
				if (int.Parse(sl[3]) < 0 || int.Parse(sl[3]) > 255) throw new ArgumentException("Given string isn't a well formed IP address of form XXX.XXX.XXX.XXX");
				textBox1.Text = int.Parse(sl[0]).ToString();
				textBox2.Text = int.Parse(sl[1]).ToString();
				textBox3.Text = int.Parse(sl[2]).ToString();
				textBox4.Text = int.Parse(sl[3]).ToString();
			}
		}
		public event System.EventHandler ValueChanged;
		#endregion
		#region ctors
		public NetworkEditBox()
		{
			InitializeComponent();
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.FixedWidth | ControlStyles.FixedHeight, true);
			// Each box's Tag is the box after it, and the last one wraps to the first, giving the
			// ring 1→2→3→4→1 that both key handlers walk.
			textBox1.Tag = textBox2;
			textBox2.Tag = textBox3;
			textBox3.Tag = textBox4;
			textBox4.Tag = textBox1;
		}
		#endregion
		#region event handlers
		protected override void OnPaint(PaintEventArgs e)
		{
			 // The minus one puts the edge lines on the last pixel row and column instead of just
			 // outside the client area.
			 int w = base.Width - 1;
			 int h = base.Height - 1;

			 Rectangle r = this.ClientRectangle;
			 e.Graphics.FillRectangle(Brushes.White, r);
				
			 Color color;
			 color = Color.FromArgb(227,233, 239);
			 using (Pen pen = new Pen(color)) e.Graphics.DrawLine(pen, 0, h, w, h);
			 color = Color.FromArgb(171,173,179);		
			 using (Pen pen = new Pen(color)) e.Graphics.DrawLine(pen, 0, 0, w, 0);
			 color = Color.FromArgb(226,227,234);
			 using (Pen pen = new Pen(color)) e.Graphics.DrawLine(pen, 0, 0, 0, h);
			 color = Color.FromArgb(219,223,230);
			 using (Pen pen = new Pen(color)) e.Graphics.DrawLine(pen, w, 0, w, h);
		}
		protected override void OnResize(EventArgs e)
		{
			// Any size change is undone. Setting the same size again raises no further resize, so
			// this does not recurse.
			Size s = new Size(117,22);
			this.Size = s;
			base.OnResize (e);
		}
		#endregion
		#region methods
		#region component designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				{
				try { if(components != null) components.Dispose(); }
				finally { base.Dispose(disposing); }
			}
			else { base.Dispose(disposing); }
		}
		private void InitializeComponent()
		{
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// textBox1
			this.textBox1.BackColor = System.Drawing.Color.White;
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox1.Location = new System.Drawing.Point(6, 4);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(19, 13);
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "255";
			this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.textBox1.TextChanged += new System.EventHandler(this.guiTextBox_TextChanged);
			this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.guiTextBox_KeyDown);
			this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.guiTextBox_KeyPress);
			// label1
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(24, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(10, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = ".";
			// label2
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.White;
			this.label2.Location = new System.Drawing.Point(51, 4);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(10, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = ".";
			// textBox2
			this.textBox2.BackColor = System.Drawing.Color.White;
			this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox2.Location = new System.Drawing.Point(33, 4);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(19, 13);
			this.textBox2.TabIndex = 5;
			this.textBox2.Text = "255";
			this.textBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.textBox2.TextChanged += new System.EventHandler(this.guiTextBox_TextChanged);
			this.textBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.guiTextBox_KeyDown);
			this.textBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.guiTextBox_KeyPress);
			// label3
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.White;
			this.label3.Location = new System.Drawing.Point(80, 4);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(10, 13);
			this.label3.TabIndex = 8;
			this.label3.Text = ".";
			// textBox3
			this.textBox3.BackColor = System.Drawing.Color.White;
			this.textBox3.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox3.Location = new System.Drawing.Point(62, 4);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(19, 13);
			this.textBox3.TabIndex = 7;
			this.textBox3.Text = "255";
			this.textBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.textBox3.TextChanged += new System.EventHandler(this.guiTextBox_TextChanged);
			this.textBox3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.guiTextBox_KeyDown);
			this.textBox3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.guiTextBox_KeyPress);
			// textBox4
			this.textBox4.BackColor = System.Drawing.Color.White;
			this.textBox4.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox4.Location = new System.Drawing.Point(90, 4);
			this.textBox4.Name = "textBox4";
			this.textBox4.Size = new System.Drawing.Size(19, 13);
			this.textBox4.TabIndex = 9;
			this.textBox4.Text = "255";
			this.textBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.textBox4.TextChanged += new System.EventHandler(this.guiTextBox_TextChanged);
			this.textBox4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.guiTextBox_KeyDown);
			this.textBox4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.guiTextBox_KeyPress);
			// NetworkEditBox
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBox4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.textBox3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox1);
			this.Name = "NetworkEditBox";
			this.Size = new System.Drawing.Size(117, 22);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#endregion
		bool m_bHandled = false;
		bool m_bProcessed = false;
		private void guiTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The flags are reset for each keystroke and read by guiTextBox_KeyPress, which
			// follows KeyDown for the same key: m_bHandled drops the character, and m_bProcessed
			// lets it through unchecked.
			m_bHandled = false;
			m_bProcessed = false;
			// Separator keys jump to the next box and select its text, so the next digit replaces
			// it; the separator character itself is dropped.
			if (e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Oemcomma || e.KeyCode == Keys.Decimal
				||e.KeyCode == Keys.Space)
			{
				TextBox textBox = (TextBox)((TextBox)sender).Tag;
				textBox.Focus();
				textBox.SelectAll();
				m_bHandled = true;
				return;
			}
			if (e.KeyCode == Keys.Left)
			{
				TextBox textBox = (TextBox)sender;
				if (textBox.SelectionStart == 0)
				{
					// Three steps forward around the four-box ring equal one step back, so from
					// textBox1 this reaches textBox4.
					textBox = ((TextBox)((TextBox)((TextBox)((TextBox)sender).Tag).Tag).Tag);
					textBox.Focus();
					textBox.SelectionStart = textBox.Text.Length;
					textBox.SelectionLength = 0;
				}
			}
			if (e.KeyCode == Keys.Right)
			{
				TextBox textBox = (TextBox)sender;
				if (textBox.SelectionStart == textBox.Text.Length)
				{
					textBox = (TextBox)textBox.Tag;
					textBox.Focus();
					textBox.SelectionStart = 0;
					textBox.SelectionLength = 0;
				}
			}
			if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
			{
				m_bProcessed = true;
				return;
			}
			TextBox tb = (TextBox)sender;
			// A box that already holds three characters, with nothing selected, accepts no more
			// input.
			if (tb.Text.Length == 3 && tb.SelectionLength == 0)
			{
				m_bHandled = true;	
			}
		}

		private void guiTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (m_bHandled || m_bProcessed)
			{
				e.Handled = m_bHandled;
				return;
			}
			TextBox tb = (TextBox)sender;
			if (e.KeyChar < '0' || e.KeyChar > '9')
			{
				e.Handled = true;
				return;
			}

			System.Text.StringBuilder sb;
			String s = tb.Text;
			// Builds the text as it would read after this character, replacing the selection if
			// there is one.
			if (tb.SelectionLength != 0)
			{
				sb = new System.Text.StringBuilder(s);
				sb.Replace(tb.SelectedText, e.KeyChar.ToString(), tb.SelectionStart, tb.SelectionLength);
				s = sb.ToString();
			}
			else
			{
				s = s.Insert(tb.SelectionStart, e.KeyChar.ToString());
			}
			int i = int.Parse(s);
			if (i > 255)
			{
				e.Handled = true;
				return;
			}
			// Moves on once no further digit could fit: at three digits, or at two digits above
			// 25, because "26" plus any digit is at least 260 while "25" may still become 250 to
			// 255. The digit itself is still accepted in this box.
			if (s.Length > 2 || (s.Length == 2 && i > 25))
			{
				TextBox textBox = (TextBox)((TextBox)sender).Tag;
				textBox.Focus();
				textBox.SelectAll();
			}
		}
		#region private helpers
		private void guiTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (ValueChanged != null)
				ValueChanged(this, e);
		}
		#endregion
	}
}
