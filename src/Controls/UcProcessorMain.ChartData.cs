/*
 * Reads CPU sensor values from _cpu and feeds them to the control's charts. GetCpuVoltageSensor
 * picks one voltage sensor according to a requested granularity. QueryDataForDockableCpuLineCharts
 * builds a single ChartGeneralData sample per call for ucCpuLineCharts.
 * QueryDataForCpuDistributionChartsCollection runs its work only on some calls, set by a counter,
 * and then picks a vendor-specific routine from _cpuIdResponse that clears and refills the
 * per-core load, clock and, for Intel, temperature and hybrid P/E workload charts. Both query
 * entry points log any exception and set an error flag that stops every later query of that kind.
 * All of them share _cpu, _temperatureUnitType and the support flags.
 */
#region usings

using Melnezo.Quickcpu.Infrastructure.Logging;
using MelneZo.CommonTypes;
using MelneZo.QuickCPU.Controls.Chart;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Chart;
using DevExpress.XtraEditors;
using Processor.Management.Cpu;
using Processor.Management.Cpu.Service.Message;
using Processor.Management.Model.Sensors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

#endregion

namespace MelneZo.QuickCPU.Controls;

/// <summary>
/// This class will host Main Processor specific
/// Monitoring Controls.
/// </summary>
public partial class UcProcessorMain : XtraUserControl
{
        #region Getters

