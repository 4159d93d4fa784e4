/*
 * Sets up and refreshes the tiles and charts of the processor view from the current CPU sensors.
 * The InitializeXxxTile methods run once, through InitializeTileControls, after a successful CPUID
 * response. They decide which tile elements stay, blank or hide, based on vendor, hybrid support
 * and sensor counts, and record that choice in the _is...Enabled/_is...Supported flags.
 * InvalidateRealTimeData then runs on every refresh and rewrites the values, and the Query methods
 * read those flags. The Tile... properties map each named slot to a fixed element index of its
 * tile, so both phases depend on the designer's element order.
 */
using MelneZo.QuickCPU.Controls.Chart;
using MelneZo.QuickCPU.Service;
using Processor.Management.Cpu;
using Processor.Management.Cpu.Intel.Platform;
using Processor.Management.Cpu.Service;
using Processor.Management.Cpu.Service.Message;
using Processor.Management.Model.Sensors;
using System;
using System.Linq;
using System.Windows.Forms;
using CommonType = MelneZo.CommonTypes;

namespace MelneZo.QuickCPU.Controls
{
    public partial class UcProcessorMain : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Checks the stored average window in three steps: it must have a value, be above zero and
        /// be no more than _sensorAverageTimeRangeMax. A value that passes is adopted only if it
        /// differs from the current window, so a repeated call with the same setting leaves _cpu
        /// untouched. Any other value, such as null, 0 or a negative number, is overwritten in the
        /// settings with _sensorAverageTimeRangeDefault, and that default is pushed to _cpu.
        /// </summary>
        internal void InitializeAverageTimeRangeForSensors()
        {
            if (_appSettingManager.SensorAverageValueTimeRangeInMinutes.HasValue && 
                _appSettingManager.SensorAverageValueTimeRangeInMinutes.Value > 0 &&
                _appSettingManager.SensorAverageValueTimeRangeInMinutes.Value <= _sensorAverageTimeRangeMax)
            {
                if (_appSettingManager.SensorAverageValueTimeRangeInMinutes.Value != _sensorAverageTimeRange)
                {
                    _sensorAverageTimeRange = _appSettingManager.SensorAverageValueTimeRangeInMinutes.Value;
                    // _cpu can still be null before the processor is detected, so only the local
                    // field and the setting are updated then; the chart titles below still use the
                    // new range.
                    if (_cpu != null)
                    {
                        _cpu.TimeRangeForAverageSensorValue = _sensorAverageTimeRange;
                    }
                }
            }
            else
            {
                _appSettingManager.SensorAverageValueTimeRangeInMinutes = _sensorAverageTimeRangeDefault;
                _sensorAverageTimeRange = _sensorAverageTimeRangeDefault;
                if (_cpu != null)
                {
                    _cpu.TimeRangeForAverageSensorValue = _sensorAverageTimeRange;
                }
            }
            // The title is built from a format string fetched by Strings.Get, filled with the
            // window in minutes, and shared by every distribution chart.
            var title = string.Format(SmartAssembly.StringsEncoding.Strings.Get(107299001), _sensorAverageTimeRange);
            chartCpuLoadDistributionUc.Title = title;
            chartCpuClockDistributionUc.Title = title;
            chartCpuHybridWorkloadDelegationUc.Title = title;
            // The temperature distribution chart gets the title only for Intel CPUs; with other
            // vendors, or while _cpu is null, it keeps whatever title it had.
            if (_cpu != null && _cpu.Vendor == CpuVendor.Intel)
            {
                chartCpuTemperatureDistributionUc.Title = title;
            }
        }

