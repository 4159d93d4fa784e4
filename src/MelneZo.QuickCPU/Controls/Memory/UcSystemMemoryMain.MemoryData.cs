/*
 * Polls system memory figures and shows them as tiles, labels, a live time-series chart and
 * distribution charts, and reads per-slot module details from SMBIOS. QuerySystemMemory is the
 * periodic entry point. It fetches the general and memory-list snapshots and fans them out to the
 * tile, label and chart helpers. Each sample is appended to rolling collections that act as the
 * chart's data source, and the window length comes from InitializeRealTimeChartTimeRange.
 * ProcessChartData and the scroll and zoom handlers share _mainChartManualZoom and
 * _mainChartTimeRange, which decide whether the visible X range follows the present or stays where
 * the user left it.
 */
using MelneZo.QuickCPU.Model.Chart;
using MelneZo.QuickCPU.Model;
using DevExpress.LookAndFeel;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using Processor.Management.Memory.Model;
using Processor.Management.Memory.Service;
using Processor.Management.Memory.Service.Message;
using Processor.Management.Model.Sensors;
using Processor.Management.SystemResources.Bios;
using Processor.Management.SystemResources.Bios.Model;
using Processor.Management.SystemResources.Bios.Service;
using System;
using System.Linq;
using System.ServiceProcess;
using System.Timers;
using System.Windows.Forms;

namespace MelneZo.QuickCPU.Controls.Memory
{
    public partial class UcSystemMemoryMain : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Accepts the stored range only when it lies in (0, _realTimeChartTimeRangeMax]. A null
        /// setting fails the lifted comparison and lands in the else branch, as does 0 or a value
        /// above the maximum. That branch writes the default back into the settings and uses it, so
        /// an invalid value is corrected rather than reused on the next start.
        /// </summary>
        private void InitializeRealTimeChartTimeRange()
        {
            if (_appSettingManager.RealTimeChartRangeInMinutes > 0 &&
                _appSettingManager
                    .RealTimeChartRangeInMinutes <=
                _realTimeChartTimeRangeMax)
            {
                if (_appSettingManager
                        .RealTimeChartRangeInMinutes !=
                    _chartSelectedTimeRange)
                {
                    _chartSelectedTimeRange = _appSettingManager.RealTimeChartRangeInMinutes.Value;
                }
            }
            else
            {
                _appSettingManager.RealTimeChartRangeInMinutes = _realTimeChartTimeRangeDefault;
                _chartSelectedTimeRange = _realTimeChartTimeRangeDefault;
            }
        }

        internal void ProcessChartData()
        {
            if (chartSensorValue.Diagram != null)
            {
                SwiftPlotDiagram diag = (SwiftPlotDiagram)chartSensorValue.Diagram;

                // The whole range is moved forward on every call, even under manual zoom, so
                // scrolling can reach the newest samples. With a 10-minute selection at 12:00 it
                // spans 11:50 to 12:00.
                diag.AxisX.WholeRange.SetMinMaxValues(DateTime.Now.AddMinutes(-_chartSelectedTimeRange), DateTime.Now);

                // The early return leaves the visual range untouched while the user has zoomed or
                // scrolled away from the live edge. It is re-armed only by
                // chartSensorValue_Scroll.
                if (_mainChartManualZoom)
                {
                    return;
                }
                {
                    // TimeSpan.MinValue means no scroll width has been recorded yet, so a
                    // one-minute window is used. Otherwise the last width the user scrolled to is
                    // kept and re-anchored at now, so a 3-minute view keeps showing the latest 3
                    // minutes.
                    if (_mainChartTimeRange != TimeSpan.MinValue)
                    {
                        diag.AxisX.VisualRange.SetMinMaxValues(
                            DateTime.Now.AddSeconds(-1 * _mainChartTimeRange.TotalSeconds),
                            DateTime.Now);
                    }
                    else
                    {
                        diag.AxisX.VisualRange.SetMinMaxValues(DateTime.Now.AddMinutes(-1), DateTime.Now);
                    }
                }
            }
        }

        /// <summary>
        /// Records the width of the new visible range for ProcessChartData and decides whether to
        /// keep auto-following. The diagram is cast without a null check, so the event is expected
        /// only once the chart has its SwiftPlotDiagram.
        /// </summary>
        private void chartSensorValue_Scroll(object sender, ChartScrollEventArgs e)
        {
            SwiftPlotDiagram diag = (SwiftPlotDiagram)chartSensorValue.Diagram;
            DateTime diagramVisualRangeMinValue = (DateTime)e.NewXRange.MinValue;
            DateTime diagramVisualRangeMaxValue = (DateTime)e.NewXRange.MaxValue;

            _mainChartTimeRange = diagramVisualRangeMaxValue - diagramVisualRangeMinValue;

            DateTime diagramWholeRangeMinValue = (DateTime)diag.AxisX.WholeRange.MinValue;
            DateTime diagramWholeRangeMaxValue = (DateTime)diag.AxisX.WholeRange.MaxValue;

            // A view within 1 second of the whole range's start, or whose end is within 1 second
            // of the whole range's end, counts as following. Only a view pulled away from both
            // edges stays manual. With a whole range of 10:00–10:05, a view of 10:03–10:04 ends 60
            // s early and sets the flag, while 10:04–10:05 clears it.
            if (Math.Abs(diagramVisualRangeMinValue
                    .Subtract(diagramWholeRangeMinValue).TotalSeconds) <= 1)
            {
                _mainChartManualZoom = false;
            }
            else if (Math.Abs(diagramVisualRangeMaxValue
                    .Subtract(diagramWholeRangeMaxValue).TotalSeconds) > 1)
            {
                _mainChartManualZoom = true;
            }
            else
            {
                _mainChartManualZoom = false;
            }
        }

