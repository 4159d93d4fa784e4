using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Service.Message;

namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// Reports the licence service's cached result, if it is intact; it never decides on its own.
    /// </summary>
    internal static class LicenseGuard
    {
        public static bool IsLicenseValid()
        {
            LicenseCheckResponse cached = AppLicenseService.Instance.CachedResult;
            return AppLicenseService.IsLicenseAvailable
                && cached.Success
                && cached.CheckState == LicenseCheckState.Passed
                && IntegrityProvider.IsIntact(cached);
        }
    }
}
