// Stand-in for the hardware library (Processor.Management): one setting of a power scheme with its AC and DC values.
using System;

namespace Processor.Management.Power.Model
{
    public class PowerSetting
    {
        public Guid SubGroupId { get; set; }

        public string SubGroupNameString { get; set; }

        public Guid PowerSettingId { get; set; }

        public string SettingName { get; set; }

        public string SettingDescription { get; set; }

        public uint MinValue { get; set; }

        public uint MaxValue { get; set; }

        public uint CurrentValueAc { get; set; }

        public uint CurrentValueDc { get; set; }

        public string CurrentValueAcName => ValueName(CurrentValueAc);

        public string CurrentValueDcName => ValueName(CurrentValueDc);

        // Names of the values of an enumerated setting; null for a number with Unit.
        internal string[] ValueNames { get; set; }

        internal string Unit { get; set; }

        public bool VlueAcEqual(PowerSetting other)
        {
            return other != null && other.CurrentValueAc == CurrentValueAc;
        }

        public bool VlueDcEqual(PowerSetting other)
        {
            return other != null && other.CurrentValueDc == CurrentValueDc;
        }

        private string ValueName(uint value)
        {
            if (ValueNames != null)
            {
                return value < ValueNames.Length ? ValueNames[value] : value.ToString();
            }
            return string.IsNullOrEmpty(Unit) ? value.ToString() : value + " " + Unit;
        }
    }
}
