/*
 * Exposes the child controls of a Panel that implement IUIControl, filtering the WinForms Controls
 * collection afresh on each read.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using System.Collections;

namespace Jalrono.CoreNet.UI
{
    public class UIControlCollection
        : Panel
        , IUIControlCollection
    {
        public UIControlCollection()
            : base()
        {
        }

        #region IUIControlCollection members

        public virtual List<IUIControl> UIControls
        {
            get
            {
                // A new list is built on every get, so callers can change it without touching
                // Controls; an empty panel yields an empty list, never null.
                List<IUIControl> list = new List<IUIControl>();

                IEnumerator iterator = this.Controls.GetEnumerator();

                while (iterator.MoveNext())
                {
                    // A child that is not an IUIControl gives null from the as-cast and is
                    // skipped; the rest keep their Controls order.
                    IUIControl subControl = iterator.Current as IUIControl;
                    if (subControl != null)
                    {
                        list.Add(subControl);
                    }
                }
                return list;
            }
        }
        #endregion
    }
}
