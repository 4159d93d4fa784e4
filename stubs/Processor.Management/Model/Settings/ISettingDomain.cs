// Stand-in for the hardware library (Processor.Management): a group of Intel tuning settings.
namespace Processor.Management.Model.Settings
{
    public interface ISettingDomain
    {
        SettingDomainType DomainType { get; }

        bool IsSupported { get; }

        bool HasSupportedSubdomains { get; }

        ISettingSubDomain GetSubdomain(SettingSubDomainType subDomainType);

        bool SetSettingNewValue(ISetting setting, float? newValue);
    }
}
