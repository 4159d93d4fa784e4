/*
 * Builds and refreshes the system-tray alert window that shows CPU, memory, power and GPU
 * readings. The alert form's before-shown handler adds prebuilt labels to the form, based on
 * hardware capability flags and the user's tray settings. The query methods then write formatted
 * readings into those same labels, using the CPU sensor object, the memory service and the form's
 * GPU value properties. QueryHardwareSensorsForSystemTrayAlert runs the four query steps only
 * while the alert is active and no earlier query has failed. ApplySystemTrayNotificationSettings
 * copies the settings into the flag fields that both the layout and the query steps read.
 */
using MelneZo.CommonTypes;
using MelneZo.QuickCPU.Contract;
using MelneZo.QuickCPU.Model.Power;
using MelneZo.QuickCPU.Service.Factory;
using MelneZo.QuickCPU.Service.Message;
using Melnezo.Quickcpu.Infrastructure.Service.Message;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.FluentDesignSystem;
using Processor.Management;
using Processor.Management.Cpu;
using Processor.Management.Model.Sensors;
using SmartAssembly.StringsEncoding;
using System;
using System.Data;
using System.Linq;
using System.Management;
using System.Windows.Forms;



#pragma warning disable CA1416 // Validiere die Plattformkompatibilität

namespace MelneZo.QuickCPU
{
    public partial class FormMain : FluentDesignForm, ISettingMonitorDataProvider
    {
		/// <summary>
		/// Only labels added here become visible, so each condition below has to match the one the
		/// query methods use before writing that label's text. Otherwise a row either never shows
		/// or shows without a value. The labels are existing form fields that are reparented onto
		/// the alert form, not new controls.
		/// </summary>
		private void AddControlsToAlertFormBeforeShown(DevExpress.XtraBars.Alerter.AlertFormEventArgs e)
		{
            // A null event argument makes the handler do nothing rather than throw.
            if (e != null)
            {
                // The CPU header, temperature, utilization and clock rows are added with no
                // conditions, so they appear even when QueryCpuGeneralDataForAlertControl leaves
                // them empty because _cpu is null.
                e.AlertForm.Controls.Add(lblAlertCpuHeaderText);
                e.AlertForm.Controls.Add(lblAlertCpuUtilizationText);
                e.AlertForm.Controls.Add(lblAlertCpuClockText);
                e.AlertForm.Controls.Add(lblAlertCpuTemperatureText);
                e.AlertForm.Controls.Add(lblAlertCpuUtilization);
                e.AlertForm.Controls.Add(lblAlertCpuClock);
                e.AlertForm.Controls.Add(lblAlertCpuTemperature);
                // The P-core and E-core rows need a CPU object that reports hybrid support. The
                // null check lets a machine without a CPU object still show the basic rows.
                if (_cpu != null && _cpu.IsHybridCoreArchitectureSupported)
                {
                    e.AlertForm.Controls.Add(lblAlertCpuUtilizationCoresPText);
                    e.AlertForm.Controls.Add(lblAlertCpuUtilizationCoresEText);
                    e.AlertForm.Controls.Add(lblAlertCpuUtilizationCoresP);
                    e.AlertForm.Controls.Add(lblAlertCpuUtilizationCoresE);
                    e.AlertForm.Controls.Add(lblAlertCpuClockCoresPText);
                    e.AlertForm.Controls.Add(lblAlertCpuClockCoresEText);
                    e.AlertForm.Controls.Add(lblAlertCpuClockCoresP);
                    e.AlertForm.Controls.Add(lblAlertCpuClockCoresE);
                }
                // The installed-size value needs both a positive byte count and memory info
                // enabled, the same gate QueryMemoryDataForAlertControl uses before writing it.
                if (_installedMemoryBytes > 0 && _systemTrayNotificationShowMemoryInfo)
                {
                    e.AlertForm.Controls.Add(lblAlertMemoryInstalled);
                }

                // All memory captions and values depend on the one memory setting, whether the
                // query later fills them with sizes or percentages.
                if (_systemTrayNotificationShowMemoryInfo)
                {
                    e.AlertForm.Controls.Add(lblAlertmemoryHeaderText);
                    e.AlertForm.Controls.Add(lblAlertMemoryInstalledText);
                    e.AlertForm.Controls.Add(lblAlertMemoryTotalText);
                    e.AlertForm.Controls.Add(lblAlertMemoryLimitText);
                    e.AlertForm.Controls.Add(lblAlertMemoryAvailableText);
                    e.AlertForm.Controls.Add(lblAlertMemoryUsedText);
                    e.AlertForm.Controls.Add(lblAlertMemoryCommitedText);
                    e.AlertForm.Controls.Add(lblAlertMemoryTotal);
                    e.AlertForm.Controls.Add(lblAlertMemoryLimit);
                    e.AlertForm.Controls.Add(lblAlertMemoryAvailable);
                    e.AlertForm.Controls.Add(lblAlertMemoryUsed);
                    e.AlertForm.Controls.Add(lblAlertMemoryCommited);
                }

                // The clean-memory link depends on its own setting and appears even when the
                // memory rows are hidden.
                if (_systemTrayNotificationShowCleanMemoryButton)
                {
                    e.AlertForm.Controls.Add(linkCleanMemory);
                }

                // The distance-to-TjMax row needs both hardware support and the setting.
                // SetSysTrayNotificationSettings already forces the setting off when support is
                // missing.
                if (_isTempDistanceToTjMaxSupported && _systemTrayNotificationShowTjMaxDistSensors)
                {
                    e.AlertForm.Controls.Add(lblAlertCpuTjMaxDistTemperatureText);
                    e.AlertForm.Controls.Add(lblAlertCpuTjMaxDistTemperature);
                }

                // The package-power row uses the same two flags as
                // QueryCpuPowerDataForAlertControl, and the core-power row is nested inside it, so
                // core power never shows without package power.
                if (_systemTrayNotificationShowPowerSensors && _isPowerPackageEnabled)
                {
                    e.AlertForm.Controls.Add(lblAlertCpuPowerPackageText);
                    e.AlertForm.Controls.Add(lblAlertCpuPowerPackage);

                    // Core power is offered only for Intel CPUs with the core-power sensor
                    // enabled.
                    if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.GenuineIntel && _isPowerCoresEnabled)
                    {
                        e.AlertForm.Controls.Add(lblAlertCpuPowerCoresText);
                        e.AlertForm.Controls.Add(lblAlertCpuPowerCores);
                    }
                }

                // The GPU block needs a detected GPU, basic sensor data and the user setting. Each
                // sensor row inside has its own availability flag, so only the sensors that exist
                // are laid out.
                if (_isGpuAvailable && _isGpuBasicSensorDataAvailable && _systemTrayNotificationShowGpuInfo)
                {
                    e.AlertForm.Controls.Add(lblAlertGpuHeaderText);
                    
                    if (_isGpuCoreTemperatureSensorAvailable)
                    {
                        e.AlertForm.Controls.Add(lblAlertGpuCoreTemperatureText);
                        e.AlertForm.Controls.Add(lblAlertGpuCoreTemperature);
                    }

                    if (_isGpuHotSpotSensorAvailable)
                    {
                        e.AlertForm.Controls.Add(lblAlertGpuHotSpotText);
                        e.AlertForm.Controls.Add(lblAlertGpuHotSpot);
                    }

                    if (_isGpuPowerSensorAvailable)
                    {
                        e.AlertForm.Controls.Add(lblAlertGpuPowerText);
                        e.AlertForm.Controls.Add(lblAlertGpuPower);
                    }

                    if (_isGpuClockCoreSensorAvailable)
                    {
                        e.AlertForm.Controls.Add(lblAlertGpuCoreClockText);
                        e.AlertForm.Controls.Add(lblAlertGpuCoreClock);
                    }

                    if (_isGpuClockMemorySensorAvailable)
                    {
                        e.AlertForm.Controls.Add(lblAlertGpuMemoryClockText);
                        e.AlertForm.Controls.Add(lblAlertGpuMemoryClock);
                    }

                    if (_isGpuCoreVoltageSensorAvailable)
                    {
                        e.AlertForm.Controls.Add(lblAlertGpuCoreVoltageText);
                        e.AlertForm.Controls.Add(lblAlertGpuCoreVoltage);
                    }

                    if (_isGpuCoreUtilizationSensorAvailable)
                    {
                        e.AlertForm.Controls.Add(lblAlertGpuCoreUtilizationText);
                        e.AlertForm.Controls.Add(lblAlertGpuCoreUtilization);
                    }

                    if (_isGpuFrameUtilizationSensorAvailable)
                    {
                        e.AlertForm.Controls.Add(lblAlertGpuFrameUtilizationText);
                        e.AlertForm.Controls.Add(lblAlertGpuFrameUtilization);
                    }

                    if (_isGpuMemoryUtilizationSensorAvailable)
                    {
                        e.AlertForm.Controls.Add(lblAlertGpuMemoryUtilizationText);
                        e.AlertForm.Controls.Add(lblAlertGpuMemoryUtilization);
                    }
                }
            }
		}

