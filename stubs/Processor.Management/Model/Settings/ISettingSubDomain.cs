// Stand-in for the hardware library (Processor.Management): a part of a setting domain (HWP core, turbo ratios, one FIVR plane...).
using System.Collections.Generic;

namespace Processor.Management.Model.Settings
{
    public interface ISettingSubDomain
    {
        SettingSubDomainType SubDomainType { get; }

        bool IsSupported { get; }

        bool IsLocked { get; }

        bool HasSettings { get; }

        bool HasSupportedSettings { get; }

        List<ISetting> Settings { get; }

        ISetting GetSettingByName(string name);
    }
}
