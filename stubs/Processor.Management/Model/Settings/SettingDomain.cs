// Stand-in for the hardware library (Processor.Management): a group of Intel tuning settings and its parts.
using System.Collections.Generic;
using System.Linq;

namespace Processor.Management.Model.Settings
{
    public class SettingDomain : ISettingDomain
    {
        // isEmpty: a placeholder domain that never gets parts.
        public SettingDomain(SettingDomainType domainType, bool isSupported, bool isEmpty)
        {
            DomainType = domainType;
            IsSupported = isSupported && !isEmpty;
            Subdomains = new List<ISettingSubDomain>();
        }

        public SettingDomainType DomainType { get; }

        public bool IsSupported { get; }

        public bool HasSupportedSubdomains => Subdomains.Any(s => s.IsSupported);

        public List<ISettingSubDomain> Subdomains { get; }

        public ISettingSubDomain GetSubdomain(SettingSubDomainType subDomainType)
        {
            return Subdomains.FirstOrDefault(s => s.SubDomainType == subDomainType);
        }

        public bool SetSettingNewValue(ISetting setting, float? newValue)
        {
            ISetting target = setting == null ? null : Subdomains.SelectMany(s => s.Settings).FirstOrDefault(s => s.Identifier == setting.Identifier);
            if (target == null || !target.IsAvailable)
            {
                return false;
            }
            target.NowValue = newValue;
            target.IsActive = true;
            return true;
        }
    }
}
