// Stand-in for the hardware library (Processor.Management): the simulated processor as a sensor device; load from /proc/stat, the rest from load and registers.
using System;
using System.Collections.Generic;
using System.Linq;
using Processor.Management.Model;
using Processor.Management.Model.Sensors;
using Processor.Management.Simulation;

namespace Processor.Management.Cpu
{
    public class CpuBase : HardwareDevice
    {
        private const double AmbientTemperature = 35.0;
        private const double UncorePowerWatts = 4.0;
        private const double IdleCorePowerWatts = 0.3;

        private readonly object _sync = new object();
        private readonly Dictionary<SensorType, Sensor[]> _coreSensors = new Dictionary<SensorType, Sensor[]>();
        private readonly Dictionary<SensorType, Sensor> _packageSensors = new Dictionary<SensorType, Sensor>();
        private readonly Dictionary<SensorType, Sensor[]> _groupSensors = new Dictionary<SensorType, Sensor[]>();
        private readonly Sensor _corePower;
        private readonly double[] _temperatures;
        private double _averagePower;
        private DateTime _lastInvalidate = DateTime.MinValue;

        public CpuBase() : base(HardwareType.Cpu, SimulatedProcessor.Name, 0)
        {
            Name = SimulatedProcessor.Name;
            Vendor = Enum.TryParse(SimulatedProcessor.Vendor, out CpuVendor vendor) ? vendor : CpuVendor.Intel;
            NumberOfLogicalProcessors = SimulatedProcessor.LogicalProcessorCount;
            NumberOfCpuCores = NumberOfLogicalProcessors;
            NumberOfPerformanceCores = Enumerable.Range(0, NumberOfCpuCores).Count(SimulatedProcessor.IsPerformanceCore);
            NumberofEfficiencyCores = NumberOfCpuCores - NumberOfPerformanceCores;
            IsHybridCoreArchitectureSupported = NumberOfPerformanceCores > 0 && NumberofEfficiencyCores > 0;
            _temperatures = Enumerable.Repeat(AmbientTemperature, NumberOfCpuCores).ToArray();

            AddSensorSet(SensorType.Load, "CPU Total", true);
            AddSensorSet(SensorType.Clock, "CPU Package", true);
            AddSensorSet(SensorType.Temperature, "CPU Package", true);
            AddSensorSet(SensorType.TemperatureDistanceToTjMax, "CPU Package", false);
            AddSensorSet(SensorType.Voltage, "CPU VID", true);
            _packageSensors[SensorType.Power] = AddSensor(SensorType.Power, SensorAttributeType.Package, 0, "CPU Package");
            _corePower = AddSensor(SensorType.Power, SensorAttributeType.None, 1, "CPU Cores");
            _packageSensors[SensorType.TjMax] = AddSensor(SensorType.TjMax, SensorAttributeType.Package, 0, "CPU TjMax");
            _packageSensors[SensorType.Multiplier] = AddSensor(SensorType.Multiplier, SensorAttributeType.Package, 0, "CPU Multiplier");
            _packageSensors[SensorType.Frequency] = AddSensor(SensorType.Frequency, SensorAttributeType.Package, 0, "Bus Speed");
            Invalidate();
        }

        public string Name { get; }

        public CpuVendor Vendor { get; }

        public int NumberOfLogicalProcessors { get; }

        public int NumberOfCpuCores { get; }

        public int NumberOfPerformanceCores { get; }

        public int NumberofEfficiencyCores { get; }

        public bool IsHybridCoreArchitectureSupported { get; }

        public SensorAttributeType GetAttributeForCpuCore(uint core)
        {
            if (!IsHybridCoreArchitectureSupported)
            {
                return SensorAttributeType.Core;
            }
            return SimulatedProcessor.IsPerformanceCore((int)core) ? SensorAttributeType.PCore : SensorAttributeType.ECore;
        }

        public float? GetLoadValue(SensorAttributeType granularity)
        {
            return Round(FindSensor(SensorType.Load, granularity), 1);
        }

