using MelneZo.QuickCPU.Infrastructure;
using MelneZo.QuickCPU.Service.Message;
using Melnezo.Quickcpu.Infrastructure.Logging;
using Melnezo.Quickcpu.Infrastructure.Service;
using Melnezo.Quickcpu.Infrastructure.Service.Message;
using Processor.Management.Cpu.Intel.Service;
using Processor.Management.Cpu.Intel.Service.Message;
using Processor.Management.Cpu.Service.Message;
using Processor.Management.Data.Service;
using Processor.Management.Data.Service.Message;
using Processor.Management.Model.Settings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    ///     Provides high-level application logic for processor hardware settings.
    /// </summary>
    /// <remarks>
    ///     This service class encapsulates application-specific logic for interacting with processor settings 
    ///     through various specialized services including Intel processor settings, Intel voltage services, and 
    ///     setting profile data management. It provides a higher-level abstraction over the low-level hardware 
    ///     management services.
    ///     
    ///     <para><b>Service Dependencies:</b></para>
    ///     <list type="bullet">
    ///         <item><description><see cref="IntelProcessorSettingsService"/> - Core CPU settings management (HWP/EET, Turbo, PEP)</description></item>
    ///         <item><description><see cref="IntelVoltageService"/> - FIVR and voltage control operations</description></item>
    ///         <item><description><see cref="SettingProfileDataService"/> - Profile data access</description></item>
    ///         <item><description><see cref="SystemService"/> - Windows feature detection for runtime overclocking</description></item>
    ///         <item><description><see cref="ILogger"/> - Application logging and diagnostics</description></item>
    ///     </list>
    ///     
    ///     <para><b>MSR Requests:</b></para>
    ///     <para>
    ///         The service creates MSR requests for PEP, Turbo Ratio and HWP settings. 
    ///         <see cref="CreateIntelHwpMsrRequestFromDomain"/> supports package-level control and EPP.
    ///         HWP settings include: Minimum Performance, Maximum Performance, Desired Performance, and Energy Performance Preference.
    ///     </para>
    ///     
    ///     <para><b>Profile Initialization:</b></para>
    ///     <para>
    ///         On application startup, <see cref="InitializeDomainSettingsOnAppStartup"/> loads the startup profile based on:
    ///         <list type="bullet">
    ///             <item><description>Device type (Desktop vs Mobile)</description></item>
    ///             <item><description>Current power state (AC vs Battery)</description></item>
    ///         </list>
    ///         The profile settings are then set on the returned domains.
    ///     </para>
    ///     
    ///     <para><b>Supported Domains:</b></para>
    ///     <list type="bullet">
    ///         <item><description>PerformanceEnergy (PEP) - Performance/Energy balance settings</description></item>
    ///         <item><description>TurboSettings (TVB) - Turbo ratio settings</description></item>
    ///         <item><description>SpeedShift (HWP) - Hardware-controlled performance states</description></item>
    ///         <item><description>FixedVoltageRegulator (FIVR) - Direct voltage control per domain</description></item>
    ///     </list>
    ///     
    ///     <para><b>FIVR Subdomain Names:</b></para>
    ///     <para>
    ///         The service dynamically retrieves subdomain names from <see cref="IntelVoltageService.GetFivrDomainDescription"/>,
    ///         with fallback values if the service returns empty or null. Supported FIVR domains:
    ///         <list type="bullet">
    ///             <item><description>CpuCore - CPU core voltage regulator</description></item>
    ///             <item><description>CpuCache - CPU cache voltage regulator</description></item>
    ///             <item><description>GraphicSlice - Integrated GPU slice voltage regulator</description></item>
    ///             <item><description>GraphicUnslice - Integrated GPU unslice voltage regulator</description></item>
    ///             <item><description>SystemAgent - Uncore/System Agent voltage regulator</description></item>
    ///         </list>
    ///     </para>
    ///     
    ///     <para><b>Runtime Overclocking Support:</b></para>
    ///     <para>
    ///         <see cref="IsRuntimeOverclockingAvailable"/> checks, when the Virtual Machine Platform Windows feature is enabled:
    ///         <list type="bullet">
    ///             <item><description>Windows 11 build 22621 or newer (Feature version 22H2+)</description></item>
    ///             <item><description>Undervolt protection active</description></item>
    ///         </list>
    ///     </para>
    /// </remarks>
    internal class ApplicationHardwareSettingService
    {
        #region -- Fields --

        /// <summary>
        ///     Service for managing Intel processor settings including HWP, PEP, and turbo configurations.
        /// </summary>
        private IntelProcessorSettingsService _processorSettingService;

        /// <summary>
        ///     Service for managing Intel FIVR voltage control operations.
        /// </summary>
        private IntelVoltageService _voltageService;

        /// <summary>
        ///     Service for managing profile data in the application database.
        /// </summary>
        private SettingProfileDataService _settingProfileDataService;

        /// <summary>
        ///     Service for querying Windows system information and feature status.
        /// </summary>
        private SystemService _systemService;

        /// <summary>
        ///     Application logger for error and diagnostic information.
        /// </summary>
        private ILogger _logger;

        /// <summary>
        ///     Cached subdomain name for FIVR CPU core domain.
        /// </summary>
        private string _subDomainNameFivrCpuCore;

        /// <summary>
        ///     Cached subdomain name for FIVR CPU cache domain.
        /// </summary>
        private string _subDomainNameFivrCpuCache;

        /// <summary>
        ///     Cached subdomain name for FIVR integrated GPU slice domain.
        /// </summary>
        private string _subDomainNameFivrGpuSlice;

        /// <summary>
        ///     Cached subdomain name for FIVR integrated GPU unslice domain.
        /// </summary>
        private string _subDomainNameFivrGpuUnslice;

        /// <summary>
        ///     Cached subdomain name for FIVR uncore/system agent domain.
        /// </summary>
        private string _subDomainNameFivrSaUncore;

        #endregion

        #region -- Constructors --

        /// <summary>
        ///     Initializes a new instance of the <see cref="ApplicationHardwareSettingService"/> class.
        /// </summary>
        /// <remarks>
        ///     The constructor initializes all required services and pre-loads FIVR subdomain names 
        ///     to avoid repeated queries when resolving subdomain names.
        /// </remarks>
        public ApplicationHardwareSettingService()
        {
            InitializeServices();
            InitializeFivrSubDomainNames();
        }

        #endregion

        #region -- Initialization Methods --

        /// <summary>
        ///     Initializes all service dependencies required for hardware setting operations.
        /// </summary>
        /// <remarks>
        ///     Creates instances of:
        ///     <list type="bullet">
        ///         <item><description><see cref="Logger"/> - Application logging</description></item>
        ///         <item><description><see cref="IntelVoltageService"/> - FIVR operations</description></item>
        ///         <item><description><see cref="IntelProcessorSettingsService"/> - CPU settings management</description></item>
        ///         <item><description><see cref="SettingProfileDataService"/> - Profile data access</description></item>
        ///         <item><description><see cref="SystemService"/> - Windows feature detection</description></item>
        ///     </list>
        /// </remarks>
        private void InitializeServices()
        {
            _logger = new Logger();
            _voltageService = new IntelVoltageService();
            _processorSettingService = new IntelProcessorSettingsService();
            _settingProfileDataService = new SettingProfileDataService(ApplicationPath.PathToApplicationDatabaseFile);
            _systemService = new SystemService();
        }

        /// <summary>
        ///     Initializes FIVR subdomain names from the voltage service with fallback values.
        /// </summary>
        /// <remarks>
        ///     Retrieves dynamic subdomain descriptions from the Intel voltage service. If a service 
        ///     returns null or empty string, uses default fallback values defined in 
        ///     <see cref="SettingSubDomainName"/> class.
        /// </remarks>
        private void InitializeFivrSubDomainNames()
        {
            // Set default fallback values
            _subDomainNameFivrCpuCore = SettingSubDomainName.FivrCpuCore;
            _subDomainNameFivrCpuCache = SettingSubDomainName.FivrCpuCache;
            _subDomainNameFivrGpuSlice = SettingSubDomainName.FivrGraphicSlice;
            _subDomainNameFivrGpuUnslice = SettingSubDomainName.FivrGraphicUnslice;
            _subDomainNameFivrSaUncore = SettingSubDomainName.FivrSystemAgent;

            // Try to get dynamic values from service
            _subDomainNameFivrCpuCore = _voltageService.GetFivrDomainDescription(VoltageDomain.CpuCore, false);
            _subDomainNameFivrCpuCache = _voltageService.GetFivrDomainDescription(VoltageDomain.CpuCache, false);
            _subDomainNameFivrGpuSlice = _voltageService.GetFivrDomainDescription(VoltageDomain.GpuSlice, false);
            _subDomainNameFivrGpuUnslice = _voltageService.GetFivrDomainDescription(VoltageDomain.GpuUnslice, false);
            _subDomainNameFivrSaUncore = _voltageService.GetFivrDomainDescription(VoltageDomain.Uncore, false);

            // Apply fallback for any null or empty values from service
            if (_subDomainNameFivrCpuCore == null || _subDomainNameFivrCpuCore == string.Empty)
            {
                _subDomainNameFivrCpuCore = SettingSubDomainName.FivrCpuCore;
            }

            if (_subDomainNameFivrCpuCache == null || _subDomainNameFivrCpuCache == string.Empty)
            {
                _subDomainNameFivrCpuCache = SettingSubDomainName.FivrCpuCache;
            }

            if (_subDomainNameFivrGpuSlice == null || _subDomainNameFivrGpuSlice == string.Empty)
            {
                _subDomainNameFivrGpuSlice = SettingSubDomainName.FivrGraphicSlice;
            }

            if (_subDomainNameFivrGpuUnslice == null || _subDomainNameFivrGpuUnslice == string.Empty)
            {
                _subDomainNameFivrGpuUnslice = SettingSubDomainName.FivrGraphicUnslice;
            }

            if (_subDomainNameFivrSaUncore == null || _subDomainNameFivrSaUncore == string.Empty)
            {
                _subDomainNameFivrSaUncore = SettingSubDomainName.FivrSystemAgent;
            }
        }

        #endregion

        #region -- HWP/PEP/EET Configuration Methods --

        /// <summary>
        ///     Creates an MSR request for Intel PEP (Performance/Energy Bias Hint) settings from a domain configuration.
        /// </summary>
        /// <param name="generalDomain">Domain containing PEP settings.</param>
        /// <returns>Configured IntelSetPepMsrRequest ready for MSR write operations.</returns>
        /// <remarks>
        ///     The request is marked invalid if the subdomain or setting is unavailable.
        /// </remarks>
        public IntelSetPepMsrRequest CreateIntelPepMsrRequestFromDomain(ISettingDomain generalDomain)
        {
            // The request for PEP is encapsulated in this function
            IntelSetPepMsrRequest request = new IntelSetPepMsrRequest();
        
            try
            {
                // Check if the domain exists, is supported and has defined subdomains
                if (generalDomain != null)
                {
                    if (generalDomain.IsSupported && generalDomain.HasSupportedSubdomains)
                    {
                        // Get the subdomain for PepValue
                        ISettingSubDomain subdomain = generalDomain.GetSubdomain(SettingSubDomainType.PepValue);
        
                        // Check if the subdomain exists, is supported and has the supported settings
                        if (subdomain != null)
                        {
                            if (subdomain.IsSupported && subdomain.HasSettings)
                            {
                                // Get the PepValue setting
                                ISetting settingPep =
                                        (from s in subdomain.Settings
                                         where s.TypeOfSetting == SettingType.PepValue
                                         select s).SingleOrDefault();
        
                                // Check if the PepValue setting exists, is valid and contains a not null value
                                if (settingPep != null && settingPep.IsAvailable)
                                {
                                    request.PepValue = (uint)settingPep.NowValue.Value;
                                    request.IsValid = true;
                                }
                                // The request is not valid
                                else
                                {
                                    request.IsValid = false;
                                }
                            }
                            // The request is not valid
                            else
                            {
                                request.IsValid = false;
                            }
                        }
                        // The request is not valid
                        else
                        {
                            request.IsValid = false;
                        }
                    }
                }
            }
            // Usually a NullReferenceException
            catch (Exception)
            {
                // The request is not valid
                request.IsValid = false;
            }
        
            return request;
        }

        /// <summary>
        ///     Creates an MSR request for Intel TVB (Turbo Ratio Limit) settings from a domain configuration.
        /// </summary>
        /// <param name="domain">Domain containing TVB settings.</param>
        /// <returns>Configured IntelSetTurboRatioMsrRequest ready for MSR write operations.</returns>
        /// <remarks>
        ///     Validates domain, subdomain support, and lock status. Retrieves all turbo ratio settings
        ///     of the subdomain.
        /// </remarks>
        public IntelSetTurboRatioMsrRequest CreateIntelTurboRatioMsrRequestFromDomain(ISettingDomain domain)
        {
            // The request for TBV is encapsulated in this function.
            IntelSetTurboRatioMsrRequest request = new IntelSetTurboRatioMsrRequest();
        
            try
            {
                // Check if the domain exists, is supported and has defined subdomains.
                if (domain != null)
                {
                    if (domain.IsSupported && domain.HasSupportedSubdomains)
                    {
                        // Get the subdomain for TurboRatios.
                        ISettingSubDomain subdomain = domain.GetSubdomain(SettingSubDomainType.TurboRatios);
        
                        // Check if the subdomain exists, is supported, is not locked and has supported settings.
                        if (subdomain != null)
                        {
                            if (subdomain.IsSupported && !subdomain.IsLocked && subdomain.HasSettings)
                            {
                                request.TurboRatioSettings = subdomain.Settings;
                                request.IsValid = true;
                            }
                            // The request is not valid
                            else
                            {
                                request.IsValid = false;
                            }
                        }
                        // The request is not valid
                        else
                        {
                            request.IsValid = false;
                        }
                    }
                    // The request is not valid
                    else
                    {
                        request.IsValid = false;
                    }
                }
                // The request is not valid
                else
                {
                    request.IsValid = false;
                }
            }
            // Usually a NullReferenceException
            catch (Exception)
            {
                // The request is not valid
                request.IsValid = false;
            }
        
            return request;
        }

        /// <summary>
        ///     Creates an MSR request for the general Intel settings (Turbo Boost, EIST, C1E, HDC, BD PROCHOT) from a domain configuration.
        /// </summary>
        /// <remarks>
        ///     A setting is monitored when the profile set it. The request is marked invalid if no setting is to be monitored.
        /// </remarks>
        public IntelSetGeneralMsrRequest CreateIntelGeneralMsrRequestFromDomain(ISettingDomain generalDomain)
        {
            IntelSetGeneralMsrRequest request = new IntelSetGeneralMsrRequest();

            try
            {
                if (generalDomain != null && generalDomain.IsSupported && generalDomain.HasSupportedSubdomains)
                {
                    ISettingSubDomain subdomain = GetUnlockedSubdomain(generalDomain, SettingSubDomainType.Miscellaneous);

                    float? turboBoost = GetProfileValue(subdomain, SettingType.TurboBoost);
                    float? enhancedSpeedStep = GetProfileValue(subdomain, SettingType.EnhancedSpeedStep);
                    float? c1e = GetProfileValue(subdomain, SettingType.C1E);
                    float? hdc = GetProfileValue(subdomain, SettingType.Hdc);
                    float? bdProcHot = GetProfileValue(subdomain, SettingType.BdProcHot);

                    request.MonitorTurboBoost = turboBoost.HasValue;
                    request.MonitorEnhancedSpeedStep = enhancedSpeedStep.HasValue;
                    request.MonitorC1E = c1e.HasValue;
                    request.MonitorHdc = hdc.HasValue;
                    request.MonitorBdProcHot = bdProcHot.HasValue;
                    request.TurboBoost = turboBoost.GetValueOrDefault() != 0;
                    request.EnhancedSpeedStep = enhancedSpeedStep.GetValueOrDefault() != 0;
                    request.C1E = c1e.GetValueOrDefault() != 0;
                    request.Hdc = hdc.GetValueOrDefault() != 0;
                    request.BdProcHot = bdProcHot.GetValueOrDefault() != 0;
                    request.IsValid = request.MonitorTurboBoost || request.MonitorEnhancedSpeedStep || request.MonitorC1E || request.MonitorHdc || request.MonitorBdProcHot;
                }
            }
            catch (Exception)
            {
                request.IsValid = false;
            }

            return request;
        }

        /// <summary>
        ///     Creates an MSR request for the Intel turbo power limits (PL1, PL2, their time windows, clamping and lock) from a domain configuration.
        /// </summary>
        /// <remarks>
        ///     Settings the profile did not set keep the values read from the register. The request is marked invalid if the
        ///     subdomain is unavailable or locked, or the profile set none of its settings.
        /// </remarks>
        public IntelSetTplMsrRequest CreateIntelTplMsrRequestFromDomain(ISettingDomain domain)
        {
            IntelSetTplMsrRequest request = new IntelSetTplMsrRequest();

            try
            {
                if (domain != null && domain.IsSupported && domain.HasSupportedSubdomains)
                {
                    ISettingSubDomain subdomain = GetUnlockedSubdomain(domain, SettingSubDomainType.TurboPowerLimits);

                    if (subdomain != null && subdomain.HasSettings && subdomain.Settings.Any(s => s.IsActive))
                    {
                        request.PackagePowerLimitLong = GetNowValue(subdomain, SettingType.PackagePowerLimitLong);
                        request.PackagePowerLimitShort = GetNowValue(subdomain, SettingType.PackagePowerLimitShort);
                        request.TimeWindowForPowerLimitLong = GetNowValue(subdomain, SettingType.TimeWindowForPowerLimitLong);
                        request.TimeWindowForPowerLimitShort = GetNowValue(subdomain, SettingType.TimeWindowForPowerLimitShort);
                        request.PowerLimitLongEnabled = GetNowValue(subdomain, SettingType.PowerLimitLongEnabled) != 0;
                        request.PowerLimitShortEnabled = GetNowValue(subdomain, SettingType.PowerLimitShortEnabled) != 0;
                        request.ClampLimitLongEnabled = GetNowValue(subdomain, SettingType.ClampLimitLongEnabled) != 0;
                        request.ClampLimitShortEnabled = GetNowValue(subdomain, SettingType.ClampLimitShortEnabled) != 0;
                        request.PackagePowerLimitLocked = GetNowValue(subdomain, SettingType.PackagePowerLimitLocked) != 0;
                        request.IsValid = true;
                    }
                }
            }
            // Usually a missing setting
            catch (Exception)
            {
                request.IsValid = false;
            }

            return request;
        }

        /// <summary>
        ///     Creates a request for the Intel FIVR voltage planes (CPU core, cache, GPU slice and unslice, system agent) from a domain configuration.
        /// </summary>
        /// <remarks>
        ///     Only values the profile set are filled; the others stay null and are left as they are. Locked planes are skipped.
        ///     The request is marked invalid if the profile set no value of an unlocked plane.
        /// </remarks>
        public IntelSetFivrMsrRequest CreateIntelFivrSettingRequestFromDomain(ISettingDomain domain)
        {
            IntelSetFivrMsrRequest request = new IntelSetFivrMsrRequest();

            try
            {
                if (domain != null && domain.IsSupported && domain.HasSupportedSubdomains)
                {
                    ISettingSubDomain core = GetUnlockedSubdomain(domain, SettingSubDomainType.FivrCpuCore);
                    ISettingSubDomain cache = GetUnlockedSubdomain(domain, SettingSubDomainType.FivrCpuCache);
                    ISettingSubDomain slice = GetUnlockedSubdomain(domain, SettingSubDomainType.FivrGraphicSlice);
                    ISettingSubDomain unslice = GetUnlockedSubdomain(domain, SettingSubDomainType.FivrGraphicUnslice);
                    ISettingSubDomain systemAgent = GetUnlockedSubdomain(domain, SettingSubDomainType.FivrSystemAgent);

                    request.FivrCpuCoreVoltageModeIsStatic = GetProfileFlag(core);
                    request.FivrCpuCoreVoltage = (int?)GetProfileValue(core, SettingType.FivrCpuCoreVoltage);
                    request.FivrCpuCoreVoltageOffset = (int?)GetProfileValue(core, SettingType.FivrCpuCoreVoltageOffset);
                    request.FivrCpuCoreIccMax = GetProfileValue(core, SettingType.FivrCpuCoreIccMax);
                    request.FivrCpuCoreRatio = GetProfileValue(core, SettingType.FivrCpuCoreRatio);
                    request.FivrAvx2RatioOffset = GetProfileValue(core, SettingType.FivrCpuCoreAvx2RatioOffset);
                    request.FivrAvx512RatioOffset = GetProfileValue(core, SettingType.FivrCpuCoreAvx512RatioOffset);
                    request.FivrAvx2VoltageGuardbandScaleFactor = GetProfileValue(core, SettingType.FivrCpuCoreAvx2VoltageGBScaleFactor);
                    request.FivrAvx512VoltageGuardbandScaleFactor = GetProfileValue(core, SettingType.FivrCpuCoreAvx512VoltageGBScaleFactor);
                    request.RingDownbinState = (FeatureStateReversed?)(int?)GetProfileValue(core, SettingType.FivrCpuCoreRingDownbinState);
                    request.ThermalTurboState = (FeatureStateReversed?)(int?)GetProfileValue(core, SettingType.FivrCpuCoreThermalTurbo);
                    request.NegativeIdtState = (FeatureStateReversed?)(int?)GetProfileValue(core, SettingType.FivrCpuCoreNegativeIdt);

                    request.FivrCpuCacheVoltageModeIsStatic = GetProfileFlag(cache);
                    request.FivrCpuCacheVoltage = (int?)GetProfileValue(cache, SettingType.FivrCpuCoreVoltage);
                    request.FivrCpuCacheVoltageOffset = (int?)GetProfileValue(cache, SettingType.FivrCpuCoreVoltageOffset);
                    request.FivrCpuCacheIccMax = GetProfileValue(cache, SettingType.FivrCpuCoreIccMax);
                    request.FivrCpuCacheRatio = GetProfileValue(cache, SettingType.FivrCpuCoreRatio);
                    request.FivrCpuEcoresCacheVoltage = (int?)GetProfileValue(cache, SettingType.FivrCpuEcoresCacheVoltage);
                    request.FivrCpuEcoresCacheVoltageOffset = (int?)GetProfileValue(cache, SettingType.FivrCpuEcoresCacheVoltageOffset);

                    request.FivrGraphicSliceVoltageModeIsStatic = GetProfileFlag(slice);
                    request.FivrGraphicSliceVoltage = (int?)GetProfileValue(slice, SettingType.FivrCpuCoreVoltage);
                    request.FivrGraphicSliceVoltageOffset = (int?)GetProfileValue(slice, SettingType.FivrCpuCoreVoltageOffset);
                    request.FivrGraphicSliceIccMax = GetProfileValue(slice, SettingType.FivrCpuCoreIccMax);
                    request.FivrGraphicSliceRatio = GetProfileValue(slice, SettingType.FivrCpuCoreRatio);

                    request.FivrGraphicUnsliceVoltageModeIsStatic = GetProfileFlag(unslice);
                    request.FivrGraphicUnsliceVoltage = (int?)GetProfileValue(unslice, SettingType.FivrCpuCoreVoltage);
                    request.FivrGraphicUnsliceVoltageOffset = (int?)GetProfileValue(unslice, SettingType.FivrCpuCoreVoltageOffset);
                    request.FivrGraphicUnsliceIccMax = GetProfileValue(unslice, SettingType.FivrCpuCoreIccMax);
                    request.FivrGraphicUnsliceRatio = GetProfileValue(unslice, SettingType.FivrCpuCoreRatio);

                    request.FivrSystemAgentVoltageModeIsStatic = GetProfileFlag(systemAgent);
                    request.FivrSystemAgentVoltage = (int?)GetProfileValue(systemAgent, SettingType.FivrCpuCoreVoltage);
                    request.FivrSystemAgentVoltageOffset = (int?)GetProfileValue(systemAgent, SettingType.FivrCpuCoreVoltageOffset);
                    request.FivrSystemAgentIccMax = GetProfileValue(systemAgent, SettingType.FivrCpuCoreIccMax);
                    request.FivrSystemAgentRatio = GetProfileValue(systemAgent, SettingType.FivrCpuCoreRatio);

                    request.IsValid = new[] { core, cache, slice, unslice, systemAgent }.Any(s => s != null && s.Settings.Any(x => x.IsActive && x.IsAvailable));
                }
            }
            catch (Exception)
            {
                request.IsValid = false;
            }

            return request;
        }

        /// <summary>
        ///     Returns the subdomain of the given type if it is supported and not locked; otherwise null.
        /// </summary>
        private ISettingSubDomain GetUnlockedSubdomain(ISettingDomain domain, SettingSubDomainType subDomainType)
        {
            ISettingSubDomain subdomain = domain.GetSubdomain(subDomainType);
            return subdomain != null && subdomain.IsSupported && !subdomain.IsLocked ? subdomain : null;
        }

        /// <summary>
        ///     Returns the value to apply of a setting the profile set; null if the subdomain lacks it or the profile did not set it.
        /// </summary>
        private float? GetProfileValue(ISettingSubDomain subdomain, SettingType settingType)
        {
            ISetting setting = subdomain?.Settings.SingleOrDefault(s => s.TypeOfSetting == settingType);
            return setting != null && setting.IsAvailable && setting.IsActive ? setting.NowValue : null;
        }

        /// <summary>
        ///     Returns whether the profile sets the voltage mode of a FIVR plane to static; null if it does not set it.
        /// </summary>
        private bool? GetProfileFlag(ISettingSubDomain subdomain)
        {
            float? value = GetProfileValue(subdomain, SettingType.FivrCpuCoreVoltageModeIsStatic);
            return value.HasValue ? value.Value != 0 : (bool?)null;
        }

        /// <summary>
        ///     Returns the value to apply of a setting; throws if the subdomain lacks it.
        /// </summary>
        private float GetNowValue(ISettingSubDomain subdomain, SettingType settingType)
        {
            return subdomain.Settings.Single(s => s.TypeOfSetting == settingType).NowValue.Value;
        }

        /// <summary>
        ///     Creates an MSR request for Intel HWP (Hardware P-States) settings from a domain configuration.
        /// </summary>
        /// <param name="domain">Domain containing HWP settings.</param>
        /// <param name="hwpPackageLevelSupported">Indicates if package-level HWP control is supported.</param>
        /// <param name="hwpEppSupported">Indicates if Energy Performance Preference (EPP) is supported.</param>
        /// <returns>Configured IntelSetHwpMsrRequest ready for MSR write operations.</returns>
        /// <remarks>
        ///     HWP settings include Minimum Performance, Maximum Performance, and Desired Performance.
        ///     EPP is optional and only configured if supported by the platform.
        /// </remarks>
        public IntelSetHwpMsrRequest CreateIntelHwpMsrRequestFromDomain(ISettingDomain domain, bool hwpPackageLevelSupported, bool hwpEppSupported)
        {
            // The request for HWP is encapsulated in this function
            IntelSetHwpMsrRequest request = new IntelSetHwpMsrRequest();
        
            try
            {
                // Check if the domain exists, is supported and has defined subdomains
                if (domain != null)
                {
                    if (domain.IsSupported && domain.HasSupportedSubdomains)
                    {
                        // Get the subdomain for SpeedShift settings
                        ISettingSubDomain subdomain = domain.GetSubdomain(SettingSubDomainType.SpeedShiftCore);

                        // Check if the subdomain exists, is supported and has the supported settings
                        if (subdomain != null)
                        {
                            if (subdomain.IsSupported && subdomain.HasSettings)
                            {
                                request = CreateHwpSettingsForHwpRequest(subdomain.Settings, hwpPackageLevelSupported, hwpEppSupported);
                            }
                            // The request is not valid
                            else
                            {
                                request.IsValid = false;
                            }
                        }
                        // The request is not valid
                        else
                        {
                            request.IsValid = false;
                        }
                    }
                    // The request is not valid
                    else
                    {
                        request.IsValid = false;
                    }
                }
                // The request is not valid
                else
                {
                    request.IsValid = false;
                }
            }
            // Usually a NullReferenceException
            catch (Exception)
            {
                // The request is not valid
                request.IsValid = false;
            }

            return request;
        }

        /// <summary>
        ///     Builds HWP settings from a setting collection and assembles them into an MSR request.
        /// </summary>
        /// <param name="settings">Collection of individual HWP settings (Min, Max, Desired, EPP).</param>
        /// <param name="hwpPackageLevelSupported">Indicates if package-level HWP control is supported.</param>
        /// <param name="hwpEppSupported">Indicates if EPP is supported by the platform.</param>
        /// <returns>Populated IntelSetHwpMsrRequest with configured HWP parameters.</returns>
        /// <remarks>
        ///     Validates that all required HWP settings are present. EPP defaults to 128 if not available.
        ///     Valid bits status is saved only when package-level control is supported.
        /// </remarks>
        private IntelSetHwpMsrRequest CreateHwpSettingsForHwpRequest(List<ISetting> settings, bool hwpPackageLevelSupported, bool hwpEppSupported)
        {
            IntelSetHwpMsrRequest request = new IntelSetHwpMsrRequest
            {
                IsValid = true
            };
            // Retrieve all HWP settings configuration.
            ISetting settingMax = (from s in settings where s.TypeOfSetting == SettingType.HWPMax select s).SingleOrDefault();
            ISetting settingMin = (from s in settings where s.TypeOfSetting == SettingType.HWPMin select s).SingleOrDefault();
            ISetting settingDes = (from s in settings where s.TypeOfSetting == SettingType.HWPDesired select s).SingleOrDefault();
            ISetting settingEpp = (from s in settings where s.TypeOfSetting == SettingType.HWPEPP select s).SingleOrDefault();

            // Prepare the request: set Package whether Control value passed in
            // from PState Settings is Supported or not..

            // 1) Check existence of HWP SETTINGS
            if (settingMax.NowValue.HasValue && settingMin.NowValue.HasValue && settingDes.NowValue.HasValue)
            {
                // 2) Check correct setting value for SWHP V2 for HWP SETTINGS ( >= 0 AND < 256 )
                if (IsHwpSettingValid((int)settingMax.NowValue.Value))
                {
                    if (IsHwpSettingValid((int)settingMin.NowValue.Value))
                    {
                        if (IsHwpSettingValid((int)settingDes.NowValue.Value))
                        {
                            // Check  the Package Control valid Bit and Control value
                            // in order to modify these feature active about Package Control AND Valid Bits or
                            // only Package Control  OR
                            // only Valid Bit OR
                            // nothing
                            // Firlstly default values
                            request.PackageControl = false;
                            request.EppValid = false;
                            request.DesiderValid = false;
                            request.MaximumValid = false;
                            request.MinimumValid = false;
                            // if Package Level is Supported
                            if (hwpPackageLevelSupported)
                                request.SaveValidBitsStatus = true;
                            else
                            {
                                request.SaveValidBitsStatus = false;
                            }
                            // Assign magnitude values
                            request.MinimumPerformance = (uint)settingMin.NowValue.Value;
                            request.MaximumPerformance = (uint)settingMax.NowValue.Value;
                            request.DesiredPerformance = (uint)settingDes.NowValue.Value;

                            // Check if Epp Supported and given Settting is supported or not.
                            if (hwpEppSupported && settingEpp != null && settingEpp.NowValue.HasValue && IsHwpSettingValid((int)settingEpp.NowValue.Value))
                            {
                                // Assign effective Epp
                                request.EnergyPerformancePreference = (uint)settingEpp.NowValue.Value;
                                request.SaveEppStatus = true;
                            }
                            // Epp flag is disabled
                            else
                            {
                                // Assign default Epp
                                request.EnergyPerformancePreference = 128;
                                request.SaveEppStatus = false;
                            }
                        }
                        // HWP value request is not VALID.
                        else
                        {
                            request.IsValid = false;
                        }
                    }
                    // HWP value request is not VALID.
                    else
                    {
                        request.IsValid = false;
                    }
                }
                // HWP value request is not VALID.
                else
                {
                    request.IsValid = false;
                }
            }
            // HWP value request is not VALID.
            else
            {
                request.IsValid = false;
            }
            return request;
        }

        /// <summary>
        ///     Validates that an HWP setting value falls within the acceptable range (0-255).
        /// </summary>
        /// <param name="setting">Setting value to validate.</param>
        /// <returns>True if setting is within valid range [0, 256); otherwise false.</returns>
        private bool IsHwpSettingValid(int setting)
        {
            return setting >= 0 && setting < 256;
        }

        #endregion

        #region -- Profile Initialization Methods --

        /// <summary>
        ///     Initializes domain settings from the startup profile when the application launches.
        /// </summary>
        /// <param name="isDesktop">Indicates if the device is a desktop (false means mobile/laptop).</param>
        /// <param name="powerState">Current AC/Battery power state.</param>
        /// <returns>Response containing initialized domains with profile settings applied.</returns>
        /// <remarks>
        ///     <para><b>Initialization Process:</b></para>
        ///     <list type="number">
        ///         <item><description>Determines profile type based on device and power state</description></item>
        ///         <item><description>Queries database for matching startup profile</description></item>
        ///         <item><description>Creates domain objects for PEP, TVB, HWP, and FIVR</description></item>
        ///         <item><description>Sets the profile settings on each domain</description></item>
        ///         <item><description>Returns initialized domains ready for hardware application</description></item>
        ///     </list>
        ///     
        ///     <para>Profile Selection Logic:</para>
        ///     <list type="bullet">
        ///         <item><description>Desktop → Desktop profile (type 3)</description></item>
        ///         <item><description>Mobile + Battery → Mobile Battery profile (type 1)</description></item>
        ///         <item><description>Mobile + AC → Mobile Mains profile (type 2)</description></item>
        ///     </list>
        /// </remarks>
        public InitializeAppDomainSettingsResponse InitializeDomainSettingsOnAppStartup(bool isDesktop, Processor.Management.Power.Model.PowerStateType powerState)
        {
            // Response for going back to QuickCPU client.
            InitializeAppDomainSettingsResponse response = new InitializeAppDomainSettingsResponse();
            try
            {
                // By default the PowerMode is Desktop
                SettingProfilePowerStateType profileRequestType = SettingProfilePowerStateType.Desktop;
                // IF the device is not a DESKTOP
                if (!isDesktop)
                {
                    // Request for selecting MOBILE BATTERY
                    if (powerState == Processor.Management.Power.Model.PowerStateType.Battery)
                    {
                        profileRequestType = SettingProfilePowerStateType.MobileBattery;
                    }
                    // Request for selecting MOBILE MAINS
                    if (powerState == Processor.Management.Power.Model.PowerStateType.AcLine)
                    {
                        profileRequestType = SettingProfilePowerStateType.MobileMains;
                    }
                }

                SelectSettingProfileResponse dataResponse = _settingProfileDataService.SelectSettingProfileOnApplicationStart(profileRequestType);

                // IF process task is completed with success
                if (dataResponse.Success)
                {
                    if (dataResponse.ProfileExists)
                    {
                        // Assign TRUE flag for start up profile existed
                        response.StartupProfileExists = true;

                        if (dataResponse.Profile != null && dataResponse.Profile.Settings != null)
                        {
                            // A profile has been retrieved
                            List<ISetting> restoredSettings = dataResponse.Profile.Settings;
                            if (restoredSettings.Count > 0)
                            {
                                // PEP Domain Settings (HWP / EET / PEP)
                                ISettingDomain pepDomainSettings = new SettingDomain(SettingDomainType.PerformanceEnergy, false, true);
                                // TURBO Domain settings (For configuring TURBO/TVB Settings)
                                ISettingDomain turboDomainSettings = new SettingDomain(SettingDomainType.TurboSettings, false, true);
                                // HWP Domain settings for CORE
                                ISettingDomain hwpCoreDomainSettings = new SettingDomain(SettingDomainType.SpeedShift, false, true);
                                // FIVR Domain settings (All FIVR Domains: CPU Core, GPU Slice, etc..)
                                ISettingDomain fivrDomainSettings = new SettingDomain(SettingDomainType.FixedVoltageRegulator, false, true);


                                // Query settings for PEP.
                                QuerySettingsForDomainResponse responsePepSettings = _processorSettingService.QuerySettingsForDomain(SettingDomainType.PerformanceEnergy);
                                // Query settings for TURBO.
                                QuerySettingsForDomainResponse responseTurboSettings = _processorSettingService.QuerySettingsForDomain(SettingDomainType.TurboSettings);
                                // Query settings for HWP EET.
                                QuerySettingsForDomainResponse responseHwpSettings = _processorSettingService.QuerySettingsForDomain(SettingDomainType.SpeedShift);

                                // Assign domains
                                if (responsePepSettings.Success)
                                {
                                    pepDomainSettings = responsePepSettings.DomainData;
                                }
                                else
                                {
                                    pepDomainSettings = new SettingDomain(SettingDomainType.PerformanceEnergy, false, true);
                                }
                                if (responseTurboSettings.Success)
                                {
                                    turboDomainSettings = responseTurboSettings.DomainData;
                                }
                                else
                                {
                                    turboDomainSettings = new SettingDomain(SettingDomainType.TurboSettings, false, true);
                                }
                                if (responseHwpSettings.Success)
                                {
                                    hwpCoreDomainSettings = responseHwpSettings.DomainData;
                                }
                                else
                                {
                                    hwpCoreDomainSettings = new SettingDomain(SettingDomainType.SpeedShift, false, true);
                                }

                                // Initialize domains with profile settings.
                                pepDomainSettings = CreateProfileDomainSettings(pepDomainSettings, restoredSettings);
                                turboDomainSettings = CreateProfileDomainSettings(turboDomainSettings, restoredSettings);
                                hwpCoreDomainSettings = CreateProfileDomainSettings(hwpCoreDomainSettings, restoredSettings);
                                fivrDomainSettings = CreateProfileDomainSettings(fivrDomainSettings, restoredSettings);

                                // Assign domains with settings that are supported to response.
                                if (pepDomainSettings.IsSupported && pepDomainSettings.HasSupportedSubdomains)
                                { 
                                    response.DomainList.Add(pepDomainSettings);
                                }
                                if (turboDomainSettings.IsSupported && turboDomainSettings.HasSupportedSubdomains)
                                {
                                    response.DomainList.Add(turboDomainSettings);
                                }
                                if (hwpCoreDomainSettings.IsSupported && hwpCoreDomainSettings.HasSupportedSubdomains)
                                {
                                    response.DomainList.Add(hwpCoreDomainSettings);
                                }
                                if (fivrDomainSettings.IsSupported && fivrDomainSettings.HasSupportedSubdomains)
                                {
                                    response.DomainList.Add(fivrDomainSettings);
                                }

                                // Response success.
                                response.Success = true;
                            }
                            else
                            {
                                // Response success.
                                response.Success = true;
                            }
                        }
                        else
                        {
                            // Response failure.
                            response.Success = false;
                            response.Message = SmartAssembly.StringsEncoding.Strings.Get(107350990);
                        }
                    }
                    // A profile is not found (but no errors have been occurred).
                    else
                    {
                        // Response success.
                        response.Success = true;

                        // Assign FALSE flag for start up profile existence, because not found
                        response.StartupProfileExists = false;
                    }
                }
                // Response failure.
                else
                {
                    response.Success = false;
                    response.Message = dataResponse.Message;
                    response.StackTrace = dataResponse.StackTrace;
                }
            }
            // Usually a NullReferenceException
            catch (Exception exc)
            {
                // Response failure.
                response.Success = false;
                response.Message = exc.Message;
                response.StackTrace = exc.StackTrace;
            }

            return response;
        }

        /// <summary>
        ///     Creates profile-specific domain settings by applying saved settings from a profile.
        /// </summary>
        /// <param name="domain">Base domain structure to populate with profile settings.</param>
        /// <param name="profileSettings">Settings retrieved from the profile to apply.</param>
        /// <returns>Initialized domain with profile settings applied.</returns>
        /// <remarks>
        ///     FIVR domains are created by the voltage service. Other domains validate 
        ///     support and subdomain availability before applying settings. Falls back to 
        ///     empty domain if profile doesn't contain settings for the requested domain.
        /// </remarks>
        private ISettingDomain CreateProfileDomainSettings(ISettingDomain domain, List<ISetting> profileSettings)
        {
            if (domain.DomainType == SettingDomainType.FixedVoltageRegulator)
            {
                if (_voltageService.IsFivrControlSupported() & !_voltageService.IsFivrReadOnlyLockSet())
                {
                    List<ISetting> filteredSettings = profileSettings.Where(s => s.Domain == SettingDomainType.FixedVoltageRegulator).ToList();
                    if (filteredSettings != null && filteredSettings.Count > 0)
                    {
                        CreateFivrDomainResponse response = _voltageService.CreateFivrDomain(filteredSettings);
                        if (response.Success)
                        {
                            if (response.Domain != null)
                            {
                                return response.Domain;
                            }
                        }
                    }
                }
            }
            else
            {
                // Check if the input domain exists, is supported and has the supported subdomains
                if (domain.IsSupported && domain.HasSupportedSubdomains)
                {
                    List<ISetting> filteredSettings = profileSettings.Where(s => s.Domain == domain.DomainType).ToList();
                    if (filteredSettings != null && filteredSettings.Count > 0)
                    {
                        foreach (ISetting profileSetting in filteredSettings)
                        {
                            domain.SetSettingNewValue(profileSetting, profileSetting.Value);
                        }
                        return domain;
                    }
                }
            }
            return new SettingDomain(domain.DomainType, false, true);
        }

        #endregion

        #region -- Utility Methods --

        /// <summary>
        ///     Converts internal subdomain type identifiers to user-friendly display names.
        /// </summary>
        /// <param name="strSubdomainType">String representation of subdomain type enum.</param>
        /// <returns>User-friendly subdomain name for UI display.</returns>
        internal string GetSettingSubdomainFriendlyNameByType(string strSubdomainType)
        {
            var subdomainFriendlyName = strSubdomainType;
            if (Enum.IsDefined(typeof(SettingSubDomainType), strSubdomainType))
            {
                if (Enum.TryParse<SettingSubDomainType>(strSubdomainType, out var settingSubdomainType))
                {
                    switch (settingSubdomainType)
                    {
                        case SettingSubDomainType.Empty:
                            subdomainFriendlyName = SettingSubDomainName.Empty;
                            break;
                        case SettingSubDomainType.PowerPlanScheme:
                            subdomainFriendlyName = SettingSubDomainName.PowerPlanScheme;
                            break;
                        case SettingSubDomainType.PowerPlanSetting:
                            subdomainFriendlyName = SettingSubDomainName.PowerPlanSetting;
                            break;
                        case SettingSubDomainType.Miscellaneous:
                            subdomainFriendlyName = SettingSubDomainName.Miscellaneous;
                            break;
                        case SettingSubDomainType.ClockModulation:
                            subdomainFriendlyName = SettingSubDomainName.ClockModulation;
                            break;
                        case SettingSubDomainType.PepValue:
                            subdomainFriendlyName = SettingSubDomainName.PerformanceEnergyPolicy;
                            break;
                        case SettingSubDomainType.TurboPowerLimits:
                            subdomainFriendlyName = SettingSubDomainName.TurboPowerLimits;
                            break;
                        case SettingSubDomainType.TurboRatios:
                            subdomainFriendlyName = SettingSubDomainName.TurboRatios;
                            break;
                        case SettingSubDomainType.SpeedShiftCore:
                            subdomainFriendlyName = SettingSubDomainName.SpeedShiftCore;
                            break;
                        case SettingSubDomainType.FivrCpuCore:
                            subdomainFriendlyName = _subDomainNameFivrCpuCore;
                            break;
                        case SettingSubDomainType.FivrCpuCache:
                            subdomainFriendlyName = _subDomainNameFivrCpuCache;
                            break;
                        case SettingSubDomainType.FivrGraphicSlice:
                            subdomainFriendlyName = _subDomainNameFivrGpuSlice;
                            break;
                        case SettingSubDomainType.FivrGraphicUnslice:
                            subdomainFriendlyName = _subDomainNameFivrGpuUnslice;
                            break;
                        case SettingSubDomainType.FivrSystemAgent:
                            subdomainFriendlyName = _subDomainNameFivrSaUncore;
                            break;
                        default:
                            subdomainFriendlyName = strSubdomainType;
                            break;
                    }
                }
            }
            return subdomainFriendlyName;
        }

        #endregion

        #region -- Profile Data Access Methods --

        /// <summary>
        ///     Retrieves the total count of profiles stored in the database.
        /// </summary>
        /// <returns>Total profile count, or -1 if query fails.</returns>
        internal int GetSettingProfileCount()
        {
            int count = 0;
            SelectProfileCountResponse dataResponse = _settingProfileDataService.SelectProfileCount();
            if (dataResponse.Success)
            {
                count = dataResponse.ProfileCount;
            }
            else
            {
                count = -1;
            }
            return count;
        }

        #endregion

        #region -- Overclocking Support Methods --

        /// <summary>
        ///     Gets the maximum turbo ratio if the Turbo Ratio subdomain is locked.
        /// </summary>
        /// <returns>Maximum turbo ratio value, or -1 if unavailable or not locked.</returns>
        /// <remarks>
        ///     When TVB Ratios are locked, this method retrieves the ratio of the 1-core turbo setting.
        /// </remarks>
        public int GetMaxTurboRatioIfSubdomainLocked()
        {
            // Default invalid value.
            int maxLockedTurboRatio = -1;
            try
            {
                // Get settings for TurboSettings domain
                QuerySettingsForDomainResponse responseTurboSettings = _processorSettingService.QuerySettingsForDomain(SettingDomainType.TurboSettings);
            
                // Check for errors and NULL
                if (responseTurboSettings.Success && responseTurboSettings.DomainData != null)
                {
                    SettingDomain turboDomain = responseTurboSettings.DomainData;
                    // Check turbo domain after retrieval from service
                    if (turboDomain.IsSupported && turboDomain.HasSupportedSubdomains)
                    {

                        // Retrieve the specific subdomain for turbo ratios
                        ISettingSubDomain turboRatioSubdomain = turboDomain.GetSubdomain(SettingSubDomainType.TurboRatios);

                        // Check turbo ratio subdomain after retrieval
                        if (turboRatioSubdomain != null && turboRatioSubdomain.IsSupported && turboRatioSubdomain.HasSupportedSettings && turboRatioSubdomain.IsLocked)
                        {
                            // Get the core 1 setting for the maximum ratio
                            ISetting core1MaximumRatioSetting = turboRatioSubdomain.GetSettingByName(SettingNames.TurboRatioForCore1.ToString());
                        
                            // Check for null values
                            if (core1MaximumRatioSetting != null)
                            {
                                if (core1MaximumRatioSetting.Value != null)
                                {
                                    if (core1MaximumRatioSetting.Value.Value > 0)
                                    {
                                        maxLockedTurboRatio = (int)core1MaximumRatioSetting.Value.Value;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Usually a NullReferenceException due to null values in the returned types by the Intel Service
            catch (Exception)
            {
                maxLockedTurboRatio = -1;
            }
        
            return maxLockedTurboRatio;
        }

        /// <summary>
        ///     Checks if runtime overclocking is available on the current Windows configuration.
        /// </summary>
        /// <returns>True if runtime overclocking is allowed; otherwise false.</returns>
        /// <remarks>
        ///     <para><b>Requirements when the Virtual Machine Platform Windows feature is enabled:</b></para>
        ///     <list type="bullet">
        ///         <item><description>Windows version must be 10.0 build 22621 (Windows 11 22H2) or newer</description></item>
        ///         <item><description>The overclocking status MSR must be present</description></item>
        ///         <item><description>Undervolt protection must be active</description></item>
        ///     </list>
        ///     Returns true if the Virtual Machine Platform feature is not enabled or its status cannot be queried.
        /// </remarks>
        public bool IsRuntimeOverclockingAvailable()
        {
            // Check for VM Platform feature enable status on Windows.
            // Returns YES (true) or NO (false).
            bool rtOcAvailable = true;
            WindowsFeatureStatusResponse responseVmP = _systemService.IsVirtualMachinePlatformEnabled(5000);
            // Check for overclock status MSR for the processor.
            GetOverclockingStatusResponse responseOcStatus = _voltageService.GetOverclockingStatus();
            // Check if the Kernel Version of the OS is 10.0.22000 for Windows 11.
            GetOsVersionNtResponse responseOsKernelVersion = _systemService.GetOsVersionNt();


            // ----------------------------------- VM Platform ---------------------------------------- //
            if (responseVmP.Success)
            {
                // IF VM Platform is Enabled on Windows
                if (responseVmP.IsEnabled)
                {
                    // Version 22621 is Feature Update of 22H2
                    if (responseOsKernelVersion.Success)
                    {
                        // IF Windows Kernel is 10.0.22621 OR newer
                        if (responseOsKernelVersion.MajorVersion >= 10 && responseOsKernelVersion.BuildNumber >= 22621)
                        {
                            // ------------------------ OVERCLOCKING STATUS MSR ------------------------------- //
                            if (responseOcStatus.Success && responseOcStatus.IsOverclockingStatusMsrPresent)
                            {
                                // Undervolt protection active...
                                // System prepared for Runtime Overclocking MSR..
                                if (responseOcStatus.IsUndervoltProtectionActive)
                                {
                                    rtOcAvailable = true;
                                }
                                // System NOT prepared for Runtime Overclocking MSRs..
                                else
                                {
                                    rtOcAvailable = false;
                                }
                            }
                            // EXCEPTION ON QUERYING FOR OVERLOCKING STATUS MSR
                            else
                            {
                                rtOcAvailable = false;
                            }
                        }
                        // NOT SUFFICIENT OS KERNEL
                        else
                        {
                            rtOcAvailable = false;
                        }
                    }
                    // EXCEPTION ON QUERING FOR KERNEL VERSION
                    else
                    {
                        rtOcAvailable = false;
                    }
                }
                // VM PLATFORM IS NOT ENABLED
                else
                {
                    rtOcAvailable = true;
                }
            }
            // EXCEPTION ON QUERYING FOR VM PLATFORM
            else
            {
                rtOcAvailable = true;
            }
            // What can Windows and processor allow?
            return rtOcAvailable;
        }

        #endregion
    }
}
