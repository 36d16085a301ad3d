/*
 * Small topmost progress dialog with no control box and no taskbar entry; the caller sets range,
 * step and label, then calls DoStep for each finished unit of work.
 */
using System;
using System.Windows.Forms;

namespace RxCameraNetConfig
{
	public class Progress : System.Windows.Forms.Form
	{
		public Progress()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Min is set before Max, and Value last, because ProgressBar throws
		/// ArgumentOutOfRangeException for a Value outside Minimum..Maximum. For Progress(0, 5),
		/// the bar starts empty and five DoStep calls fill it.
		/// </summary>
		public Progress(int iMin, int iMax)
		{
			InitializeComponent();
			Min = iMin;
			Max = iMax;
			StepSize = 1;
			Value = iMin;
		}

		private System.Windows.Forms.ProgressBar progressBar1;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(15, 25);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(355, 23);
			this.progressBar1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "label1";
			// 
			// Progress
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(384, 66);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.progressBar1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Progress";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Progress";
			this.TopMost = true;
			this.Shown += new System.EventHandler(this.Progress_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Adds StepSize to the value; ProgressBar stops at Max, so extra calls leave the bar full.
		/// </summary>
		public void DoStep()
		{
			this.progressBar1.PerformStep();
		}

		public int StepSize
		{
			get
			{
				return progressBar1.Step;
			}
			set
			{
				progressBar1.Step = value;
			}
		}
		public int Min
		{
			get
			{
				return progressBar1.Minimum;
			}
			set
			{
				progressBar1.Minimum = value;
			}
		}
		public int Max
		{
			get
			{
				return progressBar1.Maximum;
			}
			set
			{
				progressBar1.Maximum = value;
			}
		}
		public int Value
		{
			get
			{
				return progressBar1.Value;
			}
			set
			{
				progressBar1.Value = value;
			}
		}

		public string Label
		{
			get
			{
				return label1.Text;
			}
			set
			{
				label1.Text = value;
			}
		}
		private System.Windows.Forms.Label label1;

		private void Progress_Shown(object sender, System.EventArgs e)
		{

		}


		/// <summary>
		/// base.Dispose runs in finally, so the form is released even if disposing components
		/// throws.
		/// </summary>
		protected override void Dispose(bool inDispose)
		{
			try
			{
				if (inDispose)
				{
					if (components != null)
					{
						components.Dispose();
					}
				}
			}
			finally
			{
				base.Dispose(inDispose);
			}
		}
	}
}
