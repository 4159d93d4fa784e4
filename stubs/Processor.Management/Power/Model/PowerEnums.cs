// Stand-in for the hardware library (Processor.Management): power states, setting names and categories of the Windows power schemes.
using System;

namespace Processor.Management.Power.Model
{
    public enum PowerStateType
    {
        AC,
        PluggedIn = AC,
        AcLine = AC,
        DC,
        Battery = DC,
    }

    public enum PowerDeviceType
    {
        Desktop,
        Mobile,
        Ups = Mobile,
    }

    public enum PowerDomainItemType
    {
        PowerScheme,
    }

    [Flags]
    public enum PowerPlanCategoryType
    {
        VisiblePowerPlans = 1,
        Visible = VisiblePowerPlans,
        HiddenPowerPlans = 2,
        All = VisiblePowerPlans | HiddenPowerPlans,
    }

    // Settings the application changes on the active scheme.
    public enum PowerSettingType
    {
        SchemeDisplayBrightness,
        SchemeFanCoolingMode,
        SchemePerformanceProfile,
        PerformanceCoreParkingMinimumCoreCountPercent,
        ProcessorPerformanceBoostMode,
        ProcessorPerformanceIncreasePolicy,
        ProcessorPerformanceIncreaseThreshold,
        ProcessorPerformanceDecreasePolicy,
        ProcessorPerformanceDecreaseThreshold,
        PowerProcessorPerformanceEnergyPreference,
    }

    // Settings of the processor power management subgroup.
    public enum ProcessorPowerPolicySetting
    {
        PerformanceCoreParkingMinCores,
        PerformanceCoreParkingMaxCores,
        MinimumProcessorStateFrequencyScaling,
        ProcessorMaximumPerformanceState,
        ProcessorTurboBoost,
        ProcessorIdleDemoteThreshold,
        ProcessorIdlePromoteThreshold,
        ProcessorEnergyPerformancePreference,
        ProcessorPerformanceIncreaseThreshold,
        ProcessorPerformanceIncreasePolicy,
    }
}
