// Stand-in for the hardware library (Processor.Management): the groups of Intel tuning settings.
namespace Processor.Management.Model.Settings
{
    public enum SettingDomainType
    {
        PerformanceEnergy,
        General = PerformanceEnergy,
        TurboSettings,
        TplAndRatios = TurboSettings,
        SpeedShift,
        HWP = SpeedShift,
        FixedVoltageRegulator,
        FIVR = FixedVoltageRegulator,
    }
}
