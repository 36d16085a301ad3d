/*
 * A fixed-border dialog with a prompt label, one text box, and OK and Cancel buttons that close it
 * with the matching DialogResult. Enter and Escape trigger those buttons. After it closes,
 * InputText returns the text box contents whichever button was used.
 */
using System.Windows.Forms;

namespace Jalrono.Net.GUI
{
	public class RxEditDialog : Form
	{
		private Label label1;
		private TextBox textBox1;
		private Button button1;
		private Button button2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RxEditDialog(string sDescription)
		{
			try
			{
				InitializeComponent();

				// The given text replaces the label's design-time text, and the label auto-sizes
				// to fit it.
				label1.Text = sDescription;
			}
			catch
			{//release all resources
				this.Dispose(true);
				throw;
			}		    
		}

		public RxEditDialog()
		{
			try
			{
				InitializeComponent();
			}
			catch
			{//release all resources
				this.Dispose(true);
				throw;
			}
		}

		#region Declare Property Methods.

		public string InputText
		{
			get{ return textBox1.Text; }
		}  

		#endregion

		#region Windows Forms Designer generated code


		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(322, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "This is an in-progress EditDialog. It will provide an EditBox for input!";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(15, 50);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(316, 20);
            this.textBox1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(175, 76);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(256, 76);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // RxEditDialog
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(344, 114);
            this.ControlBox = false;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "RxEditDialog";
            this.Text = "Edit Dialog";
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#endregion

		#region Windows Forms Designer generated code

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				try
				{
					if(components != null)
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


		#endregion
	}
}
