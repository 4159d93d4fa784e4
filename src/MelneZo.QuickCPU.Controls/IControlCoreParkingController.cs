using MelneZo.QuickCPU.Model.Chart;
using Processor.Management.Model.Sensors;
using System.Collections.Generic;

namespace MelneZo.QuickCPU.Controls
{
    /// <summary>
    /// What the processor page and the main window use of the core parking view: its data feed, chart and grid state.
    /// </summary>
    internal interface IControlCoreParkingController
    {
        List<ISensor> CoreParkingDistributionDataSource { set; }

        string Palette { set; }

        int SelectedTimeRange { get; set; }

        string Title { set; }

        int SplitterLocationPositionY { get; }

        void ClearDataSource();

        void SetData(ChartCoreParkingData chartData);

        void SetTimeRangeTextForAverageGridColumn(int minutes);

        void SetSplitterLocationPositionY();

        void ShowGridLoadingPanel(bool showPanel);

        void ResetRowFocus();
    }
}
