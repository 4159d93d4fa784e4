// Stand-in for the hardware library (Processor.Management): one Intel tuning setting.
namespace Processor.Management.Model.Settings
{
    public interface ISetting
    {
        SettingDomainType Domain { get; }
    }
}
