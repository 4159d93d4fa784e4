/*
 * Keeps Intel processor settings in line with requested values: HWP performance requests,
 * energy-performance bias, turbo package power limits, per-core turbo ratios, on/off features and
 * per-domain FIVR values. Most public methods read the current state through
 * ProcessorInformationProvider or an Intel service, compare it with the request and write when
 * they differ; SetHwpSettings and the general-feature method write without comparing. The
 * constructor must run first, because it builds every service and caches the CPUID response. Six
 * per-feature error flags are shared state: once a flag is set, by an exception or for some
 * features by a failed write, that feature's method does nothing for the rest of this instance's
 * life.
 */
using Melnezo.Quickcpu.Infrastructure.Logging;
using MelneZo.QuickCPU.Service.Factory;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Processor.Management;
using Processor.Management.Cpu.Service;
using Processor.Management.Cpu.Service.Message;
using Processor.Management.Cpu.Intel.Service.Message;
using Processor.Management.Cpu.Intel.Service;
using MelneZo.CommonTypes;
using System.Diagnostics;
using Processor.Management.Cpu.Intel.Platform;
using Processor.Management.Model;
using Processor.Management.Model.Settings;
using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// Each instance owns its own services and error flags, so a fresh instance starts with every
    /// feature enabled again. The public methods are meant to be called repeatedly, and each call
    /// re-reads hardware state rather than remembering what it wrote last time.
    /// </summary>
    internal class ApplicationMonitorService
    {
        ProcessorInformationProvider _processorInformationProvider;
        IntelCpuGenericMsrService _intelProcessorService;
        IntelProcessorSettingsService _intelSettingService;
        IntelVoltageService _intelVoltageService;
        IntelHwpService _intelHwpService;
        /// <summary>
        /// Read only by VerboseLog, to decide whether verbose messages are written.
        /// </summary>
        AppSettingsManager _appSettingManager;
        ILogger _logger;
        /// <summary>
        /// The six flags below start false. Each one is set in its feature's catch block, and turbo
        /// ratio and general also set theirs on a failed write. Each is checked at the start of its
        /// method, which turns that feature off until a new instance is created.
        /// </summary>
        bool _intelTplMonitorError;
        bool _intelFivrMonitorError;
        /// <summary>
        /// Set on any failed general-feature write as well as on an exception, so one failing
        /// toggle stops all general-feature writes from the next call on.
        /// </summary>
        bool _intelGeneralMonitorError;
        bool _intelPepMonitorError;
        /// <summary>
        /// Shared by CompareAndSetHwpSettings and SetHwpSettings: an exception in either one stops
        /// both.
        /// </summary>
        bool _intelSpeedShiftMonitorError;
        /// <summary>
        /// Also set when the turbo ratio query or a per-core write fails, not only on exceptions.
        /// </summary>
        bool _intelTurboRatioMonitorError;
        /// <summary>
        /// CPUID result captured once at construction and consulted for HWP, EPP and HDC support.
        /// When its Success is false, the HWP paths treat EPP as unsupported.
        /// </summary>
        QueryCPUIDResponse _cpuIdResponse;

        /// <summary>
        /// Services must exist before InitializeData runs, and every public method assumes both
        /// steps have completed.
        /// </summary>
        public ApplicationMonitorService()
        {
            InitializeServices();
            InitializeData();
        }

        private void InitializeServices()
        {
            _processorInformationProvider = new ProcessorInformationProvider();
            _intelProcessorService = new IntelCpuGenericMsrService();
            _intelSettingService = new IntelProcessorSettingsService();
            _intelVoltageService = new IntelVoltageService();
            _intelHwpService = new IntelHwpService();
            _appSettingManager = new AppSettingsManager();
            _logger = new Logger();
        }

        private void InitializeData()
        {
            // The reference is read once here. If the factory later exposes a different instance,
            // this service keeps using the one it got.
            _cpuIdResponse = CpuDataFactory.CpuIdResponseInst;
        }

        /// <summary>
        /// Writes the requested HWP settings only when they differ from the current reading. Four
        /// branches choose the comparison: EPP is compared only when CPUID succeeded and reports
        /// EPP support. When SaveValidBitsStatus is true, a write also happens if the current
        /// reading has PackageControl or any of the valid bits set, even when all values match.
        /// </summary>
        public void CompareAndSetHwpSettings(IntelSetHwpMsrRequest intelSetHwpMsrRequest)
        {
            try
            {
                // After an exception in either HWP method, this becomes a no-op.
                if (!_intelSpeedShiftMonitorError)
                {
                    // A single reading, taken with argument 0, stands for the current state used
                    // in every comparison below.
                    var getHwpReqResponse = _processorInformationProvider.GetCpuHwrRequestData(0);

                    if (getHwpReqResponse.Success)
                    {
                        if (intelSetHwpMsrRequest.IsValid)
                        {

                            if (!intelSetHwpMsrRequest.SaveValidBitsStatus)
                            {
                                // If CPUID failed or EPP is not available, control falls to the
                                // else branch, which ignores the EPP field entirely.
                                if (_cpuIdResponse.Success && _cpuIdResponse.PlatformCapabilities.HwpEppSupport == BitFieldStatus.Available)
                                {
                                    // Example: current Max 255, Min 1, Desired 0, EPP 128 and
                                    // request Max 255, Min 1, Desired 0, EPP 64; EPP differs, so
                                    // the whole request is written.
                                    if (getHwpReqResponse.MaximumPerformance != intelSetHwpMsrRequest.MaximumPerformance
                                        || getHwpReqResponse.MinimumPerformance != intelSetHwpMsrRequest.MinimumPerformance
                                        || getHwpReqResponse.DesiredPerformance != intelSetHwpMsrRequest.DesiredPerformance
                                        || getHwpReqResponse.EnergyPerformancePreference != intelSetHwpMsrRequest.EnergyPerformancePreference)
                                    {
                                        // The whole request goes to the HWP service, not just the
                                        // fields that differ. A failed write is logged but does
                                        // not set the error flag, so the next call compares again
                                        // and retries.
                                        var intelSetHwpDataResponse = _intelHwpService.SetHwpSettings(intelSetHwpMsrRequest);

                                        if (!intelSetHwpDataResponse.Success)
                                        {
                                            _logger.Error(intelSetHwpDataResponse.Message, intelSetHwpDataResponse.StackTrace);
                                        }
                                    }
                                }

                                else
                                {
                                    // Without EPP support a request that differs only in EPP
                                    // causes no write, so that difference persists silently.
                                    if (getHwpReqResponse.MaximumPerformance != intelSetHwpMsrRequest.MaximumPerformance
                                        || getHwpReqResponse.MinimumPerformance != intelSetHwpMsrRequest.MinimumPerformance
                                        || getHwpReqResponse.DesiredPerformance != intelSetHwpMsrRequest.DesiredPerformance)
                                    {
                                        var intelSetHwpDataResponse = _intelHwpService.SetHwpSettings(intelSetHwpMsrRequest);

                                        if (!intelSetHwpDataResponse.Success)
                                        {
                                            _logger.Error(intelSetHwpDataResponse.Message, intelSetHwpDataResponse.StackTrace);
                                        }
                                    }

                                }
                            }

                            else
                            {
                                if (_cpuIdResponse.Success && _cpuIdResponse.PlatformCapabilities.HwpEppSupport == BitFieldStatus.Available)
                                {
                                    // Same as the EPP comparison, plus a write whenever the
                                    // current reading has PackageControl, EppValid, DesiderValid,
                                    // MaximumValid or MinimumValid set. Example: all four values
                                    // match but EppValid is true, so the request is written
                                    // anyway.
                                    if (getHwpReqResponse.MaximumPerformance != intelSetHwpMsrRequest.MaximumPerformance
                                        || getHwpReqResponse.MinimumPerformance != intelSetHwpMsrRequest.MinimumPerformance
                                        || getHwpReqResponse.DesiredPerformance != intelSetHwpMsrRequest.DesiredPerformance
                                        || getHwpReqResponse.EnergyPerformancePreference != intelSetHwpMsrRequest.EnergyPerformancePreference
                                        || getHwpReqResponse.PackageControl || getHwpReqResponse.EppValid || getHwpReqResponse.DesiderValid || getHwpReqResponse.MaximumValid || getHwpReqResponse.MinimumValid)
                                    {
                                        var intelSetHwpDataResponse = _intelHwpService.SetHwpSettings(intelSetHwpMsrRequest);

                                        if (!intelSetHwpDataResponse.Success)
                                        {
                                            _logger.Error(intelSetHwpDataResponse.Message, intelSetHwpDataResponse.StackTrace);
                                        }
                                    }
                                }

                                else
                                {
                                    // Non-EPP variant of the valid-bits check: EPP is not
                                    // compared, but any set valid bit or PackageControl still
                                    // forces a write.
                                    if (getHwpReqResponse.MaximumPerformance != intelSetHwpMsrRequest.MaximumPerformance
                                        || getHwpReqResponse.MinimumPerformance != intelSetHwpMsrRequest.MinimumPerformance
                                        || getHwpReqResponse.DesiredPerformance != intelSetHwpMsrRequest.DesiredPerformance
                                        || getHwpReqResponse.PackageControl || getHwpReqResponse.EppValid || getHwpReqResponse.DesiderValid || getHwpReqResponse.MaximumValid || getHwpReqResponse.MinimumValid)
                                    {
                                        var intelSetHwpDataResponse = _intelHwpService.SetHwpSettings(intelSetHwpMsrRequest);

                                        if (!intelSetHwpDataResponse.Success)
                                        {
                                            _logger.Error(intelSetHwpDataResponse.Message, intelSetHwpDataResponse.StackTrace);
                                        }
                                    }
                                }
                            }

                        }

                        else
                        {
                            // An invalid request writes nothing and logs an error. The flag is not
                            // set, so every call with an invalid request logs again.
                            _logger.Error(Strings.Get(107350933));
                        }
                    }

                    else
                    {
                        // A failed HWP read triggers an attempt to enable HWP. A true result
                        // (already enabled, newly enabled, or CPUID unavailable) only produces a
                        // verbose message. Nothing is written in this call either way; the next
                        // call reads again.
                        if (!EnableHwpAndContinueMonitoring())
                        {
                            _logger.Error(Strings.Get(107350848), getHwpReqResponse.Message, getHwpReqResponse.StackTrace);
                        }
                        else
                        {
                            VerboseLog(string.Format(Strings.Get(107350795), getHwpReqResponse.Message));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //only log once an error each time application is ran
                _intelSpeedShiftMonitorError = true;
                // The flag set above also stops SetHwpSettings, because both methods check it.
                _logger.Error(Strings.Get(107350190), ex);
            }
        }

        /// <summary>
        /// Same guards and fallbacks as CompareAndSetHwpSettings, but once the read succeeds and
        /// the request is valid, the request is written without comparing it to the current values.
        /// The values from the read are not used; only its Success decides between writing and
        /// trying to enable HWP.
        /// </summary>
        public void SetHwpSettings(IntelSetHwpMsrRequest intelSetHwpMsrRequest)
        {
            try
            {
                if (!_intelSpeedShiftMonitorError)
                {
                    var getHwpReqResponse = _processorInformationProvider.GetCpuHwrRequestData(0);

                    if (getHwpReqResponse.Success)
                    {
                        if (intelSetHwpMsrRequest.IsValid)
                        {
                            if (!intelSetHwpMsrRequest.SaveValidBitsStatus)
                            {
                                // Both the SaveValidBitsStatus choice and the EPP capability check
                                // lead to the same service call with the same request, so every
                                // valid request reaches SetHwpSettings on the HWP service.
                                if (_cpuIdResponse.Success && _cpuIdResponse.PlatformCapabilities.HwpEppSupport == BitFieldStatus.Available)
                                {
                                    var intelSetHwpDataResponse = _intelHwpService.SetHwpSettings(intelSetHwpMsrRequest);

                                    if (!intelSetHwpDataResponse.Success)
                                    {
                                        // A failed write is logged and the flag stays clear, so
                                        // the next call writes again.
                                        _logger.Error(intelSetHwpDataResponse.Message, intelSetHwpDataResponse.StackTrace);
                                    }
                                }
                                else
                                {
                                    var intelSetHwpDataResponse = _intelHwpService.SetHwpSettings(intelSetHwpMsrRequest);

                                    if (!intelSetHwpDataResponse.Success)
                                    {
                                        _logger.Error(intelSetHwpDataResponse.Message, intelSetHwpDataResponse.StackTrace);
                                    }

                                }
                            }

                            else
                            {
                                if (_cpuIdResponse.Success && _cpuIdResponse.PlatformCapabilities.HwpEppSupport == BitFieldStatus.Available)
                                {
                                    var intelSetHwpDataResponse = _intelHwpService.SetHwpSettings(intelSetHwpMsrRequest);

                                    if (!intelSetHwpDataResponse.Success)
                                    {
                                        _logger.Error(intelSetHwpDataResponse.Message, intelSetHwpDataResponse.StackTrace);
                                    }
                                }

                                else
                                {
                                    var intelSetHwpDataResponse = _intelHwpService.SetHwpSettings(intelSetHwpMsrRequest);

                                    if (!intelSetHwpDataResponse.Success)
                                    {
                                        _logger.Error(intelSetHwpDataResponse.Message, intelSetHwpDataResponse.StackTrace);
                                    }
                                }
                            }

                        }

                        else
                        {
                            _logger.Error(Strings.Get(107350933));
                        }
                    }

                    else
                    {
                        // Same recovery as in CompareAndSetHwpSettings: a failed read leads to an
                        // HWP enable attempt rather than a write.
                        if (!EnableHwpAndContinueMonitoring())
                        {
                            _logger.Error(Strings.Get(107350848), getHwpReqResponse.Message, getHwpReqResponse.StackTrace);
                        }
                        else
                        {
                            VerboseLog(string.Format(Strings.Get(107350795), getHwpReqResponse.Message));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //only log once an error each time application is ran
                _intelSpeedShiftMonitorError = true;
                _logger.Error(Strings.Get(107350190), ex);
            }
        }

        /// <summary>
        /// Returns whether HWP monitoring may continue. CPUID failed gives true. HWP already
        /// enabled gives true. HWP not enabled but available gives the success of EnableHwp. HWP
        /// not enabled and not available gives false. Any exception gives false. Callers log an
        /// error on false and only a verbose message on true.
        /// </summary>
        private bool EnableHwpAndContinueMonitoring()
        {
            try
            {
                if (_cpuIdResponse.Success)
                {
                    // The CPUID support status is passed in so the HWP service can judge the
                    // enabled state against it.
                    if (!_intelHwpService.IsHwpEnabled(_cpuIdResponse.PlatformCapabilities.HwpSupport))
                    {
                        if (_cpuIdResponse.PlatformCapabilities.HwpSupport == BitFieldStatus.Available)
                        {
                            var enableHwpResponse = _intelHwpService.EnableHwp();

                            if (enableHwpResponse.Success)
                            {
                                return true;
                            }

                            else
                            {
                                return false;
                            }
                        }

                        else
                        {
                            // HWP is off and CPUID does not report support, so there is nothing to
                            // enable.
                            return false;
                        }

                    }

                    // HWP is already enabled, so the failed read is not blamed on HWP being off.
                    return true;
                }

                // Without a CPUID result, support cannot be checked; this counts as continuing
                // rather than as an error.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Applies the requested energy-performance bias to all logical processors when it differs
        /// from core 0's current value. It does nothing when monitoring is disabled, when the error
        /// flag is set, or when numberOfLogicalProcessors is zero or negative.
        /// </summary>
        public void MonitorIntelPepSettings(IntelSetPepMsrRequest intelSetPepMsrRequest, bool isPepMonitorEnabled, int numberOfLogicalProcessors)
        {
            try
            {
                //check pep
                if (isPepMonitorEnabled &&
                    !_intelPepMonitorError && numberOfLogicalProcessors > 0)
                {
                    // Only core 0 is read. Other threads are assumed to match it, so a thread that
                    // drifted while core 0 still matches is not corrected.
                    var currentPepData = _processorInformationProvider.GetCpuPerformanceEnergyBiasForCore(0);

                    // An invalid request or a failed read is skipped without any log. Example:
                    // core 0 reports 6 and the request holds 0, so the write below runs.
                    if (currentPepData.Success && intelSetPepMsrRequest.IsValid && currentPepData.CurrentValue != intelSetPepMsrRequest.PepValue)
                    {
                        // Writes the value to numberOfLogicalProcessors threads. Example: with 8
                        // it covers 8 threads, whatever the current values on threads other than
                        // core 0.
                        var setPepResponse = _processorInformationProvider.SetCpuPerformanceEnergyBiasForAllThreads(intelSetPepMsrRequest.PepValue, numberOfLogicalProcessors);

                        if (!setPepResponse.Success)
                        {
                            // A failed write is logged but the flag stays clear, so the next call
                            // reads and retries.
                            _logger.Error(Strings.Get(107350165), setPepResponse.Message, setPepResponse.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107350080), ex);
                // Only exceptions disable the bias monitor; failed reads and writes do not.
                _intelPepMonitorError = true;
            }
        }

        /// <summary>
        /// Writes the requested turbo package power limits when the current limits are unlocked and
        /// differ from the request. A null request throws into the catch, which logs and sets the
        /// flag, so a null request turns the TPL monitor off after one error.
        /// </summary>
        public void MonitorIntelTplSettings(IntelSetTplMsrRequest intelSetTplMsrRequest)
        {
            try
            {
                if (!_intelTplMonitorError && intelSetTplMsrRequest != null)
                {
                    // The current power-limit state is read once per call, and that single reading
                    // feeds both the lock check and the comparison.
                    var tplResponse = _processorInformationProvider.GetCpuTurboBoostPackagePowerLimit();

                    if (tplResponse.Success)
                    {
                        // A locked power limit is skipped without any log, and the flag stays
                        // clear, so each later call reads again.
                        if (!tplResponse.PackagePowerLimitLocked)
                        {
                            // CompareIfTplReqResponseAreEqual also compares the locked field. The
                            // reading here is known to be unlocked, so a request with
                            // PackagePowerLimitLocked set never compares equal and is written on
                            // every call.
                            if (!CompareIfTplReqResponseAreEqual(intelSetTplMsrRequest, tplResponse))
                            {
                                var setTplResponse = _processorInformationProvider.SetCpuTurboBoostPackagePowerLimit(intelSetTplMsrRequest);

                                if (!setTplResponse.Success)
                                {
                                    // A failed write is logged, but only exceptions set the TPL
                                    // flag, so the write is retried next call.
                                    _logger.Error(Strings.Get(107350023), setTplResponse.Message, setTplResponse.StackTrace);
                                }
                            }
                        }
                    }
                }

                else if (!_intelTplMonitorError)
                {
                    // Reached only for a null request while the flag is clear. Once the flag is
                    // set, the guard above stops both the work and this throw, so the error is
                    // logged once.
                    throw new Exception(Strings.Get(107350514));
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107350485), ex);
                _intelTplMonitorError = true;
            }
        }

        /// <summary>
        /// Returns true only when both objects are non-null and all nine fields match. A null
        /// argument or an exception returns false, which the caller treats as "different" and
        /// answers with a write.
        /// </summary>
        public bool CompareIfTplReqResponseAreEqual(IntelSetTplMsrRequest tplRequest, GetTurboBoostPackagePowerLimitResponse tplResponse)
        {
            try
            {
                if (tplRequest != null && tplResponse != null)
                {
                    // Fields are compared with ==, so floating-point fields, if any, must match
                    // exactly. Example: request long limit 65 and response long limit 65.0 with
                    // every other field equal gives true, and no write follows.
                    if (tplRequest.ClampLimitLongEnabled == tplResponse.ClampLimitLongEnabled &&
                        tplRequest.ClampLimitShortEnabled == tplResponse.ClampLimitShortEnabled &&
                        tplRequest.PackagePowerLimitLong == tplResponse.PackagePowerLimitLong &&
                        tplRequest.PackagePowerLimitShort == tplResponse.PackagePowerLimitShort &&
                        tplRequest.PackagePowerLimitLocked == tplResponse.PackagePowerLimitLocked &&
                        tplRequest.PowerLimitLongEnabled == tplResponse.PowerLimitLongEnabled &&
                        tplRequest.PowerLimitShortEnabled == tplResponse.PowerLimitShortEnabled &&
                        tplRequest.TimeWindowForPowerLimitLong == tplResponse.TimeWindowForPowerLimitLong &&
                        tplRequest.TimeWindowForPowerLimitShort == tplResponse.TimeWindowForPowerLimitShort)
                    {
                        return true;
                    }

                    return false;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes per-core turbo ratios whose active requested value differs from the current one.
        /// A failed query or write sets the flag, as does an exception. With monitoring enabled, a
        /// null or invalid request, or a null settings list, throws and ends in the catch.
        /// </summary>
        public void MonitorIntelTurboRatiosSettings(IntelSetTurboRatioMsrRequest intelSetTurboRatioMsrRequest, bool isTurboRatiosMonitorEnabled)
        {
            try
            {
                //get turbos
                if (isTurboRatiosMonitorEnabled &&
                    !_intelTurboRatioMonitorError)
                {
                    //get turbo ratios
                    if (intelSetTurboRatioMsrRequest != null
                        && intelSetTurboRatioMsrRequest.IsValid
                        && intelSetTurboRatioMsrRequest.TurboRatioSettings != null)
                    {
                        // Current turbo ratios come from the settings service, while writes go
                        // through the generic MSR service below.
                        var turboRatioResponse = _intelSettingService.QueryTurboRatiosSubdomainSettings();

                        if (turboRatioResponse.Success)
                        {
                            // An empty or null current list means nothing is compared or written,
                            // and nothing is logged.
                            if (turboRatioResponse.Settings != null && turboRatioResponse.Settings.Count > 0)
                            {
                                // Keeps each active requested setting whose Identifier matches a
                                // current setting with a different Value. Example: requested {A,
                                // NowValue 45, active} against current {A, 43} is kept; {B, 40,
                                // inactive} is dropped whatever its current value; a requested
                                // identifier with no current match is dropped.
                                var diffSettings = intelSetTurboRatioMsrRequest.TurboRatioSettings.Where(s => turboRatioResponse.Settings.Any(cs =>
                                    s.Identifier == cs.Identifier && cs.Value != s.NowValue && s.IsActive))
                                    .ToList();

                                if (diffSettings != null && diffSettings.Count > 0)
                                {
                                    foreach (var d in diffSettings)
                                    {
                                        // NowValue is cast to int and written for the core or slot
                                        // given by Index. Each differing setting is written
                                        // separately, in list order.
                                        var turboRatioResponseCore = _intelProcessorService.SetTurboBoosRatioForCore((int)d.NowValue.Value, d.Index);

                                        if (!turboRatioResponseCore.Success)
                                        {
                                            _logger.Error(Strings.Get(107350428), turboRatioResponseCore.Message, turboRatioResponseCore.StackTrace);
                                            // The flag is set, but the loop carries on, so the
                                            // remaining settings in this call are still attempted;
                                            // only later calls are skipped.
                                            _intelTurboRatioMonitorError = true;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            _logger.Error(Strings.Get(107350307), turboRatioResponse.Message, turboRatioResponse.StackTrace);
                            // A failed query disables turbo ratio monitoring for this instance,
                            // unlike the bias and TPL monitors.
                            _intelTurboRatioMonitorError = true;
                        }
                    }
                    else
                    {
                        throw new Exception(Strings.Get(107349754));
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107349717), ex);
                // Any exception, including the throw for a missing request, disables turbo ratio
                // monitoring for this instance.
                _intelTurboRatioMonitorError = true;
            }
        }

        /// <summary>
        /// For each feature whose Monitor flag is set, writes the requested state without reading
        /// the current one first, in this order: turbo, enhanced SpeedStep, C1E, HDC, bidirectional
        /// PROCHOT. A failed write logs and sets the flag but does not stop the writes that follow
        /// in the same call.
        /// </summary>
        public void MonitorIntelGeneralMsrSettings(IntelSetGeneralMsrRequest intelSetGeneralMsrRequest, IntelPlatformCapabilities intelPlatformCapabilities, bool isGeneralMonitorEnabled)
        {
            try
            {
                if (isGeneralMonitorEnabled &&
                    !_intelGeneralMonitorError && intelSetGeneralMsrRequest != null)
                {
                    // The write is issued on every call while MonitorTurboBoost is true, even when
                    // the state already matches.
                    if (intelSetGeneralMsrRequest.MonitorTurboBoost)
                    {
                        var setTurboModeResponse = _processorInformationProvider.SetCpuTurboModeStatus(intelSetGeneralMsrRequest.TurboBoost);

                        if (!setTurboModeResponse.Success)
                        {
                            _logger.Error(Strings.Get(107349652), setTurboModeResponse.Message, setTurboModeResponse.StackTrace);
                            _intelGeneralMonitorError = true;
                        }
                    }

                    if (intelSetGeneralMsrRequest.MonitorEnhancedSpeedStep)
                    {
                        var setEnhancedSpeedStepResponse = _processorInformationProvider.SetCpuEnhancedSpeedStepStatus(intelSetGeneralMsrRequest.EnhancedSpeedStep);

                        if (!setEnhancedSpeedStepResponse.Success)
                        {
                            _logger.Error(Strings.Get(107349571), setEnhancedSpeedStepResponse.Message, setEnhancedSpeedStepResponse.StackTrace);
                            _intelGeneralMonitorError = true;
                        }
                    }

                    if (intelSetGeneralMsrRequest.MonitorC1E)
                    {
                        var setC1EResponse = _processorInformationProvider.SetCpuC1EStatus(intelSetGeneralMsrRequest.C1E);

                        if (!setC1EResponse.Success)
                        {
                            _logger.Error(Strings.Get(107349514), setC1EResponse.Message, setC1EResponse.StackTrace);
                            _intelGeneralMonitorError = true;
                        }
                    }

                    // HDC is written only when the cached CPUID capabilities report it available;
                    // otherwise the request's Hdc value is ignored without a log.
                    if (_cpuIdResponse.PlatformCapabilities.HdcSupport == BitFieldStatus.Available &&
                        intelSetGeneralMsrRequest.MonitorHdc)
                    {
                        var setHdcResponse = _processorInformationProvider.SetCpuHdcStatus(intelSetGeneralMsrRequest.Hdc);

                        if (!setHdcResponse.Success)
                        {
                            _logger.Error(Strings.Get(107350009), setHdcResponse.Message, setHdcResponse.StackTrace);
                            _intelGeneralMonitorError = true;
                        }
                    }

                    // The PROCHOT check uses the capabilities passed in by the caller, not the
                    // cached CPUID response used for HDC.
                    if (intelPlatformCapabilities.BiDirectionalProcHotSupported() &&
                        intelSetGeneralMsrRequest.MonitorBdProcHot)
                    {
                        var setBiDirectionalProcHotEnabledResponse = _processorInformationProvider.SetCpuBDProcHotStatus(intelSetGeneralMsrRequest.BdProcHot);

                        if (!setBiDirectionalProcHotEnabledResponse.Success)
                        {
                            _logger.Error(Strings.Get(107349928), setBiDirectionalProcHotEnabledResponse.Message, setBiDirectionalProcHotEnabledResponse.StackTrace);
                            _intelGeneralMonitorError = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107349911), ex);
                // An exception from any single toggle also skips all toggles after it in this
                // call.
                _intelGeneralMonitorError = true;
            }
        }

        /// <summary>
        /// Passes FIVR values that differ from the current ones to SaveAppSettingFivrValue, domain
        /// by domain: CPU core, cache, sliced GPU, unsliced GPU, then system agent. Each domain is
        /// read separately; a failed read skips only that domain. Nothing happens when FIVR control
        /// is unsupported, the read-only lock is set, or the request is null.
        /// </summary>
        public void InitializeFivrProfileSettings(IntelSetFivrMsrRequest intelSetFivrMsrRequest)
        {
            try
            {
                if (!_intelFivrMonitorError)
                {
                    // The lock is queried before the support check, so it is read even on hardware
                    // without FIVR control.
                    var isFivrUnlocked = !_intelVoltageService.IsFivrReadOnlyLockSet();

                    if (_intelVoltageService.IsFivrControlSupported()
                        && isFivrUnlocked)
                    {
                        // A null request is skipped quietly here, unlike the TPL and turbo ratio
                        // monitors, which throw.
                        if (intelSetFivrMsrRequest != null)
                        {
                            #region voltage sub domain
                            /*
                             *  volatage domain = cpu core
                             */
                            var fivrPlaneSettings = _intelVoltageService.GetAllFivrDataForDomain(VoltageDomain.CpuCore);

                            //cpu core subdomain
                            if (fivrPlaneSettings.Success)
                            {
                                //fivr cpu core voltage mode is static

                                if (HasValueChanged(intelSetFivrMsrRequest.FivrCpuCoreVoltageModeIsStatic, (uint)fivrPlaneSettings.VoltageModeType != 0))
                                {
                                    // The current mode counts as static when VoltageModeType is
                                    // non-zero. The saved value is 0.0f only when the request is
                                    // explicitly false, otherwise 1.0f. Example: request false,
                                    // current type 1 gives "changed", and 0.0f is saved.
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.CpuCore, SettingType.FivrCpuCoreVoltageModeIsStatic,
                                        intelSetFivrMsrRequest.FivrCpuCoreVoltageModeIsStatic.HasValue && !intelSetFivrMsrRequest.FivrCpuCoreVoltageModeIsStatic.Value ? 0.0f : 1.0f));
                                }

                                //fivr cpu core voltage

                                if (HasValueChanged(intelSetFivrMsrRequest.FivrCpuCoreVoltage, fivrPlaneSettings.Voltage))
                                {
                                    // A failed save only reaches the verbose log and never sets
                                    // the FIVR flag, so it is retried on the next call.
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.CpuCore, SettingType.FivrCpuCoreVoltage, intelSetFivrMsrRequest.FivrCpuCoreVoltage));
                                }

                                //fivr cpu core voltage offset

                                if (HasValueChanged(intelSetFivrMsrRequest.FivrCpuCoreVoltageOffset, fivrPlaneSettings.VoltageOffset))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.CpuCore, SettingType.FivrCpuCoreVoltageOffset, intelSetFivrMsrRequest.FivrCpuCoreVoltageOffset));
                                }

                                //fivr cpu core icc max

                                if (HasValueChanged(intelSetFivrMsrRequest.FivrCpuCoreIccMax, fivrPlaneSettings.IccMax))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.CpuCore, SettingType.FivrCpuCoreIccMax, intelSetFivrMsrRequest.FivrCpuCoreIccMax));
                                }

                                //fivr cpu core ratio

                                if (HasValueChanged(intelSetFivrMsrRequest.FivrCpuCoreRatio, fivrPlaneSettings.Ratio))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.CpuCore, SettingType.FivrCpuCoreRatio, intelSetFivrMsrRequest.FivrCpuCoreRatio));
                                }

                                //fivr cpu core avx2 ratio offset

                                if (HasValueChanged(intelSetFivrMsrRequest.FivrAvx2RatioOffset, fivrPlaneSettings.Avx2RatioOffset))
                                {
                                    // This branch runs only when the offset has a value, so the
                                    // conditional always passes that value on.
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.CpuCore, SettingType.FivrCpuCoreAvx2RatioOffset,
                                        intelSetFivrMsrRequest.FivrAvx2RatioOffset.HasValue ? intelSetFivrMsrRequest.FivrAvx2RatioOffset : null));
                                }

                                //fivr cpu core avx512 ratio offset

                                if (HasValueChanged(intelSetFivrMsrRequest.FivrAvx512RatioOffset, fivrPlaneSettings.Avx512RatioOffset))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.CpuCore, SettingType.FivrCpuCoreAvx512RatioOffset,
                                        intelSetFivrMsrRequest.FivrAvx512RatioOffset.HasValue ? intelSetFivrMsrRequest.FivrAvx512RatioOffset : null));
                                }

                                //fivr cpu core avx2 voltage guardband scale factor

                                if (HasValueChanged(intelSetFivrMsrRequest.FivrAvx2VoltageGuardbandScaleFactor, fivrPlaneSettings.Avx2VoltageGBScaleFactor))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.CpuCore, SettingType.FivrCpuCoreAvx2VoltageGBScaleFactor, intelSetFivrMsrRequest.FivrAvx2VoltageGuardbandScaleFactor));
                                }

                                //fivr cpu core avx512 voltage guardband scale factor

                                if (HasValueChanged(intelSetFivrMsrRequest.FivrAvx512VoltageGuardbandScaleFactor, fivrPlaneSettings.Avx512VoltageGBScaleFactor))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.CpuCore, SettingType.FivrCpuCoreAvx512VoltageGBScaleFactor, intelSetFivrMsrRequest.FivrAvx512VoltageGuardbandScaleFactor));
                                }


                                //fivr cpu core ring downbin
                                if (HasValueChanged(intelSetFivrMsrRequest.RingDownbinState, fivrPlaneSettings.RingDownbin))
                                {
                                    // The enum state is passed as a nullable int; the null arm is
                                    // not reached here because HasValueChanged returned true.
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.CpuCore, SettingType.FivrCpuCoreRingDownbinState,
                                        intelSetFivrMsrRequest.RingDownbinState.HasValue ? (int?)intelSetFivrMsrRequest.RingDownbinState.Value : null));
                                }

                                //fivr cpu core thermal turbo
                                if (HasValueChanged(intelSetFivrMsrRequest.ThermalTurboState, fivrPlaneSettings.ThermalTurbo))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.CpuCore, SettingType.FivrCpuCoreThermalTurbo,
                                        intelSetFivrMsrRequest.ThermalTurboState.HasValue ? (int?)intelSetFivrMsrRequest.ThermalTurboState.Value : null));
                                }

                                //fivr cpu core negative idt
                                if (HasValueChanged(intelSetFivrMsrRequest.NegativeIdtState, fivrPlaneSettings.NegativeIdt))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.CpuCore, SettingType.FivrCpuCoreNegativeIdt,
                                        intelSetFivrMsrRequest.NegativeIdtState.HasValue ? (int?)intelSetFivrMsrRequest.NegativeIdtState.Value : null));
                                }

                            }

                            //cpu cache subdomain

                            fivrPlaneSettings = _intelVoltageService.GetAllFivrDataForDomain(VoltageDomain.Cache);

                            // The cache domain reuses the CPU-core setting types, told apart only
                            // by the VoltageDomain argument. It adds two E-core fields that no
                            // other domain has.
                            if (fivrPlaneSettings.Success)
                            {
                                //fivr cpu cache voltage mode is static

                                if (HasValueChanged(intelSetFivrMsrRequest.FivrCpuCacheVoltageModeIsStatic, (uint)fivrPlaneSettings.VoltageModeType != 0))
                                {
                                    // Same static-mode mapping as the core domain: non-zero type
                                    // counts as static, and only an explicit false saves 0.0f.
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.Cache, SettingType.FivrCpuCoreVoltageModeIsStatic,
                                        intelSetFivrMsrRequest.FivrCpuCacheVoltageModeIsStatic.HasValue && !intelSetFivrMsrRequest.FivrCpuCacheVoltageModeIsStatic.Value ? 0.0f : 1.0f));
                                }

                                //fivr cpu cache voltage

                                if (HasValueChanged(intelSetFivrMsrRequest.FivrCpuCacheVoltage, fivrPlaneSettings.Voltage))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.Cache, SettingType.FivrCpuCoreVoltage, intelSetFivrMsrRequest.FivrCpuCacheVoltage));
                                }

                                //fivr cpu cache voltage offset

                                if (HasValueChanged(intelSetFivrMsrRequest.FivrCpuCacheVoltageOffset, fivrPlaneSettings.VoltageOffset))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.Cache, SettingType.FivrCpuCoreVoltageOffset, intelSetFivrMsrRequest.FivrCpuCacheVoltageOffset));
                                }

                                // fivr cpu cache icc max
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrCpuCacheIccMax, fivrPlaneSettings.IccMax))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.Cache, SettingType.FivrCpuCoreIccMax, intelSetFivrMsrRequest.FivrCpuCacheIccMax));
                                }

                                //fivr cpu cache ratio
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrCpuCacheRatio, fivrPlaneSettings.Ratio))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.Cache, SettingType.FivrCpuCoreRatio, intelSetFivrMsrRequest.FivrCpuCacheRatio));
                                }

                                //fivr cpu cache e-core voltage
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrCpuEcoresCacheVoltage, fivrPlaneSettings.VoltageEcores))
                                {
                                    // The E-core values are compared against the E-core fields of
                                    // the cache reading, not its main Voltage and VoltageOffset.
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.Cache, SettingType.FivrCpuEcoresCacheVoltage, intelSetFivrMsrRequest.FivrCpuEcoresCacheVoltage));
                                }

                                // fivr cpu cache voltage offset e-core
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrCpuEcoresCacheVoltageOffset, fivrPlaneSettings.VoltageOffsetEcores))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.Cache, SettingType.FivrCpuEcoresCacheVoltageOffset, intelSetFivrMsrRequest.FivrCpuEcoresCacheVoltageOffset));
                                }
                            }

                            //gpu sliced subdomain

                            fivrPlaneSettings = _intelVoltageService.GetAllFivrDataForDomain(VoltageDomain.SlicedGpu);

                            // Sliced GPU covers mode, voltage, offset, IccMax and ratio only; the
                            // AVX and state fields are core-only.
                            if (fivrPlaneSettings.Success)
                            {
                                //fivr graphic slice voltage mode is static
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrGraphicSliceVoltageModeIsStatic, (uint)fivrPlaneSettings.VoltageModeType != 0))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.SlicedGpu, SettingType.FivrCpuCoreVoltageModeIsStatic,
                                        intelSetFivrMsrRequest.FivrGraphicSliceVoltageModeIsStatic.HasValue && !intelSetFivrMsrRequest.FivrGraphicSliceVoltageModeIsStatic.Value ? 0.0f : 1.0f));
                                }

                                //fivr graphic slice voltage
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrGraphicSliceVoltage, fivrPlaneSettings.Voltage))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.SlicedGpu, SettingType.FivrCpuCoreVoltage, intelSetFivrMsrRequest.FivrGraphicSliceVoltage));
                                }

                                //fivr graphic slice voltage offset
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrGraphicSliceVoltageOffset, fivrPlaneSettings.VoltageOffset))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.SlicedGpu, SettingType.FivrCpuCoreVoltageOffset, intelSetFivrMsrRequest.FivrGraphicSliceVoltageOffset));
                                }

                                //fivr graphic slice icc max
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrGraphicSliceIccMax, fivrPlaneSettings.IccMax))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.SlicedGpu, SettingType.FivrCpuCoreIccMax, intelSetFivrMsrRequest.FivrGraphicSliceIccMax));
                                }

                                //fivr graphic slice ratio
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrGraphicSliceRatio, fivrPlaneSettings.Ratio))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.SlicedGpu, SettingType.FivrCpuCoreRatio, intelSetFivrMsrRequest.FivrGraphicSliceRatio));
                                }
                            }

                            //gpu unsliced subdomain

                            fivrPlaneSettings = _intelVoltageService.GetAllFivrDataForDomain(VoltageDomain.UnSlicedGpu);

                            // The unsliced GPU domain takes the same five settings as the sliced
                            // GPU, read and saved under its own domain.
                            if (fivrPlaneSettings.Success)
                            {
                                //fivr graphic unslice voltage mode is static
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrGraphicUnsliceVoltageModeIsStatic, (uint)fivrPlaneSettings.VoltageModeType != 0))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.UnSlicedGpu, SettingType.FivrCpuCoreVoltageModeIsStatic,
                                        intelSetFivrMsrRequest.FivrGraphicUnsliceVoltageModeIsStatic.HasValue && !intelSetFivrMsrRequest.FivrGraphicUnsliceVoltageModeIsStatic.Value ? 0.0f : 1.0f));
                                }

                                //fivr graphic unslice voltage
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrGraphicUnsliceVoltage, fivrPlaneSettings.Voltage))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.UnSlicedGpu, SettingType.FivrCpuCoreVoltage, intelSetFivrMsrRequest.FivrGraphicUnsliceVoltage));
                                }
                                //fivr graphic unslice voltage offset
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrGraphicUnsliceVoltageOffset, fivrPlaneSettings.VoltageOffset))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.UnSlicedGpu, SettingType.FivrCpuCoreVoltageOffset, intelSetFivrMsrRequest.FivrGraphicUnsliceVoltageOffset));
                                }
                                //fivr graphic unslice icc max
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrGraphicUnsliceIccMax, fivrPlaneSettings.IccMax))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.UnSlicedGpu, SettingType.FivrCpuCoreIccMax, intelSetFivrMsrRequest.FivrGraphicUnsliceIccMax));
                                }
                                //fivr graphic unslice ratio
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrGraphicUnsliceRatio, fivrPlaneSettings.Ratio))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.UnSlicedGpu, SettingType.FivrCpuCoreRatio, intelSetFivrMsrRequest.FivrGraphicUnsliceRatio));
                                }
                            }

                            //cpu system agent subdomain

                            fivrPlaneSettings = _intelVoltageService.GetAllFivrDataForDomain(VoltageDomain.SystemAgent);

                            // The system agent domain is last. A failed read here affects only
                            // this domain, since earlier domains are already handled.
                            if (fivrPlaneSettings.Success)
                            {
                                //fivr system agent voltage mode is static
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrSystemAgentVoltageModeIsStatic, (uint)fivrPlaneSettings.VoltageModeType != 0))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.SystemAgent, SettingType.FivrCpuCoreVoltageModeIsStatic,
                                        intelSetFivrMsrRequest.FivrSystemAgentVoltageModeIsStatic.HasValue && !intelSetFivrMsrRequest.FivrSystemAgentVoltageModeIsStatic.Value ? 0.0f : 1.0f));
                                }

                                //fivr system agent voltage
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrSystemAgentVoltage, fivrPlaneSettings.Voltage))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.SystemAgent, SettingType.FivrCpuCoreVoltage, intelSetFivrMsrRequest.FivrSystemAgentVoltage));
                                }
                                //fivr system agent voltage offset
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrSystemAgentVoltageOffset, fivrPlaneSettings.VoltageOffset))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.SystemAgent, SettingType.FivrCpuCoreVoltageOffset, intelSetFivrMsrRequest.FivrSystemAgentVoltageOffset));
                                }
                                //fivr system agent icc max
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrSystemAgentIccMax, fivrPlaneSettings.IccMax))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.SystemAgent, SettingType.FivrCpuCoreIccMax, intelSetFivrMsrRequest.FivrSystemAgentIccMax));
                                }
                                //fivr system agent ratio
                                if (HasValueChanged(intelSetFivrMsrRequest.FivrSystemAgentRatio, fivrPlaneSettings.Ratio))
                                {
                                    LogVerboseResponseIfError(_intelVoltageService.SaveAppSettingFivrValue(VoltageDomain.SystemAgent, SettingType.FivrCpuCoreRatio, intelSetFivrMsrRequest.FivrSystemAgentRatio));
                                }
                            }
                            #endregion
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107349794), ex);
                // An exception in any domain also skips every domain after it and disables FIVR
                // handling for this instance.
                _intelFivrMonitorError = true;
            }
        }

        /// <summary>
        /// Returns true only when a requested value is present and differs from the current one. A
        /// null request means "leave as is" and returns false. Example: Enabled against current
        /// Disabled gives true; null against anything gives false.
        /// </summary>
        private bool HasValueChanged(FeatureStateReversed? valueNew, FeatureStateReversed valueCurrent)
        {
            if (valueNew.HasValue && valueNew.HasValue)
            {
                return !(valueCurrent == valueNew.GetValueOrDefault() && valueNew.HasValue);
            }

            return false;
        }

        /// <summary>
        /// Example: requested true against current false gives true; requested false against
        /// current false gives false.
        /// </summary>
        private bool HasValueChanged(bool? valueNew, bool valueCurrent)
        {
            if (valueNew.HasValue && valueNew.HasValue)
            {
                return !(valueCurrent == valueNew.GetValueOrDefault() && valueNew.HasValue);
            }

            return false;
        }

        /// <summary>
        /// Example: requested 42 against current 40 gives true; requested 40 against current 40
        /// gives false.
        /// </summary>
        private bool HasValueChanged(int? valueNew, int valueCurrent)
        {
            if (valueNew.HasValue && valueNew.HasValue)
            {
                return !(valueCurrent == valueNew.GetValueOrDefault() && valueNew.HasValue);
            }

            return false;
        }

        /// <summary>
        /// The comparison is exact float equality. Example: 1.25f against 1.25f gives false, while
        /// 1.2500001f against 1.25f gives true, so values that round differently on the read-back
        /// cause a save on every call.
        /// </summary>
        private bool HasValueChanged(float? valueNew, float valueCurrent)
        {
            if (valueNew.HasValue && valueNew.HasValue)
            {
                return !(valueCurrent == valueNew.GetValueOrDefault() && valueNew.HasValue);
            }

            return false;
        }

        /// <summary>
        /// A null response is ignored. Failure messages go only to VerboseLog, so failed FIVR saves
        /// are invisible unless verbose logging is enabled.
        /// </summary>
        private void LogVerboseResponseIfError(Response response)
        {
            if (response != null)
            {
                if (!response.Success)
                {
                    VerboseLog(response.Message);
                }
            }
        }

        /// <summary>
        /// Writes an informational message only when the logger and settings manager exist and
        /// verbose logging is enabled. Every exception, including one from reading the setting or
        /// formatting, is swallowed, so verbose logging can never make a caller fail.
        /// </summary>
        private void VerboseLog(string message)
        {
            try
            {
                if (_logger != null &&
                _appSettingManager != null &&
                _appSettingManager.VerboseLoggingEnabled)
                {
                    // The message is inserted into a format template looked up through Strings.Get
                    // before it is logged.
                    _logger.Information(string.Format(Strings.Get(107401312), message));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
