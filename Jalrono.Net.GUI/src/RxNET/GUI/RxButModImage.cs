/*
 * Swaps a button's image by setting its ImageIndex from mouse events: 1 while pressed, 2 while
 * hovered or released inside the button, and 0 after the pointer leaves or is released outside.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace RxNET.GUI
{
    // Button-class that modifies given Button's behavior
    //
    public partial class RxButModImage
    {
        Button m_butRef;
        // Constructor from given button
        public RxButModImage(Button butA, ResourceManager xResMgr, string[] asImageName)
        {
            m_butRef = null;

            // Init receives the button, resource manager and image names; m_butRef is null before
            // it runs.
            Init(butA, xResMgr, asImageName);
        }

        // Default-Constructor
        public RxButModImage()
        {
            m_butRef = null;
        }

        // Eventhandlers
        //
        protected void OnButMouseDown(object oSender, MouseEventArgs evArgs)
        {
            Button but = (Button)oSender;

            but.ImageIndex = 1;
        }

        protected void OnButMouseUp(object oSender, MouseEventArgs evArgs)
        {
            Button but = (Button)oSender;
            // The release point is in the button's client coordinates, so it is tested against
            // ClientRectangle to choose the hover image (2) or the normal image (0).
            Point pt = evArgs.Location;
            Rectangle rect = but.ClientRectangle;

            if (rect.Contains(pt))
            {
                but.ImageIndex = 2;
            }
            else
            {
                but.ImageIndex = 0;
            }
        }

        protected void OnButMouseEnter(object oSender, System.EventArgs evArgs)
        {
            Button but = (Button)oSender;

            but.ImageIndex = 2;
        }

        protected void OnButMouseLeave(object oSender, System.EventArgs evArgs)
        {
            Button but = (Button)oSender;

            but.ImageIndex = 0;
        }
    }
}
