// Stand-in for DevExpress.XtraBars (DevExpress suite): the popup menu, on a WinForms ContextMenuStrip.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class PopupMenu : ContextMenuStrip
    {
        /// <summary>
        /// Shows the menu with its top left corner at the given screen point.
        /// </summary>
        public void ShowPopup(Point point)
        {
            this.Show(point);
        }
    }
}
