// Stand-in for the hardware library (Processor.Management): CPUID, identity and Intel MSR reads and writes of the simulated processor.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MelneZo.CommonTypes;
using Processor.Management.Cpu.Model;
using Processor.Management.Cpu.Service.Message;
using Processor.Management.Simulation;
using static Processor.Management.Simulation.SimulatedProcessor;

namespace Processor.Management.Cpu.Service
{
    public class ProcessorInformationProvider
    {
        private static readonly object sync = new object();
        private static bool driverLoaded;
        // The machine has one processor: every caller shares it, so the load read between two refreshes is not split.
        private static readonly Lazy<CpuBase> processor = new Lazy<CpuBase>(() => new CpuBase());

        public LoadDriverResponse LoadDriver()
        {
            lock (sync)
            {
                LoadDriverResponse response = new LoadDriverResponse { Success = true, DriverServiceWasAlreadyInitialized = driverLoaded };
                driverLoaded = true;
                return response;
            }
        }

        public QueryCPUIDResponse QueryCpuId()
        {
            CpuVendor vendor;
            Enum.TryParse(Vendor, out vendor);
            bool intel = vendor == CpuVendor.Intel;
            return new QueryCPUIDResponse
            {
                Success = true,
                PlatformData = new CpuPlatformData
                {
                    Vendor = vendor,
                    Name = Name,
                    Family = Family,
                    Model = SimulatedProcessor.Model & 0xF,
                    ModelEx = SimulatedProcessor.Model,
                    Stepping = Stepping,
                    IsRyzenCpu = vendor == CpuVendor.AMD && Family >= 0x17,
                },
                PlatformCapabilities = new CpuPlatformCapabilities
                {
                    HwpSupport = Supported(intel && IsMsrSupported(IA32_PM_ENABLE)),
                    HwpEppSupport = Supported(intel && IsMsrSupported(IA32_HWP_REQUEST)),
                    HwpPackageLevelSupport = Supported(intel && IsMsrSupported(IA32_HWP_REQUEST_PKG)),
                    HdcSupport = Supported(intel && IsMsrSupported(IA32_PKG_HDC_CTL)),
                    HybridSupport = Supported(EfficiencyCoreCount > 0),
                },
            };
        }

        public CpuBasicInformation GetCpuBasicInformation()
        {
            return new CpuBasicInformation
            {
                ProcessorName = Name,
                ProcessorRevision = Revision,
                ProcessorId = "BFEBFBFF" + CpuidSignature.ToString("X8"),
                BaseFrequency = BaseRatio * BusClockMHz,
                NumberOfCores = LogicalProcessorCount,
                NumberOfLogicalCores = LogicalProcessorCount,
            };
        }

        public GetProcessorSensorInformationResponse GetProcessorSensorInformation()
        {
            return new GetProcessorSensorInformationResponse { Success = true, Processor = processor.Value };
        }

        public GetProcessorCoreInformationResponse GetProcessorPackageAndCoreInformation()
        {
            return new GetProcessorCoreInformationResponse { Success = true, NumberOfPhysicalCores = LogicalProcessorCount, NumberOfLogicalCores = LogicalProcessorCount };
        }

        public GetBiosPatchResponse GetCpuMicrocodeVersion(CpuVendor vendor)
        {
            if (vendor != CpuVendor.Intel)
            {
                return new GetBiosPatchResponse { Success = false, Message = "The microcode revision is read for Intel processors only." };
            }
            ulong revision = ReadMsr(IA32_BIOS_SIGN_ID, 0) >> 32;
            return new GetBiosPatchResponse { Success = true, MicrocodeVersion = "0x" + revision.ToString("X") };
        }

        public GetCpuCacheInfoViewResponse GetCpuCacheInfoView()
        {
            int cores = LogicalProcessorCount;
            return new GetCpuCacheInfoViewResponse
            {
                Success = true,
                CpuCacheL1Data = string.Format("{0} x {1} KB", cores, L1DataCacheKB),
                CpuCacheL1Instaruction = string.Format("{0} x {1} KB", cores, L1InstructionCacheKB),
                CpuCacheL2 = string.Format("{0} x {1} KB", cores, L2CacheKB),
                CpuCacheL3 = L3CacheKB % 1024 == 0 ? string.Format("{0} MB", L3CacheKB / 1024) : string.Format("{0} KB", L3CacheKB),
            };
        }

