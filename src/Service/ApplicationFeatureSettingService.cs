/*
 * Reads and writes the memory auto-cleanup settings and the idle state monitor settings through
 * one AppSettingsManager created by the constructor. The get methods build settings model objects
 * from the stored values and return them in a response marked Success. The set methods copy each
 * model property onto the matching stored setting. Every method catches Exception and, instead of
 * throwing, returns Success false with the exception's message and stack trace.
 */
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
        /// <summary>
        /// Shared by all four methods, so a value written by a setter is what the matching getter
        /// reads back through the same manager.
        /// </summary>
        private AppSettingsManager _appSettingsManager;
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
            _appSettingsManager = new AppSettingsManager();
        }

        /// <summary>
        /// Get memory auto cleanup settings
        /// </summary>
        /// <returns></returns>
        public GetMemoryAutoCleanupSettingsResponse GetMemoryAutoCleanupSettings()
        {
            // Success is set only after the model is fully built; any exception skips it and the
            // catch block fills in the error details.
            GetMemoryAutoCleanupSettingsResponse response = new GetMemoryAutoCleanupSettingsResponse();
            try
            {
                bool autoCleanupEnabled = _appSettingsManager.MemoryAutoCleanupEnabled;
                bool autoCleanupWorkingSet = _appSettingsManager.MemoryAutoCleanupWorkingSet;
                bool autoCleanupSystemCache = _appSettingsManager.MemoryAutoCleanupSystemCache;
                bool autoCleanupStandbyList = _appSettingsManager.MemoryAutoCleanupStandbyList;

                // The stored value is an int. Only numbers defined in MemoryAutoCleanupType are
                // used; any other number is read as Undefined instead of being cast to a value
                // outside the enum.
                MemoryAutoCleanupType autoCleanupType = MemoryAutoCleanupType.Undefined;
                if (Enum.IsDefined(typeof(MemoryAutoCleanupType), _appSettingsManager.MemoryAutoCleanupType))
                {
                    autoCleanupType = (MemoryAutoCleanupType)_appSettingsManager.MemoryAutoCleanupType;
                }
                
                // Both limits default to 0 when the stored setting is null.
                int autoCleanupUsageLimit = 0;
                int autoCleanupInterval = 0;

                if (_appSettingsManager.MemoryAutoCleanupAfterUsageCapacityAbove != null)
                {
                    // The nullable value is formatted to text and parsed as Int32. On success the
                    // cast below gives the same number, for example 85 stays 85. If the text does
                    // not parse, TryParse writes 0 to the out variable, so the limit falls back to
                    // 0.
                    if (Int32.TryParse(_appSettingsManager.MemoryAutoCleanupAfterUsageCapacityAbove.ToString(), out autoCleanupUsageLimit))
                    {
                        autoCleanupUsageLimit = (int)_appSettingsManager.MemoryAutoCleanupAfterUsageCapacityAbove;
                    }
                }

                if (_appSettingsManager.MemoryAutoCleanupAfterTimeInterval != null)
                {
                    if (Int32.TryParse(_appSettingsManager.MemoryAutoCleanupAfterTimeInterval.ToString(), out autoCleanupInterval))
                    {
                        autoCleanupInterval = (int)_appSettingsManager.MemoryAutoCleanupAfterTimeInterval;
                    }
                }


                // The constructor takes the interval before the usage limit, the reverse of the
                // order in which they were read above.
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
                // Each model property is copied onto its stored setting one at a time. If an
                // assignment throws, the ones already made stay in place and the response reports
                // failure.
                _appSettingsManager.MemoryAutoCleanupEnabled = settings.MemoryAutoCleanupEnabled;
                _appSettingsManager.MemoryAutoCleanupWorkingSet = settings.MemoryAutoCleanupWorkingSet;
                _appSettingsManager.MemoryAutoCleanupSystemCache = settings.MemoryAutoCleanupSystemCache;
                _appSettingsManager.MemoryAutoCleanupStandbyList = settings.MemoryAutoCleanupStandbyList;
                // The enum is stored as its int value, which the getter validates with
                // Enum.IsDefined when reading it back.
                _appSettingsManager.MemoryAutoCleanupType = (int)settings.AutoCleanupType;
                // Both nullable limits are stored as given, so a null here makes the getter return
                // 0 for that limit.
                _appSettingsManager.MemoryAutoCleanupAfterUsageCapacityAbove = settings.AutoCleanupAfterUsageIsAbove;
                _appSettingsManager.MemoryAutoCleanupAfterTimeInterval = settings.AutoCleanupAfterTimeInterval;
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
                // The four stored values are passed straight to the model with no range or default
                // checks, unlike the memory cleanup getter.
                response.Settings = new IddleStateMonitorSettings(_appSettingsManager.IddleStateMonitorEnanbled
                , _appSettingsManager.IddleStatePowerPlanSwitchInSeconds
                , _appSettingsManager.PowerPlanIdForIddleState
                , _appSettingsManager.LogIddleStateMonitorEvents);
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
                // The model's IddleStateMonitorEnabled and EnableLogging map onto stored settings
                // with different names; these pairings must match the getter's constructor
                // arguments so that a setting read back equals the one written.
                _appSettingsManager.IddleStateMonitorEnanbled = settings.IddleStateMonitorEnabled;
                _appSettingsManager.IddleStatePowerPlanSwitchInSeconds = settings.IddleStatePowerPlanSwitchSeconds;
                _appSettingsManager.PowerPlanIdForIddleState = settings.PowerPlanIdForIddleState;
                _appSettingsManager.LogIddleStateMonitorEvents = settings.EnableLogging;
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
