using System;
using System.Diagnostics;
using MelneZo.CommonTypes;
using MelneZo.QuickCPU.Model.Settings;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Service.Message;

namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// Service class that is responsernsible for managing application feature settings
    /// </summary>
    class ApplicationFeatureSettingService
    {
        #region Inst. Variables
        private AppSettingsManager _appsettingService;
        #endregion

        public ApplicationFeatureSettingService()
        {
            InitializeServices();
        }

        /// <summary>
        /// Creates and initialize new instances
        /// </summary>
        private void InitializeServices()
        {
            _appsettingService = new AppSettingsManager();
        }

        /// <summary>
        /// Get memory auto cleanup settings
        /// </summary>
        /// <returns></returns>
        public GetMemoryAutoCleanupSettingsResponse GetMemoryAutoCleanupSettings()
        {
            GetMemoryAutoCleanupSettingsResponse response = new GetMemoryAutoCleanupSettingsResponse();
            try
            {
                bool autoCleanupEnabled = _appsettingService.MemoryAutoCleanupEnabled;
                bool autoCleanupWorkingSet = _appsettingService.MemoryAutoCleanupWorkingSet;
                bool autoCleanupSystemCache = _appsettingService.MemoryAutoCleanupSystemCache;
                bool autoCleanupStandbyList = _appsettingService.MemoryAutoCleanupStandbyList;

                MemoryAutoCleanupType autoCleanupType = MemoryAutoCleanupType.Undefined;
                if (Enum.IsDefined(typeof(MemoryAutoCleanupType), _appsettingService.MemoryAutoCleanupType))
                {
                    autoCleanupType = (MemoryAutoCleanupType)_appsettingService.MemoryAutoCleanupType;
                }
                
                int autoCleanupUsageLimit = 0;
                int autoCleanupInterval = 0;

                if (_appsettingService.MemoryAutoCleanupAfterUsageCapacityAbove != null)
                {
                    if (Int32.TryParse(_appsettingService.MemoryAutoCleanupAfterUsageCapacityAbove.ToString(), out autoCleanupUsageLimit))
                    {
                        autoCleanupUsageLimit = (int)_appsettingService.MemoryAutoCleanupAfterUsageCapacityAbove;
                    }
                }

                if (_appsettingService.MemoryAutoCleanupAfterTimeInterval != null)
                {
                    if (Int32.TryParse(_appsettingService.MemoryAutoCleanupAfterTimeInterval.ToString(), out autoCleanupInterval))
                    {
                        autoCleanupInterval = (int)_appsettingService.MemoryAutoCleanupAfterTimeInterval;
                    }
                }


                response.MemoryCleanupSettings = new MemoryCleanupSettings(autoCleanupEnabled, autoCleanupWorkingSet, autoCleanupSystemCache
                    , autoCleanupStandbyList,  autoCleanupType, autoCleanupInterval, autoCleanupUsageLimit);
                response.Success = true;
            }
            catch(Exception ex)
            {
                response.Success = false;
                response.Message = ex.Message;
                response.StackTrace = ex.StackTrace;
            }
            return response;
        }

        /// <summary>
        /// Set memory auto cleanup settings
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public CommonTypes.Response SetMemoryAutoCleanupSettings(MemoryCleanupSettings settings)
        {
            CommonTypes.Response response = new CommonTypes.Response();

            try
            {
                _appsettingService.MemoryAutoCleanupEnabled = settings.MemoryAutoCleanupEnabled;
                _appsettingService.MemoryAutoCleanupWorkingSet = settings.MemoryAutoCleanupWorkingSet;
                _appsettingService.MemoryAutoCleanupSystemCache = settings.MemoryAutoCleanupSystemCache;
                _appsettingService.MemoryAutoCleanupStandbyList = settings.MemoryAutoCleanupStandbyList;
                _appsettingService.MemoryAutoCleanupType = (int)settings.AutoCleanupType;
                _appsettingService.MemoryAutoCleanupAfterUsageCapacityAbove = settings.AutoCleanupAfterUsageIsAbove;
                _appsettingService.MemoryAutoCleanupAfterTimeInterval = settings.AutoCleanupAfterTimeInterval;
                response.Success = true;
            }
            catch(Exception ex)
            {
                response.Success = false;
                response.Message = ex.Message;
                response.StackTrace = ex.StackTrace;
            }

            return response;
        }

        /// <summary>
        /// Get application iddle state monitor settings
        /// </summary>
        /// <returns></returns>
        public GetIddleStateMonitorSettingsResponse GetIddleStateMonitorSettings()
        {
            GetIddleStateMonitorSettingsResponse response = new GetIddleStateMonitorSettingsResponse();
            try
            {
                response.Settings = new IddleStateMonitorSettings(_appsettingService.IddleStateMonitorEnanbled
                , _appsettingService.IddleStatePowerPlanSwitchInSeconds
                , _appsettingService.PowerPlanIdForIddleState
                , _appsettingService.LogIddleStateMonitorEvents);
                response.Success = true;
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.Message = ex.Message;
                response.StackTrace = ex.StackTrace;
            }

            return response;
        }

        /// <summary>
        /// Set iddle state monitor settings
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public CommonTypes.Response SetIddleStateMonitorSettings(IddleStateMonitorSettings settings)
        {
            CommonTypes.Response response = new CommonTypes.Response();
            try
            {
                _appsettingService.IddleStateMonitorEnanbled = settings.IddleStateMonitorEnabled;
                _appsettingService.IddleStatePowerPlanSwitchInSeconds = settings.IddleStatePowerPlanSwitchSeconds;
                _appsettingService.PowerPlanIdForIddleState = settings.PowerPlanIdForIddleState;
                _appsettingService.LogIddleStateMonitorEvents = settings.EnableLogging;
                response.Success = true;
            }
            catch(Exception ex)
            {
                response.Success = false;
                response.Message = ex.Message;
                response.StackTrace = ex.StackTrace;
            }

            return response;
        }
    }
}
