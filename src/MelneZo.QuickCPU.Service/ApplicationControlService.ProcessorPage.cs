using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// Layout item states and messages used by the processor page.
    /// </summary>
    public partial class ApplicationControlService
    {
        /// <summary>
        /// Enables or disables a control hosted in a layout.
        /// </summary>
        public static void SetLayoutControlItemEnabledState(LayoutControl layout, Control control, bool enabled)
        {
            if (layout != null && control != null)
            {
                control.Enabled = enabled;
            }
        }

        /// <summary>
        /// Shows or hides the layout item that hosts a control, so the layout closes the gap; the layout is redrawn unless told otherwise.
        /// </summary>
        public static void SetLayoutControlItemVisibilityState(LayoutControl layout, Control control, bool visible, bool refreshLayout = true)
        {
            LayoutControlItem item = layout?.GetItemByControl(control);
            if (item == null)
            {
                return;
            }

            item.Visibility = visible ? LayoutVisibility.Always : LayoutVisibility.Never;

            if (refreshLayout)
            {
                layout.Refresh();
            }
        }

        public static void ShowInformationMessage(string message, IWin32Window owner)
        {
            XtraMessageBox.Show(owner, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
