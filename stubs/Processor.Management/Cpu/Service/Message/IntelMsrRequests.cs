// Stand-in for the hardware library (Processor.Management): requests to write Intel tuning registers.
using System.Collections.Generic;
using Processor.Management.Cpu.Intel.Service.Message;
using Processor.Management.Model.Settings;

namespace Processor.Management.Cpu.Service.Message
{
    public class IntelSetHwpMsrRequest
    {
        public bool IsValid { get; set; }

        public uint MinimumPerformance { get; set; }

        public uint MaximumPerformance { get; set; }

        public uint DesiredPerformance { get; set; }

        public uint EnergyPerformancePreference { get; set; }

        public bool PackageControl { get; set; }

        public bool EppValid { get; set; }

        public bool DesiderValid { get; set; }

        public bool MaximumValid { get; set; }

        public bool MinimumValid { get; set; }

        // Write the package-control and valid bits as given (package-level HWP).
        public bool SaveValidBitsStatus { get; set; }

        // Write EnergyPerformancePreference; otherwise the register keeps its EPP.
        public bool SaveEppStatus { get; set; }

        // Write only the EPP.
        public bool UseEppOnly { get; set; }
    }

    public class IntelSetPepMsrRequest
    {
        public bool IsValid { get; set; }

        public uint PepValue { get; set; }
    }

    public class IntelSetTurboRatioMsrRequest
    {
        public bool IsValid { get; set; }

        public List<ISetting> TurboRatioSettings { get; set; }
    }

    public class IntelSetTplMsrRequest
    {
        public bool IsValid { get; set; }

        public bool PackagePowerLimitLocked { get; set; }

        public bool PowerLimitLongEnabled { get; set; }

        public bool PowerLimitShortEnabled { get; set; }

        public bool ClampLimitLongEnabled { get; set; }

        public bool ClampLimitShortEnabled { get; set; }

        public double PackagePowerLimitLong { get; set; }

        public double PackagePowerLimitShort { get; set; }

        public double TimeWindowForPowerLimitLong { get; set; }

        public double TimeWindowForPowerLimitShort { get; set; }
    }

    public class IntelSetGeneralMsrRequest
    {
        public bool IsValid { get; set; }

        public bool MonitorTurboBoost { get; set; }

        public bool MonitorEnhancedSpeedStep { get; set; }

        public bool MonitorC1E { get; set; }

        public bool MonitorHdc { get; set; }

        public bool MonitorBdProcHot { get; set; }

        public bool TurboBoost { get; set; }

        public bool EnhancedSpeedStep { get; set; }

        public bool C1E { get; set; }

        public bool Hdc { get; set; }

        public bool BdProcHot { get; set; }
    }

    public class IntelSetFivrMsrRequest
    {
        public bool IsValid { get; set; }

        public bool? FivrCpuCoreVoltageModeIsStatic { get; set; }

        public int? FivrCpuCoreVoltage { get; set; }

        public int? FivrCpuCoreVoltageOffset { get; set; }

        public float? FivrCpuCoreIccMax { get; set; }

        public float? FivrCpuCoreRatio { get; set; }

        public bool? FivrCpuCacheVoltageModeIsStatic { get; set; }

        public int? FivrCpuCacheVoltage { get; set; }

        public int? FivrCpuCacheVoltageOffset { get; set; }

        public float? FivrCpuCacheIccMax { get; set; }

        public float? FivrCpuCacheRatio { get; set; }

        public bool? FivrGraphicSliceVoltageModeIsStatic { get; set; }

        public int? FivrGraphicSliceVoltage { get; set; }

        public int? FivrGraphicSliceVoltageOffset { get; set; }

        public float? FivrGraphicSliceIccMax { get; set; }

        public float? FivrGraphicSliceRatio { get; set; }

        public bool? FivrGraphicUnsliceVoltageModeIsStatic { get; set; }

        public int? FivrGraphicUnsliceVoltage { get; set; }

        public int? FivrGraphicUnsliceVoltageOffset { get; set; }

        public float? FivrGraphicUnsliceIccMax { get; set; }

        public float? FivrGraphicUnsliceRatio { get; set; }

        public bool? FivrSystemAgentVoltageModeIsStatic { get; set; }

        public int? FivrSystemAgentVoltage { get; set; }

        public int? FivrSystemAgentVoltageOffset { get; set; }

        public float? FivrSystemAgentIccMax { get; set; }

        public float? FivrSystemAgentRatio { get; set; }

        public float? FivrAvx2RatioOffset { get; set; }

        public float? FivrAvx512RatioOffset { get; set; }

        public float? FivrAvx2VoltageGuardbandScaleFactor { get; set; }

        public float? FivrAvx512VoltageGuardbandScaleFactor { get; set; }

        public int? FivrCpuEcoresCacheVoltage { get; set; }

        public int? FivrCpuEcoresCacheVoltageOffset { get; set; }

        public FeatureStateReversed? RingDownbinState { get; set; }

        public FeatureStateReversed? ThermalTurboState { get; set; }

        public FeatureStateReversed? NegativeIdtState { get; set; }
    }
}
