// Stand-in for the hardware library (Processor.Management): kinds and names of Intel tuning settings and their parts.
namespace Processor.Management.Model.Settings
{
    public enum SettingType
    {
        PepValue,
        TurboBoost,
        EnhancedSpeedStep,
        C1E,
        Hdc,
        BdProcHot,
        PackagePowerLimitLong,
        PackagePowerLimitShort,
        PowerLimitLongEnabled,
        PowerLimitShortEnabled,
        ClampLimitLongEnabled,
        ClampLimitShortEnabled,
        TimeWindowForPowerLimitLong,
        TimeWindowForPowerLimitShort,
        PackagePowerLimitLocked,
        TurboRatio,
        HWPMin,
        HWPMax,
        HWPDesired,
        HWPEPP,
        FivrCpuCoreVoltageModeIsStatic,
        FivrCpuCoreVoltage,
        FivrCpuCoreVoltageOffset,
        FivrCpuCoreIccMax,
        FivrCpuCoreRatio,
        FivrCpuCoreAvx2RatioOffset,
        FivrCpuCoreAvx512RatioOffset,
        FivrCpuCoreAvx2VoltageGBScaleFactor,
        FivrCpuCoreAvx512VoltageGBScaleFactor,
        FivrCpuCoreRingDownbinState,
        FivrCpuCoreThermalTurbo,
        FivrCpuCoreNegativeIdt,
        FivrCpuEcoresCacheVoltage,
        FivrCpuEcoresCacheVoltageOffset,
    }

    public enum SettingSubDomainType
    {
        Empty,
        PowerPlanScheme,
        PowerPlanSetting,
        Miscellaneous,
        ClockModulation,
        PepValue,
        TurboPowerLimits,
        TurboRatios,
        SpeedShiftCore,
        FivrCpuCore,
        FivrCpuCache,
        FivrGraphicSlice,
        FivrGraphicUnslice,
        FivrSystemAgent,
    }

    public enum SettingNames
    {
        TurboRatioForCore1 = 1,
        TurboRatioForCore2,
        TurboRatioForCore3,
        TurboRatioForCore4,
        TurboRatioForCore5,
        TurboRatioForCore6,
        TurboRatioForCore7,
        TurboRatioForCore8,
    }

    public static class SettingSubDomainName
    {
        public const string Empty = "";
        public const string PowerPlanScheme = "Power Plan";
        public const string PowerPlanSetting = "Power Plan Setting";
        public const string Miscellaneous = "Miscellaneous";
        public const string ClockModulation = "Clock Modulation";
        public const string PerformanceEnergyPolicy = "Performance and Energy Bias";
        public const string TurboPowerLimits = "Turbo Power Limits";
        public const string TurboRatios = "Turbo Ratios";
        public const string SpeedShiftCore = "Speed Shift (HWP)";
        public const string FivrCpuCore = "CPU Core";
        public const string FivrCpuCache = "CPU Cache";
        public const string FivrGraphicSlice = "GPU Slice";
        public const string FivrGraphicUnslice = "GPU Unslice";
        public const string FivrSystemAgent = "System Agent";
    }
}
