using DevExpress.XtraGrid.Views.Grid;

namespace MelneZo.QuickCPU.Controls.Sensor
{
    internal partial class UcCoreParkingData
    {
        // The core grid is read-only: only the column header menu (sorting, conditional formatting) is offered.
        private void gridViewCoreData_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType != GridMenuType.Column)
            {
                e.Allow = false;
            }
        }
    }
}
