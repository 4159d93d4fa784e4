/*
 * Observable list of ChartMemoryCategoryDistributionData whose changes notify any bound views.
 */
using System.Collections.ObjectModel;

namespace MelneZo.QuickCPU.Model.Chart.Collection
{
    public class ChartMemoryCategoryDistributionCollection : ObservableCollection<ChartMemoryCategoryDistributionData>
    {
    }
}
