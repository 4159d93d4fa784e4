using System;
using System.Net;
using System.Net.Sockets;
using MelneZo.QuickCPU;
using MelneZo.QuickCPU.Service;
using Melnezo.Quickcpu.Infrastructure.Service;
using UpdateServer;
using Xunit;

namespace QuickCPU.Tests
{
    public class UpdateServiceTests
    {
        [Fact]
        public void UpdateCheckAgainstUpdateServer()
        {
            Version running = new Version(new VersionManager().GetApplicationVersionString());
            var newer = CheckAgainstServer(new Version(running.Major + 1, 0, 0));
            var same = CheckAgainstServer(running);

            Assert.True(newer.IsSuccess, newer.Message);
            Assert.True(newer.UpdateAvailable);
            Assert.Equal(new Version(running.Major + 1, 0, 0), newer.LatestVersion);
            Assert.True(same.IsSuccess, same.Message);
            Assert.False(same.UpdateAvailable);
        }

        private static Melnezo.Quickcpu.Infrastructure.Service.Message.IsUpdateAvailableResponse CheckAgainstServer(Version latest)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var settings = new AppSettingsManager();
            string address = settings.UpdateServerAddress;
            var server = new UpdateListener(port, latest);
            server.Start();
            try
            {
                settings.UpdateServerAddress = "http://" + IPAddress.Loopback + ":" + port + "/";
                return new ApplicationUpdateService(ApplicationGlobals.ApplicationID).CheckForUpdate();
            }
            finally
            {
                server.Stop();
                settings.UpdateServerAddress = address;
            }
        }
    }
}