        /// <summary>
        /// Any zoom stops auto-following immediately; only a later scroll back to an edge can
        /// resume it.
        /// </summary>
        private void chartSensorValue_Zoom(object sender, ChartZoomEventArgs e)
        {
            _mainChartManualZoom = true;
        }

        /// <summary>
        /// Rebinds the chart to one of the rolling collections and relabels its series for the
        /// chosen memory kind. A null collection is ignored and leaves the previous data source and
        /// _selectedChart in place. Failures are logged and shown rather than rethrown.
        /// </summary>
        internal void SetChartDataSource(SensorValueCollection dataSourceCollection,
            SystemMemoryChartType chartType)
        {
            try
            {
                if (dataSourceCollection != null)
                {
                    string chartValueFormatString =
                        _appControlService.GetChartValueFormatStringBySensorType(SensorType.SystemMemoryInformation);

                    // The doubled braces escape string.Format, so the result is "{A} <name>" and
                    // {A} is left for the chart to fill in per point.
                    SetLegendTextPattern(string.Format("{{A}} {0}",
                        GetChartLeggendTextForSensor(chartType)));
                    SetCrossHairTextPattern(GetChartLeggendTextForSensor(chartType), chartValueFormatString);

                    chartSensorValue.DataSource = dataSourceCollection;
                    _selectedChart = chartType;
                }
            }
            catch (Exception exs)
            {
                _logger.Error("UC_SYSTEM_MEMORY_MAIN: SET_CHART_DATASOURCE_FAILURE", exs);
                ShowException(exs, "UC_SYSTEM_MEMORY_MAIN: SET_CHART_DATASOURCE_FAILURE");
            }
        }

        /// <summary>
        /// Maps a chart type to its localized series name. Types with no case of their own fall to
        /// the default and get the committed-memory name.
        /// </summary>
        private string GetChartLeggendTextForSensor(SystemMemoryChartType chartType)
        {
            string sensorLengendText = "Committed";
            switch (chartType)
            {
                default:
                    sensorLengendText = Resources
                        .UC_SYSTEM_MEMORY_MAIN_COMMITED_MEMORY_CHART_SERIES_NAME;
                    break;
                case SystemMemoryChartType.Available:
                    sensorLengendText = Resources
                        .UC_SYSTEM_MEMORY_MAIN_AVAILABLE_MEMORY_CHART_SERIES_NAME;
                    break;
                case SystemMemoryChartType.InUse:
                    sensorLengendText =
                        Resources.UC_SYSTEM_MEMORY_MAIN_INUSE_MEMORY_CHART_SERIES_NAME;
                    break;
                case SystemMemoryChartType.Committed:
                    sensorLengendText = Resources
                        .UC_SYSTEM_MEMORY_MAIN_COMMITED_MEMORY_CHART_SERIES_NAME;
                    break;
                case SystemMemoryChartType.Uncommitted:
                    sensorLengendText = Resources
                        .UC_SYSTEM_MEMORY_MAIN_UNCOMMITED_MEMORY_CHART_SERIES_NAME;
                    break;
                case SystemMemoryChartType.Cached:
                    sensorLengendText =
                        Resources.UC_SYSTEM_MEMORY_MAIN_CACHED_MEMORY_CHART_SERIES_NAME;
                    break;
            }

            return sensorLengendText;
        }


        /// <summary>
        /// Sets the legend pattern of the series named "SENSOR_VALUE_SERIES". It does nothing if
        /// the chart, its diagram, its series collection or that series is missing.
        /// </summary>
        public void SetLegendTextPattern(string legendTextPattern)
        {
            if ((chartSensorValue != null) &&
                (chartSensorValue.Diagram != null) &&
                (chartSensorValue.Series != null))
            {
                DevExpress.XtraCharts.Series sensorValueSeries = chartSensorValue.Series["SENSOR_VALUE_SERIES"];

                if (sensorValueSeries != null)
                {
                    sensorValueSeries.LegendTextPattern = legendTextPattern;
                }
            }
        }