        /// <summary>
        /// Temperature tile slots: element 1 is the package reading, elements 2 and 3 the TjMax
        /// text and value, and elements 4 and 5 the distance-to-TjMax text and value. Element 0 is
        /// never touched in this file.
        /// </summary>
        internal string TileTemperaturePackageValue
        {
            get { return tileItemTemperature.Elements[1].Text; }
            set { tileItemTemperature.Elements[1].Text = value; }
        }
        internal string TileTemperatureTjMaxText
        {
            get { return tileItemTemperature.Elements[2].Text; }
            set { tileItemTemperature.Elements[2].Text = value; }
        }
        internal string TileTemperatureTjMaxValue
        {
            get { return tileItemTemperature.Elements[3].Text; }
            set { tileItemTemperature.Elements[3].Text = value; }
        }
        internal string TileTemperatureDistanceToTjMaxText
        {
            get { return tileItemTemperature.Elements[4].Text; }
            set { tileItemTemperature.Elements[4].Text = value; }
        }
        internal string TileTemperatureDistanceToTjMaxValue
        {
            get { return tileItemTemperature.Elements[5].Text; }
            set { tileItemTemperature.Elements[5].Text = value; }
        }

        /// <summary>
        /// Utilization tile slots follow the same layout as the clock and VID tiles: element 1 is
        /// the main value, 2 and 3 the upper extended text and value, and 4 and 5 the lower ones.
        /// </summary>
        internal string TileUtilizationPackageValue
        {
            get { return tileItemUtilization.Elements[1].Text; }
            set { tileItemUtilization.Elements[1].Text = value; }
        }
        internal string TileUtilizationExMaxText
        {
            get { return tileItemUtilization.Elements[2].Text; }
            set { tileItemUtilization.Elements[2].Text = value; }
        }
        internal string TileUtilizationExMaxValue
        {
            get { return tileItemUtilization.Elements[3].Text; }
            set { tileItemUtilization.Elements[3].Text = value; }
        }
        internal string TileUtilizationExMinText
        {
            get { return tileItemUtilization.Elements[4].Text; }
            set { tileItemUtilization.Elements[4].Text = value; }
        }
        internal string TileUtilizationExMinValue
        {
            get { return tileItemUtilization.Elements[5].Text; }
            set { tileItemUtilization.Elements[5].Text = value; }
        }

        internal string TileClockPackageValue
        {
            get { return tileItemClock.Elements[1].Text; }
            set { tileItemClock.Elements[1].Text = value; }
        }
        internal string TileClockExMaxText
        {
            get { return tileItemClock.Elements[2].Text; }
            set { tileItemClock.Elements[2].Text = value; }
        }
        internal string TileClockExMaxValue
        {
            get { return tileItemClock.Elements[3].Text; }
            set { tileItemClock.Elements[3].Text = value; }
        }
        internal string TileClockExMinText
        {
            get { return tileItemClock.Elements[4].Text; }
            set { tileItemClock.Elements[4].Text = value; }
        }
        internal string TileClockExMinValue
        {
            get { return tileItemClock.Elements[5].Text; }
            set { tileItemClock.Elements[5].Text = value; }
        }

        /// <summary>
        /// In the power tile the order differs: the cores text and value sit in elements 1 and 2,
        /// and the package text and value in elements 3 and 4.
        /// </summary>
        internal string TilePowerPackageText
        {
            get { return tileItemPower.Elements[3].Text; }
            set { tileItemPower.Elements[3].Text = value; }
        }
        internal string TilePowerPackageValue
        {
            get { return tileItemPower.Elements[4].Text; }
            set { tileItemPower.Elements[4].Text = value; }
        }
        internal string TilePowerCoresText
        {
            get { return tileItemPower.Elements[1].Text; }
            set { tileItemPower.Elements[1].Text = value; }
        }
        internal string TilePowerCoresValue
        {
            get { return tileItemPower.Elements[2].Text; }
            set { tileItemPower.Elements[2].Text = value; }
        }

        internal string TileVidValue
        {
            get { return tileItemVid.Elements[1].Text; }
            set { tileItemVid.Elements[1].Text = value; }
        }
        internal string TileVidExMaxText
        {
            get { return tileItemVid.Elements[2].Text; }
            set { tileItemVid.Elements[2].Text = value; }
        }
        internal string TileVidExMaxValue
        {
            get { return tileItemVid.Elements[3].Text; }
            set { tileItemVid.Elements[3].Text = value; }
        }
        internal string TileVidExMinText
        {
            get { return tileItemVid.Elements[4].Text; }
            set { tileItemVid.Elements[4].Text = value; }
        }
        internal string TileVidExMinValue
        {
            get { return tileItemVid.Elements[5].Text; }
            set { tileItemVid.Elements[5].Text = value; }
        }

