/*
 * Manages the application's own Windows power scheme and the processor settings written into it.
 * ConfigureQuickCpuPowerPlan and ConfigureQuickCpuPowerPlanLegacy compare the scheme id stored in
 * the registry with the active scheme. Depending on the result, they reuse, rebuild or re-create
 * the application's scheme. A new scheme is built either by importing a resource file or by
 * exporting and re-importing the High Performance scheme, and its id is then written back to the
 * registry. SetCpuPowerSettingPerformanceType, SaveAdditionalPowerSettings and
 * SavePowerSettingsForPerformanceType write Minimum, Maximum or Auto values into whichever scheme
 * is active at the time. All methods share the collaborators created in the constructor.
 */
using MelneZo.CommonTypes;
using MelneZo.QuickCPU.Model.Power;
using MelneZo.QuickCPU.Service.Message;
using Melnezo.Quickcpu.Infrastructure.Logging;
using Melnezo.Quickcpu.Infrastructure.Model;
using Melnezo.Quickcpu.Infrastructure.Service;
using Melnezo.Quickcpu.Infrastructure.Service.Message;
using Processor.Management.Power.Model;
using Processor.Management.Power.Service;
using Processor.Management.Power.Service.Message;
using Processor.Management.SystemResources;
using Processor.Management.SystemResources.Message;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// Holds no state besides its collaborators and the fixed index tables below. Every public
    /// method reads the active scheme and the registry afresh, so calls need no particular order
    /// after construction.
    /// </summary>
    internal class ApplicationPowerService
    {
        /// <summary>
        /// Supplies the OS version that IsPowerModeSupportedByOs checks.
        /// </summary>
        SystemService _systemService;
        /// <summary>
        /// Wraps every power-scheme operation used here: query, activate, import, delete and
        /// reading or writing setting values.
        /// </summary>
        ProcessorPowerManager _processorPowerManager;
        /// <summary>
        /// Stores and reads the id of the application's scheme. That id is the only link between
        /// the app and its scheme across runs.
        /// </summary>
        RegistryManager _registryManager;
        /// <summary>
        /// Read only by VerboseLog, to decide whether verbose messages are written.
        /// </summary>
        AppSettingsManager _appSettingManager;
        /// <summary>
        /// Provides the scheme resource file, the scheme's display name and temporary-file
        /// deletion.
        /// </summary>
        ResourceManagementService _resourceManagementService;
        /// <summary>
        /// Runs the command line that ExportSchemeCommand builds.
        /// </summary>
        Processor.Management.SystemManagementService _systemManagementService;
        /// <summary>
        /// Receives error messages. Verbose messages go through VerboseLog instead.
        /// </summary>
        ILogger _logger;

        //Cpu Performance Settings      
        private readonly int _minOsVersionForOverlaySupport = 10;
        /// <summary>
        /// Both limits must hold at once. IsPowerModeSupportedByOs compares the major version and
        /// the build number separately.
        /// </summary>
        private readonly int _minOsBuildVersionForOverlaySupport = 1709;

        /// <summary>
        /// Has no initializer, so it holds the C# default of 0. That 0 is the energy preference
        /// sent for the Maximum profile.
        /// </summary>
        private int _indexEnergyPerfPreferenceMaxPerf;
        /// <summary>
        /// The Minimum profile uses 5 for core parking, frequency scaling and turbo boost, and 90
        /// for energy preference.
        /// </summary>
        private int _indexCoreParkingMinPerf = 5;
        private int _indexFrequencyScalingMinPerf = 5;
        private int _indexTurboBoostMinPerf = 5;
        /// <summary>
        /// Higher energy-preference values go with the low-performance profile here: Minimum uses
        /// 90, Auto 35 and Maximum 0.
        /// </summary>
        private int _indexEnergyPerfPreferenceMinPerf = 90;

        /// <summary>
        /// The Maximum profile sends 100 for core parking, frequency scaling and turbo boost.
        /// </summary>
        private int _indexCoreParkingMaxPerf = 100;
        private int _indexFrequencyScalingMaxPerf = 100;
        private int _indexTurboBoostMaxPerf = 100;

        /// <summary>
        /// The Auto profile values. With the last parameter of SetCpuPowerSettingPerformanceType
        /// set, Auto swaps frequency scaling 50 for the Maximum value 100.
        /// </summary>
        private int _indexCoreParkingAutoPerf = 100;
        private int _indexFrequencyScalingAutoPerf = 50;
        private int _indexTurboBoostAutoPerf = 60;
        private int _indexEnergyPerfPreferenceAutoPerf = 35;

        /// <summary>
        /// Builds every collaborator at once, so no method has to null-check them before use.
        /// </summary>
        public ApplicationPowerService()
        {
            // Each collaborator is created with new here and owned by this instance. Nothing is
            // passed in from outside.
            InitializeServices();
        }

        /// <summary>
        /// Creates the logger first and the settings manager second. VerboseLog depends on both.
        /// </summary>
        private void InitializeServices()
        {
            _logger = new Logger();
            _appSettingManager = new AppSettingsManager();
            _processorPowerManager = new ProcessorPowerManager();
            // Binds the registry manager to the application's product name. All later reads and
            // writes of the scheme id go through this instance.
            _registryManager = new RegistryManager(ApplicationProductName.QuickCpu, true);
            _resourceManagementService = new ResourceManagementService();
            _systemManagementService = new Processor.Management.SystemManagementService();
            _systemService = new SystemService();   
            
        }
        /// <summary>
        /// Returns true only when the OS call succeeds, returns data, and both version parts meet
        /// their minimums. For example, major 10 with build 1709 passes, while major 10 with build
        /// 1703 fails. Because the build check is independent of the major version, major 11 with a
        /// build below 1709 would also fail.
        /// </summary>
        public bool IsPowerModeSupportedByOs()
        {
            OperatingSystemDataResponse osDataResponse = _systemService.GetOperatingSystemDetails();

            // A failed call or missing data falls through to false rather than throwing.
            if (osDataResponse.Success)
            {
                if (osDataResponse.OperatingSystemData != null)
                {
                    if (osDataResponse.OperatingSystemData.MajorVersion >= _minOsVersionForOverlaySupport && osDataResponse.OperatingSystemData.BuildNumber >= _minOsBuildVersionForOverlaySupport)
                    {
                        return true;
                    }

                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the stored scheme id with the active one. Two empty ids return false so that
        /// "nothing stored and nothing readable" is not reported as active. If only one id is
        /// empty, the ids differ and the result is also false.
        /// </summary>
        public bool IsQuickCpuPowerPlanActive()
        {
            var appPowerSchemeId = _registryManager.GetApplicationPowerSchemeIdFromRegistryAsGuid();
            var systemPowerSchemeId = _processorPowerManager.GetActivePowerSchemeId();

            // Catches the case where both reads fail and return Guid.Empty. Plain equality would
            // otherwise report that case as active.
            if (appPowerSchemeId == Guid.Empty && systemPowerSchemeId == Guid.Empty)
            {
                return false;
            }

            if (appPowerSchemeId == systemPowerSchemeId)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Activates the stored scheme with the fewest changes possible. The order is: already
        /// active, then present in the system list, then activate by stored id directly, then build
        /// a new scheme. It returns whether a scheme ends up active. Errors are logged and
        /// exceptions return false. Unlike the public overloads, two empty ids compare equal here
        /// and return true.
        /// </summary>
        private bool ConfigureQuickCpuPowerPlan(PowerStateType powerState)
        {
            try
            {
                var qcSchemeId = _registryManager.GetApplicationPowerSchemeIdFromRegistryAsGuid();
                var powerPlanName = _resourceManagementService.QuickCpuPowerSchemeName;

                var activeSchemeId = _processorPowerManager.GetActivePowerSchemeId();

                // Exits early so that an already active scheme is not re-activated or rebuilt.
                if (activeSchemeId == qcSchemeId)
                {
                    //QC power plan is already active
                    return true;
                }

                // Lists all schemes so the method can check that the stored id still exists before
                // trying to activate it.
                var response = _processorPowerManager.GetAllPowerSchemes();

                if (response.Success)
                {
                    if (response.PowerSchemes != null)
                    {
                        // A list with more than one match is allowed. Only the first match is
                        // activated.
                        var matchingSchemesFull = response.PowerSchemes.Where(p => p.SchemeGuid == qcSchemeId).ToList();

                        if (matchingSchemesFull != null && matchingSchemesFull.Count > 0)
                        {
                            if (_processorPowerManager.SetActiveSchemeG(matchingSchemesFull[0].SchemeGuid))
                            {
                                return true;
                            }
                            else
                            {
                                _logger.Error(string.Format(SmartAssembly.StringsEncoding.Strings.Get(107349396), powerPlanName));
                                // Stops after logging and does not try to rebuild when an existing
                                // scheme refuses activation.
                                return false;
                            }
                        }
                        else
                        {
                            //try restoring the scheme from registry if the actual scheme does not exist in the system
                            if (qcSchemeId != Guid.Empty)
                            {
                                if (!_processorPowerManager.SetActiveSchemeG(qcSchemeId))
                                {
                                    //System scheme id restore does not succefull
                                    var initResponse = InitializeAndActivateQuickCpuCustomPowerPlan(
                                        new InitializeQcCustomPowerPlanRequest(false, false));

                                    return initResponse.Success;
                                }
                                else
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                // No scheme id is stored at all, so the only option is to build a
                                // new scheme.
                                var initResponse = InitializeAndActivateQuickCpuCustomPowerPlan(new InitializeQcCustomPowerPlanRequest(false, false));
                                return initResponse.Success;
                            }
                        }
                    }
                    else
                    {
                        // The call succeeded but returned no list. This is logged and the method
                        // falls through to false.
                        _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107349339));
                    }
                }
                else
                {
                    _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107349266), response.Message, response.StackTrace);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107348677), ex);   
            }
            return false;
        }

        /// <summary>
        /// Chooses how a new scheme is built. With InitializeSystemPowerPlan set, it tries cloning
        /// High Performance first and falls back to the resource file if that fails. Otherwise it
        /// uses the resource file directly. InitializeOnly is passed through to whichever builder
        /// runs.
        /// </summary>
        private InitializeCustomPowerPlanResponse InitializeAndActivateQuickCpuCustomPowerPlan(InitializeQcCustomPowerPlanRequest request)
        {
            
            if (request.InitializeSystemPowerPlan)
            {
                // The clone path runs first. Only its failure is logged before the fallback.
                var response = InitializeAndConfigureCustomPowerPlanFromExisting(request.InitializeOnly);

                if (response.Success)
                {
                    return response;
                }
                else
                {
                    _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107348660),response.Message, response.StackTrace);
                    // The fallback's own response is returned as is, so the clone failure shows up
                    // only in the log.
                    return InitializeAndConfigureQuickCpuPowerPlan(request.InitializeOnly);
                }
            }

            return InitializeAndConfigureQuickCpuPowerPlan(request.InitializeOnly);   
        }

        /// <summary>
        /// Builds the scheme from the bundled scheme file. It records the active scheme as
        /// OldPowerPlanId before importing, imports the file and sets the 50u time-check interval
        /// for AC and DC. It then stores the new id in the registry. Unless initializeOnly is set,
        /// it copies display, fan and profile settings from the old scheme and activates the new
        /// one. The temporary file is deleted whether or not the import succeeded.
        /// </summary>
        private InitializeCustomPowerPlanResponse InitializeAndConfigureQuickCpuPowerPlan(
            bool initializeOnly = false)
        {
            var initResponse = new InitializeCustomPowerPlanResponse();
            try
            {
                var response = _resourceManagementService.InitializePowerSchemeFile();
                // Read before the import so that OldPowerPlanId names the scheme the user had. The
                // import itself does not change the active scheme.
                var schemeIdCloneFrom = _processorPowerManager.GetActivePowerSchemeId();
                initResponse.OldPowerPlanId = schemeIdCloneFrom;

                if (response.Success)
                {
                    var schemeId = _processorPowerManager.ImportPowerSchemeFromFile(response.FilePath);

                    // An empty id means the import failed. In that case nothing is written to the
                    // registry.
                    if (schemeId != Guid.Empty)
                    {
                        // The same interval is written for both power sources so the scheme
                        // behaves the same on battery and on mains.
                        _processorPowerManager.SetProcessorPerformanceTimeCheckInterval(schemeId, 50u, PowerStateType.AC);
                        _processorPowerManager.SetProcessorPerformanceTimeCheckInterval(schemeId, 50u, PowerStateType.DC);

                        // The registry is updated before activation. So even if activation below
                        // fails, later calls will find and try this new scheme. A failed registry
                        // write is only logged.
                        if (!_registryManager.SetApplicationPowerSchemeIdToRegistry(schemeId))
                        {
                            _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107348547));
                        }
                        if (initializeOnly)
                        {
                            // With initializeOnly set, the scheme is left inactive and success
                            // means only that the import worked.
                            initResponse.Success = true;
                            initResponse.NewPowerPlanId = schemeId;
                        }
                        else
                        {
                            //clone setting from source power scheme
                            ClonePowerSchemeSettingsBeforeInitQCPowerPlan(schemeIdCloneFrom, schemeId);
                            // The success flag comes straight from activation. A scheme that
                            // imported but could not be activated reports false yet keeps
                            // NewPowerPlanId.
                            initResponse.Success = _processorPowerManager.SetActiveSchemeG(schemeId);
                            initResponse.NewPowerPlanId = schemeId;
                        }
                    }
                    else
                    {
                        initResponse.Success = false;
                        initResponse.Message = SmartAssembly.StringsEncoding.Strings.Get(107348990);
                    }
                    // Tries the delete twice with a 100 ms pause, allowing a briefly held file to
                    // be released. A second failure is only logged and does not change Success.
                    if (!_resourceManagementService.TryDeleteFile(response.FilePath))
                    {
                        Thread.Sleep(100);
                        if (!_resourceManagementService.TryDeleteFile(response.FilePath))
                        {
                            _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107348913));
                        }
                    }
                }
                else
                {
                    // The resource file could not be prepared. The stored message becomes a format
                    // argument, and the stack trace is carried over.
                    initResponse.Success = false;
                    initResponse.Message = string.Format(SmartAssembly.StringsEncoding.Strings.Get(107348820), response.Message);
                    initResponse.StackTrace = response.StackTrace;
                }
            }
            catch (Exception ex)
            {
                initResponse.Success = false;
                initResponse.Message = ex.Message;
                initResponse.StackTrace = ex.StackTrace;
            }

            return initResponse;
        }

        /// <summary>
        /// Builds the scheme by cloning the system's High Performance scheme. It renames and
        /// re-describes the clone and stores the clone's id in the registry. Success depends only
        /// on the clone step. Naming, description and registry writes are not checked, except that
        /// a registry failure is logged.
        /// </summary>
        private InitializeCustomPowerPlanResponse InitializeAndConfigureCustomPowerPlanFromExisting(bool initializeOnly = false)
        {
            var initResponse = new InitializeCustomPowerPlanResponse();
            try
            {
                var response = _processorPowerManager.GetSystemDefaultPowerSchemes();
                var schemeIdCloneFrom = _processorPowerManager.GetActivePowerSchemeId();
                initResponse.OldPowerPlanId = schemeIdCloneFrom;

                if (response.Success)
                {
                    // SingleOrDefault returns null when the id is absent. It throws if the id
                    // appears twice, and the catch below turns that into a failed response.
                    var scheme = response.PowerSchemes
                        .Where(s => s.SchemeGuid == ProcessorPowerPlan.HighPerformancePowerPlanId).SingleOrDefault();

                    if (scheme !=null)
                    {
                        // initializeOnly becomes cloneOnly. When it is false,
                        // CloneAndInstallScheme also activates the clone.
                        var latestQcScheme = CloneAndInstallScheme(scheme, initializeOnly);

                        if (latestQcScheme.Success)
                        {
                            var schemeName = SmartAssembly.StringsEncoding.Strings.Get(107348763);
                            var schemeDesc = SmartAssembly.StringsEncoding.Strings.Get(107348198);
                            // The clone would otherwise carry the source scheme's name. These
                            // calls give it the application's own name and description.
                            _processorPowerManager.SetPowerDomainItemName(PowerDomainItemType.PowerScheme, latestQcScheme.SchemeId, schemeName);
                            _processorPowerManager.SetPowerDomainItemDescription(PowerDomainItemType.PowerScheme, latestQcScheme.SchemeId, schemeDesc);

                            if (!_registryManager.SetApplicationPowerSchemeIdToRegistry(latestQcScheme.SchemeId))
                            {
                                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107348161));
                            }

                            initResponse.NewPowerPlanId = latestQcScheme.SchemeId;
                            // Success is set even when the name, description or registry write
                            // failed, because none of those results are checked here.
                            initResponse.Success = true;               
                        }
                        else
                        {
                            initResponse.Success = false;
                            initResponse.Message = string.Format(SmartAssembly.StringsEncoding.Strings.Get(107348092), latestQcScheme.Message);
                            initResponse.StackTrace = latestQcScheme.StackTrace;
                        }
                    }
                    else
                    {
                        // The High Performance scheme is not among the system defaults, so there
                        // is nothing to clone.
                        initResponse.Success = false;
                        initResponse.Message = SmartAssembly.StringsEncoding.Strings.Get(107348031);
                    }
                }
                else
                {
                    initResponse.Success = false;
                    initResponse.Message = string.Format(SmartAssembly.StringsEncoding.Strings.Get(107347990), response.Message);
                    initResponse.StackTrace = response.StackTrace;
                }
            }
            catch (Exception ex)
            {
                initResponse.Success = false;
                initResponse.Message = ex.Message;
                initResponse.StackTrace = ex.StackTrace;
            }

            return initResponse;
        }
        /// <summary>
        /// Writes display brightness 100 for the AC state of the scheme currently addressed by the
        /// power manager. A failure is reported only through verbose logging.
        /// </summary>
        private void SetSchemeBrightness()
        {
            LogIfFailure(
                _processorPowerManager.SavePowerSettingForType(
                    PowerSettingType.SchemeDisplayBrightness,
                    100,
                    PowerStateType.AC
                    )
                );
        }

        /// <summary>
        /// Copies a scheme by exporting it to a timestamped file next to the running assembly and
        /// importing that file. Importing yields a new GUID, which becomes SchemeId. Unless
        /// cloneOnly is set, the copy is also activated. The exported file is then deleted.
        /// </summary>
        internal CloneAndInstallSchemeResponse CloneAndInstallScheme(
            PowerScheme powerScheme, bool cloneOnly = false)
        {
            var response = new CloneAndInstallSchemeResponse();
            try
            {
                if (powerScheme != null)
                {
                    // A null scheme name becomes an empty string so the file-name format still
                    // works.
                    var schemeName = string.Empty;

                    if (powerScheme.SchemeName != null)
                    {
                        schemeName = powerScheme.SchemeName;
                    }

                    // Adds a timestamp to the file name so that repeated calls do not collide on
                    // an existing file.
                    var copiedFileName = string.Format(SmartAssembly.StringsEncoding.Strings.Get(107392164), schemeName,
                        DateTime.Now.ToString(
                            SmartAssembly.StringsEncoding.Strings.Get(107392139)));

                    // The file is written in the folder of the assembly that contains FormMain.
                    var schemeFilePath = typeof(FormMain).Assembly.Location;

                    if (!string.IsNullOrEmpty(schemeFilePath))
                    {
                        var fileName = Path.GetFileName(schemeFilePath);
                        // Swaps the assembly's file name for the generated one. For example, a
                        // location ending in app.exe becomes the same folder plus the generated
                        // name.
                        schemeFilePath = schemeFilePath.Replace(fileName, copiedFileName);

                        //generate the new file
                        var exportResponse = ExportSchemeCommand(powerScheme, schemeFilePath);

                        if (exportResponse.Success)
                        {
                            var schemeId = _processorPowerManager.ImportPowerSchemeFromFile(schemeFilePath);

                            // If the import returns an empty id, Success is not set here, so the
                            // response keeps its initial value.
                            if (schemeId != Guid.Empty)
                            {
                                if (cloneOnly)
                                {
                                    response.SchemeId = schemeId;
                                    response.Success = true;
                                }
                                else
                                {
                                    // The return value of this activation is not checked, so
                                    // Success is true once the import has worked.
                                    _processorPowerManager.SetActivePowerScheme(schemeId);
                                    response.SchemeId = schemeId;
                                    response.Success = true;
                                }
                            }

                            //delete the new file
                            if (!_resourceManagementService.TryDeleteFile(schemeFilePath))
                            {
                                // Waits 200 ms, longer than the 100 ms retry used for the resource
                                // file, before the second delete attempt.
                                Thread.Sleep(200);
                                if (!_resourceManagementService.TryDeleteFile(schemeFilePath))
                                {
                                    // A leftover file only sets Message. Success stays as set
                                    // above, so callers can receive a success that also carries a
                                    // message.
                                    response.Message = string.Format(SmartAssembly.StringsEncoding.Strings.Get(107348397), schemeFilePath);
                                }
                            }
                        }
                        else
                        {
                            response.Success = false;
                            response.Message = exportResponse.Message;
                        }
                    }
                    else
                    {
                        // The assembly location was null or empty, so there is no folder to write
                        // the export into.
                        response.Success = false;
                        response.Message = SmartAssembly.StringsEncoding.Strings.Get(107348328);
                    }
                }
                else
                {
                    response.Success = false;
                    response.Message = SmartAssembly.StringsEncoding.Strings.Get(107348235);
                }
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
        /// Builds a command-line argument string from the target path and the scheme GUID, runs it
        /// through RunCmdCommand and returns that call's response. On failure, the GUID is added to
        /// the message.
        /// </summary>
        internal Response ExportSchemeCommand(PowerScheme powerScheme, string schemeFilePath)
        {
            var response = new Response();
            try
            {
                // Only the path is checked for null. A null scheme throws when its GUID is read,
                // and the catch turns that into a failed response.
                if (schemeFilePath != null)
                {
                    var arguments = string.Format(SmartAssembly.StringsEncoding.Strings.Get(107392266), schemeFilePath,
                        powerScheme.SchemeGuid.ToString());
                    // The runner's own response object replaces the local one, so its Success and
                    // StackTrace reach the caller unchanged.
                    response = _systemManagementService.RunCmdCommand(
                        arguments, string.Empty);

                    if (!response.Success)
                    {
                        response.Message = string.Format(SmartAssembly.StringsEncoding.Strings.Get(107380454), powerScheme.SchemeGuid.ToString(), response.Message);
                    }
                }
                else
                {
                    response.Success = false;
                    response.Message = SmartAssembly.StringsEncoding.Strings.Get(107380389);
                }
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
        /// Sends the four core indexes (core parking, frequency scaling, turbo boost, energy
        /// preference) for the chosen profile and power state. If that succeeds, it writes the
        /// fuller setting set through SavePowerSettingsForPerformanceType and then re-applies the
        /// active scheme. For example, Auto with the last parameter set sends 100, 100, 60 and 35.
        /// Without it, Auto sends 100, 50, 60 and 35.
        /// </summary>
        internal void SetCpuPowerSettingPerformanceType(PerformanceSettingType performanceSettingsType, PowerStateType selectedPowerState, bool intelHwpEnabled = false)
        {
            SavePowerSettingsRequest request = null;

            // Maximum sends 100, 100, 100 and 0, whatever the last parameter is.
            if (performanceSettingsType == PerformanceSettingType.Maximum)
            {
                request = new SavePowerSettingsRequest();
                request.CpuCoreParkingIndex = _indexCoreParkingMaxPerf;
                request.CpuFrequencyScalingIndex = _indexFrequencyScalingMaxPerf;
                request.CpuTurboBoostIndex = _indexTurboBoostMaxPerf;
                request.CpuEnergyPerfPref = _indexEnergyPerfPreferenceMaxPerf;
                request.PowerState = selectedPowerState;
            }
            else if (performanceSettingsType == PerformanceSettingType.Minimum)
            {
                // Both branches here send the same Minimum values: 5, 5, 5 and 90.
                if (intelHwpEnabled)
                {
                    request = new SavePowerSettingsRequest();
                    request.CpuCoreParkingIndex = _indexCoreParkingMinPerf;
                    request.CpuFrequencyScalingIndex = _indexFrequencyScalingMinPerf;
                    request.CpuTurboBoostIndex = _indexTurboBoostMinPerf;
                    request.CpuEnergyPerfPref = _indexEnergyPerfPreferenceMinPerf;
                    request.PowerState = selectedPowerState;
                }
                else
                {
                    request = new SavePowerSettingsRequest();
                    request.CpuCoreParkingIndex = _indexCoreParkingMinPerf;
                    request.CpuFrequencyScalingIndex = _indexFrequencyScalingMinPerf;
                    request.CpuTurboBoostIndex = _indexTurboBoostMinPerf;
                    request.CpuEnergyPerfPref = _indexEnergyPerfPreferenceMinPerf;
                    request.PowerState = selectedPowerState;
                }
            }
            else if (performanceSettingsType == PerformanceSettingType.Auto)
            {
                if (intelHwpEnabled)
                {
                    request = new SavePowerSettingsRequest();
                    request.CpuCoreParkingIndex = _indexCoreParkingAutoPerf;
                    request.CpuFrequencyScalingIndex = _indexFrequencyScalingMaxPerf;
                    request.CpuTurboBoostIndex = _indexTurboBoostAutoPerf;
                    request.CpuEnergyPerfPref = _indexEnergyPerfPreferenceAutoPerf;
                    request.PowerState = selectedPowerState;
                }
                else
                {
                    request = new SavePowerSettingsRequest();
                    request.CpuCoreParkingIndex = _indexCoreParkingAutoPerf;
                    request.CpuFrequencyScalingIndex = _indexFrequencyScalingAutoPerf;
                    request.CpuTurboBoostIndex = _indexTurboBoostAutoPerf;
                    request.CpuEnergyPerfPref = _indexEnergyPerfPreferenceAutoPerf;
                    request.PowerState = selectedPowerState;
                }
            }
            else
            {
                // For an unrecognised profile the request stays null, so nothing is saved and the
                // method only logs.
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107380364));
            }

            if (request != null)
            {
                var response = _processorPowerManager.SavePowerSettings(request);

                if (response.Success)
                {
                    // Runs only after the core save succeeded, so the two writes never get out of
                    // step for a given call.
                    SavePowerSettingsForPerformanceType(performanceSettingsType, selectedPowerState, intelHwpEnabled);
                    // Reads the active scheme again after the writes. Re-applying it makes the
                    // newly written values take effect.
                    var powerSchemeId = _processorPowerManager.GetActivePowerSchemeId();

                    if (powerSchemeId != Guid.Empty)
                    {
                        _processorPowerManager.SetActiveSchemeG(powerSchemeId);
                    }
                }
                else
                {
                    _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107380307), response.Message, response.StackTrace);
                }
            }
        }

        /// <summary>
        /// Writes seven further processor values for the given profile and power state, one setting
        /// at a time. A failed write is only verbose-logged and does not stop the rest. A profile
        /// other than Minimum, Maximum or Auto writes nothing.
        /// </summary>
        public void SaveAdditionalPowerSettings(
            PerformanceSettingType performanceType,
            PowerStateType powerState)
        {
            if (performanceType == PerformanceSettingType.Minimum)
            {
                // Minimum sends 0, 1, 2, 2, 1, 1 and 90 for the seven settings in the order
                // written below.
                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.PerformanceCoreParkingMinimumCoreCountPercent,
                        0,
                        powerState));

                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.ProcessorPerformanceBoostMode,
                        1,
                        powerState));

                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.ProcessorPerformanceIncreasePolicy,
                        2,
                       powerState));

                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.ProcessorPerformanceIncreaseThreshold,
                        2,
                        powerState));

                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.ProcessorPerformanceDecreasePolicy,
                        1,
                        powerState));

                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.ProcessorPerformanceDecreaseThreshold,
                        1,
                        powerState));

                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.PowerProcessorPerformanceEnergyPreference,
                        90,
                        powerState));
            }
            else if (performanceType == PerformanceSettingType.Maximum)
            {
                // Maximum sends 1, 0, 1, 1, 2, 0 and 0.
                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.PerformanceCoreParkingMinimumCoreCountPercent,
                        1,
                        powerState));

                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.ProcessorPerformanceBoostMode,
                        0,
                        powerState));

                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.ProcessorPerformanceIncreasePolicy,
                        1,
                        powerState));

                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.ProcessorPerformanceIncreaseThreshold,
                        1,
                        powerState));

                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.ProcessorPerformanceDecreasePolicy,
                        2,
                        powerState));

                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.ProcessorPerformanceDecreaseThreshold,
                        0,
                        powerState));

                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.PowerProcessorPerformanceEnergyPreference,
                        0,
                        powerState));
            }
            else if (performanceType == PerformanceSettingType.Auto)
            {
                // Auto matches Maximum in the first six values (2 for core parking differs) and
                // sends 50 for energy preference, between Maximum's 0 and Minimum's 90.
                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.PerformanceCoreParkingMinimumCoreCountPercent,
                        2,
                        powerState));

                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.ProcessorPerformanceBoostMode,
                        0,
                        powerState));

                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.ProcessorPerformanceIncreasePolicy,
                        1,
                        powerState));

                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.ProcessorPerformanceIncreaseThreshold,
                        1,
                        powerState));

                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.ProcessorPerformanceDecreasePolicy,
                        2,
                        powerState));

                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.ProcessorPerformanceDecreaseThreshold,
                        0,
                        powerState));

                LogIfFailure(
                    _processorPowerManager.SavePowerSettingForType(
                        PowerSettingType.PowerProcessorPerformanceEnergyPreference,
                        50,
                        powerState));
            }
        }

        /// <summary>
        /// Writes ten processor indexes into the active scheme for one power state, using a fixed
        /// table per profile. Nothing happens when the active scheme id cannot be read. An unknown
        /// profile throws ArgumentException, but only after an active scheme was found. The last
        /// parameter does not change any of the values.
        /// </summary>
        public void SavePowerSettingsForPerformanceType(
            PerformanceSettingType performanceType, PowerStateType powerState, bool intelHwpEnabled = false)
        {

            // These starting values equal the Auto row except for boost policy (2 here, 0 in
            // Auto). Every case of the switch overwrites all ten, so the starting values are never
            // written.
            uint coreParkingMinCoresIndex = 60;
            uint coreParkingMaxCoresIndex = 100;
            uint procMinStateFreqScalingIndex = 100;
            uint procMaxStateFreqScalingIndex = 100;
            uint procTurboBoostIndex = 65;         
            uint procIdleDemoteThresholdIndex = 50;
            uint procIdlePromoteThresholdIndex = 40;
            uint procEnergyPerfPrefIndex = 35;
            uint procPerfBoostThresholdIndex = 50;
            uint procPerfBoostPolicyIndex = 2;


            var powerSchemeId = _processorPowerManager.GetActivePowerSchemeId();
            // The subgroup GUID is parsed from a stored string. All ten writes below target this
            // one subgroup.
            var procPowerSettingSubGrp = new Guid(SmartAssembly.StringsEncoding.Strings.Get(107380242));

            // An empty id means the active scheme could not be read. The method then returns
            // without writing or throwing.
            if (powerSchemeId != Guid.Empty)
            {
                    switch (performanceType)
                    {
                        case PerformanceSettingType.Minimum:
                            
                            // Minimum: core parking min 20 and max 40, frequency min 5 and max 25,
                            // turbo 5, idle demote 90 and promote 80, energy preference 95, boost
                            // threshold 90, boost policy 1.
                            coreParkingMinCoresIndex = 20;
                            coreParkingMaxCoresIndex = 40;
                            procMinStateFreqScalingIndex = 5;
                            procMaxStateFreqScalingIndex = 25;
                            procTurboBoostIndex = 5;
                            procIdleDemoteThresholdIndex = 90;
                            procIdlePromoteThresholdIndex = 80;
                            procEnergyPerfPrefIndex = 95;
                            procPerfBoostThresholdIndex = 90;
                            procPerfBoostPolicyIndex = 1;

                            break;
                        case PerformanceSettingType.Maximum:

                            // Maximum: all capacity values at 100, idle demote 0 and promote 10,
                            // energy preference 0, boost threshold 25, boost policy 2.
                            coreParkingMinCoresIndex = 100;
                            coreParkingMaxCoresIndex = 100;
                            procMinStateFreqScalingIndex = 100;
                            procMaxStateFreqScalingIndex = 100;
                            procTurboBoostIndex = 100;
                            procIdleDemoteThresholdIndex = 0;
                            procIdlePromoteThresholdIndex = 10;
                            procEnergyPerfPrefIndex = 0;
                            procPerfBoostThresholdIndex = 25;
                            procPerfBoostPolicyIndex = 2;

                            break;
                        case PerformanceSettingType.Auto:
                            
                            // Auto: capacity values at 100 like Maximum, but turbo 65, idle demote
                            // 50 and promote 40, energy preference 35, boost threshold 50 and
                            // boost policy 0.
                            coreParkingMinCoresIndex = 100;
                            coreParkingMaxCoresIndex = 100;
                            procMinStateFreqScalingIndex = 100;
                            procMaxStateFreqScalingIndex = 100;
                            procTurboBoostIndex = 65;
                            procIdleDemoteThresholdIndex = 50;
                            procIdlePromoteThresholdIndex = 40;
                            procEnergyPerfPrefIndex = 35;
                            procPerfBoostThresholdIndex = 50;
                            procPerfBoostPolicyIndex = 0;

                            break;
                        default:
                            // Thrown inside the scheme check, so callers only see it when an
                            // active scheme exists.
                            throw new ArgumentException(SmartAssembly.StringsEncoding.Strings.Get(107380673));
                    }

                    // Core parking min cores percentage
                    _processorPowerManager.SetPowerSettingIndex(
                        powerSchemeId,
                        procPowerSettingSubGrp,
                        ProcessorPowerPolicySetting.PerformanceCoreParkingMinCores,
                        coreParkingMinCoresIndex,
                       powerState);

                    // Core parking max cores percentage
                    _processorPowerManager.SetPowerSettingIndex(
                        powerSchemeId,
                        procPowerSettingSubGrp,
                        ProcessorPowerPolicySetting.PerformanceCoreParkingMaxCores,
                        coreParkingMaxCoresIndex,
                        powerState);

                    // Min state frequency scaling
                    _processorPowerManager.SetPowerSettingIndex(
                        powerSchemeId,
                        procPowerSettingSubGrp,
                        ProcessorPowerPolicySetting.MinimumProcessorStateFrequencyScaling,
                        procMinStateFreqScalingIndex,
                       powerState);

                    // Max state frequency scaling
                    _processorPowerManager.SetPowerSettingIndex(
                        powerSchemeId,
                        procPowerSettingSubGrp,
                        ProcessorPowerPolicySetting.ProcessorMaximumPerformanceState,
                        procMaxStateFreqScalingIndex,
                        powerState);

                    // Processor turbo boost mode
                    _processorPowerManager.SetPowerSettingIndex(
                        powerSchemeId,
                        procPowerSettingSubGrp,
                        ProcessorPowerPolicySetting.ProcessorTurboBoost,
                        procTurboBoostIndex,
                        powerState);                
                    
                    // Processor idle demote threshold
                    _processorPowerManager.SetPowerSettingIndex(
                        powerSchemeId,
                        procPowerSettingSubGrp,
                        ProcessorPowerPolicySetting.ProcessorIdleDemoteThreshold,
                        procIdleDemoteThresholdIndex,
                        powerState);
                    
                    // Processor idle promote threshold
                    _processorPowerManager.SetPowerSettingIndex(
                        powerSchemeId,
                        procPowerSettingSubGrp,
                        ProcessorPowerPolicySetting.ProcessorIdlePromoteThreshold,
                        procIdlePromoteThresholdIndex,
                        powerState);

                    // Energy performance preference
                    _processorPowerManager.SetPowerSettingIndex(
                        powerSchemeId,
                        procPowerSettingSubGrp,
                        ProcessorPowerPolicySetting.ProcessorEnergyPerformancePreference,
                        procEnergyPerfPrefIndex,
                        powerState);

                    // Performance boost threshold
                    _processorPowerManager.SetPowerSettingIndex(
                        powerSchemeId,
                        procPowerSettingSubGrp,
                        ProcessorPowerPolicySetting.ProcessorPerformanceIncreaseThreshold,
                        procPerfBoostThresholdIndex,
                        powerState);

                    // Performance boost policy
                    _processorPowerManager.SetPowerSettingIndex(
                        powerSchemeId,
                        procPowerSettingSubGrp,
                        ProcessorPowerPolicySetting.ProcessorPerformanceIncreasePolicy,
                        procPerfBoostPolicyIndex,
                        powerState);
            }
        }

        /// <summary>
        /// Re-activates whichever scheme is active now, which applies values that were edited into
        /// it. It returns the activation result. An empty id or any exception gives false.
        /// </summary>
        public bool ReactivateCurrentPowerPlan()
        {
            bool hasActiveSchemeBeenReApplied = false;
           try
            {
                var currentSchemeId = _processorPowerManager.GetActivePowerSchemeId();

                if (currentSchemeId != Guid.Empty)
                {
                    // Returns straight from the activation. The local flag only supplies the false
                    // result for the other paths.
                    return _processorPowerManager.SetActiveSchemeG(currentSchemeId);
                }
            }
            catch (Exception)
            {
                
            }

            return hasActiveSchemeBeenReApplied;
        }

        /// <summary>
        /// Makes the stored scheme active without rebuilding it. If the stored scheme is already
        /// active and its id is not empty, it reports success and leaves both ids empty. Otherwise
        /// it copies display, fan and profile settings from the active scheme into the stored one
        /// and activates it. If that fails, the stored scheme is deleted and a new one is built. A
        /// missing scheme also leads to a new one.
        /// </summary>
        public InitializeCustomPowerPlanResponse ConfigureQuickCpuPowerPlanLegacy()
        {
            var response = new InitializeCustomPowerPlanResponse();

            try
            {
                var qcSchemeId = _registryManager.GetApplicationPowerSchemeIdFromRegistryAsGuid();
                var activeSchemeId = _processorPowerManager.GetActivePowerSchemeId();

                // The empty check keeps two empty ids (nothing stored, nothing readable) from
                // counting as active.
                if (activeSchemeId == qcSchemeId && activeSchemeId != Guid.Empty)
                {
                    response.Success = true;     
                }
                else
                {
                    if (qcSchemeId != Guid.Empty)
                    {
                        var cloneFrom = _processorPowerManager.GetPowerSchemeById(qcSchemeId);

                        if (cloneFrom.Success  && cloneFrom.Scheme !=null)
                        {
                            // Settings are copied before activation, so the stored scheme takes on
                            // the user's current display, fan and profile values.
                            ClonePowerSchemeSettingsBeforeInitQCPowerPlan(activeSchemeId, cloneFrom.Scheme.SchemeGuid);
                            if (_processorPowerManager.SetActiveSchemeG(cloneFrom.Scheme.SchemeGuid))
                            {
                                response.NewPowerPlanId = cloneFrom.Scheme.SchemeGuid;
                                response.OldPowerPlanId = activeSchemeId;
                                response.Success = true;
                            }
                            else
                            {
                                _logger.Error(string.Format(SmartAssembly.StringsEncoding.Strings.Get(107380640), _resourceManagementService.QuickCpuPowerSchemeName));

                                //delete the skim down cloned scheme or restored scheme
                                if (!_processorPowerManager.DeleteScheme(cloneFrom.Scheme.SchemeGuid))
                                {
                                    VerboseLog(SmartAssembly.StringsEncoding.Strings.Get(107380579));
                                }
                                // unable to restore an existing skim down qc scheme if exist, create a new one
                                response = InitializeAndActivateQuickCpuCustomPowerPlan(new InitializeQcCustomPowerPlanRequest(false, false));
                                
                            }
                        }
                        else
                        {                           
                            response = InitializeAndActivateQuickCpuCustomPowerPlan(new InitializeQcCustomPowerPlanRequest(false, false));
                        }
                    }
                    else
                    {
                        response = InitializeAndActivateQuickCpuCustomPowerPlan(new InitializeQcCustomPowerPlanRequest(false, false));
                    } 
                }
            }
            catch (Exception ex)
            {
                // Exceptions are both logged and returned. The other paths in this method return
                // their failures without logging them.
                response.Success = false;
                response.Message = ex.Message;
                response.StackTrace = ex.StackTrace;
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107380562), ex);
            }

            return response;  
        }

        /// <summary>
        /// Brings the stored scheme up to date. When the stored scheme is active, or exists and the
        /// flag is set, it is rebuilt through InitializeAndResetQuickCpuPowerPlan. If the rebuild
        /// fails, the method activates the old scheme. If that also fails, it deletes the old
        /// scheme and builds a new one. With the flag false and the stored scheme inactive, it
        /// reports success and changes nothing.
        /// </summary>
        public InitializeCustomPowerPlanResponse ConfigureQuickCpuPowerPlan(
            bool initializeAndActivateIfExistingSchemeNotFound = true)
        {
            var response = new InitializeCustomPowerPlanResponse();

            try
            {
                var qcSchemeId = _registryManager.GetApplicationPowerSchemeIdFromRegistryAsGuid();
                var activeSchemeId = _processorPowerManager.GetActivePowerSchemeId();

                // Even an already active scheme is rebuilt rather than left alone. This is the
                // main difference from ConfigureQuickCpuPowerPlanLegacy.
                if (activeSchemeId == qcSchemeId && activeSchemeId != Guid.Empty)
                {                    
                    return InitializeAndResetQuickCpuPowerPlan(qcSchemeId);
                }
                else
                {
                    if (initializeAndActivateIfExistingSchemeNotFound)
                    {
                        if (qcSchemeId != Guid.Empty)
                        {
                            // Checks that the stored id still resolves to a scheme before trying
                            // to rebuild it.
                            var cloneFrom = _processorPowerManager.GetPowerSchemeById(qcSchemeId);                            
                            if (cloneFrom.Success && cloneFrom.Scheme != null)
                            {
                                var reInitResponse = InitializeAndResetQuickCpuPowerPlan(qcSchemeId);
                                if (reInitResponse.Success)
                                {
                                    return reInitResponse;
                                }
                                else
                                {
                                    //delete the newly created scheme if any
                                    if (reInitResponse.NewPowerPlanId != Guid.Empty)
                                    {
                                        _processorPowerManager.DeleteScheme(reInitResponse.NewPowerPlanId);
                                    }
                                    _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107380505), reInitResponse.Message, reInitResponse.StackTrace);
                                    // The rebuild failed, so the method falls back to activating
                                    // the untouched old scheme and records the previously active
                                    // scheme as OldPowerPlanId.
                                    if (_processorPowerManager.SetActiveSchemeG(cloneFrom.Scheme.SchemeGuid))
                                    {
                                        response.NewPowerPlanId = cloneFrom.Scheme.SchemeGuid;
                                        response.OldPowerPlanId = activeSchemeId;
                                        response.Success = true;
                                    }
                                    else
                                    {

                                        _logger.Error(string.Format(SmartAssembly.StringsEncoding.Strings.Get(107379908), _resourceManagementService.QuickCpuPowerSchemeName));

                                        //delete the existing qc scheme
                                        if (!_processorPowerManager.DeleteScheme(cloneFrom.Scheme.SchemeGuid))
                                        {
                                            // Failure to delete the unusable scheme is only
                                            // verbose-logged. A new scheme is built regardless.
                                            VerboseLog(SmartAssembly.StringsEncoding.Strings.Get(107379851));
                                        }

                                        //create a new qc scheme
                                        response = InitializeAndActivateQuickCpuCustomPowerPlan(new InitializeQcCustomPowerPlanRequest(false, false));                                       
                                    }
                                }
                            }
                            else
                            {
                                return InitializeAndActivateQuickCpuCustomPowerPlan(new InitializeQcCustomPowerPlanRequest(false, false));
                            }
                        }
                        else
                        {
                            return InitializeAndActivateQuickCpuCustomPowerPlan(new InitializeQcCustomPowerPlanRequest(false, false));
                        }
                    }
                    else
                    {

                        // With the flag false, an inactive or missing stored scheme is reported as
                        // success without any change.
                        response.Success = true;  
                    }
                }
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
        /// Replaces the given scheme with a fresh build that keeps its values. It reads the old
        /// scheme's settings and builds and activates a new scheme. For every setting present in
        /// both schemes, it copies AC and DC values that differ into the new scheme. It then
        /// activates the new scheme and deletes the old one.
        /// </summary>
        private InitializeCustomPowerPlanResponse InitializeAndResetQuickCpuPowerPlan(Guid existingQcPowerPlanId)
        {

            var response = new  InitializeCustomPowerPlanResponse();
            try
            {
                // The snapshot is taken before the new build. If it cannot be read, nothing is
                // created and the method fails.
                var existingSettings = _processorPowerManager.GetListOfSettingsForPowerScheme(existingQcPowerPlanId);
                
                if (existingSettings.Success)
                {

                    var initResponse = InitializeAndActivateQuickCpuCustomPowerPlan(
                         new InitializeQcCustomPowerPlanRequest(false, false));

                    if (initResponse.Success)
                    {
                        // Recorded early so that a later failure still tells the caller which new
                        // scheme was created.
                        response.NewPowerPlanId = initResponse.NewPowerPlanId;

                        var newSettings = _processorPowerManager.GetListOfSettingsForPowerScheme(initResponse.NewPowerPlanId);

                        if (newSettings.Success)
                        {
                            foreach (var setting in newSettings.ListOfSettings)
                            {
                                // Settings are matched on subgroup and setting id. A setting found
                                // only in the new scheme keeps its imported value. SingleOrDefault
                                // throws if the old list holds the same pair twice, and the catch
                                // turns that into a failure.
                                var matchingExistingSetting = existingSettings.ListOfSettings.Where(s => s.SubGroupId == setting.SubGroupId && s.PowerSettingId == setting.PowerSettingId).SingleOrDefault();
                                if (matchingExistingSetting != null)
                                {
                                    // Each power state is compared and written on its own, so a
                                    // setting that differs only on DC gets only its DC value
                                    // written.
                                    if (setting.VlueAcEqual(matchingExistingSetting) == false)
                                    {
                                        _processorPowerManager.SavePowerSettingValue(initResponse.NewPowerPlanId, setting.SubGroupId, setting.PowerSettingId,
                                          matchingExistingSetting.CurrentValueAc, PowerStateType.AC);
                                    }

                                    if (setting.VlueDcEqual(matchingExistingSetting) == false)
                                    {
                                        _processorPowerManager.SavePowerSettingValue(initResponse.NewPowerPlanId, setting.SubGroupId, setting.PowerSettingId,
                                            matchingExistingSetting.CurrentValueDc, PowerStateType.DC);
                                    }
                                }
                            }

                            // If the scheme active before the build was not the one being
                            // replaced, its display, fan and profile values are copied as well.
                            // These are applied after the per-setting copy, so they take
                            // precedence over it.
                            if (initResponse.OldPowerPlanId != existingQcPowerPlanId)
                            {
                                //clone the power scheme settings from cloned/active scheme
                                ClonePowerSchemeSettingsBeforeInitQCPowerPlan(initResponse.OldPowerPlanId, initResponse.NewPowerPlanId);
                            }

                            // Activation happens after all copies so the scheme goes live with its
                            // final values. The new build may already have activated it, so this
                            // call applies the copied values.
                            if (_processorPowerManager.SetActiveSchemeG(initResponse.NewPowerPlanId))
                            {
                                //delete the old scheme
                                if (!_processorPowerManager.DeleteScheme(existingQcPowerPlanId))
                                {
                                    VerboseLog(SmartAssembly.StringsEncoding.Strings.Get(107379834));
                                }
                                
                                // OldPowerPlanId is reported only when it names a different
                                // scheme. When the replaced scheme itself was active, the field is
                                // empty because that scheme was just deleted.
                                if (initResponse.OldPowerPlanId != existingQcPowerPlanId)
                                {
                                    response.OldPowerPlanId = initResponse.OldPowerPlanId;
                                }
                                else
                                {
                                    response.OldPowerPlanId = Guid.Empty;
                                }
                               
                                response.NewPowerPlanId = initResponse.NewPowerPlanId;
                                response.Success = true;
                            }
                            else
                            {
                                // Activation failed, so the new scheme is deleted. NewPowerPlanId
                                // is cleared only when the delete worked, which tells the caller a
                                // scheme may still need cleanup.
                                if (!_processorPowerManager.DeleteScheme(initResponse.NewPowerPlanId))
                                {
                                    VerboseLog(SmartAssembly.StringsEncoding.Strings.Get(107379757));
                                }
                                else
                                {
                                    response.NewPowerPlanId = Guid.Empty;
                                }

                                response.Success = false;
                                response.Message = string.Format(SmartAssembly.StringsEncoding.Strings.Get(107379736));
                            }
                        }
                        else
                        {
                            //delete the new scheme
                            if (!_processorPowerManager.DeleteScheme(initResponse.NewPowerPlanId))
                            {
                                VerboseLog(SmartAssembly.StringsEncoding.Strings.Get(107380139));
                            }

                            response.Success = false;
                            response.StackTrace = newSettings.StackTrace;
                            // A null message is turned into an empty string before formatting. The
                            // same pattern is used in the two failures below.
                            response.Message = string.Format(SmartAssembly.StringsEncoding.Strings.Get(107380122), newSettings.Message == null ? string.Empty : newSettings.Message);
                        }                       
                    }
                    else
                    {
                        response.Success = false;
                        response.StackTrace = initResponse.StackTrace;
                        response.Message = string.Format(SmartAssembly.StringsEncoding.Strings.Get(107380029), initResponse.Message == null ? string.Empty : initResponse.Message);
                    }
                }
                else
                {
                    response.Success = false;
                    response.StackTrace = existingSettings.StackTrace;
                    response.Message = string.Format(SmartAssembly.StringsEncoding.Strings.Get(107379440), existingSettings.Message == null ? string.Empty : existingSettings.Message);
                }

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
        /// Copies display brightness, fan cooling mode and performance profile from one scheme to
        /// another, for DC and then AC, giving six copies. It does nothing if either id is empty or
        /// either scheme cannot be found. A failed copy is only verbose-logged and the rest still
        /// run.
        /// </summary>
        internal void ClonePowerSchemeSettingsBeforeInitQCPowerPlan(Guid schemeIdCloneFrom, Guid schemeIdCloneTo)
        {
            if (schemeIdCloneFrom != Guid.Empty && schemeIdCloneTo != Guid.Empty)
            {
                var powerSchemeCloneFrom = _processorPowerManager.GetPowerSchemeById(schemeIdCloneFrom);
                var powerSchemeCloneTo = _processorPowerManager.GetPowerSchemeById(schemeIdCloneTo);

                // Both schemes are looked up first so the copy is not tried against a deleted or
                // unknown id.
                if (powerSchemeCloneFrom.Success && powerSchemeCloneTo.Success)
                {
                    //clone settings
                    LogIfFailure(
                            _processorPowerManager.ClonePowerSettingValues(schemeIdCloneFrom,
                                schemeIdCloneTo,
                                PowerSettingType.SchemeDisplayBrightness,
                                PowerStateType.DC)
                            );

                    LogIfFailure(
                            _processorPowerManager.ClonePowerSettingValues(schemeIdCloneFrom,
                                schemeIdCloneTo,
                                PowerSettingType.SchemeDisplayBrightness,
                                PowerStateType.AC)
                            );

                    LogIfFailure(
                            _processorPowerManager.ClonePowerSettingValues(schemeIdCloneFrom,
                                schemeIdCloneTo,
                                PowerSettingType.SchemeFanCoolingMode,
                                PowerStateType.DC)
                            );

                    LogIfFailure(
                            _processorPowerManager.ClonePowerSettingValues(schemeIdCloneFrom,
                                schemeIdCloneTo,
                                PowerSettingType.SchemeFanCoolingMode,
                                PowerStateType.AC)
                            );

                    LogIfFailure(
                            _processorPowerManager.ClonePowerSettingValues(schemeIdCloneFrom,
                                schemeIdCloneTo,
                                PowerSettingType.SchemePerformanceProfile,
                                PowerStateType.DC)
                            );

                    LogIfFailure(
                            _processorPowerManager.ClonePowerSettingValues(schemeIdCloneFrom,
                                schemeIdCloneTo,
                                PowerSettingType.SchemePerformanceProfile,
                                PowerStateType.AC)
                            );
                }
            }
        }

        /// <summary>
        /// Returns AC for desktops. For other systems it returns DC only when the power line reads
        /// Offline, so an Online or Unknown status also gives AC.
        /// </summary>
        internal PowerStateType GetPowerState()
        {

            if (IsDesktopSystem())
            {
                return PowerStateType.AC;
            }
            else
            {                
                if (_processorPowerManager.GetPowerLineStatus() == PowerLineStatus.Offline)
                {
                    return PowerStateType.DC;
                }
                else
                {
                    return PowerStateType.AC;
                }
            }
        }

        /// <summary>
        /// A system counts as a desktop only when it reports no system battery and is not
        /// identified as a mobile device. If the device-type query fails, the battery check alone
        /// decides, giving true. Any other battery status gives false.
        /// </summary>
        internal bool IsDesktopSystem() 
        {
            if (_processorPowerManager.GetBatteryChargeStatus() == BatteryChargeStatus.NoSystemBattery)
            {
                var  response = _processorPowerManager.IsDesktopDevice();

                if (response.Success)
                {
                    if (response.DeviteType == PowerDeviceType.Mobile)
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes an information entry only when the logger and settings manager exist and verbose
        /// logging is on. Any exception here, including from the logger, is swallowed so that
        /// logging can never break a power operation.
        /// </summary>
        void VerboseLog(string message)
        {
            try
            {
                if (_logger != null && _appSettingManager != null && _appSettingManager.VerboseLoggingEnabled)
                {
                    _logger.Information(string.Format(SmartAssembly.StringsEncoding.Strings.Get(107401312), message));
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Sends failure messages to VerboseLog. A null response, a success, or a missing or empty
        /// message logs nothing.
        /// </summary>
        private void LogIfFailure(Response response)
        {
            if (response != null && response.Success == false && response.Message !=null && response.Message !=(string.Empty))
            {
                VerboseLog(response.Message);
            }
        }
    }
}