        public double GetClockValue(SensorAttributeType granularity)
        {
            return Round(FindSensor(SensorType.Clock, granularity), 0) ?? 0;
        }

        public float? GetTemperaturePackageValue()
        {
            return Round(FindSensor(SensorType.Temperature, SensorAttributeType.Package), 1);
        }

        public float? GetPowerPackageValue()
        {
            return Round(FindSensor(SensorType.Power, SensorAttributeType.Package), 2);
        }

        // New sensors of the given kind, one per logical processor (or per core), not part of Sensors.
        public List<ISensor> CreateSensorCollectionForAllCpuCores(SensorType sensorType, bool perLogicalProcessor, bool markEfficientCores)
        {
            int count = perLogicalProcessor ? NumberOfLogicalProcessors : NumberOfCpuCores;
            List<ISensor> sensors = new List<ISensor>();
            for (int i = 0; i < count; i++)
            {
                SensorAttributeType granularity = SensorAttributeType.Core;
                if (markEfficientCores && IsHybridCoreArchitectureSupported && !SimulatedProcessor.IsPerformanceCore(i))
                {
                    granularity |= SensorAttributeType.EfficientCluster;
                }
                sensors.Add(new Sensor(this, sensorType, granularity, i, "CPU Core #" + (i + 1))
                {
                    TimeRangeForAverageSensorValue = TimeRangeForAverageSensorValue,
                    TimeRangeForSensorValueCollection = TimeRangeForSensorValueCollection,
                });
            }
            return sensors;
        }

