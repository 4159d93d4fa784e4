using DevExpress.XtraTreeList;

namespace MelneZo.QuickCPU.Controls.Sensor
{
    public partial class UcSensorTreeAll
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
