// Stand-in for the hardware library (Processor.Management): Intel setting profiles kept in the settings database file (a text file).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MelneZo.CommonTypes;
using Processor.Management.Data.Service.Message;
using Processor.Management.Model.Settings;

namespace Processor.Management.Data.Service
{
    // File lines: "profile|name|power state|startup 1/0" followed by its
    // "setting|domain|subdomain|type|name|index|value|active 1/0" lines; '#' starts a comment.
    public class SettingProfileDataService
    {
        private static readonly object sync = new object();
        private readonly string _databaseFilePath;

        public SettingProfileDataService(string databaseFilePath)
        {
            _databaseFilePath = databaseFilePath;
        }

        public SelectSettingProfileResponse SelectSettingProfileOnApplicationStart(SettingProfilePowerStateType powerStateType)
        {
            try
            {
                SettingProfile profile = ReadProfiles().LastOrDefault(p => p.IsStartupProfile && p.PowerStateType == powerStateType);
                return new SelectSettingProfileResponse { Success = true, ProfileExists = profile != null, Profile = profile };
            }
            catch (Exception ex)
            {
                return new SelectSettingProfileResponse { Success = false, Message = ex.Message, StackTrace = ex.StackTrace };
            }
        }

        public SelectProfileCountResponse SelectProfileCount()
        {
            try
            {
                return new SelectProfileCountResponse { Success = true, ProfileCount = ReadProfiles().Count };
            }
            catch (Exception ex)
            {
                return new SelectProfileCountResponse { Success = false, Message = ex.Message, StackTrace = ex.StackTrace };
            }
        }

        private List<SettingProfile> ReadProfiles()
        {
            List<SettingProfile> profiles = new List<SettingProfile>();
            string[] lines;
            lock (sync)
            {
                lines = File.ReadAllLines(_databaseFilePath);
            }
            foreach (string[] p in lines.Where(l => !l.StartsWith("#")).Select(l => l.Split('|')))
            {
                if (p[0] == "profile" && p.Length == 4)
                {
                    profiles.Add(new SettingProfile { Name = p[1], PowerStateType = Parse<SettingProfilePowerStateType>(p[2]), IsStartupProfile = p[3] == "1" });
                }
                else if (p[0] == "setting" && p.Length == 8 && profiles.Count > 0)
                {
                    float? value = p[6].Length == 0 ? (float?)null : float.Parse(p[6], CultureInfo.InvariantCulture);
                    Setting setting = new Setting(Parse<SettingDomainType>(p[1]), Parse<SettingSubDomainType>(p[2]), Parse<SettingType>(p[3]), p[4], int.Parse(p[5], CultureInfo.InvariantCulture), value);
                    setting.IsActive = p[7] == "1";
                    profiles.Last().Settings.Add(setting);
                }
            }
            return profiles;
        }

        private static T Parse<T>(string text)
        {
            return (T)Enum.Parse(typeof(T), text);
        }
    }
}