        /// <summary>
        /// The four steps run in a fixed order: CPU general, CPU power, memory, GPU. Once
        /// _invalidateAlertControlDataError is set, this method skips every query until something
        /// resets that flag.
        /// </summary>
        private void QueryHardwareSensorsForSystemTrayAlert()
        {
            try
            {
                // Writing to the labels is pointless while the alert form is not active, and after
                // a recorded failure it is skipped to avoid repeating the same error on every
                // refresh.
                if (IsAlertFormActive && !_invalidateAlertControlDataError)
                {
                    QueryCpuGeneralDataForAlertControl();
                    QueryCpuPowerDataForAlertControl();
                    QueryMemoryDataForAlertControl();
                    QueryGpuDataForAlertControl();
                }
            }
            catch (ObjectDisposedException)
            {
                // The alert form and its labels can be disposed while a refresh is running. That
                // case is only logged verbosely and does not set the error flag, so the next
                // refresh tries again.
                VerboseLog(Strings.Get(107402961)/*Alert control already destroyed*/);
            }
            catch (Exception ex)
            {
                // The general, memory and GPU queries catch all exceptions themselves, so this
                // handler mainly sees exceptions from the power query. Only the first failure is
                // logged; later ones just keep the flag set.
                if (!_invalidateAlertControlDataError)
                {
                    _logger.Error(Strings.Get(107402856)/*Error occured while querying hardware sensors for system tray notification window.*/, ex);
                }
                _invalidateAlertControlDataError = true;
            }
        }

