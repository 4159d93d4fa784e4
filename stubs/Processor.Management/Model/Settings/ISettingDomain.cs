// Stand-in for the hardware library (Processor.Management): a group of Intel tuning settings.
namespace Processor.Management.Model.Settings
{
    public interface ISettingDomain
    {
        SettingDomainType DomainType { get; }
    }
}
