/*
 * Draws up to four one-pixel border lines inside a double-buffered panel, and keeps the base
 * panel's padding wide enough that child controls stay inside those lines. Changing the sides,
 * their distance or the user padding recomputes the base padding through _UpdateBasePanelPadding.
 * Changing the colour, dash style or theme rebuilds the one shared pen through UpdateTheme. The
 * panel registers with ThemeManager when constructed and removes itself again in Dispose.
 */
namespace Jalrono.Net.GUI
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

    using System.Windows.Forms.Design;

	[Designer( typeof( BorderPanelDesigner ) )]
	public class BorderPanel : DoubleBufferedPanel, IThemeableControl
	{
		private DashStyle	m_eEDashStyle;
		/// <summary>
		/// OnPaint uses only this pen, and UpdateTheme disposes it before replacing it, so no other
		/// code should keep a reference to it.
		/// </summary>
		private Pen			m_xBorderPen;
		private Color		m_xBorderColor;
		private AnchorStyles	m_xBorders;
		private bool		m_bShowBorder;
		private Padding		m_xBorderDistance;
		/// <summary>
		/// Holds the user's padding, because the Padding property hides the base one; the base
		/// panel gets this value plus the border space.
		/// </summary>
		private Padding		m_xPadding;
		private bool		m_bThemed;

		public BorderPanel()
		{
			ResizeRedraw	= true;

			ThemeManager.AddControl( this );

			m_bShowBorder	= true;
			m_xBorderColor	= RxColors.DorbemexBorder;
			m_xBorderPen	= new Pen( m_xBorderColor );
			m_xBorders		= AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_xBorderDistance = new Padding( 0, 0, 0, 0 );
			m_xPadding = new Padding( 0, 0, 0, 0 );
			m_bThemed = false;
			m_eEDashStyle = DashStyle.Solid;

			// Runs here so the base padding already reserves one pixel per side for the default
			// four-sided border.
			_UpdateBasePanelPadding();
		}

		[DefaultValue( typeof( bool ), "False" )]
		[Category( "Dorbemex" )]
		[RefreshProperties( RefreshProperties.Repaint )]
		public virtual bool Themed
		{
			get
			{
				return m_bThemed;
			}
			set
			{
				m_bThemed = value;
				UpdateTheme();
			}
		}

		public virtual void UpdateTheme()
		{
			if( m_xBorderPen != null )
			{
				m_xBorderPen.Dispose();
			}
			

			// When themed, both the pen and BackColor come from ThemeManager.Theme. Turning Themed
			// off restores the stored border colour but leaves BackColor as the theme set it.
			if( Themed )
			{
				m_xBorderPen	= new Pen( ThemeManager.Theme.Border );
				BackColor		= ThemeManager.Theme.Background;
			}
			else
			{
				m_xBorderPen	= new Pen( m_xBorderColor );
			}

			// Set after every rebuild because a new pen starts solid.
			m_xBorderPen.DashStyle = m_eEDashStyle;
			
			Invalidate();
		}

		[Category("Dorbemex")]
		[RefreshProperties( RefreshProperties.Repaint )]
		[DefaultValue( typeof( bool ), "True" )]
		public bool ShowBorder
		{
			get
			{
				return m_bShowBorder;
			}
			set
			{
				m_bShowBorder = value;
				_UpdateBasePanelPadding();
				Invalidate();
			}
		}

		[RefreshProperties(RefreshProperties.Repaint)]
        [Category("Dorbemex")]
        public Color BorderColor
        {
            get
            {
                return m_xBorderColor;
            }
            set
            {
				// Assignments are dropped while Themed is true, so set the colour before switching
				// theming on.
				if( !Themed )
				{
					m_xBorderColor = value;
					UpdateTheme();
				}
            }
        }

		[DefaultValue( typeof( DashStyle ), "Solid" )]
		[Category( "Dorbemex" )]
		[RefreshProperties( RefreshProperties.Repaint )]
		public DashStyle EDashStyle
		{
			get
			{
				return m_eEDashStyle;
			}
			set
			{
				m_eEDashStyle = value;
				UpdateTheme();
			}
		}

		/// <summary>
		/// Together with ResetBorderColor, this controls designer serialization: only a colour
		/// other than RxColors.DorbemexBorder is written. Reset goes through the setter, so it also
		/// does nothing while Themed.
		/// </summary>
		public bool ShouldSerializeBorderColor()
		{
			return m_xBorderColor != RxColors.DorbemexBorder;
		}

		public void ResetBorderColor()
		{
			BorderColor = RxColors.DorbemexBorder;
		}

		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Dorbemex")]
		[DefaultValue( AnchorStyles.Top | AnchorStyles.Bottom |AnchorStyles.Left|AnchorStyles.Right )]
		public AnchorStyles Borders
		{
			get
			{
				return m_xBorders;
			}
			set
			{
				m_xBorders = value;
				_UpdateBasePanelPadding();
				Invalidate();
			}
		}

		[DefaultValue( typeof( Padding ), "0, 0, 0, 0" )]
		[RefreshProperties( RefreshProperties.All )]
		[Category("Dorbemex")]
		public Padding BorderDistance
		{
			get
			{
				return m_xBorderDistance;
			}
			set
			{
				m_xBorderDistance = value;
				_UpdateBasePanelPadding();
				Invalidate();
			}
		}

		[Category( "Layout" )]
		[RefreshProperties( RefreshProperties.All )]
		[DefaultValue( typeof( Padding ), "0, 0, 0, 0" )]
		public new Padding Padding
		{
			get
			{
				return m_xPadding;
			}
			set
			{
				m_xPadding = value;
				_UpdateBasePanelPadding();
			}
		}

		/// <summary>
		/// For each enabled side, returns the border distance plus one pixel for the line itself;
		/// disabled sides get zero. Example: Borders Left|Top with BorderDistance (2,3,4,5) gives
		/// (3,4,0,0).
		/// </summary>
		protected Padding _GetBorderPadding()
		{
			Padding borderDistance = new Padding( 0 );

			if( ( m_xBorders & AnchorStyles.Left ) == AnchorStyles.Left )
			{
				borderDistance.Left = m_xBorderDistance.Left + 1;
			}

			if( (m_xBorders & AnchorStyles.Top ) == AnchorStyles.Top )
			{
				borderDistance.Top = m_xBorderDistance.Top + 1;
			}

			if( ( m_xBorders & AnchorStyles.Right ) == AnchorStyles.Right )
			{
				borderDistance.Right = m_xBorderDistance.Right + 1;
			}

			if( ( m_xBorders & AnchorStyles.Bottom ) == AnchorStyles.Bottom )
			{
				borderDistance.Bottom = m_xBorderDistance.Bottom + 1;
			}

			return borderDistance;
		}

		/// <summary>
		/// Continuing that example with Padding (1,1,1,1), the base padding becomes (4,5,1,1). With
		/// ShowBorder false it is just (1,1,1,1), so hiding the border also lets children move
		/// outward.
		/// </summary>
		protected void _UpdateBasePanelPadding()
		{
			if( m_bShowBorder )
			{
				Padding borderDistance = _GetBorderPadding();
				Padding newPadding = Padding.Add( m_xPadding, borderDistance );

				base.Padding = newPadding;
			}
			else
			{
				base.Padding = m_xPadding;
			}
		}

		/// <summary>
		/// Each line runs from the distance offsets to Width-1 or Height-1 minus the opposite
		/// distance, which is the last pixel column or row. Example: Width 100 with
		/// BorderDistance.Right 2 puts the right line at x 97. Base painting, which raises the Paint
		/// event, runs after the lines are drawn or when no border is drawn.
		/// </summary>
		protected override void OnPaint( PaintEventArgs e )
		{
			if( m_bShowBorder && Borders != AnchorStyles.None )
			{
				if( ( m_xBorders & AnchorStyles.Left ) == AnchorStyles.Left )
				{
					e.Graphics.DrawLine(	m_xBorderPen,
											m_xBorderDistance.Left,
											m_xBorderDistance.Top,
											m_xBorderDistance.Left,
											Height - 1 - m_xBorderDistance.Bottom	 );
				}

				if( ( m_xBorders & AnchorStyles.Top ) == AnchorStyles.Top )
				{
					e.Graphics.DrawLine(	m_xBorderPen,
											m_xBorderDistance.Left,
											m_xBorderDistance.Top,
											Width - 1 - m_xBorderDistance.Right,
											m_xBorderDistance.Top );
				}

				if( ( m_xBorders & AnchorStyles.Right ) == AnchorStyles.Right )
				{
					e.Graphics.DrawLine(	m_xBorderPen,
											Width - 1 - m_xBorderDistance.Right,
											m_xBorderDistance.Top,
											Width - 1 - m_xBorderDistance.Right,
											Height - 1 - m_xBorderDistance.Bottom );
				}

				if( ( m_xBorders & AnchorStyles.Bottom ) == AnchorStyles.Bottom )
				{
					e.Graphics.DrawLine(	m_xBorderPen,
											Width - 1 - m_xBorderDistance.Right,
											Height - 1 - m_xBorderDistance.Bottom,
											m_xBorderDistance.Left,
											Height - 1 - m_xBorderDistance.Bottom );
				}

				base.OnPaint( e );
			}
			else
			{
				base.OnPaint( e );
			}
		}

		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );
			Refresh();
		}

		/// <summary>
		/// Both branches remove the panel from ThemeManager first, and the finally block still runs
		/// base disposal if that removal throws.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				try
				{
					ThemeManager.RemoveControl( this );
					m_xBorderPen.Dispose();
				}
				finally
				{
					base.Dispose( true );
				}
			}
			else
			{
				try
				{
					ThemeManager.RemoveControl( this );
				}
				finally
				{
					base.Dispose( false );
				}
			}
		}
	}
}