        /// <summary>
        /// Builds the crosshair label as "&lt;name&gt;: &lt;value pattern&gt;". It is applied only
        /// when both arguments are non-null and the diagram's Y-axis label and the named series
        /// both exist, so any missing piece leaves the old pattern.
        /// </summary>
        public void SetCrossHairTextPattern(string sensorFriendlyName, string textPattern)
        {
            if (sensorFriendlyName != null &&
                textPattern != null &&
                (chartSensorValue != null) &&
                (chartSensorValue.Diagram != null) &&
                (chartSensorValue.Series != null))
            {
                AxisLabel2D axisLabel = ((SwiftPlotDiagram)chartSensorValue.Diagram).AxisY.Label;
                DevExpress.XtraCharts.Series sensorValueSeries = chartSensorValue.Series["SENSOR_VALUE_SERIES"];

                if ((axisLabel != null) &&
                    (sensorValueSeries != null))
                {
                    sensorValueSeries.CrosshairLabelPattern = string.Format("{0}: {1}", sensorFriendlyName,
                        textPattern);
                }
            }
        }

        /// <summary>
        /// Keeps a sliding window of samples no older than _chartSelectedTimeRange minutes. Entries
        /// are always appended with the current time, so index 0 holds the oldest. An empty
        /// collection takes the first branch because its reference time is now.
        /// </summary>
        private void AddValueToChartDataSourceCollection(SensorValueCollection collection, double value)
        {
            DateTime sensorValueTimestamp = DateTime.Now;
            DateTime nowTimestamp = DateTime.Now;

            if (collection.Count > 0)
            {
                sensorValueTimestamp = collection[0].TimeStamp;
            }

            // The two conditions are complements, so exactly one branch runs. Once the oldest
            // sample is at or past the cutoff, one sample is dropped for each one added and the
            // count stays level. With a 5-minute range, oldest 10:00:00 and now 10:05:01, the
            // cutoff is 10:00:01 and the oldest is removed.
            if (sensorValueTimestamp > nowTimestamp.AddMinutes(-_chartSelectedTimeRange))
            {
                //keep adding new sensor data to collection within selected time range untill timestamp of first value in collection 
                //is still within selected time range.     
                collection.Add(new SensorValue((float)value, value,
                    nowTimestamp));
            }
            else if (sensorValueTimestamp <= nowTimestamp.AddMinutes(-_chartSelectedTimeRange))
            {
                //remove old sensor values from the collection and keep storing new values within selected time range.
                collection.RemoveAt(0);
                collection.Add(new SensorValue((float)value, value,
                    nowTimestamp));
            }
        }

        /// <summary>
        /// Works out installed memory for the header and the pie-chart title. The secondary service
        /// query is used when the primary one yields 0. The commit limit is stored only from a
        /// successful snapshot, so it otherwise keeps its prior value.
        /// </summary>
        private void InitializeInstalledMemory()
        {
            _installedMemoryBytes = _systemMemoryService.GetPhysicallyInstalledSystemMemory();

            if (_installedMemoryBytes <= 0)
            {
                _installedMemoryBytes = _systemMemoryService.TryGetPhysicallyInstalledSystemMemoryFromAvailable();
            }

            GetSystemMemoryResponse response = _systemMemoryService.GetSystemMemory();

            if (response.Success)
            {
                if (response.Memory != null)
                {
                    _commitLimitMemoryBytes = response.Memory.CommitedLimit;

                    MemSizeSuffix(response.Memory.CommitedLimit, 2);
                }
            }

            // If both queries return 0, MemSizeSuffix yields the unknown-size string and the
            // header shows that in place of a size.
            string installedMemorySuffix = MemSizeSuffix(_installedMemoryBytes, 2);

            SetControlHeaderTittle(string.Format("Installed Memory {0}",
                installedMemorySuffix));
        }

        private void SetControlHeaderTittle(string tittle)
        {
            if (tittle != null)
            {
                lblInstalledMemoryHeader.Text = tittle;
            }
        }

        private void SetSubTittleForMemoryMainChart(string tittle)
        {
        }

        /// <summary>
        /// Failed or empty responses are reduced to null, so each helper skips the parts it cannot
        /// fill and still updates the rest. The tile and label helpers run on every call. The
        /// heavier distribution charts run only when the counter is 0.
        /// </summary>
        internal void QuerySystemMemory()
        {
            try
            {
                GetSystemMemoryResponse systemMemoryResponse = _systemMemoryService.GetSystemMemory();
                GetMemoryListInformationResponse memoryListInfoResponse = _systemMemoryService.GetMemoryListInformation();

                SystemMemory systemMemory = null;
                MemoryListInformation memoryList = null;

                if (systemMemoryResponse.Success && systemMemoryResponse.Memory != null)
                {
                    systemMemory = systemMemoryResponse.Memory;
                }

                if (memoryListInfoResponse.Success && memoryListInfoResponse.MemoryListInformation != null)
                {
                    memoryList = memoryListInfoResponse.MemoryListInformation;
                }

                InitializeTileItemsMemoryData(systemMemory, memoryList);
                InitializeLabelsForMemoryGeneralData(systemMemory);
                InitializeLabelsForMemoryListData(memoryList);

                if (_memoryDistributionRefreshCounter == 0)
                {
                    InitializMemoryDistributionCharts(systemMemory, memoryList);
                }

                // The counter cycles through 0 to _memoryDistributionRefreshRate - 1. With a rate
                // of 5 the charts rebuild on the 1st, 6th, 11th call and so on. An exception
                // earlier in the try leaves the counter unchanged and sets _memoryQueryException.
                _memoryDistributionRefreshCounter += 1;
                _memoryDistributionRefreshCounter %= _memoryDistributionRefreshRate;
            }
            catch (Exception exs)
            {
                _memoryQueryException = true;

                _logger.Error("DIALOG_MAIN: UPDATE_SYSTEM_MEMORY", exs);
                ShowException(exs, "DIALOG_MAIN: UPDATE_SYSTEM_MEMORY");
            }
        }