    /// <summary>
    /// This method will retrieve the 'best matching' Cpu Voltage ISensor based on
    /// (1) The priority of the common sensor datatype sources from which Vcore can be sensed;
    /// (i) Corsair Lp: this is the primary choice;
    /// (ii) Core0_Voltage_VID: some boards will expose this alias for Vcore;
    /// (iii) Vcc SA: a distant alternative for Vcore, let's not test this for now;
    /// (v) finally, the first SensorType.Voltage if none can be retrieved from previous sources.
    /// (2) and according to the supplied Granularity information based on {SensorAttributeType}.
    /// </summary>
    /// <param name="granularity">this param prefers that a certain granularity of sensors be chosen</param>
    /// <param name="maxVal">valid for Core granularities</param>
    /// <returns>the requested ISensor instance, or null if no sensor of SensorType.Voltage exists that meets the selection criteria.</returns>
    private ISensor GetCpuVoltageSensor(SensorAttributeType granularity = SensorAttributeType.Package, bool maxVal = false)
    {
        // Stays null unless one of the branches below finds a match, and that null is the method's
        // "nothing found" result.
        ISensor selectedSensor = null;

        // Both _cpu and its sensor list must exist; otherwise every branch is skipped and null is
        // returned.
        if (_cpu is { Sensors: not null })
        {
            // The flags are tested in the order Package, PCore, ECore, Core. A value with several
            // flags set is handled only by the first one that matches, and a value with none of
            // them returns null.
            if (granularity.HasFlag(SensorAttributeType.Package))
            {
                // Only Intel gets the three-step fallback below. Every other vendor takes the else
                // branch, which uses core voltage sensors instead.
                if (_cpu.Vendor == CpuVendor.Intel)
                {
                    #region check corsair Lp via querying by granularity AVERAGE

                    // Gathers every voltage sensor flagged Package, whatever its name.
                    List<ISensor> vcoreSelection = _cpu.Sensors!
                        .Where(s => s.SensorType == SensorType.Voltage && s.SensorGranularity.HasFlag(SensorAttributeType.Package))
                        .ToList();

                    // A sensor is accepted only when it is the single package voltage sensor. With
                    // none, or with two or more, the name-based lookup is tried next.
                    if (vcoreSelection is { Count: 1 })
                    {
                        selectedSensor = vcoreSelection[0];
                    }

                    #endregion

                    #region check core0_voltage_VID via querying by any granularity

                    if (selectedSensor == null)
                    {
                        // SingleOrDefault throws if two voltage sensors carry this name. The name
                        // must be unique among voltage sensors, or the exception reaches the
                        // caller.
                        selectedSensor = _cpu.Sensors!
                            .Where(s => s.SensorType == SensorType.Voltage && s.Name == UiConstants.Core0VoltageVid)
                            .SingleOrDefault();
                    }

                    #endregion

                    #region check the first Voltage sensor

                    // if neither of the above are found, select the first match
                    if (selectedSensor == null)
                    {
                        // Last resort for Intel: every voltage sensor, whatever its granularity.
                        vcoreSelection = _cpu.Sensors!
                            .Where(s => s.SensorType == SensorType.Voltage)
                            .ToList();

                        if (vcoreSelection is { Count: > 0 })
                        {
                            // The sensor with the lowest Index wins. For example, indexes 3, 1 and
                            // 2 give the sensor with index 1.
                            selectedSensor = vcoreSelection
                                .OrderBy(s => s.Index)
                                .FirstOrDefault();
                        }
                    }

                    #endregion
                }
                else
                {
                    // AMD
                    #region check for cpu voltages for cores

                    List<ISensor> vcoreSelection = _cpu.Sensors!
                        .Where(s => s.SensorType == SensorType.Voltage && s.SensorGranularity.HasFlag(SensorAttributeType.Core))
                        .ToList();

                    // On non-Intel CPUs the lowest-indexed core voltage sensor stands in for the
                    // package value. With no core voltage sensors the result stays null.
                    if (
                        vcoreSelection != null &&
                        vcoreSelection.Count > 0
                        )
                    {
                        selectedSensor = vcoreSelection
                            .OrderBy(s => s.Index)
                            .FirstOrDefault();
                    }

                    #endregion
                }
            }
            else if (granularity.HasFlag(SensorAttributeType.PCore))
            {
                // HasFlag also matches sensors that combine PCore with other flags.
                // SingleOrDefault returns null when none match and throws when more than one does.
                selectedSensor = _cpu.Sensors!
                    .Where(s => s.SensorType == SensorType.Voltage && s.SensorGranularity.HasFlag(SensorAttributeType.PCore))
                    .SingleOrDefault();
            }
            else if (granularity.HasFlag(SensorAttributeType.ECore))
            {
                // Same lookup as for PCore: null when no voltage sensor is flagged ECore, and an
                // exception when several are.
                selectedSensor = _cpu.Sensors!
                    .Where(s => s.SensorType == SensorType.Voltage && s.SensorGranularity.HasFlag(SensorAttributeType.ECore))
                    .SingleOrDefault();
            }
            else if (granularity.HasFlag(SensorAttributeType.Core) && maxVal)
            {
                // With maxVal set, the core voltage sensor with the highest current Value is
                // returned.
                List<ISensor> vcoreSelection = _cpu.Sensors!
                    .Where(s => s.SensorType == SensorType.Voltage && s.SensorGranularity.HasFlag(SensorAttributeType.Core))
                    .ToList();

                if (
                    vcoreSelection != null &&
                    vcoreSelection.Count > 0
                    )
                {
                    // With one sensor it is taken directly. Aggregate would give the same result,
                    // but it throws on an empty sequence, and the count check above rules that
                    // out.
                    if (vcoreSelection.Count == 1)
                    {
                        selectedSensor = vcoreSelection[0];
                    }
                    else
                    {
                        // Keeps the larger Value. A tie goes to the later sensor, because the
                        // comparison is strict. For example, values 1.10, 1.25 and 1.20 give the
                        // 1.25 sensor.
                        selectedSensor = vcoreSelection
                            .Aggregate((v1, v2) => v1.Value > v2.Value ? v1 : v2);
                    }
                }
            }
            else if (granularity.HasFlag(SensorAttributeType.Core) && !maxVal)
            {
                // Without maxVal, the same core voltage sensors are searched for the lowest Value.
                List<ISensor> vcoreSelection = _cpu.Sensors!
                    .Where(s => s.SensorType == SensorType.Voltage && s.SensorGranularity.HasFlag(SensorAttributeType.Core))
                    .ToList();

                if (
                    vcoreSelection != null &&
                    vcoreSelection.Count > 0
                    )
                {
                    if (vcoreSelection.Count == 1)
                    {
                        selectedSensor = vcoreSelection[0];
                    }
                    else
                    {
                        // Keeps the smaller Value. A tie goes to the earlier sensor. For example,
                        // values 1.10, 1.25 and 1.20 give the 1.10 sensor.
                        selectedSensor = vcoreSelection
                            .Aggregate((v1, v2) => v1.Value > v2.Value ? v2 : v1);
                    }
                }
            }
        }

        // Null whenever no branch found a matching voltage sensor.
        return selectedSensor;
    }

