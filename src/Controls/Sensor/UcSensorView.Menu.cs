using DevExpress.XtraGrid.Views.Grid;

namespace MelneZo.QuickCPU.Controls.Sensor
{
    public partial class UcSensorView
    {
        // The sensor grid is read-only: only the column header menu (sorting, conditional formatting) is offered.
        private void gridViewSensorData_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType != GridMenuType.Column)
            {
                e.Allow = false;
            }
        }
    }
}
