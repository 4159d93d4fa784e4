// Stand-in for the hardware library (Processor.Management): what the processor queries return.
using System;
using System.Collections.Generic;
using MelneZo.CommonTypes;

namespace Processor.Management.Cpu.Service.Message
{
    public class CpuPlatformData
    {
        public CpuVendor Vendor { get; set; }

        public string Name { get; set; }

        public int Family { get; set; }

        public int Model { get; set; }

        public int ModelEx { get; set; }

        public int Stepping { get; set; }

        public bool IsRyzenCpu { get; set; }

        public string FamilyHex => Hex(Family);

        public string ModelHex => Hex(Model);

        public string ModelExHex => Hex(ModelEx);

        public string SteppingHex => Hex(Stepping);

        private static string Hex(int value)
        {
            return "0x" + value.ToString("X");
        }
    }

    public class CpuPlatformCapabilities
    {
        public BitFieldStatus HwpSupport { get; set; }

        public BitFieldStatus HwpEppSupport { get; set; }

        public BitFieldStatus HwpPackageLevelSupport { get; set; }

        public BitFieldStatus HdcSupport { get; set; }

        public BitFieldStatus HybridSupport { get; set; }
    }

    public class QueryCPUIDResponse : Response
    {
        public CpuPlatformData PlatformData { get; set; }

        public CpuPlatformCapabilities PlatformCapabilities { get; set; }
    }

    public class LoadDriverResponse : Response
    {
        public bool DriverServiceWasAlreadyInitialized { get; set; }
    }

    public class GetProcessorSensorInformationResponse : Response
    {
        public CpuBase Processor { get; set; }
    }

    public class GetHwpCapabilitiesResponse : Response
    {
        public uint HighestPerformance { get; set; }

        public uint GuaranteedPerformance { get; set; }

        public uint MostEfficientPerformance { get; set; }

        public uint LowestPerformance { get; set; }
    }

    public class GetHwpRequestDataResponse : Response
    {
        public uint MinimumPerformance { get; set; }

        public uint MaximumPerformance { get; set; }

        public uint DesiredPerformance { get; set; }

        public uint EnergyPerformancePreference { get; set; }

        public bool PackageControl { get; set; }

        public bool EppValid { get; set; }

        public bool DesiderValid { get; set; }

        public bool MaximumValid { get; set; }

        public bool MinimumValid { get; set; }
    }

    public class GetPerformanceEnergyBiasResponse : Response
    {
        public uint CurrentValue { get; set; }
    }

    public class GetTurboBoostPackagePowerLimitResponse : Response
    {
        public bool PackagePowerLimitLocked { get; set; }

        public bool PowerLimitLongEnabled { get; set; }

        public bool PowerLimitShortEnabled { get; set; }

        public bool ClampLimitLongEnabled { get; set; }

        public bool ClampLimitShortEnabled { get; set; }

        // Watts.
        public double PackagePowerLimitLong { get; set; }

        public double PackagePowerLimitShort { get; set; }

        // Seconds.
        public double TimeWindowForPowerLimitLong { get; set; }

        public double TimeWindowForPowerLimitShort { get; set; }
    }

    public class GetBiosPatchResponse : Response
    {
        public string MicrocodeVersion { get; set; }
    }

    public class GetCpuCacheInfoViewResponse : Response
    {
        public string CpuCacheL1Data { get; set; }

        public string CpuCacheL1Instaruction { get; set; }

        public string CpuCacheL2 { get; set; }

        public string CpuCacheL3 { get; set; }
    }

    public class GetProcessorCoreInformationResponse : Response
    {
        public int NumberOfPhysicalCores { get; set; }

        public int NumberOfLogicalCores { get; set; }
    }

    public class GetPerfCounterInstancesResponse : Response
    {
        // (processor group, processor number) of each "Processor Information" instance.
        public List<Tuple<int, int>> CounterInstances { get; set; }
    }

    public class GetCpuPlatformInformationResponse : Response
    {
        public string CodeName { get; set; }

        // Process node in nanometres.
        public uint Manufacturing { get; set; }
    }

    public class SetHwpDataResponse : Response
    {
    }
}
