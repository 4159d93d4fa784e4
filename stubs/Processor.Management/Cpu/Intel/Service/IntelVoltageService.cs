// Stand-in for the hardware library (Processor.Management): Intel FIVR planes (overclocking mailbox) kept in memory for the simulated processor.
using System;
using System.Collections.Generic;
using System.Linq;
using MelneZo.CommonTypes;
using Processor.Management.Cpu.Intel.Service.Message;
using Processor.Management.Model.Sensors;
using Processor.Management.Model.Settings;
using Processor.Management.Simulation;
using static Processor.Management.Simulation.SimulatedProcessor;

namespace Processor.Management.Cpu.Intel.Service
{
    public class IntelVoltageService
    {
        private static readonly object sync = new object();
        private static readonly VoltageDomain[] domains = { VoltageDomain.CpuCore, VoltageDomain.SlicedGpu, VoltageDomain.Cache, VoltageDomain.UnSlicedGpu, VoltageDomain.SystemAgent };
        private static readonly string[] sensorNames = { "CpuCore", "SlicedGpu", "Cache", "UnSlicedGpu", "SystemAgent" };
        private static readonly SettingSubDomainType[] subDomains = { SettingSubDomainType.FivrCpuCore, SettingSubDomainType.FivrGraphicSlice, SettingSubDomainType.FivrCpuCache, SettingSubDomainType.FivrGraphicUnslice, SettingSubDomainType.FivrSystemAgent };
        private static readonly GetFivrDataResponse[] planes = domains.Select(CreatePlane).ToArray();
        private static readonly float[] fusedRatios = { MaxTurboRatio, 29, MaxTurboRatio - 3, 29, 0 };

        public List<ISensor> FivrSensors { get; private set; }

        public bool IsFivrControlSupported()
        {
            return IsMsrSupported(MSR_OC_MAILBOX);
        }

        public bool IsFivrReadOnlyLockSet()
        {
            // MSR_FLEX_RATIO bit 20: overclocking lock.
            return Msr.Bit(MSR_FLEX_RATIO, 20);
        }

        public GetOverclockingStatusResponse GetOverclockingStatus()
        {
            bool present = IsMsrSupported(IA32_OVERCLOCKING_STATUS);
            return new GetOverclockingStatusResponse { Success = true, IsOverclockingStatusMsrPresent = present, IsUndervoltProtectionActive = present && Msr.Bit(IA32_OVERCLOCKING_STATUS, 1) };
        }

        public string GetFivrDomainDescription(VoltageDomain domain, bool shortName)
        {
            switch (domain)
            {
                case VoltageDomain.CpuCore:
                    return shortName ? "Core" : SettingSubDomainName.FivrCpuCore;
                case VoltageDomain.SlicedGpu:
                    return shortName ? "GT Slice" : SettingSubDomainName.FivrGraphicSlice;
                case VoltageDomain.Cache:
                    return shortName ? "Ring" : SettingSubDomainName.FivrCpuCache;
                case VoltageDomain.UnSlicedGpu:
                    return shortName ? "GT Unslice" : SettingSubDomainName.FivrGraphicUnslice;
                case VoltageDomain.SystemAgent:
                    return shortName ? "SA" : SettingSubDomainName.FivrSystemAgent;
                default:
                    return string.Empty;
            }
        }

        public GetOCMBResponse GetMaxFusedRatio(VoltageDomain domain)
        {
            int plane = Array.IndexOf(domains, domain);
            if (plane < 0 || fusedRatios[plane] <= 0)
            {
                return new GetOCMBResponse { Success = false, Message = "The plane has no ratio: " + domain };
            }
            return new GetOCMBResponse { Success = true, ReturnValue = fusedRatios[plane] };
        }

        public GetFivrDataResponse GetAllFivrDataForDomain(VoltageDomain domain)
        {
            int plane = Array.IndexOf(domains, domain);
            if (plane < 0 || !IsFivrControlSupported())
            {
                return new GetFivrDataResponse { Success = false, Message = "FIVR plane not available: " + domain };
            }
            lock (sync)
            {
                return planes[plane].Copy();
            }
        }