        /// <summary>
        /// Picks the title from whichever of installed memory and commit limit are known. With 16
        /// GiB installed and a 24 GiB limit, it reads "&lt;16 GiB text&gt; (&lt;24 GiB text&gt;
        /// limit)". With neither known, it is emptied.
        /// </summary>
        private void InitializePieChartHeader()
        {
            try
            {
                if (_installedMemoryBytes > 0 && _commitLimitMemoryBytes > 0)
                {
                    ucMemoryView.Title = string.Format("{0} ({1} limit)",
                        _systemMemoryService.MemSizeSuffix(_installedMemoryBytes, 2),
                        _systemMemoryService.MemSizeSuffix(_commitLimitMemoryBytes, 2));
                }
                else if (_installedMemoryBytes > 0)
                {
                    ucMemoryView.Title = string.Format("{0}",
                        _systemMemoryService.MemSizeSuffix(_installedMemoryBytes, 2));
                }
                else if (_commitLimitMemoryBytes > 0)
                {
                    ucMemoryView.Title = string.Format("limit {0}",
                        _systemMemoryService.MemSizeSuffix(_commitLimitMemoryBytes, 2));
                }
                else
                {
                    ucMemoryView.Title = string.Empty;
                }
            }
            catch (Exception exs)
            {
                _logger.Error("DIALOG_MAIN: INIT_PIECHART_HEADER", exs);
            }
        }