        /// <summary>
        /// Reads package temperature, total load and effective clock from the CPU object, then the
        /// hybrid P-core and E-core values, and formats each for its label.
        /// </summary>
        private void QueryCpuGeneralDataForAlertControl()
        {
            try
            {
                if (_cpu != null)
                {
                    var temperature = _cpu.GetTemperaturePackageValue();
                    var utilization = _cpu.GetLoadValue(SensorAttributeType.Load_Total);
                    var clock = _cpu.GetClockValue(SensorAttributeType.Clock_Effective);

                    // These empty defaults are what the labels show when a sensor has no value, so
                    // a missing temperature or load clears the row instead of leaving stale text.
                    var temp = string.Empty;
                    var load = string.Empty;
                    var clockText = string.Empty;

                    if (temperature != null && temperature.HasValue)
                    {
                        temp = ConvertTemperatureValue(temperature);
                        // The TjMax distance is refreshed only when a package temperature exists
                        // and the CPUID query succeeded.
                        if (_cpuIdResponse.Success && _isTempDistanceToTjMaxSupported)
                        {
                            // When several distance sensors exist, the one with the lowest Index
                            // is shown. For example, sensors with indices 3 and 0 give the index-0
                            // sensor.
                            var distanceSensors = _cpu.Sensors.Where(s => s.SensorType == SensorType.TemperatureDistanceToTjMax).OrderBy(s => s.Index).ToList();
                            if (distanceSensors != null && distanceSensors.Count > 0)
                            {
                                var sensor = distanceSensors.FirstOrDefault();
                                lblAlertCpuTjMaxDistTemperature.Text = ConvertTemperatureValue(sensor, SensorValueType.Default);
                            }
                        }
                    }
                    if (utilization != null && utilization.HasValue)
                    {
                        // A load of 42.5 is formatted as "42.5 %". A missing load leaves the text
                        // empty.
                        load = string.Format(Strings.Get(107402795)/*{0} %*/, utilization);
                    }
                    // The clock text is built even for zero, but it is only written when the clock
                    // is positive. A reading of 0 therefore leaves the label with its previous
                    // value instead of showing "0 MHz".
                    clockText = string.Format(Strings.Get(107402814)/*{0} MHz*/, clock);
                    lblAlertCpuTemperature.Text = temp;
                    lblAlertCpuUtilization.Text = load;
                    if (clock > 0.0)
                    {
                        lblAlertCpuClock.Text = clockText;
                    }

                    // The hybrid rows are filled under the same hybrid check the layout handler
                    // uses.
                    if (_cpu.IsHybridCoreArchitectureSupported)
                    {
                        var utilizationP = _cpu.GetLoadValue(SensorAttributeType.Load_PCore);
                        var utilizationE = _cpu.GetLoadValue(SensorAttributeType.Load_ECoreCpuModule);
                        var clockP = _cpu.GetClockValue(SensorAttributeType.Clock_PCore);
                        var clockE = _cpu.GetClockValue(SensorAttributeType.Clock_ECoreCpuModule);

                        var utilizationPText = string.Empty;
                        var utilizationEText = string.Empty;
                        // The P-core and E-core clocks follow the same rule as the total clock:
                        // they are written only when above zero.
                        var clockPText = string.Format(Strings.Get(107402814)/*{0} MHz*/, clockP);
                        var clockEText = string.Format(Strings.Get(107402814)/*{0} MHz*/, clockE);

                        if (utilizationP != null && utilizationP.HasValue)
                        {
                            utilizationPText = string.Format(Strings.Get(107402795)/*{0} %*/, utilizationP);
                        }
                        if (utilizationE != null && utilizationE.HasValue)
                        {
                            utilizationEText = string.Format(Strings.Get(107402795)/*{0} %*/, utilizationE);
                        }
                        if (clockP > 0.0)
                        {
                            lblAlertCpuClockCoresP.Text = clockPText;
                        }
                        if (clockE > 0.0)
                        {
                            lblAlertCpuClockCoresE.Text = clockEText;
                        }

                        // Unlike the clocks, the P-core and E-core utilization labels are
                        // overwritten every pass, becoming empty when no value is available.
                        lblAlertCpuUtilizationCoresP.Text = utilizationPText;
                        lblAlertCpuUtilizationCoresE.Text = utilizationEText;
                    }
                }
            }
            catch (Exception ex)
            {
                // Setting the flag stops QueryHardwareSensorsForSystemTrayAlert from running any
                // query on later refreshes.
                _invalidateAlertControlDataError = true;
                _logger.Error(Strings.Get(107402856)/*Error occured while querying hardware sensors for system tray notification window.*/, ex);
            }
        }

