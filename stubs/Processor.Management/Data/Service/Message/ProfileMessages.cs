// Stand-in for the hardware library (Processor.Management): saved Intel setting profiles and what the profile queries return.
using System.Collections.Generic;
using MelneZo.CommonTypes;
using Processor.Management.Model.Settings;

namespace Processor.Management.Data.Service.Message
{
    public enum SettingProfilePowerStateType
    {
        MobileBattery = 1,
        MobileMains = 2,
        Desktop = 3,
    }

    public class SettingProfile
    {
        public string Name { get; set; }

        public SettingProfilePowerStateType PowerStateType { get; set; }

        // Applied when the application starts.
        public bool IsStartupProfile { get; set; }

        public List<ISetting> Settings { get; set; } = new List<ISetting>();
    }

    public class SelectSettingProfileResponse : Response
    {
        public bool ProfileExists { get; set; }

        public SettingProfile Profile { get; set; }
    }

    public class SelectProfileCountResponse : Response
    {
        public int ProfileCount { get; set; }
    }
}