        /// <summary>
        /// Rebuilds three chart sources from one snapshot: the standby-priority shares, the
        /// two-ring pie in ucMemoryView, and the physical/virtual category bars. Values for a null
        /// snapshot stay 0, so the charts still redraw with zeros.
        /// </summary>
        private void InitializMemoryDistributionCharts(SystemMemory systemMemory, MemoryListInformation memoryList)
        {
            ulong memoryTotal = 0;

            double memoryTotalAsGB = 0;
            double memoryAvailableAsGB = 0;
            double memoryUsedAsGB = 0;
            double memoryCacheAsGB = 0;
            double memoryCommitedLimitAsGB = 0;
            double memoryUncommitedAsGB = 0;
            double memoryCommitedAsGB = 0;
            double memoryCachedAsGB = 0;

            double availableMemoryPercent = 0;
            double commitedMemoryPercent = 0;
            double inUseMemoryPercent = 0;

            if (memoryList != null)
            {
                // Cleared first so that the collection holds exactly one entry for each standby
                // priority 0 through 7, each entry's share of the whole standby list.
                _chartMemoryStandbyCollection.Clear();
                _chartMemoryStandbyCollection.Add(new ChartMemoryStandbyPriority(0,
                    GetStandbyPriorityPercent(memoryList.StandByPriority0, memoryList.StandBy)));
                _chartMemoryStandbyCollection.Add(new ChartMemoryStandbyPriority(1,
                    GetStandbyPriorityPercent(memoryList.StandByPriority1, memoryList.StandBy)));
                _chartMemoryStandbyCollection.Add(new ChartMemoryStandbyPriority(2,
                    GetStandbyPriorityPercent(memoryList.StandByPriority2, memoryList.StandBy)));
                _chartMemoryStandbyCollection.Add(new ChartMemoryStandbyPriority(3,
                    GetStandbyPriorityPercent(memoryList.StandByPriority3, memoryList.StandBy)));
                _chartMemoryStandbyCollection.Add(new ChartMemoryStandbyPriority(4,
                    GetStandbyPriorityPercent(memoryList.StandByPriority4, memoryList.StandBy)));
                _chartMemoryStandbyCollection.Add(new ChartMemoryStandbyPriority(5,
                    GetStandbyPriorityPercent(memoryList.StandByPriority5, memoryList.StandBy)));
                _chartMemoryStandbyCollection.Add(new ChartMemoryStandbyPriority(6,
                    GetStandbyPriorityPercent(memoryList.StandByPriority6, memoryList.StandBy)));
                _chartMemoryStandbyCollection.Add(new ChartMemoryStandbyPriority(7,
                    GetStandbyPriorityPercent(memoryList.StandByPriority7, memoryList.StandBy)));

                // Cached memory here is standby plus modified pages, the same sum used for the
                // cached tile and series.
                memoryCachedAsGB = ConvertToGB(memoryList.StandBy + memoryList.Modified);
            }

            if (systemMemory != null)
            {
                memoryTotal = systemMemory.TotalMemory;

                // TotalMemory is unsigned, so this catches only 0; installed memory is then used
                // so that the percentages divide by a real total.
                if (memoryTotal <= 0)
                {
                    memoryTotal = _installedMemoryBytes;
                }

                memoryTotalAsGB = ConvertToGB(memoryTotal);
                memoryAvailableAsGB = ConvertToGB(systemMemory.AvailableMemory);
                memoryUsedAsGB = ConvertToGB(systemMemory.UsedMemory);
                memoryCacheAsGB = ConvertToGB(systemMemory.SystemCache);
                memoryCommitedLimitAsGB = ConvertToGB(systemMemory.CommitedLimit);
                memoryUncommitedAsGB = ConvertToGB(systemMemory.CommitedLimit - systemMemory.CommitedPages);
                memoryCommitedAsGB = ConvertToGB(systemMemory.CommitedPages);

                availableMemoryPercent = GetAvailableMemoryPercent(systemMemory.AvailableMemory,
                    memoryTotal);
                commitedMemoryPercent =
                    GetCommitedMemoryPercent(systemMemory.CommitedPages, systemMemory.CommitedLimit);
                inUseMemoryPercent = GetInUseMemoryPercent(systemMemory.UsedMemory, memoryTotal);
            }

            ucMemoryView.ClearDataSource();

            // Each pie entry pairs a physical share with a commit share. Available is paired with
            // uncommitted, computed as 100 minus committed, so the two commit slices sum to 100.
            // If committed is 37.5, uncommitted is 62.5.
            ChartMemoryDistributionData availableMemoryData = new ChartMemoryDistributionData(
                ChartMemoryType.Available, availableMemoryPercent, ChartMemoryType.Uncommitted,
                Math.Round(100 - commitedMemoryPercent, 2));
            ChartMemoryDistributionData usedMemoryData = new ChartMemoryDistributionData(
                ChartMemoryType.InUse, inUseMemoryPercent, ChartMemoryType.Committed,
                commitedMemoryPercent);

            ucMemoryView.SetData(availableMemoryData);
            ucMemoryView.SetData(usedMemoryData);
            _chartMemoryCategoryDistributionCollection.Clear();
            ChartMemoryCategoryDistributionData physicalMemoryData = new ChartMemoryCategoryDistributionData(
                MemoryCategory.Physical,
                memoryTotalAsGB, memoryAvailableAsGB, memoryUsedAsGB, memoryCacheAsGB);

            ChartMemoryCategoryDistributionData virtualMemoryData = new ChartMemoryCategoryDistributionData(
                MemoryCategory.Virtual,
                memoryCommitedLimitAsGB, memoryUncommitedAsGB, memoryCommitedAsGB, memoryCachedAsGB);

            _chartMemoryCategoryDistributionCollection.Add(physicalMemoryData);
            _chartMemoryCategoryDistributionCollection.Add(virtualMemoryData);

            // Runs last because the title depends on the byte totals from
            // InitializeInstalledMemory, not on this snapshot.
            InitializePieChartHeader();
        }

        /// <summary>
        /// Feeds one sample into each rolling chart collection and formats the tile texts.
        /// Committed, uncommitted and cached percentages are taken against the commit limit, while
        /// available and in-use percentages are taken against physical total.
        /// </summary>
        private void InitializeTileItemsMemoryData(SystemMemory systemMemory, MemoryListInformation memoryList)
        {
            if (systemMemory != null)
            {
                ulong memoryTotal = systemMemory.TotalMemory > 0 ? systemMemory.TotalMemory : _installedMemoryBytes;

                double availableMemoryPercent = GetAvailableMemoryPercent(
                    systemMemory.AvailableMemory, memoryTotal);

                double inUseMemoryPercent = GetInUseMemoryPercent(systemMemory.UsedMemory, memoryTotal);

                double commitedMemoryPercent = GetMemoryPercentOfCommittedLimit(systemMemory.CommitedPages,
                    systemMemory.CommitedLimit);

                double uncommitedMemoryPercent = GetMemoryPercentOfCommittedLimit(
                    systemMemory.CommitedLimit - systemMemory.CommitedPages,
                    systemMemory.CommitedLimit);


                // All chart-collection writes happen under _syncChartDataSourceCollection, so they
                // are serialized with any other code that locks the same object.
                lock (_syncChartDataSourceCollection)
                {
                    AddValueToChartDataSourceCollection(_collectionMemoryAvailable,
                        ConvertToGB(systemMemory.AvailableMemory));

                    AddValueToChartDataSourceCollection(_collectionMemoryInUse,
                        ConvertToGB(systemMemory.UsedMemory));

                    AddValueToChartDataSourceCollection(_collectionMemoryCommitted,
                        ConvertToGB(systemMemory.CommitedPages));

                    AddValueToChartDataSourceCollection(_collectionMemoryUncommitted,
                        ConvertToGB(systemMemory.CommitedLimit - systemMemory.CommitedPages));
                }

                TileAvailableMemoryValue = MemSizeSuffix(systemMemory.AvailableMemory, 2);
                // Uses default double formatting, so 25.5 shows as "25.5%" and 25 as "25%".
                TileAvailableMemoryPercentage =
                    string.Format("{0}%", availableMemoryPercent);

                TileInUseMemoryValue = MemSizeSuffix(systemMemory.UsedMemory, 2);
                TileInUseMemoryPercentage =
                    string.Format("{0}%", inUseMemoryPercent);

                TileCommittedMemoryValue = MemSizeSuffix(systemMemory.CommitedPages, 2);
                TileCommittedMemoryPercentage =
                    string.Format("{0}%", commitedMemoryPercent);

                // Uncommitted size is shown with one decimal place, unlike the other tiles, which
                // use two.
                TileUncommittedMemoryValue =
                    MemSizeSuffix(systemMemory.CommitedLimit - systemMemory.CommitedPages, 1);
                TileUncommittedMemoryPercentage =
                    string.Format("{0}%", uncommitedMemoryPercent);

                // The cached tile and series update only when the memory-list query succeeded, so
                // that series can gain fewer samples than the others.
                if (memoryList != null)
                {
                    double cachedMemoryPercent = GetMemoryPercentOfCommittedLimit(
                        memoryList.StandBy + memoryList.Modified, systemMemory.CommitedLimit);

                    TileCachedMemoryValue = MemSizeSuffix(memoryList.StandBy + memoryList.Modified, 2);
                    TileCachedMemoryPercentage =
                        string.Format("{0}%", cachedMemoryPercent);

                    lock (_syncChartDataSourceCollection)
                    {
                        AddValueToChartDataSourceCollection(_collectionMemoryCached,
                            ConvertToGB(memoryList.StandBy + memoryList.Modified));
                    }
                }
            }
        }

