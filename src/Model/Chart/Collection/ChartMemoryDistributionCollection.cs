/*
 * Observable list of ChartMemoryDistributionData whose changes notify any bound views.
 */
using System.Collections.ObjectModel;

namespace MelneZo.QuickCPU.Model.Chart.Collection
{
    public class ChartMemoryDistributionCollection : ObservableCollection<ChartMemoryDistributionData>
    {
    }
}