        /// <summary>
        /// Runs the five tile setups only when a CPU object, its sensor list and a successful CPUID
        /// response with platform data all exist. Otherwise every tile keeps its designer content
        /// and every flag keeps its initial value. The temperature and power setups read
        /// _cpuIdResponse.PlatformData without further checks, so this guard is what protects them.
        /// </summary>
        private void InitializeTileControls()
        {
            if (_cpu != null && _cpu.Sensors != null && _cpuIdResponse != null && _cpuIdResponse.Success && _cpuIdResponse.PlatformData != null)
            {
                InitializeTemperatureTile();
                InitializeUtilizationTile();
                InitializeClockTile();
                InitializePowerTile();
                InitializeVidTile();
            }
        }

        /// <summary>
        /// Intel and Ryzen CPUs keep the TjMax fields, but only when at least one distance-to-TjMax
        /// sensor exists; if none exists, nothing on the tile changes. All other CPUs lose both
        /// TjMax pairs and have distance-to-TjMax refreshing switched off.
        /// </summary>
        private void InitializeTemperatureTile()
        {
            if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel ||
               (_cpuIdResponse.PlatformData.Vendor == CpuVendor.AMD && _cpuIdResponse.PlatformData.IsRyzenCpu))
            {
                if (_cpu != null && _cpu.Sensors != null)
                {
                    if (_cpu.Sensors.Where(s => s.SensorType == SensorType.TemperatureDistanceToTjMax).Count() > 0)
                    {
                        // With several distance sensors, the one with the lowest Index is treated
                        // as the package sensor. If its value is missing at setup time, its slots
                        // are blanked and the refresh loop never updates it.
                        var tempSensorDistanceToTjMax = _cpu.Sensors.Where(s => s.SensorType == SensorType.TemperatureDistanceToTjMax)
                            .OrderBy(s => s.Index).FirstOrDefault();
                        if (tempSensorDistanceToTjMax == null || tempSensorDistanceToTjMax.Value == null)
                        {
                            TileTemperatureDistanceToTjMaxText = string.Empty;
                            TileTemperatureDistanceToTjMaxValue = string.Empty;
                            _isTempDistanceToTjMaxSupported = false;
                        }
                        // SingleOrDefault throws if more than one TjMax sensor is present. A TjMax
                        // sensor that is missing leaves the designer text as it is, while a null
                        // or negative value blanks both TjMax slots.
                        var tempSensorTjMax = _cpu.Sensors.Where(s => s.SensorType == SensorType.TjMax).SingleOrDefault();
                        if (tempSensorTjMax != null)
                        {
                            if (tempSensorTjMax.Value != null && tempSensorTjMax.Value >= 0f)
                            {
                                TileTemperatureTjMaxValue = ConvertTemperatureValue(tempSensorTjMax, SensorValueType.Value);
                            }
                            else
                            {
                                TileTemperatureTjMaxText = string.Empty;
                                TileTemperatureTjMaxValue = string.Empty;
                            }
                        }
                    }
                }
            }
            else
            {
                TileTemperatureTjMaxText = string.Empty;
                TileTemperatureTjMaxValue = string.Empty;
                TileTemperatureDistanceToTjMaxText = string.Empty;
                TileTemperatureDistanceToTjMaxValue = string.Empty;
                _isTempDistanceToTjMaxSupported = false;
            }
        }
        /// <summary>
        /// Decides whether the two extended utilization rows are used. On Intel hybrid CPUs they
        /// need exactly two Load sensors flagged ECore or PCore, and they get the labels meant for
        /// that split. Any other CPU needs more than two Load sensors, so three Load sensors enable
        /// the rows and two or fewer blank them.
        /// </summary>
        private void InitializeUtilizationTile()
        {
            if (_cpu != null && _cpu.Sensors != null)
            {

                // A hybrid Intel CPU never falls through to the more-than-two count: if it lacks
                // the exact E/P pair, the extended rows are blanked even when it has many Load
                // sensors.
                if (_cpu.Vendor == CpuVendor.Intel && _cpu.IsHybridCoreArchitectureSupported)
                {
                    if (_cpu.Sensors.Where(s => s.SensorType == SensorType.Load && (s.SensorGranularity.HasFlag(SensorAttributeType.ECore) || s.SensorGranularity.HasFlag(SensorAttributeType.PCore))).Count() == 2)
                    {
                        TileUtilizationExMaxText = SmartAssembly.StringsEncoding.Strings.Get(107303906);
                        TileUtilizationExMinText = SmartAssembly.StringsEncoding.Strings.Get(107303925);
                        _isExtendedUtilizationControlsSupported = true;
                    }
                    else
                    {
                        DisableUtilizationExtendedControls();
                        _isExtendedUtilizationControlsSupported = false;
                    }
                }
                else if (_cpu.Sensors.Where(s => s.SensorType == SensorType.Load).Count() > 2)
                {
                    TileUtilizationExMaxText = SmartAssembly.StringsEncoding.Strings.Get(107298968);
                    TileUtilizationExMinText = SmartAssembly.StringsEncoding.Strings.Get(107298923);
                    _isExtendedUtilizationControlsSupported = true;
                }
                else
                {
                    DisableUtilizationExtendedControls();
                    _isExtendedUtilizationControlsSupported = false;
                }
            }
            else
            {
                DisableUtilizationExtendedControls();
                _isExtendedUtilizationControlsSupported = false;
            }
        }

        /// <summary>
        /// Mirrors InitializeUtilizationTile for Clock sensors: exactly two E/P-flagged clocks on
        /// Intel hybrid, more than two clocks elsewhere, and a blank for any other case.
        /// </summary>
        private void InitializeClockTile()
        {
            if (_cpu != null && _cpu.Sensors != null)
            {
                if (_cpu.Vendor == CpuVendor.Intel && _cpu.IsHybridCoreArchitectureSupported)
                {
                    if (_cpu.Sensors.Where(s => s.SensorType == SensorType.Clock && (s.SensorGranularity.HasFlag(SensorAttributeType.ECore) || s.SensorGranularity.HasFlag(SensorAttributeType.PCore))).Count() == 2)
                    {
                        TileClockExMaxText = SmartAssembly.StringsEncoding.Strings.Get(107303906);
                        TileClockExMinText = SmartAssembly.StringsEncoding.Strings.Get(107303925);
                        _isExtendedClockControlsSupported = true;
                    }
                    else
                    {
                        DisableClockExtendedControls();
                        _isExtendedClockControlsSupported = false;
                    }
                }
                else if (_cpu.Sensors.Where(s => s.SensorType == SensorType.Clock).Count() > 2)
                {
                    TileClockExMaxText = SmartAssembly.StringsEncoding.Strings.Get(107298968);
                    TileClockExMinText = SmartAssembly.StringsEncoding.Strings.Get(107298923);
                    _isExtendedClockControlsSupported = true;
                }
                else
                {
                    DisableClockExtendedControls();
                    _isExtendedClockControlsSupported = false;
                }
            }
            else
            {
                DisableClockExtendedControls();
                _isExtendedClockControlsSupported = false;
            }
        }

        /// <summary>
        /// Uses only the CPUID vendor and, for Intel, the platform capability queries, not the
        /// sensor list. Ryzen drops the cores pair, any other AMD hides the whole tile, and Intel
        /// drops whichever of cores or package is unsupported, or hides the tile when both are. Any
        /// other vendor leaves the tile as designed.
        /// </summary>
        private void InitializePowerTile()
        {
            if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.AMD)
            {
                if (_cpuIdResponse.PlatformData.IsRyzenCpu)
                {
                    _isPowerCoresEnabled = false;
                    TilePowerCoresText = string.Empty;
                    TilePowerCoresValue = string.Empty;
                }
                else
                {
                    _isPowerTileEnabled = false;
                    _isPowerPackageEnabled = false;
                    _isPowerCoresEnabled = false;
                    tileItemPower.Enabled = false;
                    tileItemPower.Visible = false;
                }
            }
            else if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel)
            {
                bool supportsCpuPowerPackageSensor = _intelPlatformCapabilities.CpuPackagePowerSensorSupported();
                bool supportsCpuPowerCoresSensor = _intelPlatformCapabilities.CpuCoresPowerSensorSupported();
                // The checks are ordered so that both-missing is caught first; the two later
                // branches each handle exactly one missing sensor. When both sensors are
                // supported, no branch matches and the tile stays whole.
                if (!supportsCpuPowerPackageSensor && !supportsCpuPowerCoresSensor)
                {
                    _isPowerTileEnabled = false;
                    _isPowerPackageEnabled = false;
                    _isPowerCoresEnabled = false;
                    tileItemPower.Enabled = false;
                    tileItemPower.Visible = false;
                }
                else if (!supportsCpuPowerCoresSensor)
                {
                    _isPowerCoresEnabled = false;
                    TilePowerCoresText = string.Empty;
                    TilePowerCoresValue = string.Empty;
                }
                else if (!supportsCpuPowerPackageSensor)
                {
                    _isPowerPackageEnabled = false;
                    TilePowerPackageText = string.Empty;
                    TilePowerPackageValue = string.Empty;
                }
            }
        }
        /// <summary>
        /// Sorts the VID tile into three states: extended rows, main value only, or tile hidden
        /// with every VID flag cleared. Intel hybrid needs exactly two E/P-flagged Voltage sensors
        /// for the extended rows. Intel non-hybrid needs more than two Voltage sensors. Other
        /// vendors never get the extended rows and need at least one Core-flagged Voltage sensor to
        /// keep the tile.
        /// </summary>
        private void InitializeVidTile()
        {
            if (_cpu != null && _cpu.Sensors != null)
            {
                if (_cpu.Vendor == CpuVendor.Intel)
                {
                    if (_cpu.IsHybridCoreArchitectureSupported)
                    {
                        if (_cpu.Sensors.Where(s => s.SensorType == SensorType.Voltage && (s.SensorGranularity.HasFlag(SensorAttributeType.ECore) || s.SensorGranularity.HasFlag(SensorAttributeType.PCore))).Count() == 2)
                        {
                            TileVidExMaxText = SmartAssembly.StringsEncoding.Strings.Get(107303906);
                            TileVidExMinText = SmartAssembly.StringsEncoding.Strings.Get(107303925);
                            _isExtendedVidControlsSupported = true;
                        }
                        else
                        {
                            if (_cpu.Sensors.Where(s => s.SensorType == SensorType.Voltage).Count() > 0)
                            {
                                DisableVidExtendedControls();
                                _isExtendedVidControlsSupported = false;
                            }
                            else
                            {
                                tileItemVid.Enabled = false;
                                tileItemVid.Visible = false;
                                _isVidTileEnabled = false;
                                _isVidValueEnabled = false;
                                DisableVidExtendedControls();
                                _isExtendedVidControlsSupported = false;
                            }
                        }
                    }
                    else
                    {
                        // Example: three voltage sensors enable the extended rows, one or two keep
                        // only the main value, and zero hide the tile.
                        var vidSensorCount = _cpu.Sensors.Where(s => s.SensorType == SensorType.Voltage).Count();
                        if (vidSensorCount > 2)
                        {
                            TileVidExMaxText = SmartAssembly.StringsEncoding.Strings.Get(107298968);
                            TileVidExMinText = SmartAssembly.StringsEncoding.Strings.Get(107298923);
                            _isExtendedVidControlsSupported = true;
                        }
                        else
                        {
                            if (vidSensorCount > 0)
                            {
                                DisableVidExtendedControls();
                                _isExtendedVidControlsSupported = false;
                            }
                            else
                            {
                                tileItemVid.Enabled = false;
                                tileItemVid.Visible = false;
                                _isVidTileEnabled = false;
                                _isVidValueEnabled = false;
                                DisableVidExtendedControls();
                                _isExtendedVidControlsSupported = false;
                            }
                        }
                    }
                }
                else if (_cpu.Sensors.Where(s => s.SensorType == SensorType.Voltage && s.SensorGranularity.HasFlag(SensorAttributeType.Core)).Count() > 0)
                {
                    DisableVidExtendedControls();
                    _isExtendedVidControlsSupported = false;
                }
                else
                {
                    tileItemVid.Enabled = false;
                    tileItemVid.Visible = false;
                    _isVidTileEnabled = false;
                    _isVidValueEnabled = false;
                    DisableVidExtendedControls();
                    _isExtendedVidControlsSupported = false;
                }
            }
            else
            {
                tileItemVid.Enabled = false;
                tileItemVid.Visible = false;
                _isVidTileEnabled = false;
                _isVidValueEnabled = false;
                DisableVidExtendedControls();
                _isExtendedVidControlsSupported = false;
            }
        }

        /// <summary>
        /// Blanks both the labels and the values of the two extended utilization rows, leaving the
        /// main value slot untouched; the clock and VID versions below work the same way on their
        /// tiles.
        /// </summary>
        private void DisableUtilizationExtendedControls()
        {
            TileUtilizationExMaxText = string.Empty;
            TileUtilizationExMinText = string.Empty;
            TileUtilizationExMaxValue = string.Empty;
            TileUtilizationExMinValue = string.Empty;
        }
        private void DisableClockExtendedControls()
        {
            TileClockExMaxText = string.Empty;
            TileClockExMinText = string.Empty;
            TileClockExMaxValue = string.Empty;
            TileClockExMinValue = string.Empty;
        }
        private void DisableVidExtendedControls()
        {
            TileVidExMaxText = string.Empty;
            TileVidExMinText = string.Empty;
            TileVidExMaxValue = string.Empty;
            TileVidExMinValue = string.Empty;
        }

        /// <summary>
        /// Refresh entry point for live data: each tile is rewritten first, then the gauge,
        /// bus/multiplier, dock panels and finally the main chart sample. It needs
        /// _cpuIdResponse.PlatformData to be set, because InvalidateTemperatureTile reads it
        /// without a null check.
        /// </summary>
        internal void InvalidateRealTimeData()
        {
            InvalidateTemperatureTile();
            InvalidateUtilizationTile();
            InvalidateClockTile();
            InvalidatePowerTile();
            InvalidateVIDTile();
            InvalidateGaugeThermalState();
            InvalidateBusAndMultiplier();
            InvalidateDockPanelControlsData();
            InvalidateMainChartDataCollection();
        }

        /// <summary>
        /// Keeps a rolling window of _chartSelectedTimeRange minutes for the chart's selected
        /// sensor and appends one sample per call. Example: with a 5-minute range and now at 12:10,
        /// the cutoff is 12:05, so a head entry stamped 12:04 is removed. At most one entry is
        /// removed per call, so a backlog of old entries shrinks by one per refresh.
        /// </summary>
        private void InvalidateMainChartDataCollection()
        {
            if (_selectedChartSensor != null && _selectedSensorValueCollection != null)
            {
                // Samples are added only when the sensor has a reading, so a null value leaves a
                // gap in time rather than adding a zero point.
                if (_selectedChartSensor.Value != null)
                {
                    var now = DateTime.Now;
                    var oldestEntry = now.AddMinutes(-_chartSelectedTimeRange);
                    if (_selectedSensorValueCollection.Count > 0)
                    {
                        if (_selectedSensorValueCollection[0].TimeStamp <= oldestEntry)
                        {
                            _selectedSensorValueCollection.RemoveAt(0);
                        }
                    }
                    _selectedSensorValueCollection.Add(new SensorValue((float)_selectedChartSensor.Value, _selectedChartSensor.ValueRounded, now));
                }
            }
        }
        /// <summary>
        /// Picks the reading routine by CPUID vendor and, for AMD, by Ryzen or not; any other
        /// vendor leaves the temperature tile untouched.
        /// </summary>
        private void InvalidateTemperatureTile()
        {
            if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel)
            {
                QueryIntelTemperatureSensors();
            }
            else if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.AMD)
            {
                if (_cpuIdResponse.PlatformData.IsRyzenCpu)
                {
                    QueryAmdZenTemperatureSensors();
                }
                else
                {
                    QueryAmdLegacyTemperatureSensors();
                }
            }
        }
        /// <summary>
        /// Takes the Temperature sensor with the lowest Index as the package reading. When that
        /// sensor has no value, _cpuTemperaureCurrent is set to -1 so later consumers can tell
        /// there is no reading. With no Temperature sensors at all, the tile and the current
        /// temperature keep their previous values.
        /// </summary>
        private void QueryIntelTemperatureSensors()
        {
            var tempSensors = _cpu.Sensors.Where(s => s.SensorType == SensorType.Temperature).OrderBy(s => s.Index).ToList();
            if (tempSensors != null && tempSensors.Count >= 1)
            {
                var tempPackage = tempSensors.FirstOrDefault();
                TileTemperaturePackageValue = ConvertTemperatureValue(tempPackage, SensorValueType.Value);
                if (tempPackage != null && tempPackage.Value != null)
                {
                    _cpuTemperaureCurrent = (float)tempPackage.Value;
                }
                else
                {
                    _cpuTemperaureCurrent = -1f;
                }
                // The distance reading is refreshed only when the setup left
                // _isTempDistanceToTjMaxSupported set, and then again from the lowest-Index
                // sensor.
                if (_isTempDistanceToTjMaxSupported)
                {
                    var tempDistanceToTjMaxSensors = _cpu.Sensors.Where(s => s.SensorType == SensorType.TemperatureDistanceToTjMax).OrderBy(s => s.Index).ToList();
                    if (tempDistanceToTjMaxSensors != null && tempDistanceToTjMaxSensors.Count > 0)
                    {
                        var tempDistanceToTjMaxPackage = tempDistanceToTjMaxSensors.FirstOrDefault();
                        TileTemperatureDistanceToTjMaxValue = ConvertTemperatureValue(tempDistanceToTjMaxPackage, SensorValueType.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the package temperature by sensor name rather than by Index, using two names
        /// fetched by Strings.Get; SingleOrDefault throws if two sensors share either name.
        /// </summary>
        private void QueryAmdZenTemperatureSensors()
        {
            var tempSensors = _cpu.Sensors.Where(s => s.SensorType == SensorType.Temperature).ToList();
            if (tempSensors != null && tempSensors.Count >= 1)
            {
                var tempSensorTctlTDie = tempSensors.Where(s => s.Name == SmartAssembly.StringsEncoding.Strings.Get(107206183)).SingleOrDefault();
                var tempSensorTdie = tempSensors.Where(s => s.Name == SmartAssembly.StringsEncoding.Strings.Get(107206198)).SingleOrDefault();

                // The sensor held in tempSensorTdie wins over tempSensorTctlTDie when both exist.
                // If neither exists, ConvertTemperatureValue is given null for the tile text and
                // the current temperature falls back to -1.
                if (tempSensorTdie != null)
                {
                    TileTemperaturePackageValue = ConvertTemperatureValue(tempSensorTdie, SensorValueType.Value);
                    _cpuTemperaureCurrent = tempSensorTdie.Value ?? -1f;
                }
                else if (tempSensorTctlTDie != null)
                {
                    TileTemperaturePackageValue = ConvertTemperatureValue(tempSensorTctlTDie, SensorValueType.Value);
                    _cpuTemperaureCurrent = tempSensorTctlTDie.Value ?? -1f;
                }
                else
                {
                    TileTemperaturePackageValue = ConvertTemperatureValue(null, SensorValueType.Value);
                    _cpuTemperaureCurrent = -1f;
                }

                // Same distance-to-TjMax refresh as the Intel path, again gated by the flag set
                // during tile setup.
                if (_isTempDistanceToTjMaxSupported)
                {
                    var tempDistanceToTjMaxSensors = _cpu.Sensors.Where(s => s.SensorType == SensorType.TemperatureDistanceToTjMax).OrderBy(s => s.Index).ToList();
                    if (tempDistanceToTjMaxSensors != null && tempDistanceToTjMaxSensors.Count > 0)
                    {
                        var tempDistanceToTjMaxPackage = tempDistanceToTjMaxSensors.FirstOrDefault();
                        TileTemperatureDistanceToTjMaxValue = ConvertTemperatureValue(tempDistanceToTjMaxPackage, SensorValueType.Value);
                    }
                }
            }
        }
    }
}
