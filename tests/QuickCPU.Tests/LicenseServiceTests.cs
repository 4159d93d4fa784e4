using System.IO;
using LicenseSpring;
using MelneZo.QuickCPU.Infrastructure;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Service;
using Xunit;

namespace QuickCPU.Tests
{
    public class LicenseServiceTests
    {
        [Fact]
        public void WithoutLicenceFileNoCheckPasses()
        {
            Assert.False(File.Exists(Path.Combine(ApplicationPath.PathToApplicationMiscFolder, LicenseManager.LicenseFileName)));
            var service = new AppLicenseService();

            var full = service.ValidateLicense();
            var local = service.ValidateLocalLicense();

            Assert.True(full.Success);
            Assert.Equal(LicenseCheckState.NoLicense, full.CheckState);
            Assert.Null(full.License);
            Assert.True(local.Success);
            Assert.Equal(LicenseCheckState.NoLicense, local.CheckState);
        }

        [Fact]
        public void ActivationFromKeyIsRefusedAsServerError()
        {
            var result = new AppLicenseService().ActivateLicenseFromKey("QCPU-1234-5678-9ABC");

            Assert.False(result.Success);
            Assert.Null(result.License);
            Assert.Contains("licence server refused", result.Message);
        }
    }
}
