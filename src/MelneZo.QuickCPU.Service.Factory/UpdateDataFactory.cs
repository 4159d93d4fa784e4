using System;
using System.Linq;
using Melnezo.Quickcpu.Infrastructure.Model;
using Melnezo.Quickcpu.Infrastructure.Service;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Service.Message;
using Processor.Management.Cpu;
using Processor.Management.Cpu.Service.Message;
using Processor.Management.Graphics;
using Processor.Management.Memory.Service;
using Processor.Management.Model;
using Processor.Management.Power.Model;
using Processor.Management.Power.Service;
using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU.Service.Factory
{
    /// <summary>
    /// Gathers the data sent with an update check; the telemetry fields come encrypted from ApplicationEncodingService.
    /// </summary>
    internal class UpdateDataFactory
    {
        public static SettingProfilePresentStatusType SettingProfilePresentStatusTypeValue { get; set; } = SettingProfilePresentStatusType.NoProfile;

        public ApplicationUpdateRequest CreateApplicationUpdateRequest()
        {
            AppSettingsManager settings = new AppSettingsManager();
            if (!Guid.TryParse(settings.ApplicationInstallId, out Guid installId))
            {
                installId = Guid.NewGuid();
                settings.ApplicationInstallId = installId.ToString();
            }

            ApplicationEncodingService encoding = new ApplicationEncodingService();
            QueryCPUIDResponse cpuId = CpuDataFactory.CpuIdResponseInst;
            CpuPlatformData cpu = cpuId.Success ? cpuId.PlatformData : null;
            CpuVendor vendor = cpu != null ? cpu.Vendor : CpuVendor.Unknown;
            ComponentSupportStatusType support = cpu == null ? ComponentSupportStatusType.Unknown
                : vendor == CpuVendor.Intel ? ComponentSupportStatusType.Supported : ComponentSupportStatusType.NotSupported;
            var device = new ProcessorPowerManager().IsDesktopDevice();
            bool isDesktop = device.Success && device.DeviteType == PowerDeviceType.Desktop;
            GpuService gpuService = new GpuService();
            IHardwareDevice gpu = gpuService.ListOfGpus.FirstOrDefault();
            string gpuData = gpu != null ? encoding.GetEncodedGpuDataForUpdateRequest(gpu.TypeOfHardware, gpu.DeviceName, gpu.Sensors.Count) : Strings.Get(107405951);
            gpuService.CloseResources();
            ulong installedMemory = new SystemMemoryService().GetPhysicallyInstalledSystemMemory();

            return new ApplicationUpdateRequest(
                new Version(new VersionManager().GetApplicationVersionString()),
                installId.ToString(),
                isDesktop ? PlatformType.Desktop : PlatformType.Mobile,
                cpu?.Name,
                isDesktop,
                0,
                Encrypt(cpu?.Name),
                Strings.Get(107374971),
                0,
                Strings.Get(107405951),
                Strings.Get(107374971),
                encoding.GetEncodedOperatingSystemDataForUpdateRequest(),
                gpuData,
                encoding.GetEncodedMemoryDataForUpdateRequest(installedMemory),
                support,
                cpu?.FamilyHex,
                cpu?.ModelHex,
                cpu?.ModelExHex,
                cpu?.SteppingHex,
                vendor,
                encoding.GetEncodedSystemBoardDataForUpdateRequest(),
                encoding.GetEncodedSystemDataForUpdateRequest(),
                encoding.GetEncodedSensorAvgDataForUpdateRequest(settings.ProcessorUtilizationPCoreValueAvg != null),
                encoding.GetEncodedLicenseAvailabilityRequest());
        }

        private static string Encrypt(string text)
        {
            SystemService systemService = new SystemService();
            var encrypted = CryptoService.EncryptData(systemService.GetKeyData(), text ?? string.Empty);
            return encrypted.Success ? systemService.EncodeBase64String(encrypted.Data) : string.Empty;
        }
    }
}
