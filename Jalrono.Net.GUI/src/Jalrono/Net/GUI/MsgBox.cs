/*
 * A DevExpress form offering static Show methods and its own enums for buttons, icons and results.
 * Show opens a modal box with the title, text, icon and buttons given and returns the button pressed.
 */
namespace Jalrono.Net.GUI
{
	using System.ComponentModel;
	using System.Windows.Forms;

	using DevExpress.XtraEditors;

	public partial class MsgBox : DevExpress.XtraEditors.XtraForm
	{
		private System.ComponentModel.Container components = null;

		public static MsgBox.Result Show( string sTitel, string sText, MsgBox.Buttons eButtons, MsgBox.Icon eIcon )
		{
			MsgBox.Result	result = Result.None;

			using( MsgBox xBox = new MsgBox( sTitel, sText, eButtons, eIcon ) )
			{
				result = (MsgBox.Result)xBox.ShowDialog();
			}

			return result;
		}

		/// <summary>
		/// Forwards with Buttons.OK and Icon.None.
		/// </summary>
		public static MsgBox.Result Show( string sTitel, string sText )
		{
			return MsgBox.Show( sTitel, sText, Buttons.OK, Icon.None );
		}

		/// <summary>
		/// Lays out the icon, the text and one button per answer; each button closes the box with
		/// its answer as DialogResult.
		/// </summary>
		protected MsgBox( string sTitel, string sText, MsgBox.Buttons eButtons, MsgBox.Icon eIcon )
		{
			InitializeComponent();
			_Build( sTitel, sText, eButtons, eIcon );
		}

		protected MsgBox() : base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Disposes the designer container when disposing; base disposal sits in finally so it runs
		/// even if that throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				try
				{
					if( components != null )
					{
						components.Dispose();
					}
				}
				finally
				{
					base.Dispose( true );
				}
			}
			else
			{

				base.Dispose( disposing );
			}
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// MsgBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(682, 202);
			this.Name = "MsgBox";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Values equal MessageBoxButtons, so a cast converts in either direction.
		/// </summary>
		public enum Buttons
		{
			RetryCancel		= MessageBoxButtons.RetryCancel,
			YesNo			= MessageBoxButtons.YesNo,
			YesNoCancel		= MessageBoxButtons.YesNoCancel,
			AbortRetryIgnore= MessageBoxButtons.AbortRetryIgnore,
			OKCancel		= MessageBoxButtons.OKCancel,
			OK				= MessageBoxButtons.OK,
		}

		/// <summary>
		/// These numbers are assigned directly and not taken from any WinForms enum.
		/// </summary>
		public enum Icon
		{
			Error			= 6,
			Information		= 8,
			Warning			= 7,
			Stop			= 5,
			Asterisk		= 4,
			Exclamation		= 3,
			Question		= 2,
			Hand			= 1,
			None			= 0,
		}

		/// <summary>
		/// Values equal DialogResult, so a cast converts in either direction.
		/// </summary>
		public enum Result
		{
			No				= DialogResult.No,
			Yes				= DialogResult.Yes,
			Cancel			= DialogResult.Cancel,
			Ignore			= DialogResult.Ignore,
			Retry			= DialogResult.Retry,
			OK				= DialogResult.OK,
			None			= DialogResult.None,
			Abort			= DialogResult.Abort,
		}
	}
}