        public override void Invalidate()
        {
            lock (_sync)
            {
                DateTime now = DateTime.Now;
                double seconds = _lastInvalidate == DateTime.MinValue ? 1.0 : Math.Max(0.05, (now - _lastInvalidate).TotalSeconds);
                _lastInvalidate = now;

                int n = NumberOfCpuCores;
                double[] loads = SimulatedProcessor.GetLoads();
                double bus = SimulatedProcessor.BusClockMHz > 0 ? SimulatedProcessor.BusClockMHz : 100.0;
                ulong platformInfo = SimulatedProcessor.ReadMsr(SimulatedProcessor.MSR_PLATFORM_INFO, 0);
                double minRatio = Math.Max(1, (platformInfo >> 40) & 0xFF);
                double turboLimit = SimulatedProcessor.ReadMsr(SimulatedProcessor.MSR_TURBO_RATIO_LIMIT, 0) & 0xFF;
                bool turboDisabled = (SimulatedProcessor.ReadMsr(SimulatedProcessor.IA32_MISC_ENABLE, 0) & (1UL << 38)) != 0;
                ulong targetMsr = SimulatedProcessor.ReadMsr(SimulatedProcessor.MSR_TEMPERATURE_TARGET, 0);
                double tjMax = (targetMsr >> 16) & 0xFF;
                tjMax = tjMax > 0 ? tjMax : 100;

                double[] load = new double[n];
                double[] ratio = new double[n];
                double[] maxRatio = new double[n];
                for (int i = 0; i < n; i++)
                {
                    load[i] = i < loads.Length ? loads[i] : 0;
                    ratio[i] = GetRequestedRatio(i, load[i], minRatio, turboLimit, turboDisabled, out maxRatio[i]);
                }

                // Power from load and ratio; the package is held to PL2, and to PL1 once the running average reaches PL1.
                // A P-core at full load and highest ratio draws a tenth of the turbo power, an E-core half of that.
                double coreMaxWatts = Math.Max(10, SimulatedProcessor.MaxTurboPowerWatts) / 10.0;
                double[] power = new double[n];
                for (int i = 0; i < n; i++)
                {
                    double share = SimulatedProcessor.IsPerformanceCore(i) ? 1.0 : 0.5;
                    power[i] = IdleCorePowerWatts + share * coreMaxWatts * load[i] / 100.0 * Math.Pow(ratio[i] / Math.Max(1, maxRatio[i]), 3);
                }
                double demanded = power.Sum() + UncorePowerWatts;
                double limit = GetPowerLimit();
                if (demanded > limit)
                {
                    double scale = (limit - UncorePowerWatts) / Math.Max(0.1, demanded - UncorePowerWatts);
                    for (int i = 0; i < n; i++)
                    {
                        power[i] *= scale;
                        ratio[i] = Math.Max(minRatio, ratio[i] * Math.Pow(scale, 1.0 / 3));
                    }
                }
                double corePower = power.Sum();
                double packagePower = corePower + UncorePowerWatts;
                _averagePower += (packagePower - _averagePower) * (1 - Math.Exp(-seconds / 28.0));

                double[] clock = new double[n];
                double[] vid = new double[n];
                double alpha = 1 - Math.Exp(-seconds / 8.0);
                for (int i = 0; i < n; i++)
                {
                    clock[i] = ratio[i] * bus;
                    vid[i] = 0.70 + 0.60 * (ratio[i] - minRatio) / Math.Max(1, maxRatio[i] - minRatio) + 0.02 * load[i] / 100.0;
                    double share = SimulatedProcessor.IsPerformanceCore(i) ? 1.0 : 0.5;
                    double steady = AmbientTemperature + (tjMax - AmbientTemperature) * Math.Min(1.0, power[i] / (share * coreMaxWatts + IdleCorePowerWatts));
                    _temperatures[i] = Math.Min(tjMax, _temperatures[i] + (steady - _temperatures[i]) * alpha);
                    ulong thermStatus = SimulatedProcessor.ReadMsr(SimulatedProcessor.IA32_THERM_STATUS, i);
                    ulong readout = (ulong)Math.Max(0, Math.Round(tjMax - _temperatures[i]));
                    SimulatedProcessor.WriteMsr(SimulatedProcessor.IA32_THERM_STATUS, (thermStatus & ~(0x7FUL << 16)) | (readout & 0x7F) << 16, i);
                }
                double[] distance = _temperatures.Select(t => tjMax - t).ToArray();

                UpdateSet(SensorType.Load, load, v => v.Average());
                UpdateSet(SensorType.Clock, clock, v => v.Average());
                UpdateSet(SensorType.Temperature, _temperatures, v => v.Max());
                UpdateSet(SensorType.TemperatureDistanceToTjMax, distance, v => v.Min());
                UpdateSet(SensorType.Voltage, vid, v => v.Max());
                _packageSensors[SensorType.Power].Update((float)packagePower);
                _corePower.Update((float)corePower);
                _packageSensors[SensorType.TjMax].Update((float)tjMax);
                _packageSensors[SensorType.Multiplier].Update((float)(n > 0 ? ratio.Average() : 0));
                _packageSensors[SensorType.Frequency].Update((float)bus);
            }
        }

        private double GetRequestedRatio(int cpu, double load, double minRatio, double turboLimit, bool turboDisabled, out double maxRatio)
        {
            ulong capabilities = SimulatedProcessor.ReadMsr(SimulatedProcessor.IA32_HWP_CAPABILITIES, cpu);
            double highest = capabilities & 0xFF;
            double guaranteed = (capabilities >> 8) & 0xFF;
            maxRatio = highest > 0 ? highest : Math.Max(minRatio, turboLimit);
            if (SimulatedProcessor.IsPerformanceCore(cpu) && turboLimit > 0)
            {
                maxRatio = Math.Min(maxRatio, turboLimit);
            }
            if (turboDisabled && guaranteed > 0)
            {
                maxRatio = Math.Min(maxRatio, guaranteed);
            }

            bool hwpEnabled = (SimulatedProcessor.ReadMsr(SimulatedProcessor.IA32_PM_ENABLE, cpu) & 1) != 0;
            if (!hwpEnabled)
            {
                double requested = (SimulatedProcessor.ReadMsr(SimulatedProcessor.IA32_PERF_CTL, cpu) >> 8) & 0xFF;
                return Clamp(requested, minRatio, maxRatio);
            }

            ulong request = SimulatedProcessor.ReadMsr(SimulatedProcessor.IA32_HWP_REQUEST, cpu);
            double low = Clamp(request & 0xFF, minRatio, maxRatio);
            double high = Clamp((request >> 8) & 0xFF, low, maxRatio);
            double desired = (request >> 16) & 0xFF;
            if (desired > 0)
            {
                return Clamp(desired, low, high);
            }
            return low + (high - low) * load / 100.0;
        }

