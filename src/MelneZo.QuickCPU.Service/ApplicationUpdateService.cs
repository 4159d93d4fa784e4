/*
 * Asks the update manager whether a newer build is available for this installation and returns its
 * answer. Each call sends the application id, the install id and version, the check type, the
 * autostart setting, and a set of hardware, platform, system and license fields built by
 * UpdateDataFactory. The two managers are created once in the constructor and reused by every
 * check. Any failure is returned inside the response rather than thrown.
 */
using System;
using MelneZo.QuickCPU.Service.Factory;
using Melnezo.Quickcpu.Infrastructure.Service;
using Melnezo.Quickcpu.Infrastructure.Service.Message;
using Melnezo.Quickcpu.Infrastructure.Model;

namespace MelneZo.QuickCPU.Service
{
  internal class ApplicationUpdateService
  {
    private AppSettingsManager _appSettingManager;
    private UpdateManager _updateManager;
    /// <summary>
    /// Fixed for the lifetime of the instance and sent as the first argument of every update check.
    /// </summary>
    private readonly Guid _applicationId;

    public ApplicationUpdateService(Guid applicationId)
    {
      _applicationId = applicationId;
      InitializeServices();
    }

    /// <summary>
    /// Инициализация сервисов.
    /// </summary>
    private void InitializeServices()
    {
      _appSettingManager = new AppSettingsManager();
      _updateManager = new UpdateManager();
    }

    public IsUpdateAvailableResponse CheckForUpdate(UpdateCheckType updateCheckType = UpdateCheckType.New)
    {
      // Created before the try so the catch has an object to mark as failed; the caller then gets
      // IsSuccess false and the exception message instead of an exception.
      IsUpdateAvailableResponse result = new IsUpdateAvailableResponse();

      try
      {
        var updateDataFactory = new UpdateDataFactory();
        var applicationUpdateRequest = updateDataFactory.CreateApplicationUpdateRequest();
        // ApplicationInstallId goes through new Guid, so a value that is not a valid GUID string
        // throws here and ends up in the catch. Enum fields are cast to int for the call, and the
        // literal true and the static profile-status value are passed as they are.
        result = _updateManager.IsUpdateAvailable(_applicationId, new Guid(applicationUpdateRequest.ApplicationInstallId), applicationUpdateRequest.ApplicationVersion, updateCheckType, _appSettingManager.StartAppOnSystemStartup,
          (int)applicationUpdateRequest.ProcessorVendor, applicationUpdateRequest.CpuFamily, applicationUpdateRequest.CpuModel, applicationUpdateRequest.CpuModelEx,
          applicationUpdateRequest.CpuStepping, (int)applicationUpdateRequest.PlatformType, applicationUpdateRequest.IsDesktopPlatform, true, applicationUpdateRequest.CpuNameEncrypted,
          (int)UpdateDataFactory.SettingProfilePresentStatusTypeValue, applicationUpdateRequest.OperatingSystemDataEncr, applicationUpdateRequest.GpuDataEncr, applicationUpdateRequest.InstalledMemory,
          (int)applicationUpdateRequest.MicroarchitectureSupportStatus, applicationUpdateRequest.SystemBoardDataEncr, applicationUpdateRequest.SystemDataEncr, applicationUpdateRequest.SensorAvgValueDataDistributionEncr,
                applicationUpdateRequest.LicenseDataEncr);
      }
      catch (Exception ex)
      {
        result.IsSuccess = false;
        result.Message = ex.Message;
      }

      return result;
    }
  }
}