        /// <summary>
        /// Fills the detail labels from the general snapshot. Any field that reads 0 shows the
        /// unknown-size string through MemSizeSuffix.
        /// </summary>
        private void InitializeLabelsForMemoryGeneralData(SystemMemory systemMemory)
        {
            if (systemMemory != null)
            {
                lblPhysAvailable.Text = MemSizeSuffix(systemMemory.AvailableMemory, 2);
                lblPhysTotal.Text = MemSizeSuffix(systemMemory.TotalMemory, 2);
                lblPhysUsed.Text = MemSizeSuffix(systemMemory.UsedMemory, 2);
                lblPhysReserved.Text = MemSizeSuffix(systemMemory.ReservedMemory, 2);
                lblPhysCache.Text = MemSizeSuffix(systemMemory.SystemCache, 2);
                lblPhysKernel.Text = MemSizeSuffix(systemMemory.SystemCode, 2);
                lblPhysDriver.Text = MemSizeSuffix(systemMemory.SystemDriver, 2);

                lblCommitedAll.Text = MemSizeSuffix(systemMemory.CommitedPages, 2);
                lblCommitedLimit.Text = MemSizeSuffix(systemMemory.CommitedLimit, 2);
                lblCommitedPeak.Text = MemSizeSuffix(systemMemory.CommitedPeak, 2);
                lblCommitedShared.Text = MemSizeSuffix(systemMemory.CommitedShared, 2);

                lblPagedPool.Text = MemSizeSuffix(systemMemory.PagedPoolVirtualSize, 2);
                lblNonPagedPool.Text = MemSizeSuffix(systemMemory.NonPagedPoolUsage, 2);
            }
        }

        /// <summary>
        /// Fills the list and standby-priority labels. A null list leaves the previous texts on
        /// screen.
        /// </summary>
        private void InitializeLabelsForMemoryListData(MemoryListInformation memoryList)
        {
            if (memoryList != null)
            {
                lblMemListFree.Text = MemSizeSuffix(memoryList.Free, 2);
                lblMemListZeroed.Text = MemSizeSuffix(memoryList.Zeroed, 2);
                lblMemListStandby.Text = MemSizeSuffix(memoryList.StandBy, 2);
                lblMemListModified.Text = MemSizeSuffix(memoryList.Modified, 2);
                lblMemListModifiedNW.Text = MemSizeSuffix(memoryList.ModifiedNW, 2);
                lblMemListModifiedPF.Text = MemSizeSuffix(memoryList.ModifiedPageFile, 2);

                lblStandbyPriority0.Text = MemSizeSuffix(memoryList.StandByPriority0, 2);
                lblStandbyPriority1.Text = MemSizeSuffix(memoryList.StandByPriority1, 2);
                lblStandbyPriority2.Text = MemSizeSuffix(memoryList.StandByPriority2, 2);
                lblStandbyPriority3.Text = MemSizeSuffix(memoryList.StandByPriority3, 2);
                lblStandbyPriority4.Text = MemSizeSuffix(memoryList.StandByPriority4, 2);
                lblStandbyPriority5.Text = MemSizeSuffix(memoryList.StandByPriority5, 2);
                lblStandbyPriority6.Text = MemSizeSuffix(memoryList.StandByPriority6, 2);
                lblStandbyPriority7.Text = MemSizeSuffix(memoryList.StandByPriority7, 2);
            }
        }

