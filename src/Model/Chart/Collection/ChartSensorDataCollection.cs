/*
 * Observable list holding ChartGeneralData items whose changes notify any bound views.
 */
using MelneZo.QuickCPU.Model.Chart;
using System.Collections.ObjectModel;

namespace MelneZo.QuickCPU.Model.Chart.Collection
{
    internal class ChartSensorDataCollection : ObservableCollection<ChartGeneralData>
    {
    }
}
