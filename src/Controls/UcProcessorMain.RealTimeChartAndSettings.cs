/*
 * Feeds CPU sensor data into the control's charts and applies user settings to them. Core-level
 * load and clock sensors are paired by list position to build one record per core for two
 * distribution charts. A chosen sensor's value collection is bound to the swift plot chart, whose
 * legend, crosshair and Y-axis patterns follow the sensor type and the temperature unit. Settings
 * from _appSettingManager set the temperature threshold ranges, the chart time window and the
 * average-column texts, and the load handler runs the initializers in a fixed order. Scroll and
 * zoom events set _mainChartManualZoom and _mainChartTimeRange, which ProcessChartData then reads
 * to decide whether the visible range follows the current time.
 */
using Melnezo.Quickcpu.Infrastructure.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraSplashScreen;
using System.Windows.Forms;
using System.Drawing;
using MelneZo.QuickCPU.Model;
using Processor.Management.Cpu;
using Processor.Management.Model.Sensors;
using MelneZo.QuickCPU.Service;
using MelneZo.QuickCPU.Model.Chart;
using DevExpress.XtraCharts;
using System.Drawing.Drawing2D;
using MelneZo.QuickCPU.Controls.Chart;
using MelneZo.QuickCPU.Controls.Sensor;
using Processor.Management.Cpu.Service.Message;
using DevExpress.XtraPrinting;
using FontStyle = System.Drawing.FontStyle;
using Font = System.Drawing.Font;
using DevExpress.XtraLayout;

namespace MelneZo.QuickCPU.Controls
{
    public partial class UcProcessorMain : XtraUserControl
    {
        #region Control Methods

