// Stand-in for the hardware library (Processor.Management): a part of a setting domain.
using System.Collections.Generic;
using System.Linq;

namespace Processor.Management.Model.Settings
{
    public class SettingSubDomain : ISettingSubDomain
    {
        public SettingSubDomain(SettingSubDomainType subDomainType, string name, bool isSupported, bool isLocked)
        {
            SubDomainType = subDomainType;
            Name = name;
            IsSupported = isSupported;
            IsLocked = isLocked;
            Settings = new List<ISetting>();
        }

        public SettingSubDomainType SubDomainType { get; }

        public string Name { get; }

        public bool IsSupported { get; }

        public bool IsLocked { get; }

        public bool HasSettings => Settings.Count > 0;

        public bool HasSupportedSettings => Settings.Any(s => s.IsAvailable);

        public List<ISetting> Settings { get; }

        public ISetting GetSettingByName(string name)
        {
            return Settings.FirstOrDefault(s => s.Name == name);
        }
    }
}
