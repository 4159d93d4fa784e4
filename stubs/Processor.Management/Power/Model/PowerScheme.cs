// Stand-in for the hardware library (Processor.Management): a power scheme (power plan).
using System;

namespace Processor.Management.Power.Model
{
    public class PowerScheme
    {
        public Guid SchemeGuid { get; set; }

        public string SchemeName { get; set; }

        public string SchemeDescription { get; set; }

        public bool IsActive { get; set; }

        public override string ToString()
        {
            return SchemeName;
        }

        public override bool Equals(object obj)
        {
            return obj is PowerScheme other && other.SchemeGuid == SchemeGuid;
        }

        public override int GetHashCode()
        {
            return SchemeGuid.GetHashCode();
        }
    }
}
