/*
 * The other half of RxButModImage: Init gives the button an image list built from the named
 * images of the resource manager (0 normal, 1 pressed, 2 hovered) and hooks the mouse handlers.
 */
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace RxNET.GUI
{
    public partial class RxButModImage
    {
        public void Init(Button butA, ResourceManager xResMgr, string[] asImageName)
        {
            m_butRef = butA;

            ImageList xImages = new ImageList();
            foreach (string sName in asImageName)
            {
                Image img = (Image)xResMgr.GetObject(sName);
                xImages.ImageSize = img.Size;
                xImages.Images.Add(sName, img);
            }
            m_butRef.ImageList = xImages;
            m_butRef.ImageIndex = 0;

            m_butRef.MouseDown += new MouseEventHandler(OnButMouseDown);
            m_butRef.MouseUp += new MouseEventHandler(OnButMouseUp);
            m_butRef.MouseEnter += new System.EventHandler(OnButMouseEnter);
            m_butRef.MouseLeave += new System.EventHandler(OnButMouseLeave);
        }
    }
}