        private double GetPowerLimit()
        {
            ulong units = SimulatedProcessor.ReadMsr(SimulatedProcessor.MSR_RAPL_POWER_UNIT, 0);
            double unit = 1.0 / (1UL << (int)(units & 0xF));
            ulong limits = SimulatedProcessor.ReadMsr(SimulatedProcessor.MSR_PKG_POWER_LIMIT, 0);
            double pl1 = (limits & (1UL << 15)) != 0 ? (limits & 0x7FFF) * unit : 0;
            double pl2 = (limits & (1UL << 47)) != 0 ? ((limits >> 32) & 0x7FFF) * unit : 0;
            double limit = pl2 > 0 ? pl2 : double.MaxValue;
            if (pl1 > 0 && _averagePower >= pl1)
            {
                limit = Math.Min(limit, pl1);
            }
            return Math.Max(limit, UncorePowerWatts + 1);
        }

        // One package sensor (index 0), one per core (index 1..n) and, on a hybrid processor, the P-core and E-core groups.
        private void AddSensorSet(SensorType sensorType, string packageName, bool withGroups)
        {
            _packageSensors[sensorType] = AddSensor(sensorType, SensorAttributeType.Package, 0, packageName);
            Sensor[] cores = new Sensor[NumberOfCpuCores];
            int performance = 0, efficient = 0;
            for (int i = 0; i < cores.Length; i++)
            {
                bool isPerformance = SimulatedProcessor.IsPerformanceCore(i);
                string name = !IsHybridCoreArchitectureSupported ? "Core #" + (i + 1) : isPerformance ? "P-Core #" + ++performance : "E-Core #" + ++efficient;
                SensorAttributeType granularity = IsHybridCoreArchitectureSupported && !isPerformance ? SensorAttributeType.Core | SensorAttributeType.EfficientCluster : SensorAttributeType.Core;
                cores[i] = AddSensor(sensorType, granularity, i + 1, name);
            }
            _coreSensors[sensorType] = cores;
            if (withGroups && IsHybridCoreArchitectureSupported)
            {
                _groupSensors[sensorType] = new[]
                {
                    AddSensor(sensorType, SensorAttributeType.Performance, cores.Length + 1, "P-Cores"),
                    AddSensor(sensorType, SensorAttributeType.Efficiency, cores.Length + 2, "E-Cores"),
                };
            }
        }

        private void UpdateSet(SensorType sensorType, double[] values, Func<IEnumerable<double>, double> combine)
        {
            Sensor[] cores = _coreSensors[sensorType];
            for (int i = 0; i < cores.Length; i++)
            {
                cores[i].Update((float)values[i]);
            }
            if (values.Length > 0)
            {
                _packageSensors[sensorType].Update((float)combine(values));
            }
            if (_groupSensors.TryGetValue(sensorType, out Sensor[] groups))
            {
                IEnumerable<double> performance = values.Where((v, i) => SimulatedProcessor.IsPerformanceCore(i));
                IEnumerable<double> efficient = values.Where((v, i) => !SimulatedProcessor.IsPerformanceCore(i));
                groups[0].Update((float)combine(performance));
                groups[1].Update((float)combine(efficient));
            }
        }

        private ISensor FindSensor(SensorType sensorType, SensorAttributeType granularity)
        {
            return Sensors.FirstOrDefault(s => s.SensorType == sensorType && s.SensorGranularity == granularity);
        }

        private static float? Round(ISensor sensor, int decimals)
        {
            return sensor?.Value == null ? (float?)null : (float)Math.Round(sensor.Value.Value, decimals);
        }

        private static double Clamp(double value, double min, double max)
        {
            return Math.Max(min, Math.Min(max, value));
        }
    }
}