        /// <summary>
        /// Builds one ChartCoreData per core index from 0 up to NumberOfCpuCores, pairing the i-th
        /// core load sensor with the i-th core clock sensor. If either list is empty, the method
        /// returns without clearing the charts. Temperature, power and distance to TjMax stay 0
        /// here; only load, load share and clock are filled.
        /// </summary>
        private void QueryAmdLegacyCpuDataForDistributionCharts()
        {
            if (_cpu != null && _cpu.Sensors != null)
            {
                var loadSensors = _cpu.Sensors.Where(s => (s.SensorType == SensorType.Load && s.SensorGranularity.HasFlag(SensorAttributeType.Core))).ToList();

                var clockSensors = _cpu.Sensors.Where(s => (s.SensorType == SensorType.Clock && s.SensorGranularity.HasFlag(SensorAttributeType.Core))).ToList();

                if (loadSensors != null && loadSensors.Count > 0 && clockSensors != null && clockSensors.Count > 0)
                {
                    chartCpuLoadDistributionUc.ClearDataSource();
                    chartCpuClockDistributionUc.ClearDataSource();

                    // This is the denominator for each core's share. For example, averages of 20,
                    // 30 and 50 give 100, so the core at 30 gets 30.
                    double totalAverage = GetCombinedAverageSumForAllSensors(loadSensors);

                    for (int i = 0; i < _cpu.NumberOfCpuCores; i++)
                    {
                        ISensor loadSensor = null;
                        ISensor clockSensor = null;

                        double loadDataD = 0;
                        double temperature = 0;
                        double clockDataD = 0;
                        double power = 0;
                        double distanceToTjMax = 0;
                        double loadPercentOfTotal = 0;

                        // When there are fewer sensors than cores, the missing ones stay null. A
                        // core with neither sensor is skipped and gets no record in the charts.
                        if (loadSensors.Count > i)
                        {
                            loadSensor = loadSensors[i];
                        }

                        if (clockSensors.Count > i)
                        {
                            clockSensor = clockSensors[i];
                        }

                        if (loadSensor != null || clockSensor != null)
                        {
                            if (loadSensor != null && loadSensor.Average != null)
                            {
                                if (loadSensor.Average != null)
                                {
                                    // If the parse fails, loadPercentOfTotal stays 0.
                                    if (loadSensor.Average != null && TryParseFloatToDouble(loadSensor.Average, out loadDataD))
                                    {
                                        loadPercentOfTotal = GetCoreLoadPercent(loadDataD, totalAverage);
                                    }
                                }
                            }

                            if (loadSensor != null && loadSensor.Average != null)
                            {
                                if (loadSensor.Average != null)
                                {
                                    if (loadSensor.Average != null)
                                    {
                                        // After this, loadDataD holds the parsed average, or 0 if
                                        // the parse fails, because TryParseFloatToDouble resets
                                        // its out value first.
                                        TryParseFloatToDouble(loadSensor.Average, out loadDataD);
                                    }
                                }
                            }

                            if (clockSensor != null && clockSensor.Average != null)
                            {
                                if (clockSensor.Average != null)
                                {
                                    if (clockSensor.Average != null)
                                    {
                                        // The clock average is parsed through its string form. On
                                        // failure, double.TryParse sets clockDataD to 0.
                                        double.TryParse(clockSensor.Average.ToString(), out clockDataD);
                                    }
                                }
                            }

                            // Core numbers are 1-based in the chart. The clock is divided by 1000
                            // and rounded, so 3650 becomes 3.65. The load share is already rounded
                            // by GetCoreLoadPercent.
                            var chartData = new ChartCoreData(i + 1, Math.Round(loadDataD, 2), Math.Round(temperature, 2),
                                Math.Round(clockDataD / 1000, 2), Math.Round(power, 2), Math.Round(distanceToTjMax, 2), loadPercentOfTotal, SensorAttributeType.Core);

                            chartCpuLoadDistributionUc.SetData(chartData);
                            chartCpuClockDistributionUc.SetData(chartData);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns false with resData 0 for null, NaN or infinity. Otherwise it returns the value
        /// widened to double.
        /// </summary>
        private bool TryParseFloatToDouble(float? fData, out double resData)
        {
            bool result = false;
            resData = 0;

            if (fData != null && fData.HasValue)
            {
                float fTryParse = (float)fData;

                if (!float.IsInfinity(fTryParse) && !float.IsNaN(fTryParse))
                {
                    if (fTryParse <= double.MaxValue && fTryParse >= double.MinValue)
                    {
                        resData = Convert.ToDouble(fTryParse);
                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A total of zero or less yields 0 rather than dividing by zero. For example, a core load
        /// of 12.5 against a total of 50 gives 25.
        /// </summary>
        private double GetCoreLoadPercent(double coreLoad, double totalLoad)
        {
            return totalLoad > 0 ? Math.Round((100 * coreLoad) / totalLoad, 2) : 0;
        }

        /// <summary>
        /// Sums only the non-null averages as a float and rounds the result to 2 places. A null or
        /// empty list gives 0.
        /// </summary>
        private double GetCombinedAverageSumForAllSensors(List<ISensor> sensors)
        {
            double result = 0;

            if (sensors != null && sensors.Count > 0)
            {
                float? sensorSum = sensors.Where(s => s.Average != null).Sum(s => s.Average);

                if (sensorSum != null && sensorSum.HasValue)
                {
                    result = Math.Round((double)sensorSum, 2);
                }
            }

            return result;
        }

        /// <summary>
        /// Persists only the core parking panel's splitter position.
        /// </summary>
        internal void SaveApplicationSettings()
        {
            SaveSplitterPositionForCoreParkingPanelControl();
        }

        /// <summary>
        /// A failure is logged and not rethrown, so saving settings does not throw from here.
        /// </summary>
        private void SaveSplitterPositionForCoreParkingPanelControl()
        {
            try
            {
                _appSettingManager.CoreParkingPanelSplitterLocationY = ucCoreParking.SplitterLocationPositionY;
            }
            catch (Exception ex)
            {
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107132004), ex);
            }
        }

        /// <summary>
        /// Temperature sensors get Fahrenheit or Celsius formatting by the current unit, and every
        /// other type gets Default. Any exception is logged and also shown in the error report
        /// dialog.
        /// </summary>
        internal void SetChartDataSource(ISensor sensor)
        {
            try
            {
                if (sensor != null && sensor.ValueCollection != null)
                {
                    SensorValueFormattingType sensorValueFormat = SensorValueFormattingType.Default;

                    if (sensor.SensorType == SensorType.Temperature)
                    {
                        if (_temperatureUnitType == TemperatureUnitType.Fahrenheit)
                        {
                            sensorValueFormat = SensorValueFormattingType.Fahrenheit;
                        }
                        else
                        {
                            sensorValueFormat = SensorValueFormattingType.Celsius;
                        }
                    }

                    string chartValueFormat = _appControlService.GetChartValueFormatStringBySensorType(sensor.SensorType, sensorValueFormat);

                    // Legend, crosshair and axis patterns are set before the data is attached, so
                    // the new values render with the new sensor's formatting.
                    SetLegendTextPattern(String.Format(SmartAssembly.StringsEncoding.Strings.Get(107131927), GetChartLeggendTextForSensor(sensor.SensorType)));
                    SetCrossHairTextPattern(GetChartLeggendTextForSensor(sensor.SensorType), chartValueFormat);

                    SetAxisYTextPattern(chartValueFormat);

                    // ProcessChartCustomLabel and SetTemperatureUnits later read this field.
                    _selectedChartSensor = sensor;

                    AttachSensorValuesToChartDataSource(sensor);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107132398), ex);
                ShowException(ex, SmartAssembly.StringsEncoding.Strings.Get(107132398));
            }
        }

        /// <summary>
        /// Setting DataSource to null first makes the chart drop its old binding before the new
        /// collection is assigned. The new wrapper is kept in _selectedSensorValueCollection so
        /// ClearSensorValueCollection can empty it.
        /// </summary>
        private void AttachSensorValuesToChartDataSource(ISensor sensor)
        {
            if (sensor != null && sensor.ValueCollection != null)
            {
                chartSensorValue.DataSource = null;

                _selectedSensorValueCollection = new SensorValueCollection(sensor.ValueCollection);

                chartSensorValue.DataSource = _selectedSensorValueCollection;
            }
        }

        /// <summary>
        /// Does nothing until a sensor has been attached. It is called when the real-time time
        /// range is reset.
        /// </summary>
        internal void ClearSensorValueCollection()
        {
            _selectedSensorValueCollection?.Clear();
        }

        /// <summary>
        /// Maps a sensor type to its legend label. Types not listed fall to the same default as the
        /// initial value.
        /// </summary>
        private string GetChartLeggendTextForSensor(SensorType sensorType)
        {
            string result = SmartAssembly.StringsEncoding.Strings.Get(107132329);
            switch (sensorType)
            {
                case SensorType.Power:
                    result = SmartAssembly.StringsEncoding.Strings.Get(107132232);
                    break;
                case SensorType.Fan:
                    result = SmartAssembly.StringsEncoding.Strings.Get(107132257);
                    break;
                case SensorType.Temperature:
                    result = SmartAssembly.StringsEncoding.Strings.Get(107132344);
                    break;
                case SensorType.Load:
                    result = SmartAssembly.StringsEncoding.Strings.Get(107132291);
                    break;
                case SensorType.Clock:
                    result = SmartAssembly.StringsEncoding.Strings.Get(107132270);
                    break;
                default:
                    result = SmartAssembly.StringsEncoding.Strings.Get(107132329);
                    break;
            }

            return result;
        }

        /// <summary>
        /// The series is looked up by a fixed name. If the chart, diagram or series is missing,
        /// nothing changes.
        /// </summary>
        public void SetLegendTextPattern(string legendTextPattern)
        {
            if (chartSensorValue != null && chartSensorValue.Diagram != null && chartSensorValue.Series != null)
            {
                var series = chartSensorValue.Series[SmartAssembly.StringsEncoding.Strings.Get(107132251)];

                if (series != null)
                {
                    series.LegendTextPattern = legendTextPattern;
                }
            }
        }

        /// <summary>
        /// The diagram is cast to SwiftPlotDiagram without a type check, so another diagram type
        /// throws here. SetChartDataSource catches that throw. The crosshair pattern combines the
        /// sensor label with the value format.
        /// </summary>
        public void SetCrossHairTextPattern(string sensorFriendlyName, string textPattern)
        {
            if (sensorFriendlyName != null && textPattern != null && chartSensorValue != null && chartSensorValue.Diagram != null && chartSensorValue.Series != null)
            {
                var label = ((SwiftPlotDiagram)chartSensorValue.Diagram).AxisY.Label;

                var series = chartSensorValue.Series[SmartAssembly.StringsEncoding.Strings.Get(107132251)];

                if (label != null && series != null)
                {
                    series.CrosshairLabelPattern = String.Format(SmartAssembly.StringsEncoding.Strings.Get(107132242), sensorFriendlyName, textPattern);
                }
            }
        }

        public void SetLegendText(string legendText)
        {
            if (chartSensorValue != null && chartSensorValue.Legend != null && chartSensorValue.Legend.Title != null)
            {
                chartSensorValue.Legend.Title.Text = legendText;
            }
        }

        /// <summary>
        /// Checks for the exact SwiftPlotDiagram type, so other diagram types are skipped silently.
        /// </summary>
        private void SetAxisYTextPattern(string pattern)
        {
            if (chartSensorValue != null && chartSensorValue.Diagram != null && chartSensorValue.Diagram.GetType() == typeof(SwiftPlotDiagram))
            {
                var diag = (SwiftPlotDiagram)chartSensorValue.Diagram;

                if (diag != null && diag.AxisY != null && diag.AxisY.Label != null)
                {
                    diag.AxisY.Label.TextPattern = pattern;
                }
            }
        }

        /// <summary>
        /// Moves the whole X range to the last _chartSelectedTimeRange minutes ending now. Unless
        /// the user has zoomed, the visible range also ends now and spans the width recorded by the
        /// last scroll, or one minute if none was recorded. For example, a 10-minute range with a
        /// 30-second scroll width shows now-30s to now inside now-10min to now.
        /// </summary>
        internal void ProcessChartData()
        {
            if (chartSensorValue.Diagram != null)
            {
                SwiftPlotDiagram diag = ((SwiftPlotDiagram)chartSensorValue.Diagram);

                diag.AxisX.WholeRange.SetMinMaxValues(DateTime.Now.AddMinutes(-_chartSelectedTimeRange), DateTime.Now);

                if (_mainChartManualZoom == false)
                {
                    if (_mainChartTimeRange != TimeSpan.MinValue)
                    {
                        diag.AxisX.VisualRange.SetMinMaxValues(DateTime.Now.AddSeconds(-_mainChartTimeRange.TotalSeconds), DateTime.Now);
                    }
                    else
                    {
                        diag.AxisX.VisualRange.SetMinMaxValues(DateTime.Now.AddMinutes(-1), DateTime.Now);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the first custom Y-axis label to the selected sensor's rounded current value and
        /// names it with the formatted value. Fahrenheit formatting applies only to temperature
        /// sensors while the unit is Fahrenheit. Errors are only logged.
        /// </summary>
        internal void ProcessChartCustomLabel()
        {
            try
            {
                if (_selectedChartSensor != null && chartSensorValue != null && chartSensorValue.Diagram != null && chartSensorValue.Diagram is SwiftPlotDiagram diag)
                {
                    if (diag.AxisY.CustomLabels != null && diag.AxisY.CustomLabels.Count > 0)
                    {
                        diag.AxisY.CustomLabels[0].AxisValue = _selectedChartSensor.ValueRounded;

                        if (_selectedChartSensor.SensorType == SensorType.Temperature && _temperatureUnitType == TemperatureUnitType.Fahrenheit)
                        {
                            diag.AxisY.CustomLabels[0].Name = _selectedChartSensor.ValueFormatted(SensorValueFormattingType.Fahrenheit);
                        }
                        else
                        {
                            diag.AxisY.CustomLabels[0].Name = _selectedChartSensor.ValueFormatted(SensorValueFormattingType.Default);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107132197), ex);
            }
        }

        /// <summary>
        /// Returns the requested statistic formatted as Fahrenheit, or Default when the unit is
        /// Celsius. A value type outside Value, Min, Max and Average gets a fixed string.
        /// </summary>
        private string ConvertTemperatureValue(ISensor sensor, SensorValueType valueType)
        {
            if (sensor != null && sensor.Value != null)
            {
                if (_temperatureUnitType == TemperatureUnitType.Fahrenheit)
                {
                    if (valueType == SensorValueType.Value)
                    {
                        return sensor.ValueFormatted(SensorValueFormattingType.Fahrenheit);
                    }
                    else if (valueType == SensorValueType.Min)
                    {
                        return sensor.MinFormatted(SensorValueFormattingType.Fahrenheit);
                    }
                    else if (valueType == SensorValueType.Max)
                    {
                        return sensor.MaxFormatted(SensorValueFormattingType.Fahrenheit);
                    }
                    else if (valueType == SensorValueType.Average)
                    {
                        return sensor.AverageFormatted(SensorValueFormattingType.Fahrenheit);
                    }
                    else
                    {
                        return SmartAssembly.StringsEncoding.Strings.Get(107401375);
                    }
                }
                else
                {
                    if (valueType == SensorValueType.Value)
                    {
                        return sensor.ValueFormatted(SensorValueFormattingType.Default);
                    }
                    else if (valueType == SensorValueType.Min)
                    {
                        return sensor.MinFormatted(SensorValueFormattingType.Default);
                    }
                    else if (valueType == SensorValueType.Max)
                    {
                        return sensor.MaxFormatted(SensorValueFormattingType.Default);
                    }
                    else if (valueType == SensorValueType.Average)
                    {
                        return sensor.AverageFormatted(SensorValueFormattingType.Default);
                    }
                    else
                    {
                        return SmartAssembly.StringsEncoding.Strings.Get(107401375);
                    }
                }
            }

            // With no sensor or no current value, a zero is formatted with a pattern chosen by the
            // temperature unit.
            if (_temperatureUnitType == TemperatureUnitType.Fahrenheit)
            {
                return String.Format(SmartAssembly.StringsEncoding.Strings.Get(107401370), 0);
            }

            return String.Format(SmartAssembly.StringsEncoding.Strings.Get(107401325), 0);
        }

        /// <summary>
        /// Returns null when the vendor is not Intel or Ryzen AMD, when no TjMax sensor exists, or
        /// when it has no value. If SingleOrDefault finds more than one TjMax sensor, it throws;
        /// that is caught and logged, and the method also returns null.
        /// </summary>
        private float? GetTjMaxTemperature()
        {
            ISensor tjMaxSensor = null;

            try
            {
                if (_cpu != null && _cpu.Sensors != null)
                {
                    if (_cpuIdResponse != null && (_cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel || (_cpuIdResponse.PlatformData.Vendor == CpuVendor.AMD && _cpuIdResponse.PlatformData.IsRyzenCpu)))
                    {
                        tjMaxSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.TjMax).SingleOrDefault();

                        if (tjMaxSensor != null)
                        {
                            float? sensorValue = tjMaxSensor.Value;

                            if (sensorValue != null)
                            {
                                return sensorValue;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107131616), ex);
            }

            return null;
        }

        private void InitializeTemperatureUnitsFromApplicationSettings()
        {
            if (_appSettingManager.TemperatureUnitFahrenheit == true)
            {
                SetTemperatureUnits(TemperatureUnitType.Fahrenheit);
            }
            else
            {
                SetTemperatureUnits(TemperatureUnitType.Celsius);
            }
        }

        /// <summary>
        /// The unit is stored first because the tile, sensor view, swift plot and line chart
        /// initializers that follow all read _temperatureUnitType.
        /// </summary>
        internal void SetTemperatureUnits(TemperatureUnitType temperatureUnitType)
        {
            _temperatureUnitType = temperatureUnitType;

            InitializeTemperatureTile();
            InitializeMaxTemperatureForSensorViewCtrl();

            // The swift plot is reformatted only when its current sensor is a temperature sensor.
            // Other sensor types keep their own patterns.
            if (_selectedChartSensor != null && _selectedChartSensor.SensorType == SensorType.Temperature)
            {
                InitializeTemperatureUnitsForSwiftPlotChart();
            }

            InitializeTemperatureUnitsForDockableCpuLineCharts();
        }

        private void InitializeTemperatureUnitsForSwiftPlotChart()
        {
            SensorValueFormattingType sensorValueFormat = SensorValueFormattingType.Default;

            if (_temperatureUnitType == TemperatureUnitType.Fahrenheit)
            {
                sensorValueFormat = SensorValueFormattingType.Fahrenheit;
            }
            else
            {
                sensorValueFormat = SensorValueFormattingType.Celsius;
            }

            string chartValueFormat = _appControlService.GetChartValueFormatStringBySensorType(SensorType.Temperature, sensorValueFormat);

            SetCrossHairTextPattern(GetChartLeggendTextForSensor(SensorType.Temperature), chartValueFormat);
            SetAxisYTextPattern(chartValueFormat);
        }

        private void InitializeTemperatureUnitsForDockableCpuLineCharts()
        {
            ucCpuLineCharts.SetTemperatureUnitsForSeries(_temperatureUnitType);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Thermal ranges come first so later steps see them. The chart time range is set before
        /// the core parking settings, which copy _chartSelectedTimeRange.
        /// </summary>
        internal void InitializeConfigurableAppSettings()
        {
            SetCpuThermalStateRange();
            InitializeRealTimeChartTimeRange();
            InitializeCpuCoreParkingControlSettings();
            InitializeAverageSensorTimeRangeForControls();
            InitializeAppSettingsForDockableCpuLineCharts();
        }

        /// <summary>
        /// Enables the combined crosshair and a fixed palette. The TjMax-distance series shows only
        /// when the CPU has temperature sensors, and the hybrid-core series only when hybrid cores
        /// are supported.
        /// </summary>
        private void InitializeAppSettingsForDockableCpuLineCharts()
        {
            if (ucCpuLineCharts != null && _cpu != null)
            {
                ucCpuLineCharts.CombineCrosshairOption = true;

                if (_cpu.HasSensorType(SensorType.Temperature))
                {
                    ucCpuLineCharts.DistanceToTjMaxTempSeriesVisible = true;
                }
                else
                {
                    ucCpuLineCharts.DistanceToTjMaxTempSeriesVisible = false;
                }

                ucCpuLineCharts.Palette = SmartAssembly.StringsEncoding.Strings.Get(107131531);

                if (_cpu.IsHybridCoreArchitectureSupported)
                {
                    ucCpuLineCharts.ShowHybridCoreSeries(true);
                }
                else
                {
                    ucCpuLineCharts.ShowHybridCoreSeries(false);
                }
            }
        }

        /// <summary>
        /// When the setting is null, the average-column texts of all five controls are left
        /// unchanged.
        /// </summary>
        private void InitializeAverageSensorTimeRangeForControls()
        {
            if (_appSettingManager.SensorAverageValueTimeRangeInMinutes != null)
            {
                int timeRange = (int)_appSettingManager.SensorAverageValueTimeRangeInMinutes;

                ucCoreParking.SetTimeRangeTextForAverageGridColumn(timeRange);
                ucSensorTemperature.SetTimeRangeTextForAverageGridColumn(timeRange);
                ucSensorClock.SetTimeRangeTextForAverageGridColumn(timeRange);
                ucSensorUtilization.SetTimeRangeTextForAverageGridColumn(timeRange);
                ucSensorPower.SetTimeRangeTextForAverageGridColumn(timeRange);
            }
        }

        private void InitializeCpuCoreParkingControlSettings()
        {
            ucCoreParking.SelectedTimeRange = _chartSelectedTimeRange;
            ucCoreParking.ClearDataSource();
        }

        /// <summary>
        /// Accepts the stored low/high pair only when low is below high and, if TjMax is known,
        /// high is below TjMax. For example, low 60, high 80 and TjMax 100 give Low 0–60, Moderate
        /// 61–80 and High 81–999. Otherwise the settings are overwritten with the current range
        /// ends, which restores the last accepted pair. When either setting is null, nothing
        /// changes.
        /// </summary>
        internal void SetCpuThermalStateRange()
        {
            if (_appSettingManager.ProcessorTemperatureRangeLow != null &&
                _appSettingManager.ProcessorTemperatureRangeHigh != null)
            {
                float? tjMaxTemp = GetTjMaxTemperature(); // Lock moderate to Tjmax - 1

                if ((_appSettingManager.ProcessorTemperatureRangeLow < _appSettingManager.ProcessorTemperatureRangeHigh && tjMaxTemp == null) ||
                    (_appSettingManager.ProcessorTemperatureRangeLow < _appSettingManager.ProcessorTemperatureRangeHigh &&
                     tjMaxTemp != null && _appSettingManager.ProcessorTemperatureRangeHigh < tjMaxTemp))
                {
                    _temperatureLowRange = (0, (int)_appSettingManager.ProcessorTemperatureRangeLow);

                    _temperatureModerateRange = ((int)_appSettingManager.ProcessorTemperatureRangeLow + 1,
                                                    (int)_appSettingManager.ProcessorTemperatureRangeHigh);

                    _temperatureHighRange = ((int)_appSettingManager.ProcessorTemperatureRangeHigh + 1, 999);
                }
                else
                {
                    _appSettingManager.ProcessorTemperatureRangeLow = _temperatureLowRange.Item2;
                    _appSettingManager.ProcessorTemperatureRangeHigh = _temperatureModerateRange.Item2;
                }
            }
        }

        /// <summary>
        /// The temperature is rounded first. A value of 0 or less, or not above the low range's
        /// minimum, counts as Low. For example, 72.6 rounds to 73, which is Moderate with ranges
        /// 0–60, 61–80 and 81–999. If no range matches, the result stays 0.
        /// </summary>
        private int GetCpuThermalStateValue(float temperature)
        {
            int result = 0;

            int tempInt = (int)Math.Round(temperature);

            if (tempInt > 0 && tempInt > _temperatureLowRange.Min)
            {
                if (tempInt >= _temperatureLowRange.Min && tempInt <= _temperatureLowRange.Max)
                {
                    result = (int)TemperatureThresholdState.Low;
                }
                else if (tempInt >= _temperatureModerateRange.Min && tempInt <= _temperatureModerateRange.Max)
                {
                    result = (int)TemperatureThresholdState.Moderate;
                }
                else if (tempInt >= _temperatureHighRange.Min)
                {
                    result = (int)TemperatureThresholdState.High;
                }
            }
            else
            {
                result = (int)TemperatureThresholdState.Low;
            }

            return result;
        }

        /// <summary>
        /// A valid setting, from 1 up to _realTimeChartTimeRangeMax, is applied only when it
        /// differs from the current range, and only then are the data sources reset. A missing or
        /// out-of-range setting is replaced by the default in both the setting and the field.
        /// </summary>
        private void InitializeRealTimeChartTimeRange()
        {
            if (_appSettingManager.RealTimeChartRangeInMinutes != null
                && _appSettingManager.RealTimeChartRangeInMinutes > 0
                && _appSettingManager.RealTimeChartRangeInMinutes <= _realTimeChartTimeRangeMax)
            {
                if (_appSettingManager.RealTimeChartRangeInMinutes != _chartSelectedTimeRange)
                {
                    _chartSelectedTimeRange = (int)_appSettingManager.RealTimeChartRangeInMinutes;

                    InitializeRealTimeRangeDataSources();
                }
            }
            else
            {
                _appSettingManager.RealTimeChartRangeInMinutes = _realTimeChartTimeRangeDefault;
                _chartSelectedTimeRange = _realTimeChartTimeRangeDefault;

                InitializeRealTimeRangeDataSources();
            }
        }

        /// <summary>
        /// Clears the line-chart data and the selected sensor's values. It also sets the CPU's
        /// collection time range so the buffered history matches the chart window.
        /// </summary>
        private void InitializeRealTimeRangeDataSources()
        {
            ucCpuLineCharts.SelectedTimeRange = _chartSelectedTimeRange;

            ucCpuLineCharts.ClearDataSource();

            ClearSensorValueCollection();

            if (_cpu != null)
            {
                _cpu.TimeRangeForSensorValueCollection = _chartSelectedTimeRange;
            }
        }

        /// <summary>
        /// Stores the visible width for ProcessChartData. Manual zoom is set only when both visible
        /// ends are more than one second from the whole-range ends. For example, with a whole range
        /// of 10:00–10:10, 10:05–10:07 counts as manual, while 10:08–10:10 resumes auto-follow with
        /// a two-minute width.
        /// </summary>
        private void chartSensorValue_Scroll(object sender, DevExpress.XtraCharts.ChartScrollEventArgs e)
        {
            SwiftPlotDiagram diagram = ((SwiftPlotDiagram)chartSensorValue.Diagram);

            DateTime newMinValue = (DateTime)e.NewXRange.MinValue;
            DateTime newMaxValue = (DateTime)e.NewXRange.MaxValue;

            _mainChartTimeRange = newMaxValue - newMinValue;

            DateTime wholeMin = ((DateTime)diagram.AxisX.WholeRange.MinValue);
            DateTime wholeMax = ((DateTime)diagram.AxisX.WholeRange.MaxValue);

            if (Math.Abs(newMinValue.Subtract(wholeMin).TotalSeconds) > 1 && Math.Abs(newMaxValue.Subtract(wholeMax).TotalSeconds) > 1)
            {
                _mainChartManualZoom = true;
            }
            else
            {
                _mainChartManualZoom = false;
            }
        }

        /// <summary>
        /// Any zoom stops ProcessChartData from moving the visible range until a scroll brings the
        /// right edge back within one second of the whole range's end.
        /// </summary>
        private void chartSensorValue_Zoom(object sender, ChartZoomEventArgs e)
        {
            _mainChartManualZoom = true;
        }

        /// <summary>
        /// Shows the error report modally, centred on this control. Failures while showing it are
        /// logged, so this method does not throw.
        /// </summary>
        private void ShowException(Exception exception, string customError)
        {
            try
            {
                var frmErrorReport = new FormErrorReport(ApplicationGlobals.ApplicationID, exception, customError) { StartPosition = FormStartPosition.CenterParent };
                frmErrorReport.ShowDialog(this);
            }
            catch (Exception ex)
            {
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107131550), ex);
            }
        }

        /// <summary>
        /// Writes an information entry only when verbose logging is enabled. Any exception is
        /// swallowed.
        /// </summary>
        private void VerboseLog(string message)
        {
            try
            {
                if (_logger != null && _appSettingManager != null && _appSettingManager.VerboseLoggingEnabled == true)
                {
                    _logger.Information(String.Format(SmartAssembly.StringsEncoding.Strings.Get(107401312), message));
                }
            }
            catch (Exception)
            {
                // ignore exception if logging is not enabled
            }
        }

        #endregion

        #region Control Events

        private void UcProcessorMain_Load(object sender, EventArgs e)
        {
            try
            {
                // The Dynamic State Persistence Feature - Restore State to the Same State
                dockManager.ForceInitialize();
                barManager.ForceInitialize();
                
                // Settings run first so the time range and thermal ranges exist before the
                // controls are built. If any step throws, the rest are skipped, and the error is
                // logged and shown.
                InitializeConfigurableAppSettings();
                // Runs even when InitializeConfigurableAppSettings has already reset the data
                // sources, so the line chart and CPU always take the final
                // _chartSelectedTimeRange.
                InitializeRealTimeRangeDataSources();
                InitializeCpuStaticData();
                InitializeTileControls();
                InitializeChartControl();
                InitializeDefaultTileLayout();
                InitializeDefaultTileItem();
                InitializeBarChartLegendMarkerMode();
                InitializePowerDomainControls();
                InitializeCpuSensorDockPanels();
                InitializeDockPanelToolBarItems();

                InitializeAverageTimeRangeForSensors();

                // Applied after the tiles and charts exist, because SetTemperatureUnits updates
                // the temperature tile, the sensor view and the line charts.
                InitializeTemperatureUnitsFromApplicationSettings();

                InitializeDefaultControlLayout();

                RestoreControlLayoutFromFile(); // this call needs to stay at the bottom for proper control initialization and settings
            }
            catch (Exception ex)
            {
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107131461), ex);
                ShowException(ex, SmartAssembly.StringsEncoding.Strings.Get(107131461));
            }
        }

        #endregion
    }
}
