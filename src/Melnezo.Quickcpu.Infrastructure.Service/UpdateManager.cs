using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using MelneZo.QuickCPU.Service;
using Melnezo.Quickcpu.Infrastructure.Model;
using Melnezo.Quickcpu.Infrastructure.Service.Message;

namespace Melnezo.Quickcpu.Infrastructure.Service
{
    /// <summary>
    /// Asks the update server (its address is the UpdateServerAddress setting) whether a newer version exists.
    /// The server answers "available=0|1" and "latest=version" lines.
    /// </summary>
    public class UpdateManager
    {
        private const int TimeoutMilliseconds = 15000;

        public IsUpdateAvailableResponse IsUpdateAvailable(Guid applicationId, Guid installId, Version version, UpdateCheckType checkType,
            bool startAppOnSystemStartup, int vendor, string family, string model, string modelEx, string stepping, int platformType,
            bool isDesktop, bool allowStatistics, string cpuNameEncrypted, int profileStatus, string operatingSystemEncrypted,
            string gpuEncrypted, string installedMemoryEncrypted, int microarchitectureStatus, string boardEncrypted,
            string systemEncrypted, string sensorAverageEncrypted, string licenseEncrypted)
        {
            IsUpdateAvailableResponse response = new IsUpdateAvailableResponse();
            try
            {
                Dictionary<string, string> fields = new Dictionary<string, string>
                {
                    ["appId"] = applicationId.ToString(),
                    ["installId"] = installId.ToString(),
                    ["version"] = version.ToString(),
                    ["checkType"] = checkType.ToString(),
                    ["startup"] = startAppOnSystemStartup ? "1" : "0",
                    ["vendor"] = vendor.ToString(),
                    ["family"] = family,
                    ["model"] = model,
                    ["modelEx"] = modelEx,
                    ["stepping"] = stepping,
                    ["platform"] = platformType.ToString(),
                    ["desktop"] = isDesktop ? "1" : "0",
                    ["statistics"] = allowStatistics ? "1" : "0",
                    ["cpu"] = cpuNameEncrypted,
                    ["profile"] = profileStatus.ToString(),
                    ["os"] = operatingSystemEncrypted,
                    ["gpu"] = gpuEncrypted,
                    ["memory"] = installedMemoryEncrypted,
                    ["microarchitecture"] = microarchitectureStatus.ToString(),
                    ["board"] = boardEncrypted,
                    ["system"] = systemEncrypted,
                    ["sensors"] = sensorAverageEncrypted,
                    ["license"] = licenseEncrypted
                };
                Dictionary<string, string> answer = Post(new Uri(new Uri(new AppSettingsManager().UpdateServerAddress), "update"), fields);

                response.UpdateAvailable = answer["available"] == "1";
                response.LatestVersion = Version.Parse(answer["latest"]);
                response.Message = response.UpdateAvailable
                    ? "Version " + response.LatestVersion + " is available (running " + version + ")."
                    : "Version " + version + " is up to date.";
                response.IsSuccess = true;
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                response.Message = ex.Message;
            }
            return response;
        }

        private static Dictionary<string, string> Post(Uri address, Dictionary<string, string> fields)
        {
            byte[] body = Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => f.Key + "=" + Uri.EscapeDataString(f.Value ?? string.Empty))));
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(address);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.Timeout = TimeoutMilliseconds;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            using (WebResponse webResponse = request.GetResponse())
            using (StreamReader reader = new StreamReader(webResponse.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd()
                    .Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(line => line.Split(new[] { '=' }, 2))
                    .Where(pair => pair.Length == 2)
                    .ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim());
            }
        }
    }
}