        public Response SaveAppSettingFivrValue(VoltageDomain domain, SettingType settingType, float? value)
        {
            int plane = Array.IndexOf(domains, domain);
            if (plane < 0 || !value.HasValue)
            {
                return new Response { Success = false, Message = string.Format("No value for {0} of plane {1}.", settingType, domain) };
            }
            if (IsFivrReadOnlyLockSet())
            {
                return new Response { Success = false, Message = "The overclocking lock is set." };
            }
            float v = value.Value;
            lock (sync)
            {
                GetFivrDataResponse p = planes[plane];
                switch (settingType)
                {
                    case SettingType.FivrCpuCoreVoltageModeIsStatic:
                        p.VoltageModeType = v != 0 ? VoltageModeType.Static : VoltageModeType.Adaptive;
                        break;
                    case SettingType.FivrCpuCoreVoltage:
                        p.Voltage = (int)Math.Max(0, Math.Min(2000, v));
                        break;
                    case SettingType.FivrCpuCoreVoltageOffset:
                        p.VoltageOffset = (int)Math.Max(-1000, Math.Min(1000, v));
                        break;
                    case SettingType.FivrCpuEcoresCacheVoltage:
                        p.VoltageEcores = (int)Math.Max(0, Math.Min(2000, v));
                        break;
                    case SettingType.FivrCpuEcoresCacheVoltageOffset:
                        p.VoltageOffsetEcores = (int)Math.Max(-1000, Math.Min(1000, v));
                        break;
                    case SettingType.FivrCpuCoreIccMax:
                        p.IccMax = Math.Max(0, v);
                        break;
                    case SettingType.FivrCpuCoreRatio:
                        p.Ratio = Math.Max(0, Math.Min(120, v));
                        break;
                    case SettingType.FivrCpuCoreAvx2RatioOffset:
                        p.Avx2RatioOffset = v;
                        break;
                    case SettingType.FivrCpuCoreAvx512RatioOffset:
                        p.Avx512RatioOffset = v;
                        break;
                    case SettingType.FivrCpuCoreAvx2VoltageGBScaleFactor:
                        p.Avx2VoltageGBScaleFactor = v;
                        break;
                    case SettingType.FivrCpuCoreAvx512VoltageGBScaleFactor:
                        p.Avx512VoltageGBScaleFactor = v;
                        break;
                    case SettingType.FivrCpuCoreRingDownbinState:
                        p.RingDownbin = (FeatureStateReversed)(int)v;
                        break;
                    case SettingType.FivrCpuCoreThermalTurbo:
                        p.ThermalTurbo = (FeatureStateReversed)(int)v;
                        break;
                    case SettingType.FivrCpuCoreNegativeIdt:
                        p.NegativeIdt = (FeatureStateReversed)(int)v;
                        break;
                    default:
                        return new Response { Success = false, Message = "Not a FIVR setting: " + settingType };
                }
            }
            return new Response { Success = true };
        }

