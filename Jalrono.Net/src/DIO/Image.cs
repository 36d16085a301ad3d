using System.Collections.Generic;
using System.Windows.Forms;

using Jalrono.InteropNet;
using Jalrono.Net;
namespace Jalrono.Net.DIO
{
	/// <summary>
	/// Holds the common settings used to import and export images.
	/// </summary>

	public class Image
	{
		#region INIT
		public Image()
		{
		}
		#endregion // INIT

		#region Properties
		/// <summary>
		/// Gets the list of filters to use with picture filtering in the project
		/// </summary>
		/// <returns>List of complete filters to applies to the Microsoft.Win32.OpenFileDialog and alike objects</returns>

		public static string FilterList {
			get {
				string sList = "";
				sList = sList + "Bitmap|*.bmp;*.dib";
				sList = sList + "|";
				sList = sList + "GIF|*.gif";
				sList = sList + "|";
				sList = sList + "PNG|*.png";
				sList = sList + "|";
				sList = sList + "JPG|*.jpg;*.jpeg";
				sList = sList + "|";
				sList = sList + "TIF|*.tif;*.tiff";
				return sList;
			}
		}
		/// <summary>
		/// Gets the default JPEG compression image quality used in the program.
		/// </summary>
		/// <returns>Percentage of the original image to be saved, 0 is no quality, 100 is original size and properties</returns>

		public static int JPGQuality {
			get { return _iJPGQuality; }
		}
		private static int _iJPGQuality = 100;
		#endregion # properties

	}
}