        /// <summary>
        /// Adds one "DIMM n" item per SMBIOS memory device, numbered from 1. Items are appended
        /// without clearing, so calling this twice duplicates them. It preselects the first slot
        /// with a detected module, or slot 0 if none is found, and shows that slot's details.
        /// </summary>
        private void InitializeMemoryDimmData()
        {
            try
            {
                SmBiosService smbios = new SmBiosService();

                if (smbios.MemoryDevices != null && smbios.MemoryDevices.Length > 0)
                {
                    int firstFilledDimmIndex = -1;
                    for (int i = 0; i < smbios.MemoryDevices.Length; i++)
                    {
                        comboMemorySelection.Properties.Items.Add(string.Format("DIMM {0}", (i + 1).ToString()));

                        if (DimmModuleDetected(smbios.MemoryDevices[i]) && firstFilledDimmIndex == -1)
                        {
                            firstFilledDimmIndex = i;
                        }
                    }

                    if (firstFilledDimmIndex == -1)
                    {
                        firstFilledDimmIndex = 0;
                    }

                    comboMemorySelection.SelectedIndex = firstFilledDimmIndex;
                    PopulateDimmData(firstFilledDimmIndex);
                }
                else
                {
                    _logger.Error(
                        "UC_MEM_DATA: INIT_MEMORY_DIMM_FAILURE, COULD_NOT_OPEN_SMBIOS");
                }
            }
            catch (Exception exs)
            {
                _logger.Error("UC_MEM_DATA: INIT_MEMORY_DIMM_FAILURE", exs);
            }
        }