        public CreateFivrDomainResponse CreateFivrDomain(List<ISetting> settings)
        {
            const SettingDomainType type = SettingDomainType.FixedVoltageRegulator;
            SettingDomain domain = new SettingDomain(type, IsFivrControlSupported(), false);
            bool locked = IsFivrReadOnlyLockSet();
            for (int plane = 0; plane < domains.Length; plane++)
            {
                GetFivrDataResponse p = GetAllFivrDataForDomain(domains[plane]);
                SettingSubDomain sub = new SettingSubDomain(subDomains[plane], GetFivrDomainDescription(domains[plane], false), p.Success, locked);
                if (p.Success)
                {
                    Add(sub, SettingType.FivrCpuCoreVoltageModeIsStatic, (float)p.VoltageModeType);
                    Add(sub, SettingType.FivrCpuCoreVoltage, p.Voltage);
                    Add(sub, SettingType.FivrCpuCoreVoltageOffset, p.VoltageOffset);
                    Add(sub, SettingType.FivrCpuCoreIccMax, p.IccMax);
                    Add(sub, SettingType.FivrCpuCoreRatio, p.Ratio);
                    if (domains[plane] == VoltageDomain.CpuCore)
                    {
                        Add(sub, SettingType.FivrCpuCoreAvx2RatioOffset, p.Avx2RatioOffset);
                        Add(sub, SettingType.FivrCpuCoreAvx512RatioOffset, p.Avx512RatioOffset);
                        Add(sub, SettingType.FivrCpuCoreAvx2VoltageGBScaleFactor, p.Avx2VoltageGBScaleFactor);
                        Add(sub, SettingType.FivrCpuCoreAvx512VoltageGBScaleFactor, p.Avx512VoltageGBScaleFactor);
                        Add(sub, SettingType.FivrCpuCoreRingDownbinState, (float)p.RingDownbin);
                        Add(sub, SettingType.FivrCpuCoreThermalTurbo, (float)p.ThermalTurbo);
                        Add(sub, SettingType.FivrCpuCoreNegativeIdt, (float)p.NegativeIdt);
                    }
                    if (domains[plane] == VoltageDomain.Cache)
                    {
                        Add(sub, SettingType.FivrCpuEcoresCacheVoltage, p.VoltageEcores);
                        Add(sub, SettingType.FivrCpuEcoresCacheVoltageOffset, p.VoltageOffsetEcores);
                    }
                }
                domain.Subdomains.Add(sub);
            }
            foreach (ISetting setting in settings ?? new List<ISetting>())
            {
                domain.SetSettingNewValue(setting, setting.Value);
            }
            return new CreateFivrDomainResponse { Success = true, Domain = domain };
        }

        public void InitializeFivrSensors()
        {
            List<ISensor> sensors = new List<ISensor>();
            for (int plane = 0; plane < domains.Length; plane++)
            {
                sensors.Add(new Sensor(null, SensorType.Voltage, SensorAttributeType.None, plane, sensorNames[plane]));
                sensors.Add(new Sensor(null, SensorType.Current, SensorAttributeType.None, plane, sensorNames[plane]));
                sensors.Add(new Sensor(null, SensorType.Frequency, SensorAttributeType.None, plane, sensorNames[plane]));
            }
            FivrSensors = sensors;
            InvalidateFivrSensors();
        }

        public void InvalidateFivrSensors()
        {
            if (FivrSensors == null)
            {
                return;
            }
            foreach (Sensor sensor in FivrSensors.OfType<Sensor>())
            {
                GetFivrDataResponse p = GetAllFivrDataForDomain(domains[sensor.Index]);
                if (!p.Success)
                {
                    sensor.Update(null);
                }
                else if (sensor.SensorType == SensorType.Voltage)
                {
                    sensor.Update(p.VoltageOffset / 1000f);
                }
                else if (sensor.SensorType == SensorType.Current)
                {
                    sensor.Update(p.IccMax);
                }
                else
                {
                    sensor.Update(p.Ratio * (float)BusClockMHz);
                }
            }
        }

        private static void Add(SettingSubDomain sub, SettingType type, float value)
        {
            sub.Settings.Add(new Setting(SettingDomainType.FixedVoltageRegulator, sub.SubDomainType, type, type.ToString(), 0, value));
        }

        private static GetFivrDataResponse CreatePlane(VoltageDomain domain)
        {
            bool core = domain == VoltageDomain.CpuCore, cache = domain == VoltageDomain.Cache, gpu = domain == VoltageDomain.SlicedGpu || domain == VoltageDomain.UnSlicedGpu;
            return new GetFivrDataResponse
            {
                Success = true,
                VoltageModeType = VoltageModeType.Adaptive,
                IccMax = core ? 307 : cache ? 120 : gpu ? 55 : 20,
                Ratio = core ? MaxTurboRatio : cache ? MaxTurboRatio - 3 : gpu ? 29 : 0,
                Avx2VoltageGBScaleFactor = 1,
                Avx512VoltageGBScaleFactor = 1,
                NegativeIdt = FeatureStateReversed.Disabled,
            };
        }
    }
}
