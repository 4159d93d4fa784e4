// Stand-in for the hardware library (Processor.Management): one Intel tuning setting read from the registers or a saved profile.
namespace Processor.Management.Model.Settings
{
    public class Setting : ISetting
    {
        public Setting(SettingDomainType domain, SettingSubDomainType subDomain, SettingType type, string name, int index, float? value, bool isAvailable = true)
        {
            Domain = domain;
            SubDomain = subDomain;
            TypeOfSetting = type;
            Name = name;
            Index = index;
            Value = value;
            NowValue = value;
            IsAvailable = isAvailable;
        }

        public string Identifier => Domain + "." + SubDomain + "." + Name;

        public string Name { get; }

        public int Index { get; }

        public SettingType TypeOfSetting { get; }

        public SettingDomainType Domain { get; }

        public SettingSubDomainType SubDomain { get; }

        public bool IsAvailable { get; }

        public bool IsActive { get; set; }

        public float? Value { get; set; }

        public float? NowValue { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
