/*
 * The content of MsgBox: title, icon, text and the buttons of MsgBox.Buttons, each closing the box
 * with its MsgBox.Result.
 */
namespace Jalrono.Net.GUI
{
	using System.Drawing;
	using System.Windows.Forms;

	public partial class MsgBox
	{
		/// <summary>
		/// Builds a fixed, centred, non-resizable dialog with the answer buttons in a bottom panel,
		/// the text filling the middle and an optional icon on the left.
		/// </summary>
		private void _Build( string sTitel, string sText, MsgBox.Buttons eButtons, MsgBox.Icon eIcon )
		{
			SuspendLayout();
			Text			= sTitel;
			FormBorderStyle	= FormBorderStyle.FixedDialog;
			StartPosition	= FormStartPosition.CenterParent;
			MinimizeBox		= false;
			MaximizeBox		= false;
			ShowInTaskbar	= false;

			FlowLayoutPanel xButtons = new FlowLayoutPanel();
			xButtons.FlowDirection	= FlowDirection.RightToLeft;
			xButtons.Dock			= DockStyle.Bottom;
			xButtons.Height			= 40;
			xButtons.Padding		= new Padding( 6 );
			xButtons.Name			= "guiButtons";

			Result[] aeResults = _GetResults( eButtons );
			// right to left: the last answer is added first
			for( int i = aeResults.Length - 1; i >= 0; i-- )
			{
				Button xButton = new Button();
				xButton.Text			= aeResults[i].ToString();
				xButton.Name			= "gui" + aeResults[i].ToString();
				// The enum is cast by numeric value, so the button closes the form with that
				// number as its DialogResult.
				xButton.DialogResult	= (DialogResult)aeResults[i];
				xButton.TabIndex		= i;	// the focus starts on the first answer
				xButtons.Controls.Add( xButton );
				// The first answer is the button that Enter triggers.
				if( i == 0 )
					AcceptButton = xButton;
				// Escape maps to Cancel, to No in a two-button YesNo box, or to a lone button;
				// YesNoCancel keeps it on Cancel, and AbortRetryIgnore gets none.
				if( aeResults[i] == Result.Cancel || ( aeResults[i] == Result.No && aeResults.Length == 2 ) || aeResults.Length == 1 )
					CancelButton = xButton;
			}

			Label xText = new Label();
			xText.Text		= sText;
			xText.Dock		= DockStyle.Fill;
			xText.TextAlign	= ContentAlignment.MiddleLeft;
			xText.Padding	= new Padding( 12 );
			xText.Name		= "guiText";
			// The filling label is added before the docked icon and button panel, so those claim
			// their edges first and the text takes what is left.
			Controls.Add( xText );

			// Icon values without a system icon give null and no picture box.
			System.Drawing.Icon xIcon = _GetSystemIcon( eIcon );
			if( xIcon != null )
			{
				PictureBox xPicture = new PictureBox();
				xPicture.Image		= xIcon.ToBitmap();
				xPicture.SizeMode	= PictureBoxSizeMode.CenterImage;
				xPicture.Dock		= DockStyle.Left;
				xPicture.Width		= 64;
				xPicture.Name		= "guiIcon";
				Controls.Add( xPicture );
			}

			Controls.Add( xButtons );
			ClientSize = new Size( 420, 150 );
			ResumeLayout( false );
		}

		private static Result[] _GetResults( MsgBox.Buttons eButtons )
		{
			switch( eButtons )
			{
			case Buttons.RetryCancel:		return new Result[] { Result.Retry, Result.Cancel };
			case Buttons.YesNo:				return new Result[] { Result.Yes, Result.No };
			case Buttons.YesNoCancel:		return new Result[] { Result.Yes, Result.No, Result.Cancel };
			case Buttons.AbortRetryIgnore:	return new Result[] { Result.Abort, Result.Retry, Result.Ignore };
			case Buttons.OKCancel:			return new Result[] { Result.OK, Result.Cancel };
			// Any other value yields a single OK button.
			default:						return new Result[] { Result.OK };
			}
		}

		private static System.Drawing.Icon _GetSystemIcon( MsgBox.Icon eIcon )
		{
			switch( eIcon )
			{
			case Icon.Error:
			case Icon.Stop:
			case Icon.Hand:			return SystemIcons.Error;
			case Icon.Information:
			case Icon.Asterisk:		return SystemIcons.Information;
			case Icon.Warning:
			case Icon.Exclamation:	return SystemIcons.Warning;
			case Icon.Question:		return SystemIcons.Question;
			default:				return null;
			}
		}
	}
}
