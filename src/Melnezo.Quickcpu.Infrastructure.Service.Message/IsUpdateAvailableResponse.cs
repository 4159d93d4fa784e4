using System;

namespace Melnezo.Quickcpu.Infrastructure.Service.Message
{
    /// <summary>
    /// The update server's answer: whether a newer version than the running one exists.
    /// </summary>
    public class IsUpdateAvailableResponse
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public bool UpdateAvailable { get; set; }
        public Version LatestVersion { get; set; }
    }
}
