// Stand-in for the hardware library (Processor.Management): one Intel tuning setting.
namespace Processor.Management.Model.Settings
{
    public interface ISetting
    {
        string Identifier { get; }

        string Name { get; }

        int Index { get; }

        SettingType TypeOfSetting { get; }

        SettingDomainType Domain { get; }

        SettingSubDomainType SubDomain { get; }

        bool IsAvailable { get; }

        bool IsActive { get; set; }

        // The value the hardware (or the saved profile) holds.
        float? Value { get; set; }

        // The value to apply.
        float? NowValue { get; set; }
    }
}
