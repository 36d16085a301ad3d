/*
 * Builds a two-column table whose first row is a bold title spanning both columns, and each later
 * row pairs a caption label with an editor control. Three parallel arrays keep each row's name,
 * caption and editor at the same index, and index 0 always holds the title. AddProp appends a row,
 * GetPropCtrl finds an editor by name, and Clear drops every row except the title.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace RxNET.GUI
{
	public class RxPropertyTable : System.Windows.Forms.UserControl
	{
		
		private System.Windows.Forms.TableLayoutPanel tableLP;
		protected System.Windows.Forms.Label   labTitle;
		protected string []                    m_asCtrlName;
		protected System.Windows.Forms.Control[] m_axControl;
		protected System.Windows.Forms.Label[]   m_axCtrlLabel;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RxPropertyTable()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Init uses tableLP, so it must run after InitializeComponent.
			Init();
		}

		#region Method

		public bool AddProp( string sName, string sLabel, Control xCtrl )
		{ 
			// Names must be unique. Clear puts "Title" in slot 0, so a property with that name is
			// refused as well.
			if( Array.IndexOf( m_asCtrlName, sName ) >= 0 ) return false;

			// All three arrays grow by one together, so index L names exactly one row.
			int L = m_asCtrlName.Length;
			Array.Resize( ref m_asCtrlName, L + 1 );
			Array.Resize( ref m_axCtrlLabel, L + 1 );
			Array.Resize( ref m_axControl, L + 1 );

			m_asCtrlName[L] = sName;
			Label  Label = new Label();
			
			// The panel has two columns and fills its cells in order. Adding the caption before
			// the editor puts the caption in the left 60% column and the editor on the right of
			// the same row.
			tableLP.Controls.Add( Label );
			tableLP.Controls.Add( xCtrl );
			
			Label.Text = sLabel;
			Label.Margin = new Padding( 0 );
			Label.Padding = new Padding( 0 );
			Label.Dock = DockStyle.Fill;
			Label.TextAlign = ContentAlignment.MiddleLeft;
			m_axCtrlLabel[L] = Label;

			xCtrl.Dock = DockStyle.Fill;
			xCtrl.Margin = new Padding( 0 );
			xCtrl.Padding = new Padding( 0 );
			m_axControl[L] = xCtrl;

			return true;
		}

		public Control GetPropCtrl( string sName ) 
		{ 
			// An unknown name gives null, and "Title" gives the title label itself.
			int nIndex = Array.IndexOf( m_asCtrlName, sName );
			if( nIndex < 0  ) return null;
			else return m_axControl[nIndex];
		}

		/// <summary>
		/// Without remove Title
		/// </summary>
		public void Clear() 
		{ 
			// Controls.Clear also detaches the title, so it is added back and spanned across both
			// columns again.
			tableLP.Controls.Clear();
			// The caption labels were made here and go with their rows (none before Init's first
			// Clear); the editors stay the callers'.
			for( int i = 1; m_axCtrlLabel != null && i < m_axCtrlLabel.Length; i++ ) m_axCtrlLabel[i].Dispose();
			tableLP.Controls.Add( labTitle );
			tableLP.SetColumnSpan( labTitle, 2 );
			tableLP.DockPadding.All = 0;
			tableLP.Padding = new Padding( 0 );

			// Slot 0 holds the title in all three arrays, so added rows start at index 1.
			m_asCtrlName = new string[1] {"Title"};
			m_axCtrlLabel = new Label[1];
			m_axControl = new Control[1];
			m_axCtrlLabel[0] = labTitle;
			m_axControl[0] = labTitle;
		}

		public string Title 
		{
			get { return labTitle.Text; }
			set { labTitle.Text = value; } 
		}

		#endregion
		#region component desgin

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected void Init() 
		{ 
			labTitle = new Label();
			labTitle.Text = "Title";
			labTitle.Margin = new Padding( 0 );
			labTitle.Padding = new Padding( 0 );
			labTitle.Dock = DockStyle.Fill;
			labTitle.TextAlign = ContentAlignment.MiddleLeft;
			labTitle.Font = new Font( "Microsoft Sans Serif", 10.0F, 
				((FontStyle)(FontStyle.Bold)), GraphicsUnit.Point, 
				((byte)(0)) );

			// Clear puts the title into the panel and resets the arrays to hold only it.
			Clear();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLP = new System.Windows.Forms.TableLayoutPanel();
			this.SuspendLayout();
			// 
			// tableLP
			// 
			this.tableLP.AutoSize = true;
			this.tableLP.AutoScroll = true;
			this.tableLP.BackColor = System.Drawing.SystemColors.Window;
			this.tableLP.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
			this.tableLP.ColumnCount = 2;
			this.tableLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
			this.tableLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
			this.tableLP.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLP.Location = new System.Drawing.Point(0, 0);
			this.tableLP.Margin = new System.Windows.Forms.Padding(0);
			this.tableLP.Name = "tableLP";
			this.tableLP.RowCount = 1;
			this.tableLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLP.Size = new System.Drawing.Size(228, 27);
			this.tableLP.TabIndex = 0;
			// 
			// RxPropertyTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoScroll = true;
			this.Controls.Add(this.tableLP);
			this.Name = "RxPropertyTable";
			this.Size = new System.Drawing.Size(228, 158);
			this.Load += new System.EventHandler(this.RxPropertyTable_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#endregion

		private void RxPropertyTable_Load(object sender, System.EventArgs e)
		{
			// The title span and padding from Clear are applied again when the control loads.
			tableLP.SetColumnSpan( labTitle, 2 );
			tableLP.DockPadding.All = 0;
			
		}
	}
}