        /// <summary>
        /// A slot counts as filled when its memory type is known, meaning it is neither Undefined
        /// nor Unknown. A null entry counts as empty.
        /// </summary>
        private bool DimmModuleDetected(MemoryInformation dimmInformation)
        {
            if (dimmInformation != null)
            {
                if (dimmInformation.MemoryTypeData != Processor.Management.SystemResources.Bios.Memory.MemoryType.Undefined &&
                    dimmInformation.MemoryTypeData != Processor.Management.SystemResources.Bios.Memory.MemoryType.Unknown)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Creates a fresh SmBiosService and reads the slot by index. Out-of-range indexes are
        /// logged instead of shown. Any exception is logged and leaves the labels unchanged.
        /// </summary>
        private void PopulateDimmData(int dimmIndex)
        {
            try
            {
                SmBiosService smbios = new SmBiosService();

                if (smbios.MemoryDevices != null && smbios.MemoryDevices.Length > 0)
                {
                    if (smbios.MemoryDevices.Length > dimmIndex)
                    {
                        MemoryInformation dimmInformation = smbios.MemoryDevices[dimmIndex];

                        if (dimmInformation != null)
                        {
                            // Size prefers the SMBIOS text unless it is the unknown-size string.
                            // The next choice is the megabyte count, so 8192 becomes "8192MiB",
                            // and otherwise the label is left blank.
                            string moduleSize = string.Empty;
                            if (dimmInformation.SizeString != null &&
                                dimmInformation.SizeString != Resources.STRING_UNKNOWN)
                            {
                                moduleSize = dimmInformation.SizeString;
                            }
                            else if (dimmInformation.SizeInMb > 0)
                            {
                                moduleSize = string.Format("{0}MiB", dimmInformation.SizeInMb.ToString());
                            }
                            else
                            {
                                moduleSize = string.Empty;
                            }

                            lblMemoryTypeVal.Text = dimmInformation.MemoryTypeData.ToString();
                            lblFormFactorVal.Text = dimmInformation.MemoryFormFactorData.ToString();
                            lblSizeVal.Text = moduleSize;

                            if (dimmInformation.PartNumber != null &&
                                dimmInformation.PartNumber != string.Empty)
                            {
                                lblPartNumberVal.Text = dimmInformation.PartNumber;
                            }
                            else
                            {
                                lblPartNumberVal.Text = Resources.UNKNOWN_PN;
                            }

                            if (dimmInformation.SerialNumber != null &&
                                dimmInformation.SerialNumber != string.Empty)
                            {
                                lblSerialNumberVal.Text = dimmInformation.SerialNumber;
                            }
                            else
                            {
                                lblSerialNumberVal.Text = Resources.UNKNOWN_PN;
                            }

                            // A rank of 0 is treated as not reported and shows the not-available
                            // text.
                            if (dimmInformation.MemoryRankValue == 0)
                            {
                                lblRankVal.Text = Resources.STRING_NOT_AVAILABLE;
                            }
                            else
                            {
                                lblRankVal.Text = dimmInformation.MemoryRankValue.ToString();
                            }
                        }
                    }
                    else
                    {
                        _logger.Error(string.Format(
                            "UC_MEM_DATA: POPULATE_MEMORY_DIMM_DATA_FAILURE, INVALID_DIMM_ARRAY_INDEX: {0}",
                            dimmIndex.ToString()));
                    }
                }
                else
                {
                    _logger.Error(
                        "UC_MEM_DATA: POPULATE_MEMORY_DIMM_DATA_FAILURE, COULD_NOT_OPEN_SMBIOS");
                }
            }
            catch (Exception exs)
            {
                _logger.Error("UC_MEM_DATA: POPULATE_MEMORY_DIMM_DATA_FAILURE", exs);
            }
        }

        /// <summary>
        /// Scales bytes to the largest 1024-based unit that keeps the number under 1000. Zero
        /// returns the unknown-size string before Math.Log, which would otherwise give negative
        /// infinity.
        /// </summary>
        private static string MemSizeSuffix(ulong value, int decimalPlaces = 1)
        {
            if (value == 0)
            {
                return Resources.STRING_UNKNOWN;
            }

            if (decimalPlaces < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(decimalPlaces));
            }

            // mag is floor(log base 1024 of value), and the shift divides by 1024^mag. For
            // 8,589,934,592 bytes, mag is 3 and adjustedSize is 8, giving "8.00" with
            // SizeSuffixes[3].
            var mag = (int)Math.Log(value, 1024);
            var adjustedSize = (decimal)value / (1L << (mag * 10));

            // A value that would round to 1000 or more moves up one unit. For 1,073,700,000 bytes,
            // mag 2 gives about 1023.96, which becomes about 0.99996 and is printed as "1.00" of
            // the next suffix.
            if (Math.Round(adjustedSize, decimalPlaces) >= 1000)
            {
                mag += 1;
                adjustedSize /= 1024;
            }

            return string.Format("{0:n" + decimalPlaces + "} {1}",
                adjustedSize, SizeSuffixes[mag]);
        }

        /// <summary>
        /// Divides by 1024^3 in decimal and rounds to two places, so 6,000,000,000 bytes gives
        /// 5.59.
        /// </summary>
        private double ConvertToGB(ulong value)
        {
            return Math.Round(decimal.ToDouble((decimal)value / 1024 / 1024 / 1024), 2);
        }
        
        /// <summary>
        /// Gives a priority's share of the whole standby list as a percentage rounded to two
        /// places. A zero standby list makes the double division produce NaN or infinity instead of
        /// throwing.
        /// </summary>
        private double GetStandbyPriorityPercent(ulong standbyPriorityBytes, ulong standbyListBytes)
        {
            return Math.Round((100 * standbyPriorityBytes) / (double)standbyListBytes, 2);
        }
        
        /// <summary>
        /// Both inputs are first truncated to whole MiB, then divided. For 4,294,967,296 available
        /// of 17,179,869,184 total, that is 4096 / 16384, giving 25. A total below 1 MiB gives a
        /// zero divisor and a non-finite result.
        /// </summary>
        private double GetAvailableMemoryPercent(ulong availableMemoryBytes, ulong totalMemoryBytes)
        {
            ulong availableInMb = availableMemoryBytes / 1024 / 1024;
            ulong totalInMb = totalMemoryBytes / 1024 / 1024;
            return Math.Round((100 * availableInMb) / (double)totalInMb, 2);
        }

        /// <summary>
        /// Same MiB-truncating ratio, applied to committed pages over the commit limit in the pie
        /// chart. 6144 MiB of 16384 MiB gives 37.5.
        /// </summary>
        private double GetCommitedMemoryPercent(ulong commitedMemoryBytes, ulong totalMemoryBytes)
        {
            ulong commitedInMb = commitedMemoryBytes / 1024 / 1024;
            ulong totalInMb = totalMemoryBytes / 1024 / 1024;
            return Math.Round((100 * commitedInMb) / (double)totalInMb, 2);
        }

        private double GetUncoommittedMemoryPercent(ulong uncommitedMemoryBytes, ulong totalMemoryBytes)
        {
            ulong uncommitedInMb = uncommitedMemoryBytes / 1024 / 1024;
            ulong totalInMb = totalMemoryBytes / 1024 / 1024;
            return Math.Round((100 * uncommitedInMb) / (double)totalInMb, 2);
        }

        /// <summary>
        /// Same MiB-truncating ratio against the commit limit, used by the tiles for committed,
        /// uncommitted and cached memory. 2048 MiB cached under an 8192 MiB limit gives 25.
        /// </summary>
        private double GetMemoryPercentOfCommittedLimit(ulong memoryBytes, ulong committLimit)
        {
            ulong memoryInMb = memoryBytes / 1024 / 1024;
            ulong committLimitInMb = committLimit / 1024 / 1024;
            return Math.Round((100 * memoryInMb) / (double)committLimitInMb, 2);
        }

        /// <summary>
        /// Same MiB-truncating ratio of used memory over physical total. 12288 of 16384 MiB gives
        /// 75.
        /// </summary>
        private double GetInUseMemoryPercent(ulong inUseMemoryBytes, ulong totalMemoryBytes)
        {
            ulong inUseInMb = inUseMemoryBytes / 1024 / 1024;
            ulong totalInMb = totalMemoryBytes / 1024 / 1024;
            return Math.Round((100 * inUseInMb) / (double)totalInMb, 2);
        }
    }
}
