/*
 * Reads the CPU's live sensor list (`_cpu.Sensors`), picks the sensor that stands for the package,
 * performance cores, efficiency cores or individual cores, and turns readings into rounded values.
 * `SaveDistributionSettingValues` runs five save steps in a fixed order inside one try block,
 * writing averages and the logging time frame into `_appSettingManager`. The vendor and Ryzen
 * flags in `_cpuIdResponse.PlatformData` decide which sensor counts as package power or package
 * temperature: Intel by name or lowest index, Ryzen by granularity flag or Tdie/Tctl name, older
 * AMD by highest reading. The value getters return 0 rather than null when no sensor or reading is
 * found.
 */
#region using directives

using System;
using System.Linq;

using System.Windows.Forms;

using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Service;

using Melnezo.Quickcpu.Infrastructure.Logging;

using DevExpress.XtraEditors;


using Processor.Management.Model.Sensors;

using Processor.Management.Cpu;
using Processor.Management.Cpu.Service.Message;

using LicenseSpring;
#endregion

namespace MelneZo.QuickCPU.Controls
{
    /// <summary>
    /// Represents a new processor user control.
    /// </summary>
    public partial class UcProcessorMain : XtraUserControl
    {
        #region Distribution computing private methods

        #region SavePowerDistributionSettings
        /// <summary>
        /// Saves the distribution settings for Processor power distribution.
        /// </summary>
        private void SavePowerDistributionSettings()
        {
            // When the power tile is disabled nothing is written, so whatever average was stored
            // earlier stays in the settings.
            if (this._isPowerTileEnabled)
            {
                // A vendor that is neither Intel nor AMD falls through both branches and leaves
                // the stored power average untouched.
                if (this._cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel)
                {
                    if (this._isPowerPackageEnabled)
                    {
                        // Intel's package power is found by sensor name; SingleOrDefault throws if
                        // two power sensors share that name, and the exception ends the whole save
                        // sequence in SaveDistributionSettingValues.
                        var cpuPowerPackaheSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Power && s.Name == AppConstants.CPU_POWER_PACKAGE).SingleOrDefault();
                        if (cpuPowerPackaheSensor != null)
                        {
                            // Only a present average is stored, rounded to two decimals, e.g.
                            // 45.678 becomes 45.68; a sensor without an average keeps the previous
                            // setting.
                            if (cpuPowerPackaheSensor.Average.HasValue)
                            {
                                this._appSettingManager.ProcessorPowerePackageValueAvg = Math.Round(cpuPowerPackaheSensor.Average.Value, 2);
                            }
                        }
                    }
                }
                else if (this._cpuIdResponse.PlatformData.Vendor == CpuVendor.AMD)
                {
                    // Only Ryzen parts get a package power average; older AMD parts take the else
                    // branch, which clears the setting to null.
                    if (this._cpuIdResponse.PlatformData.IsRyzenCpu)
                    {
                        if (this._isPowerPackageEnabled)
                        {
                            // Ryzen's package power is found by granularity flag, and
                            // FirstOrDefault takes the first flagged sensor instead of throwing
                            // when several carry the Package flag.
                            var cpuPowerPackageSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Power && s.SensorGranularity.HasFlag(SensorAttributeType.Package)).FirstOrDefault();
                            if (cpuPowerPackageSensor != null)
                            {
                                if (cpuPowerPackageSensor.Average.HasValue)
                                {
                                    this._appSettingManager.ProcessorPowerePackageValueAvg = Math.Round(cpuPowerPackageSensor.Average.Value, 2);
                                }
                            }
                        }
                    }
                    else
                    {
                        //can't utilize other power readings because they are too low - there is a risk that other power values are invalid since we are dealing with an older CPU series
                        this._appSettingManager.ProcessorPowerePackageValueAvg = null;
                    }
                }
            }
        }
        #endregion

        #region SaveElapsedTimeFrameDistributionSettings
        /// <summary>
        /// Saves the distribution settings for the processors elapsed logging timeframe.
        /// </summary>
        private void SaveElapsedTimeFrameDistributionSettings()
        {
            // Three outcomes are kept apart: null when there is no CPU or sensor list, 0 when the
            // list has no load sensor, otherwise the rounded time frame.
            if (this._cpu != null && this._cpu.Sensors != null)
            {
                // The first load sensor of any granularity is used, so its averaging window stands
                // for the whole processor.
                var cpuLoadSensor = this._cpu.Sensors.Where(s => s.SensorType == SensorType.Load).FirstOrDefault();
                if (cpuLoadSensor != null)
                {
                    // Rounded to whole seconds with Math.Round's default to-even rule, e.g. 59.6
                    // becomes 60 and 2.5 becomes 2.
                    this._appSettingManager.ProcessorTimeFrameForDistributionValues = Math.Round(cpuLoadSensor.AvgValueCollectionCurrentTimeFrameInSeconds, 0);
                }
                else
                {
                    this._appSettingManager.ProcessorTimeFrameForDistributionValues = 0.0f;
                }
            }
            else
            {
                this._appSettingManager.ProcessorTimeFrameForDistributionValues = null;
            }
        }
        #endregion

        #endregion

        #region Distribution computing internal methods
        /// <summary>
        /// Saves the distribution setting values.
        /// </summary>
        internal void SaveDistributionSettingValues()
        {
            // One try block covers all five steps, so an exception in an earlier step skips every
            // later step for this call.
            try
            {
                this.SaveTemperatureDistributionSettings();
                this.SaveUtilizationDistributionSettings();
                this.SaveClockDistributionSettings();
                this.SavePowerDistributionSettings();
                this.SaveElapsedTimeFrameDistributionSettings();
            }
            catch (Exception err)
            {
                // The exception is only logged and not rethrown, so the caller gets no sign that
                // some settings were not saved.
                _logger.Error("An error occurred in the distribution computing module!", err);
            }
        }

        #endregion


        #region Distribution Computing utility methods

        #region GetCpuLoadSensor
        /// <summary>
        /// Gets the CPUload sensor object based on input granularity.
        /// </summary>
        /// <param name="granularity">The input granularity for the CPU load sensor object.</param>
        /// <param name="maxVal">Specifies whether the max overal CPU loac load is obtained.</param>
        /// <returns>The cpu load sensor object.</returns>
        private ISensor GetCpuLoadSensor(SensorAttributeType granularity = SensorAttributeType.Package, bool maxVal = false)
        {
            // Stays null when the CPU, its sensor list or a matching sensor is missing, or when
            // the granularity matches none of the branches below.
            ISensor cpuLoadSensor = null;
            if (this._cpu != null && this._cpu.Sensors != null)
            {
                // HasFlag is tested in the order Package, PCore, ECore, Core, so a combined flag
                // value takes the first branch it contains.
                if (granularity.HasFlag(SensorAttributeType.Package))
                {
                    // SingleOrDefault throws if more than one load sensor carries the Package
                    // flag.
                    cpuLoadSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Load && s.SensorGranularity.HasFlag(SensorAttributeType.Package)).SingleOrDefault();
                    if (cpuLoadSensor == null)
                    {
                        // When no sensor is flagged as package, a CPU with exactly one load sensor
                        // of any granularity uses that sensor; zero or several load sensors leave
                        // the result null.
                        var sensorList = this._cpu.Sensors.Where(s => s.SensorType == SensorType.Load).ToList();
                        if ((sensorList != null) && (sensorList.Count == 1))
                        {
                            cpuLoadSensor = sensorList[0];
                        }
                    }
                }
                else if (granularity.HasFlag(SensorAttributeType.PCore))
                {
                    cpuLoadSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Load && s.SensorGranularity.HasFlag(SensorAttributeType.PCore)).SingleOrDefault();
                }
                else if (granularity.HasFlag(SensorAttributeType.ECore))
                {
                    cpuLoadSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Load && s.SensorGranularity.HasFlag(SensorAttributeType.ECore)).SingleOrDefault();
                }
                else if (granularity.HasFlag(SensorAttributeType.Core) && maxVal)
                {
                    // Aggregate keeps the higher reading, e.g. core loads 30, 80 and 55 yield the
                    // 80 sensor; a tie or a null Value makes the comparison false, so the later
                    // sensor wins, and an empty core list makes Aggregate throw.
                    cpuLoadSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Load && s.SensorGranularity.HasFlag(SensorAttributeType.Core)).Aggregate((v1, v2) => v1.Value > v2.Value ? v1 : v2);
                }
                else if (granularity.HasFlag(SensorAttributeType.Core) && !maxVal)
                {
                    // The mirrored comparison keeps the lower reading, e.g. 30, 80 and 55 yield
                    // the 30 sensor; on a tie or a null Value the earlier sensor is kept.
                    cpuLoadSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Load && s.SensorGranularity.HasFlag(SensorAttributeType.Core)).Aggregate((v1, v2) => v1.Value > v2.Value ? v2 : v1);
                }
            }
            return cpuLoadSensor;
        }
        #endregion

        #region GetCpuLoad
        /// <summary>
        /// Gets the CPU load percentage according to usage.
        /// </summary>
        /// <param name="granularity">The CPU load registration level.</param>
        /// <param name="maxVal">Specifies whether the max overal CPU loac load is obtained.</param>
        /// <returns>The value of the CPU load.</returns>
        private float? GetCpuLoad(SensorAttributeType granularity = SensorAttributeType.Package, bool maxVal = false)
        {
            // maxVal only changes the result for Core granularity; for Package, PCore and ECore it
            // is ignored.
            ISensor cpuLoadSensor = GetCpuLoadSensor(granularity, maxVal);
            if (cpuLoadSensor != null)
            {
                if (cpuLoadSensor.Value.HasValue)
                {
                    return cpuLoadSensor.Value;
                }
            }
            // A missing sensor or reading yields 0 instead of null, so callers cannot tell it
            // apart from a real 0% load.
            return 0.0f;
        }
        #endregion

        #region GetCpuClockSensor
        /// <summary>
        /// Gets the CpuClockSensor object based on input granularity.
        /// </summary>
        /// <param name="granularity">The input granularity for the CPU clock sensor object.</param>
        /// <param name="maxVal">Specifies whether the max overal CPU clock load is obtained.</param>
        /// <returns>The cpu clock sensor object.</returns>
        private ISensor GetCpuClockSensor(SensorAttributeType granularity = SensorAttributeType.Package, bool maxVal = false)
        {
            ISensor cpuClockSensor = null;
            if (this._cpu != null && this._cpu.Sensors != null)
            {
                // The branch order and the max/min aggregation match GetCpuLoadSensor, but for
                // Clock sensors.
                if (granularity.HasFlag(SensorAttributeType.Package))
                {
                    cpuClockSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Clock && s.SensorGranularity.HasFlag(SensorAttributeType.Package)).SingleOrDefault();
                    if (cpuClockSensor == null)
                    {
                        // When no clock sensor carries the Package flag, a clock sensor with the
                        // power-package name is tried; SingleOrDefault throws if that name appears
                        // twice.
                        cpuClockSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Clock && s.Name == AppConstants.CPU_POWER_PACKAGE).SingleOrDefault();
                    }
                }
                else if (granularity.HasFlag(SensorAttributeType.PCore))
                {
                    cpuClockSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Clock && s.SensorGranularity.HasFlag(SensorAttributeType.PCore)).SingleOrDefault();
                }
                else if (granularity.HasFlag(SensorAttributeType.ECore))
                {
                    cpuClockSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Clock && s.SensorGranularity.HasFlag(SensorAttributeType.ECore)).SingleOrDefault();
                }
                else if (granularity.HasFlag(SensorAttributeType.Core) && maxVal)
                {
                    cpuClockSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Clock && s.SensorGranularity.HasFlag(SensorAttributeType.Core)).Aggregate((v1, v2) => v1.Value > v2.Value ? v1 : v2);
                }
                else if (granularity.HasFlag(SensorAttributeType.Core) && !maxVal)
                {
                    cpuClockSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Clock && s.SensorGranularity.HasFlag(SensorAttributeType.Core)).Aggregate((v1, v2) => v1.Value > v2.Value ? v2 : v1);
                }
            }
            return cpuClockSensor;
        }
        #endregion

        #region GetCpuClock
        /// <summary>
        /// Gets the CPU clock value based on input granularity.
        /// </summary>
        /// <param name="granularity">The input granularity for the CPU clock sensor object.</param>
        /// <param name="maxVal">Specifies whether the max overal CPU clock load is obtained.</param>
        /// <returns>The CPU clock value.</returns>
        private double GetCpuClock(SensorAttributeType granularity = SensorAttributeType.Package, bool maxVal = false)
        {
            //cpu clock
            double result = 0;
            // Result stays 0 when no sensor or reading is found.
            var cpuClockSensor = GetCpuClockSensor(granularity, maxVal);
            if (cpuClockSensor != null)
            {
                if (cpuClockSensor.Value != null )
                {
                    if (cpuClockSensor.Value != null)
                    {
                        // The reading is divided by 1000 and rounded to two decimals, e.g. 4287
                        // becomes 4.29.
                        result = Math.Round(((float)(cpuClockSensor.Value.Value / 1000f)), 2);
                    }
                }
            }
            return result;
        }
        #endregion

        #region GetCpuPackageTemperatureSensor
        /// <summary>
        /// Gets the CPU package temperature sensor object.
        /// </summary>
        /// <returns>The CPU package temperature sensor object.</returns>
        private ISensor GetCpuPackageTemperatureSensor()
        {
            ISensor cpuTemperatureSensor = null;
            if (this._cpu != null && this._cpu.Sensors != null)
            {
                // A vendor other than Intel or AMD returns null.
                if (this._cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel)
                {
                    //CPU package temperature API reading
                    var listSensors = this._cpu.Sensors.Where(s => s.SensorType == SensorType.Temperature).OrderBy(s => s.Index).ToList();
                    // Intel temperature sensors are sorted by Index and the lowest-index one is
                    // taken as the package sensor.
                    if (listSensors != null && listSensors.Count > 0)
                    {
                        //for INTEL we select the package (first) sensor
                        cpuTemperatureSensor = listSensors.FirstOrDefault();
                    }
                }
                else if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.AMD)
                {
                    //CPU package temperature API reading
                    if (_cpuIdResponse.PlatformData.IsRyzenCpu)
                    {
                        // Ryzen sensors are picked by name rather than by position.
                        var listSensors = this._cpu.Sensors.Where(s => s.SensorType == SensorType.Temperature).ToList();
                        if (listSensors != null && listSensors.Count > 0)
                        {
                            //we search for Core (Tctl/Tdie) sensor
                            var tctlSensor = listSensors.Where(s => s.Name == AppConstants.CPU_TEMPERATURE).SingleOrDefault();
                            // Each name lookup throws if two temperature sensors share the name.
                            var tdieSensor = listSensors.Where(s => s.Name == AppConstants.CPU_TEMPERATURE_DIE).SingleOrDefault();

                            // Tdie takes precedence over Tctl; if neither name is present the
                            // result stays null.
                            if (tdieSensor != null)
                            {
                                cpuTemperatureSensor = tdieSensor;
                            }
                            else if (tctlSensor != null)
                            {
                                cpuTemperatureSensor = tctlSensor;
                            }
                        }
                    }
                    else
                    {
                        // Older AMD parts have no named package sensor, so the reading is derived
                        // from all temperature sensors.
                        var listSensors = this._cpu.Sensors.Where(s => s.SensorType == SensorType.Temperature).ToList();
                        if (listSensors != null && listSensors.Count > 0)
                        {
                            ISensor cpuPackageTemperatureSensor = null;
                            // A single sensor is used directly, which also avoids Aggregate on a
                            // one-item list.
                            if (listSensors.Count == 1)
                            {
                                cpuPackageTemperatureSensor = listSensors[0];
                            }
                            else//we need to get the max value sensor if the list is > 1
                            {
                                // The hottest sensor wins, e.g. readings 48, 61 and 55 pick the 61
                                // sensor; a null Value or a tie makes the comparison false, so the
                                // later sensor is kept.
                                cpuPackageTemperatureSensor = listSensors.Aggregate((v1, v2) => v1.Value > v2.Value ? v1 : v2);
                            }
                            if (cpuPackageTemperatureSensor != null)
                            {
                                cpuTemperatureSensor = cpuPackageTemperatureSensor;
                            }
                        }
                    }
                }
            }
            // Null when the CPU, its sensors or a matching temperature sensor is missing.
            return cpuTemperatureSensor;
        }
        #endregion

        #region GetCpuPackageTemperature
        /// <summary>
        /// Gets the CPU package temperature.
        /// </summary>
        /// <returns>The value of the CPU package temperature.</returns>
        private float? GetCpuPackageTemperature()
        {
            // The sensor choice depends on vendor and Ryzen flag as set out in
            // GetCpuPackageTemperatureSensor.
            var cpuPackageTempSensor = this.GetCpuPackageTemperatureSensor();
            if (cpuPackageTempSensor != null)
            {
                if (cpuPackageTempSensor.Value.HasValue)
                {
                    return cpuPackageTempSensor.Value;
                }
            }
            // 0 is returned for a missing sensor or reading, the same as for a real 0 value.
            return 0.0f;
        }
        #endregion

        #region GetCpuPackagePowerSensor
        /// <summary>
        /// Gets the CPU package power sensor object.
        /// </summary>
        /// <returns>The CPU package power sensor object.</returns>
        private ISensor GetCpuPackagePowerSensor()
        {
            ISensor cpuPowerSensor = null;
            // Unlike the other sensor getters, this one reads _cpu.Sensors without first checking
            // _cpu or its sensor list.
            if (this._cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel)
            {
                //CPU power API reading
                var cpuPower = _cpu.Sensors.Where(s => s.SensorType == SensorType.Power && s.Name == AppConstants.CPU_POWER_PACKAGE).SingleOrDefault();
                // An Intel sensor only counts if it currently has a value; otherwise the result is
                // null.
                if (cpuPower != null)
                {
                    if (cpuPower.Value.HasValue)
                    {
                        cpuPowerSensor = cpuPower;
                    }
                }
            }
            else if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.AMD)
            if (_cpuIdResponse.PlatformData.IsRyzenCpu)
            {
                // The `else if` governs the whole Ryzen `if` block, so non-Ryzen AMD parts and
                // other vendors return null; on Ryzen the first Package-flagged power sensor with
                // a current value is used.
                var cpuPower = this._cpu.Sensors.Where(s => s.SensorType == SensorType.Power && s.SensorGranularity.HasFlag(SensorAttributeType.Package)).FirstOrDefault();
                if (cpuPower != null)
                {
                    if (cpuPower.Value.HasValue)
                    {
                        cpuPowerSensor = cpuPower;
                    }
                }
            }
            // Any sensor returned here already has a value, so callers only fall back when no
            // sensor qualified.
            return cpuPowerSensor;
        }
        #endregion
        
        #region GetCpuPackagePower
        /// <summary>
        /// Gets the CPU package power usage.
        /// </summary>
        /// <returns>The value of the CPU package power usage.</returns>
        private float? GetCpuPackagePower()
        {
            // The Value check below repeats the one in GetCpuPackagePowerSensor, so the 0 fallback
            // is reached only when that getter returns null.
            var cpuPowerSensor = this.GetCpuPackagePowerSensor();
            if (cpuPowerSensor != null)
            {
                if (cpuPowerSensor.Value.HasValue)
                {
                    return cpuPowerSensor.Value;
                }
            }
            // No qualifying power sensor gives 0 rather than null, the same as the load and
            // temperature getters.
            return 0.0f;
        }
        #endregion

        #endregion
    }
}
