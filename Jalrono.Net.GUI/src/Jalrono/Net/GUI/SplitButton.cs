/*
 * A Button that adds style bits 0xC to its window and raises DropDownClicked when a 0x1600 message
 * for its own handle carries wParam 1.
 */
using System;
using System.Windows.Forms;

namespace Jalrono.Net.GUI
{
  public class SplitButton : Button
  {
    public SplitButton() { }

    public event EventHandler DropDownClicked;

    protected override void WndProc(ref Message m)
    {
      // Default handling runs first, so DropDownClicked fires after the button has processed the
      // message.
      base.WndProc(ref m);
      if (m.Msg == 0x1600)
      if (m.HWnd == this.Handle)
      {
        System.IntPtr wParam = m.WParam;
        if (wParam.ToString() == "1") // Open DropDown BTN
        {
          EventHandler handler = DropDownClicked;
          if (handler != null) handler(this, new System.EventArgs());
        }
      }
    }

    protected override CreateParams CreateParams
    {
      get
      {
        CreateParams cp = base.CreateParams;
        cp.Style = cp.Style | 0xC;
        return cp;
      }
    }
  }
}