        public uint GetIntelCpuMinimumRatio()
        {
            return (uint)Msr.Field(ReadMsr(MSR_PLATFORM_INFO, 0), 40, 8);
        }

        public string GetCpuFormattedName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }
            string formatted = Regex.Replace(name, @"\(R\)|\(TM\)|\bCPU\b|\bProcessor\b|@.*$|^\d+(st|nd|rd|th) Gen\b", string.Empty, RegexOptions.IgnoreCase);
            return Regex.Replace(formatted, @"\s+", " ").Trim();
        }

        public GetPerfCounterInstancesResponse GetListOfPerfCounterInstances(string categoryName)
        {
            return new GetPerfCounterInstancesResponse
            {
                Success = true,
                CounterInstances = Enumerable.Range(0, LogicalProcessorCount).Select(i => Tuple.Create(0, i)).ToList(),
            };
        }

        public GetHwpCapabilitiesResponse GetCpuHwpCapabilities()
        {
            ulong caps = ReadMsr(IA32_HWP_CAPABILITIES, 0);
            return new GetHwpCapabilitiesResponse
            {
                Success = true,
                HighestPerformance = (uint)Msr.Field(caps, 0, 8),
                GuaranteedPerformance = (uint)Msr.Field(caps, 8, 8),
                MostEfficientPerformance = (uint)Msr.Field(caps, 16, 8),
                LowestPerformance = (uint)Msr.Field(caps, 24, 8),
            };
        }

        public GetHwpRequestDataResponse GetCpuHwrRequestData(int core)
        {
            if (!IsValidCore(core))
            {
                return new GetHwpRequestDataResponse { Success = false, Message = "No such logical processor: " + core };
            }
            if (!Msr.Bit(IA32_PM_ENABLE, 0, core))
            {
                return new GetHwpRequestDataResponse { Success = false, Message = "HWP is not enabled." };
            }
            ulong request = ReadMsr(IA32_HWP_REQUEST, core);
            return new GetHwpRequestDataResponse
            {
                Success = true,
                MinimumPerformance = (uint)Msr.Field(request, 0, 8),
                MaximumPerformance = (uint)Msr.Field(request, 8, 8),
                DesiredPerformance = (uint)Msr.Field(request, 16, 8),
                EnergyPerformancePreference = (uint)Msr.Field(request, 24, 8),
                PackageControl = Msr.Field(request, 42, 1) == 1,
                EppValid = Msr.Field(request, 60, 1) == 1,
                DesiderValid = Msr.Field(request, 61, 1) == 1,
                MaximumValid = Msr.Field(request, 62, 1) == 1,
                MinimumValid = Msr.Field(request, 63, 1) == 1,
            };
        }

        public GetPerformanceEnergyBiasResponse GetCpuPerformanceEnergyBiasForCore(int core)
        {
            if (!IsValidCore(core))
            {
                return new GetPerformanceEnergyBiasResponse { Success = false, Message = "No such logical processor: " + core };
            }
            return new GetPerformanceEnergyBiasResponse { Success = true, CurrentValue = (uint)Msr.Field(ReadMsr(IA32_ENERGY_PERF_BIAS, core), 0, 4) };
        }

        public Response SetCpuPerformanceEnergyBiasForAllThreads(uint value, int numberOfLogicalProcessors)
        {
            if (value > 15)
            {
                return new Response { Success = false, Message = "The energy performance bias is 0 to 15." };
            }
            for (int cpu = 0; cpu < Math.Min(numberOfLogicalProcessors, LogicalProcessorCount); cpu++)
            {
                WriteMsr(IA32_ENERGY_PERF_BIAS, Msr.WithField(ReadMsr(IA32_ENERGY_PERF_BIAS, cpu), 0, 4, value), cpu);
            }
            return new Response { Success = true };
        }

        public GetTurboBoostPackagePowerLimitResponse GetCpuTurboBoostPackagePowerLimit()
        {
            ulong limit = ReadMsr(MSR_PKG_POWER_LIMIT, 0);
            return new GetTurboBoostPackagePowerLimitResponse
            {
                Success = true,
                PackagePowerLimitLong = Msr.Field(limit, 0, 15) * PowerUnit,
                PowerLimitLongEnabled = Msr.Field(limit, 15, 1) == 1,
                ClampLimitLongEnabled = Msr.Field(limit, 16, 1) == 1,
                TimeWindowForPowerLimitLong = DecodeTimeWindow(Msr.Field(limit, 17, 7)),
                PackagePowerLimitShort = Msr.Field(limit, 32, 15) * PowerUnit,
                PowerLimitShortEnabled = Msr.Field(limit, 47, 1) == 1,
                ClampLimitShortEnabled = Msr.Field(limit, 48, 1) == 1,
                TimeWindowForPowerLimitShort = DecodeTimeWindow(Msr.Field(limit, 49, 7)),
                PackagePowerLimitLocked = Msr.Field(limit, 63, 1) == 1,
            };
        }

        public Response SetCpuTurboBoostPackagePowerLimit(IntelSetTplMsrRequest request)
        {
            if (request == null || !request.IsValid)
            {
                return new Response { Success = false, Message = "The power limit request is not valid." };
            }
            if (Msr.Bit(MSR_PKG_POWER_LIMIT, 63))
            {
                return new Response { Success = false, Message = "The package power limit register is locked." };
            }
            ulong limit = Math.Min((ulong)Math.Round(request.PackagePowerLimitLong / PowerUnit), 0x7FFF)
                | (request.PowerLimitLongEnabled ? 1UL << 15 : 0)
                | (request.ClampLimitLongEnabled ? 1UL << 16 : 0)
                | EncodeTimeWindow(request.TimeWindowForPowerLimitLong) << 17
                | Math.Min((ulong)Math.Round(request.PackagePowerLimitShort / PowerUnit), 0x7FFF) << 32
                | (request.PowerLimitShortEnabled ? 1UL << 47 : 0)
                | (request.ClampLimitShortEnabled ? 1UL << 48 : 0)
                | EncodeTimeWindow(request.TimeWindowForPowerLimitShort) << 49
                | (request.PackagePowerLimitLocked ? 1UL << 63 : 0);
            WriteMsr(MSR_PKG_POWER_LIMIT, limit, -1);
            return new Response { Success = true };
        }

        public Response SetCpuTurboModeStatus(bool enabled)
        {
            // IA32_MISC_ENABLE bit 38 disables turbo.
            Msr.SetBit(IA32_MISC_ENABLE, 38, !enabled);
            return new Response { Success = true };
        }

        public Response SetCpuEnhancedSpeedStepStatus(bool enabled)
        {
            Msr.SetBit(IA32_MISC_ENABLE, 16, enabled);
            return new Response { Success = true };
        }

        public Response SetCpuC1EStatus(bool enabled)
        {
            Msr.SetBit(MSR_POWER_CTL, 1, enabled);
            return new Response { Success = true };
        }

        public Response SetCpuBDProcHotStatus(bool enabled)
        {
            Msr.SetBit(MSR_POWER_CTL, 0, enabled);
            return new Response { Success = true };
        }

        public Response SetCpuHdcStatus(bool enabled)
        {
            if (!IsMsrSupported(IA32_PKG_HDC_CTL))
            {
                return new Response { Success = false, Message = "HDC is not supported." };
            }
            Msr.SetBit(IA32_PKG_HDC_CTL, 0, enabled);
            return new Response { Success = true };
        }

        private static BitFieldStatus Supported(bool supported)
        {
            return supported ? BitFieldStatus.Available : BitFieldStatus.NotAvailable;
        }

        private static bool IsValidCore(int core)
        {
            return core >= 0 && core < LogicalProcessorCount;
        }

        private static double PowerUnit => 1.0 / (1UL << (int)Msr.Field(ReadMsr(MSR_RAPL_POWER_UNIT, 0), 0, 4));

        private static double TimeUnit => 1.0 / (1UL << (int)Msr.Field(ReadMsr(MSR_RAPL_POWER_UNIT, 0), 16, 4));

        // Time window field: bits 4:0 Y, bits 6:5 Z; window = 2^Y * (1 + Z/4) time units.
        private static double DecodeTimeWindow(ulong field)
        {
            return Math.Pow(2, Msr.Field(field, 0, 5)) * (1 + Msr.Field(field, 5, 2) / 4.0) * TimeUnit;
        }

        private static ulong EncodeTimeWindow(double seconds)
        {
            ulong best = 0;
            for (ulong field = 0; field < 128; field++)
            {
                if (Math.Abs(DecodeTimeWindow(field) - seconds) < Math.Abs(DecodeTimeWindow(best) - seconds))
                {
                    best = field;
                }
            }
            return best;
        }
    }
}
