/*
 * Observable list of ChartHybridCoreData whose changes notify any bound views.
 */
using System.Collections.ObjectModel;

namespace MelneZo.QuickCPU.Model.Chart.Collection
{
    internal class ChartHybridCoreDataCollection : ObservableCollection<ChartHybridCoreData>
    {
    }
}
