/*
 * The other half of Screens.ScreenInfo: GetName, the monitor's name shown under its resolution.
 */
using System.Windows.Forms;

namespace Jalrono.Net.GUI
{
  public partial class Screens
  {
    private partial class ScreenInfo
    {
      /// <summary>
      /// The device name of the screen without the "\\.\" prefix.
      /// </summary>
      public string GetName()
      {
        string sName = this.FormScreen.DeviceName ?? "";
        if (sName.StartsWith("\\\\.\\"))
          sName = sName.Substring(4);
        return sName;
      }
    }
  }
}