    #endregion

    #region Query Sensor Values

        /// <summary>
    /// This method is specific for the central CpuLinearBarCharts. It is less verbose and contains
    /// only those data items that are being charted, and involves minimal data transformations.
    /// </summary>
    private void QueryDataForDockableCpuLineCharts()
    {
        // Any exception thrown while building the sample is caught below. It turns this method off
        // for the rest of the control's life.
        try
        {
            // Nothing in this file clears the flag, so after one failure the line charts get no
            // new data.
            if (!_chartQueryDockableLineChartsDataError)
            {
                #region Get chartable Data

                float? cpuCoreTemp = GetCpuPackageTemperature();
                float? cpuTotalLoad = GetCpuLoad(); // default granularity = Average
                // Unlike the temperature and load readings, the clock is a plain double, so it
                // needs no null check before rounding.
                double cpuAvgClock = GetCpuClock(); // default average
                // Stays null unless the distance sensor is supported and found. In that case the
                // chart receives 0 for this series.
                float? distanceToTjMax = null;

                // Starts at 0 so that a disabled power reading still charts as 0 rather than being
                // skipped.
                float? cpuPackagePower = new float?(0);
                if (_isPowerPackageEnabled)
                {
                    cpuPackagePower = GetCpuPackagePower();
                }

                // from target to current temp in degrees celsius
                if (_isTempDistanceToTjMaxSupported)
                {
                    // Attempt to query the Temperature [Distance] To Tjmax package Sensor for the [average total] package construct, generic averaged packages
                    List<ISensor> temperatureTjMaxQuery = _cpu.Sensors!
                        .Where(s => s.SensorType == SensorType.TemperatureDistanceToTjMax)
                        .OrderBy(s => s.Index)
                        .ToList();

                    // Only the Index order decides which sensor is used: the lowest-indexed
                    // distance-to-TjMax sensor is taken as the package value, whatever its
                    // granularity.
                    if (
                        temperatureTjMaxQuery != null &&
                        temperatureTjMaxQuery.Count > 0
                        )
                    {
                        ISensor temperatureDistancePackageSensor = temperatureTjMaxQuery.FirstOrDefault();
                        if (temperatureDistancePackageSensor != null)
                        {
                            distanceToTjMax = temperatureDistancePackageSensor.Value;
                        }
                    }
                }

                // Every chart field defaults to 0, so a missing reading plots as zero and the
                // ChartGeneralData constructor always gets values.
                double cpuTempPackage = 0,
                        cpuTempDistPackage = 0,
                        cpuLoad = 0,
                        cpuAvgClockAdjusted = 0,
                        cpuPackPow = 0,
                        cpuPackagePLoad = 0,
                        cpuPackageELoad = 0,
                        cpuPackagePClock = 0,
                        cpuPackageEClock = 0;

                // get the package hybrid construct sensors if this a hybrid CPU architectural core topology w/ package loads and clocks for P & E cores
                if (_cpu.IsHybridCoreArchitectureSupported)
                {
                    // P-core and E-core loads and clocks are filled only on hybrid CPUs. Elsewhere
                    // they stay 0.
                    float? cpuPCoreLoad = GetCpuLoad(SensorAttributeType.PCore);
                    float? cpuECoreLoad = GetCpuLoad(SensorAttributeType.ECore);
                    if (cpuPCoreLoad != null)
                    {
                        cpuPackagePLoad = Math.Round((double)cpuPCoreLoad, 2);
                    }

                    if (cpuECoreLoad != null)
                    {
                        cpuPackageELoad = Math.Round((double)cpuECoreLoad, 2);
                    }

                    cpuPackagePClock = GetCpuClock(SensorAttributeType.PCore);
                    cpuPackageEClock = GetCpuClock(SensorAttributeType.ECore);
                }
                if (cpuCoreTemp != null)
                {
                    if (_temperatureUnitType == TemperatureUnitType.Celsius)
                    {
                        // Temperatures are charted as whole degrees.
                        cpuTempPackage = Math.Round((double)cpuCoreTemp, 0);
                    }
                    else
                    {
                        // Fahrenheit is C × 9 / 5 + 32. For example, 65 °C becomes 149 °F.
                        cpuTempPackage = Math.Round(((float)((((float)cpuCoreTemp * 9) / 5) + 32f)), 0);
                    }
                }

                if (distanceToTjMax != null && _isTempDistanceToTjMaxSupported)
                {
                    if (_temperatureUnitType == TemperatureUnitType.Celsius)
                    {
                        cpuTempDistPackage = Math.Round((double)distanceToTjMax, 0);
                    }
                    else
                    {
                        // A distance to TjMax is a temperature difference, so only the 9/5 scale
                        // applies and no +32 offset. For example, 20 °C below TjMax becomes 36 °F
                        // below.
                        cpuTempDistPackage = Math.Round(((float)(((float)distanceToTjMax * 9) / 5)), 0);
                    }
                }

                if (cpuTotalLoad != null)
                {
                    cpuLoad = Math.Round((double)cpuTotalLoad, 2);
                }

                // Repeats the power flag check, so package power charts as 0 whenever it is
                // disabled, even though cpuPackagePower started as a non-null 0.
                if (_isPowerPackageEnabled && cpuPackagePower != null)
                {
                    cpuPackPow = Math.Round((double)cpuPackagePower, 2);
                }

                // Clock, load and power keep two decimals, while temperatures are rounded to whole
                // degrees.
                cpuAvgClockAdjusted = Math.Round(cpuAvgClock, 2);
                // The arguments are positional and must follow the constructor's order. The
                // timestamp is the local time of this call.
                ChartGeneralData chartData = new ChartGeneralData(
                    DateTime.Now
                    , cpuTempPackage
                    , cpuLoad
                    , cpuAvgClockAdjusted
                    , cpuTempDistPackage
                    , cpuPackPow
                    , cpuPackagePClock
                    , cpuPackageEClock
                    , cpuPackagePLoad
                    , cpuPackageELoad
                    );

                // Each call pushes exactly one sample, so the number of charted points grows with
                // the number of calls.
                ucCpuLineCharts.SetData(chartData);
                #endregion
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Error in QueryDataForLineCharts", ex);
            // Set after logging. Unlike the distribution path, no message is shown to the user
            // here.
            _chartQueryDockableLineChartsDataError = true;
        }
    }
    /// <summary>
    /// Throttles the per-core distribution charts and sends the work to the routine that matches
    /// the CPU vendor.
    /// </summary>
    private          void QueryDataForCpuDistributionChartsCollection()
    {
        try
        {
            // Once an error has occurred, both the query and the counter update stop for good.
            if (!_chartQueryCpuDataDistributionError)
            {
                #region Reduce refreh rates

                // A query runs only on calls where the counter is 0, and only with a successful
                // CPU identification response that carries platform data.
                if (
                    _chartCpuDistributionRefreshCounter == 0 &&
                    _cpuIdResponse != null &&
                    _cpuIdResponse.PlatformData != null &&
                    _cpuIdResponse.Success
                    )
                {
                    #region Query CPU sensors & refresh dashboards

                    // Intel CPUs go to one routine, and AMD CPUs are split into Ryzen and
                    // non-Ryzen. Any other vendor queries nothing.
                    if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel)
                    {
                        QueryIntelCpuDataForDistributionCharts();
                    }
                    else if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.AMD)
                    {
                        if (_cpuIdResponse.PlatformData.IsRyzenCpu)
                        {
                            QueryAmdRyzenCpuDataForDistributionCharts();
                        }
                        else
                        {
                            QueryAmdLegacyCpuDataForDistributionCharts();
                        }
                    }

                    #endregion
                }

                // The counter advances on every call, even when no query ran.
                _chartCpuDistributionRefreshCounter++;
                // The modulo keeps the counter in 0 to rate−1, so a query runs once every
                // _chartCpuDistributionRefreshRate calls. For example, with a rate of 4 the
                // counter cycles 1, 2, 3, 0. A rate of 0 throws DivideByZeroException, and the
                // catch below turns that into the error flag.
                _chartCpuDistributionRefreshCounter %= _chartCpuDistributionRefreshRate;

                #endregion
            }
        }
        catch (Exception ex)
        {
            _chartQueryCpuDataDistributionError = true;
            _logger.Error("Errors querying data for distribution charts", ex);
            // Invoke runs ShowException on the thread that owns the control and waits for it to
            // finish.
            Invoke(new MethodInvoker(() =>
            {
                ShowException(ex, UiConstants.ErrorMeasurementService);
            }));
        }
    }

    #region Query Intel CPU

    /// <summary>
    /// Fills the Intel per-core load, clock and temperature charts. Sensors are matched to cores by
    /// their position in each filtered list.
    /// </summary>
    private void QueryIntelCpuDataForDistributionCharts()
    {
        // based on the below assumption none of the core pivoted queries for sensors can be invoked unless this is met
        if (_cpu is { Sensors: not null })
        {
            // Each list keeps the order of _cpu.Sensors, and core i uses element i of each list.
            // That order must therefore follow core numbering.
            List<ISensor> loadSensors = _cpu.Sensors!
                .Where(s => s.SensorType == SensorType.Load && s.SensorGranularity.HasFlag(SensorAttributeType.Core))
                .ToList();
            List<ISensor> clockSensors = _cpu.Sensors!
                .Where(s => s.SensorType == SensorType.Clock && s.SensorGranularity.HasFlag(SensorAttributeType.Core))
                .ToList();
            List<ISensor> temperatureSensors = _cpu.Sensors!
                .Where(s => s.SensorType == SensorType.Temperature && s.SensorGranularity.HasFlag(SensorAttributeType.Core))
                .ToList();
            List<ISensor> distanceToTjMaxSensors = _cpu.Sensors!
                .Where(s => s.SensorType == SensorType.TemperatureDistanceToTjMax && s.SensorGranularity.HasFlag(SensorAttributeType.Core))
                .ToList();

            // Load, clock and temperature sensors are all required. Distance-to-TjMax sensors are
            // optional and leave that value at 0 when absent.
            if (
                loadSensors != null && loadSensors.Count > 0 &&
                clockSensors != null && clockSensors.Count > 0 &&
                temperatureSensors != null && temperatureSensors.Count > 0
                )
            {
                // percentages based on combined average sum
                chartCpuLoadDistributionUc.ClearDataSource();
                // The charts are cleared before refilling, so each refresh replaces the previous
                // per-core points instead of adding to them.
                chartCpuClockDistributionUc.ClearDataSource();
                chartCpuTemperatureDistributionUc.ClearDataSource();

                // The combined total is computed once and used as the base for each core's load
                // percentage in the loop below.
                double cpuTotalLoad = GetCombinedAverageSumForAllSensors(loadSensors); // combined average of all CPU cores and their threads

                #region Hybrid Core Archs support

                // The hybrid P/E workload chart is refreshed in the same pass, before the per-core
                // loop.
                if (_cpu.Vendor == CpuVendor.Intel && _cpu.IsHybridCoreArchitectureSupported)
                {
                    QueryIntelCpuDataForHybridCores();
                }
                #endregion

                // Loops over the reported core count. Missing list entries leave a core's sensor
                // null, and sensors beyond the core count are ignored.
                for (int i = 0; i < _cpu.NumberOfCpuCores; i++)
                {
                    #region Core granularity for hybrid cores

                    SensorAttributeType coreGranularity = SensorAttributeType.Core;
                    if (_cpu.Vendor == CpuVendor.Intel && _cpu.IsHybridCoreArchitectureSupported)
                    {
                        // On hybrid CPUs each data point is tagged with the core type that _cpu
                        // reports for that index.
                        coreGranularity = _cpu.GetAttributeForCpuCore((uint)i);
                    }

                    #endregion

                    #region Query the sensors

                    ISensor pLoadSensor = null;
                    ISensor pClockSensor = null;
                    ISensor pTemperatureSensor = null;
                    ISensor pDistanceToTjMaxSensor = null;

                    double cpuLoad = 0,
                            cpuTemp = 0,
                            cpuDistanceToTjMax = 0,
                            cpuClockF = 0,
                            cpuPower = 0,
                            cpuLoadPercent = 0;

                    // The bounds checks keep shorter lists from throwing. The core simply gets 0
                    // for that reading.
                    if (loadSensors.Count > i) pLoadSensor = loadSensors[i];
                    if (clockSensors.Count > i) pClockSensor = clockSensors[i];
                    if (temperatureSensors.Count > i) pTemperatureSensor = temperatureSensors[i];
                    if (distanceToTjMaxSensors.Count > i) pDistanceToTjMaxSensor = distanceToTjMaxSensors[i];

                    // A core with no sensor of any of the four kinds produces no data point at
                    // all.
                    if (pLoadSensor != null || pClockSensor != null || pTemperatureSensor != null || pDistanceToTjMaxSensor != null)
                    {
                        if (pTemperatureSensor != null)
                        {
                            if (pTemperatureSensor.Average != null)
                            {
                                if (
                                    pTemperatureSensor.Average != null
                                    )
                                {
                                    // Goes through ToString, and the result of TryParse is
                                    // ignored. If parsing fails, cpuTemp is 0.
                                    double.TryParse(pTemperatureSensor.Average.ToString(), out cpuTemp);
                                    if (_temperatureUnitType == TemperatureUnitType.Celsius)
                                    {
                                        cpuTemp = Math.Round(cpuTemp, 2);
                                    }
                                    else
                                    {
                                        // Two decimals are kept here. For example, 50.5 °C becomes
                                        // 122.9 °F.
                                        cpuTemp = Math.Round((cpuTemp * 9 / 5) + 32, 2);
                                    }
                                }
                            }
                        }
                        if (pDistanceToTjMaxSensor != null)
                        {
                            if (pDistanceToTjMaxSensor.Average != null)
                            {
                                if (
                                    pDistanceToTjMaxSensor.Average != null
                                    )
                                {
                                    double.TryParse(pDistanceToTjMaxSensor.Average.ToString(), out cpuDistanceToTjMax);
                                    if (_temperatureUnitType == TemperatureUnitType.Celsius)
                                    {
                                        cpuDistanceToTjMax = Math.Round(cpuDistanceToTjMax, 2);
                                    }
                                    else
                                    {
                                        // This is a difference again, so only the 9/5 scale
                                        // applies. For example, 30.0 below becomes 54.0 below.
                                        cpuDistanceToTjMax = Math.Round(cpuDistanceToTjMax * 9 / 5, 2);
                                    }
                                }
                            }
                        }

                        if (pLoadSensor != null)
                        {
                            if (pLoadSensor.Average != null)
                            {
                                if (
                                    pLoadSensor.Average != null
                                    && TryParseFloatToDouble(pLoadSensor.Average, out cpuLoad)
                                    )
                                {
                                    // The percentage is computed only when the load parsed.
                                    // Otherwise both load and percentage stay 0.
                                    cpuLoadPercent = GetCoreLoadPercent(cpuLoad, cpuTotalLoad);
                                }
                            }
                        }
                        if (pClockSensor != null)
                        {
                            if (pClockSensor.Average != null)
                            {
                                if (
                                    pClockSensor.Average != null
                                    )
                                {
                                    // The parsed clock is divided by 1000 when the data point is
                                    // built. For example, 4700 becomes 4.7.
                                    double.TryParse(pClockSensor.Average.ToString(), out cpuClockF);
                                }
                            }
                        }

                        // Core numbers start at 1. Power is never read in this loop, so it is
                        // always charted as 0.
                        ChartCoreData coreData = new ChartCoreData(
                            (i + 1)
                            , Math.Round(cpuLoad, 2)
                            , cpuTemp
                            , Math.Round((cpuClockF / 1000), 2)
                            , Math.Round(cpuPower, 2)
                            , cpuDistanceToTjMax
                            , cpuLoadPercent
                            , coreGranularity
                        );

                        // The same data object feeds all three charts, and each chart uses its own
                        // field of it.
                        chartCpuLoadDistributionUc.SetData(coreData);
                        chartCpuClockDistributionUc.SetData(coreData);
                        chartCpuTemperatureDistributionUc.SetData(coreData);
                    }

                    #endregion
                }
            }
        }
    }

    /// <summary>
    /// Method obtains Hybrid core stats for Intel CPUs for {P, E} cores. Method will
    /// only succeed if we are querying a hybrid CPU, then, a P core and an E core
    /// CPU Load Sensor will exist.
    /// </summary>
    private void QueryIntelCpuDataForHybridCores()
    {
        // clear datasource for the target chart
        chartCpuHybridWorkloadDelegationUc.ClearDataSource();

        // query the hybrid cpu distribution load sensors, two are exposed; per hardware now
        ISensor pSensorCpuLoadPCores = _cpu.Sensors!.SingleOrDefault(
            s => s.SensorType == SensorType.Load && s.SensorGranularity == SensorAttributeType.PCore
                );

        // This uses exact equality, unlike the HasFlag tests elsewhere, so a load sensor with
        // extra flags is not found. SingleOrDefault throws if two sensors match.
        ISensor pSensorCpuLoadECores = _cpu.Sensors!.SingleOrDefault(
            s => s.SensorType == SensorType.Load && s.SensorGranularity == SensorAttributeType.ECore
                );

        // Both sensors and both averages must exist, or the hybrid chart stays cleared and empty.
        if (
            pSensorCpuLoadPCores != null &&
            pSensorCpuLoadECores != null &&
            pSensorCpuLoadPCores.Average != null &&
            pSensorCpuLoadECores.Average != null
            )
        {
            double pCoreLoadPercentage = 0,
                    eCoreLoadPercentage = 0;

            // The percentages below are each side's share of the sum of the two averages. For
            // example, P = 60 and E = 20 give 80, which yields 75% for P and 25% for E.
            double aggregateCores = Math.Round((double)(pSensorCpuLoadPCores.Average + pSensorCpuLoadECores.Average), 2);

            // Round values for display
            if (aggregateCores > 0 && TryParseFloatToDouble(pSensorCpuLoadPCores.Average, out double parsedPLoad))
            {
                // The check that aggregateCores is greater than 0 prevents a division by zero.
                // When both averages are 0, both shares stay 0.
                pCoreLoadPercentage = Math.Round((100 * parsedPLoad) / aggregateCores, 2);
            }

            if (aggregateCores > 0 && TryParseFloatToDouble(pSensorCpuLoadECores.Average, out double parsedELoad))
            {
                eCoreLoadPercentage = Math.Round((100 * parsedELoad) / aggregateCores, 2);
            }

            // One point per core type, so the chart always gets exactly two entries, P first.
            ChartHybridCoreData pWorkload = new ChartHybridCoreData (
                SensorAttributeType.PCore
                , pCoreLoadPercentage
            );

            ChartHybridCoreData eWorkload = new ChartHybridCoreData(
                SensorAttributeType.ECore
                , eCoreLoadPercentage
            );

            chartCpuHybridWorkloadDelegationUc.SetData(pWorkload);
            chartCpuHybridWorkloadDelegationUc.SetData(eWorkload);
        }
    }
    #endregion

    #region Query AMD CPU

    /// <summary>
    /// Fills only the load and clock distribution charts for Ryzen CPUs. No temperature sensors are
    /// read, so temperature, distance and power are charted as 0.
    /// </summary>
    private void QueryAmdRyzenCpuDataForDistributionCharts()
    {
        if (_cpu is { Sensors: not null })
        {
            List<ISensor> loadSensors = _cpu.Sensors!
                .Where(s => s.SensorType == SensorType.Load && s.SensorGranularity.HasFlag(SensorAttributeType.Core))
                .ToList();
            List<ISensor> clockSensors = _cpu.Sensors!
                .Where(s => s.SensorType == SensorType.Clock && s.SensorGranularity.HasFlag(SensorAttributeType.Core))
                .ToList();

            // Both lists must be non-empty. If either is empty, nothing is cleared and the charts
            // keep their previous data.
            if (
                loadSensors != null && loadSensors.Count > 0 &&
                clockSensors != null && clockSensors.Count > 0
                )
            {
                // The temperature distribution chart is neither cleared nor fed here.
                chartCpuLoadDistributionUc.ClearDataSource();
                chartCpuClockDistributionUc.ClearDataSource();

                double cpuTotalLoad = GetCombinedAverageSumForAllSensors(loadSensors);

                // Pairs sensors with cores by list position, in the same way as the Intel loop.
                for (int i = 0; i < _cpu.NumberOfCpuCores; i++)
                {
                    ISensor pLoadSensor = null;
                    ISensor pClockSensor = null;
                    double cpuLoad = 0,
                            cpuTemp = 0,
                            cpuClockF = 0,
                            cpuPower = 0,
                            cpuLoadPercent = 0;

                    if (loadSensors.Count > i) pLoadSensor = loadSensors[i];
                    if (clockSensors.Count > i) pClockSensor = clockSensors[i];

                    if (pLoadSensor != null || pClockSensor != null)
                    {
                        if (pLoadSensor != null)
                        {
                            if (pLoadSensor.Average != null)
                            {
                                if (
                                    pLoadSensor.Average != null
                                    && TryParseFloatToDouble(pLoadSensor.Average, out cpuLoad)
                                    )
                                {
                                    // Each core's share of the combined load, computed only when
                                    // its average parsed.
                                    cpuLoadPercent = GetCoreLoadPercent(cpuLoad, cpuTotalLoad);
                                }
                            }
                        }
                        if (pLoadSensor != null)
                        {
                            if (pLoadSensor.Average != null)
                            {
                                if (pLoadSensor.Average != null)
                                {
                                    TryParseFloatToDouble(pLoadSensor.Average, out cpuLoad);
                                }
                            }
                        }

                        if (pClockSensor != null)
                        {
                            if (pClockSensor.Average != null)
                            {
                                if (pClockSensor.Average != null)
                                {
                                    // A failed parse leaves the clock at 0, which is then charted
                                    // as 0 after the division by 1000.
                                    double.TryParse(pClockSensor.Average.ToString(), out cpuClockF);
                                }
                            }
                        }

                        // Every point is tagged Core, because this routine does not handle hybrid
                        // core types.
                        ChartCoreData coreData = new ChartCoreData(
                            (i + 1)
                            , Math.Round(cpuLoad, 2)
                            , Math.Round(cpuTemp, 2)
                            , Math.Round((cpuClockF / 1000), 2)
                            , Math.Round(cpuPower, 2)
                            , Math.Round(cpuPower, 2)
                            , cpuLoadPercent
                            , SensorAttributeType.Core
                        );

                        // The load and clock charts receive the same object for each core that has
                        // at least one sensor.
                        chartCpuLoadDistributionUc.SetData(coreData);
                        chartCpuClockDistributionUc.SetData(coreData);
                    }
                }
            }
        }
    }

    #endregion

    #endregion
}