        /// <summary>
        /// Has no handler of its own, so any exception here, including a failed sensor lookup,
        /// reaches the catch in QueryHardwareSensorsForSystemTrayAlert. It uses the same two flags
        /// as the layout handler's power block.
        /// </summary>
        private void QueryCpuPowerDataForAlertControl()
        {
            if (_systemTrayNotificationShowPowerSensors && _isPowerPackageEnabled)
            {
                var packagePower = _cpu.GetPowerPackageValue();

                if (packagePower != null && packagePower.HasValue)
                {
                    lblAlertCpuPowerPackage.Text = string.Format(Strings.Get(107402765)/*{0} W*/, packagePower);
                }
                else
                {
                    // With no package-power value, the label shows a fixed fallback string instead
                    // of a number.
                    lblAlertCpuPowerPackage.Text = Strings.Get(107405951);
                }

                // Unlike the layout handler, this also requires a successful CPUID response before
                // reading the core-power sensor.
                if (_cpuIdResponse.Success && _cpuIdResponse.PlatformData.Vendor == CpuVendor.GenuineIntel && _isPowerCoresEnabled)
                {
                    // Expects at most one power sensor with this name. SingleOrDefault throws
                    // InvalidOperationException if two match, which ends up setting the error flag
                    // in the caller.
                    var powerCoresSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Power && s.Name == Strings.Get(107206816)).SingleOrDefault();
                    if (powerCoresSensor != null && powerCoresSensor.Value != null && powerCoresSensor.Value.HasValue)
                    {
                        // The value comes from the sensor's own formatter rather than the "{0} W"
                        // format used for package power.
                        lblAlertCpuPowerCores.Text = powerCoresSensor.ValueFormatted(SensorValueFormattingType.Default);
                    }
                    else
                    {
                        lblAlertCpuPowerCores.Text = Strings.Get(107405951);
                    }
                }
            }

        }

        /// <summary>
        /// Fills the memory rows either as absolute sizes or, for available, used and committed, as
        /// percentages, depending on the percent setting.
        /// </summary>
        private void QueryMemoryDataForAlertControl()
        {
            try
            {
                if (_systemTrayNotificationShowMemoryInfo)
                {
                    // If the memory query fails, every memory label keeps its previous text.
                    var res = _systemMemoryService.GetSystemMemory();
                    if (res.Success)
                    {
                        var availMem = string.Empty;
                        var totalMem = string.Empty;
                        var usedMem = string.Empty;
                        var commitedMem = string.Empty;
                        var memLimitMem = string.Empty;

                        var mem = res.Memory;
                        var installed = string.Empty;

                        // The installed size comes from a stored byte count, not from the current
                        // memory query, and is only formatted when that count is positive.
                        if (_installedMemoryBytes > 0)
                        {
                            installed = _systemMemoryService.MemSizeSuffix(_installedMemoryBytes, 2);
                        }

                        // In percent mode only available, used and committed become percentages;
                        // total and commit limit still show absolute sizes.
                        if (_systemTrayNotificationMemoryUsageInPercent)
                        {
                            var memPercRes = _systemMemoryService.GetSysMemoryCapacityPercentage();
                            // If the percentage query fails, the three percentage labels are set
                            // to empty strings while total and limit are still updated.
                            if (memPercRes.Success)
                            {
                                availMem = string.Format(Strings.Get(107402780)/*{0} %*/, memPercRes.MemoryAvailable);
                                usedMem = string.Format(Strings.Get(107402780)/*{0} %*/, memPercRes.MemoryUsed);
                                commitedMem = string.Format(Strings.Get(107402780)/*{0} %*/, memPercRes.MemoryCommited);
                            }
                            totalMem = _systemMemoryService.MemSizeSuffix(mem.TotalMemory, 2);
                            memLimitMem = _systemMemoryService.MemSizeSuffix(mem.CommitedLimit, 2);

                            if (_installedMemoryBytes > 0)
                            {
                                lblAlertMemoryInstalled.Text = installed;
                            }
                            lblAlertMemoryTotal.Text = totalMem;
                            lblAlertMemoryLimit.Text = memLimitMem;
                            lblAlertMemoryAvailable.Text = availMem;
                            lblAlertMemoryUsed.Text = usedMem;
                            lblAlertMemoryCommited.Text = commitedMem;
                        }
                        else
                        {
                            // In absolute mode every value comes from the single memory snapshot
                            // in res.Memory, so the values shown are consistent with each other.
                            availMem = _systemMemoryService.MemSizeSuffix(mem.AvailableMemory, 2);
                            totalMem = _systemMemoryService.MemSizeSuffix(mem.TotalMemory, 2);
                            usedMem = _systemMemoryService.MemSizeSuffix(mem.UsedMemory, 2);
                            commitedMem = _systemMemoryService.MemSizeSuffix(mem.CommitedPages, 2);
                            memLimitMem = _systemMemoryService.MemSizeSuffix(mem.CommitedLimit, 2);

                            if (_installedMemoryBytes > 0)
                            {
                                lblAlertMemoryInstalled.Text = installed;
                            }
                            lblAlertMemoryTotal.Text = totalMem;
                            lblAlertMemoryUsed.Text = usedMem;
                            lblAlertMemoryAvailable.Text = availMem;
                            lblAlertMemoryCommited.Text = commitedMem;
                            lblAlertMemoryLimit.Text = memLimitMem;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Memory failures latch the same flag as CPU failures, so a memory error also
                // stops CPU and GPU refreshes.
                _invalidateAlertControlDataError = true;
                _logger.Error(Strings.Get(107402856)/*Error occured while querying hardware sensors for system tray notification window.*/, ex);
            }
        }
        
        /// <summary>
        /// Reads the form's Gpu…Value properties rather than querying the GPU here, under the same
        /// flags the layout handler uses. Each label is also null-checked before it is written.
        /// </summary>
        private void QueryGpuDataForAlertControl()
        {
            try
            {
                if (_isGpuAvailable && _isGpuBasicSensorDataAvailable && _systemTrayNotificationShowGpuInfo)
                {
                    if (_isGpuCoreTemperatureSensorAvailable && lblAlertGpuCoreTemperature != null)
                    {
                        // The temperature values are cast to float before ConvertTemperatureValue
                        // formats them.
                        lblAlertGpuCoreTemperature.Text = ConvertTemperatureValue((float)GpuCoreTemperatureValue);
                    }
                    if (_isGpuHotSpotSensorAvailable && lblAlertGpuHotSpot != null)
                    {
                        lblAlertGpuHotSpot.Text = ConvertTemperatureValue((float)GpuHotSpotValue);
                    }
                    if (_isGpuPowerSensorAvailable && lblAlertGpuPower != null)
                    {
                        lblAlertGpuPower.Text = string.Format(Strings.Get(107402765)/*{0} W*/, GpuPowerValue);
                    }
                    if (_isGpuClockCoreSensorAvailable && lblAlertGpuCoreClock != null)
                    {
                        lblAlertGpuCoreClock.Text = String.Format(Strings.Get(107402814)/*{0} MHz*/, GpuCoreClockValue);
                    }
                    if (_isGpuClockMemorySensorAvailable && lblAlertGpuMemoryClock != null)
                    {
                        lblAlertGpuMemoryClock.Text = String.Format(Strings.Get(107402814)/*{0} MHz*/, GpuMemoryClockValue);
                    }
                    if (_isGpuCoreVoltageSensorAvailable && lblAlertGpuCoreVoltage != null)
                    {
                        lblAlertGpuCoreVoltage.Text = string.Format(Strings.Get(107402771)/*{0} V*/, GpuCoreVoltageValue);
                    }
                    if (_isGpuCoreUtilizationSensorAvailable && lblAlertGpuCoreUtilization != null)
                    {
                        // The core, frame and memory utilization rows share one "{0} %" format
                        // string.
                        lblAlertGpuCoreUtilization.Text = string.Format(Strings.Get(107403234)/*{0} %*/, GpuCoreUtilizationValue);
                    }
                    if (_isGpuFrameUtilizationSensorAvailable && lblAlertGpuFrameUtilization != null)
                    {
                        lblAlertGpuFrameUtilization.Text = string.Format(Strings.Get(107403234)/*{0} %*/, GpuFrameUtilizationValue);
                    }
                    if (_isGpuMemoryUtilizationSensorAvailable && lblAlertGpuMemoryUtilization != null)
                    {
                        lblAlertGpuMemoryUtilization.Text = string.Format(Strings.Get(107403234)/*{0} %*/, GpuMemoryUtilizationValue);
                    }
                }
            }
            catch (Exception ex)
            {
                // GPU errors are logged with their own message but set the shared flag, which
                // halts all tray refreshes.
                _invalidateAlertControlDataError = true;
                _logger.Error(Strings.Get(107403249)/*Error querying gpu sensor data for system tray*/, ex);
            }
        }

        /// <summary>
        /// The settings step reads _isPowerPackageEnabled and _isTempDistanceToTjMaxSupported.
        /// Those capability flags must therefore be known before this runs, or the power and TjMax
        /// rows stay turned off.
        /// </summary>
        private void ApplySystemTrayNotificationSettings()
        {
            SetSysTrayNotificationAutoHideDelay();
            SetSysTrayNotificationEnabledState();
            SetSysTrayNotificationSettings();
        }

        /// <summary>
        /// Converts the hide delay from seconds to the alert control's milliseconds. For example,
        /// 10 gives 10000. Any value outside 1 to 30, such as 45, falls back to 7 seconds, which is
        /// 7000.
        /// </summary>
        private void SetSysTrayNotificationAutoHideDelay()
        {
            try
            {
                var minDelay = 1;
                var maxDelay = 30;
                var defaultDelay = 7;
                // A missing setting silently uses the 7-second default. Only an out-of-range value
                // is logged.
                if (_appSettingManager.SysTrayNotificationWindowHideDelay != null)
                {
                    var setting = _appSettingManager.SysTrayNotificationWindowHideDelay.Value;
                    if (setting >= minDelay && setting <= maxDelay)
                    {
                        alertControl.AutoFormDelay = setting * 1000;
                    }
                    else
                    {
                        alertControl.AutoFormDelay = defaultDelay * 1000;
                        VerboseLog(Strings.Get(107403168)/*SysTrayNotificationWindowHideDelay range is restricted to 1-30. Applied default delay of 7 seconds instead.*/);
                    }
                }
                else
                {
                    alertControl.AutoFormDelay = defaultDelay * 1000;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107403075)/*Error setting system tray notification window auto hide delay*/, ex);
            }
        }

        private void SetSysTrayNotificationEnabledState()
        {
            try
            {
                // This flag is stored here but not read by any code in this file.
                _systemTrayNotificationEnabled = _appSettingManager.SysTrayNotificationEnabled;
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107402478)/*Error setting system tray notification enabled state*/, ex);
            }
        }

        /// <summary>
        /// Copies the tray settings into fields. If reading any setting throws, the fields after it
        /// keep their earlier values, because the error is only logged.
        /// </summary>
        private void SetSysTrayNotificationSettings()
        {
            try
            {
                _systemTrayNotificationMemoryUsageInPercent = _appSettingManager.SysTrayNotificationMemoryUsageInPercent;
                _systemTrayNotificationShowCleanMemoryButton = _appSettingManager.SysTrayNotificationShowCleanMemoryButton;
                _systemTrayNotificationShowMemoryInfo = _appSettingManager.SysTrayNotificationShowMemoryInformation;
                _systemTrayNotificationShowGpuInfo = _appSettingManager.SysTrayNotificationShowGpuInformation;
                // The power and TjMax settings are forced off when the hardware lacks them, so a
                // stored setting can never request rows with no sensor behind them.
                if (_isPowerPackageEnabled)
                {
                    _systemTrayNotificationShowPowerSensors = _appSettingManager.SysTrayNotificationShowPowerSensors;
                }
                else
                {
                    _systemTrayNotificationShowPowerSensors = false;
                }
                if (_isTempDistanceToTjMaxSupported)
                {
                    _systemTrayNotificationShowTjMaxDistSensors = _appSettingManager.SysTrayNotificationShowTjMaxDistanceSensors;
                }
                else
                {
                    _systemTrayNotificationShowTjMaxDistSensors = false;
                }
                // The X/Y offsets and the left-click setting are stored for use outside the
                // methods in this file.
                _systemTrayNotificationXoffset = _appSettingManager.SystemTrayNotificationXoffset;
                _systemTrayNotificationYoffset = _appSettingManager.SystemTrayNotificationYoffset;
                _systemTrayNotificationAppearanceReasonLeftClick = _appSettingManager.SysTrayNotificationAppearanceReasonLeftClick;
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107402413)/*Error setting system tray notification settings*/, ex);
            }
        }

        /// <summary>
        /// Sets the performance type, either through a dialog or, when showDialogs is false,
        /// directly with the setting that controls whether the QuickCPU plan is configured on
        /// apply. Intel CPUs get hybrid and HWP details for the dialog; all other vendors get fixed
        /// defaults.
        /// </summary>
        private void SetCpuIndicesToPerformanceType(PerformanceSettingType performanceSettingsType, bool showDialogs = true)
        {
            try
            {
                var isHyperVmEnable = false;
                // A null or failed virtual-machine-platform state is treated as disabled.
                var hyperVmState = SystemDataFactory.VirtualMachinePlatformStateIns;
                if (hyperVmState != null && hyperVmState.Success)
                {
                    isHyperVmEnable = hyperVmState.IsEnabled;
                }

                if (_cpuIdResponse.Success && _cpuIdResponse.PlatformData.Vendor == CpuVendor.GenuineIntel)
                {
                    var isHybridCpu = _intelPlatformCapabilities.IsHybridCorePlatform();

                    var isHwpSupported = false;
                    var isHwpEnabled = false;
                    // HWP enabled state is only queried when CPUID reports the HWP bit as Enabled;
                    // otherwise both HWP flags stay false.
                    if (_cpuIdResponse.PlatformCapabilities.HwpSupport == BitFieldStatus.Enabled)
                    {
                        isHwpSupported = true;
                        isHwpEnabled = _intelHwpService.IsHwpEnabled(_cpuIdResponse.PlatformCapabilities.HwpSupport);
                    }

                    if (showDialogs)
                    {
                        ShowSetPerformanceTypeDialog(performanceSettingsType, _cpuIdResponse.PlatformData.Vendor, isHwpEnabled, isHwpSupported, isHyperVmEnable, isHybridCpu);
                    }
                    else
                    {
                        SetPerformanceType(performanceSettingsType, _appSettingManager.PerformanceProfileTypeConfigureQcPlanOnApply);
                    }
                }
                else
                {
                    //AMD or unsupported vendors..
                    if (showDialogs)
                    {
                        // Every non-Intel case, including a failed CPUID query, goes to the dialog
                        // as AuthenticAMD with HWP and hybrid reported as false.
                        ShowSetPerformanceTypeDialog(performanceSettingsType, CpuVendor.AuthenticAMD, false, false, isHyperVmEnable, false);
                    }
                    else
                    {
                        SetPerformanceType(performanceSettingsType, _appSettingManager.PerformanceProfileTypeConfigureQcPlanOnApply);
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is both logged and shown to the user, with the performance type in
                // the message.
                _logger.Error(string.Format(Strings.Get(107402384), performanceSettingsType.ToString())/*Error setting cpu indices to performance type: {0}*/, ex);
                ShowException(ex, string.Format(Strings.Get(107402384), performanceSettingsType.ToString())/*Error setting cpu indices to performance type: {0}*/, false);
            }
        }
    }
}
