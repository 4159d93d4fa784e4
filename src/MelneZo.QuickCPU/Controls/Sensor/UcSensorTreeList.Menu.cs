using DevExpress.XtraTreeList;

namespace MelneZo.QuickCPU.Controls.Sensor
{
    internal partial class UcSensorTreeList
    {
        // The sensor tree is read-only: only the column header menu (sorting, column sizes) is offered.
        private void treeListSensors_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType != TreeListMenuType.Column)
            {
                e.Allow = false;
            }
        }
    }
}
