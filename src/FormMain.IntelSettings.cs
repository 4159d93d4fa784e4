/*
 * Picks the skin palette at startup, switches sensor temperature units, checks and starts the
 * Windows services that monitoring depends on, handles relaunching with administrator rights, and
 * connects Intel setting domains to background monitoring. At startup,
 * InitializeSettingDataForIntelCpu asks the hardware setting service for the domains of the
 * startup profile and hands each one to InitializeDomainSettingMonitoring. That method routes each
 * domain, by type, to its own initializer. The initializers build MSR request objects, store them
 * in form fields, and switch the matching monitor group on only when the request is valid. HWP
 * works differently: it uses hwpMonitorTimer, which is started through Invoke on the UI thread.
 * Unit changes hold _lockQuerySensors so that sensor formatting and every control switch together.
 */
using MelneZo.QuickCPU.Contract;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Event;
using MelneZo.QuickCPU.Model.Power;
using MelneZo.QuickCPU.Model.Settings;
using Melnezo.Quickcpu.Infrastructure.Model;
using Melnezo.Quickcpu.Infrastructure.Service;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using Processor.Management;
using Processor.Management.Cpu;
using Processor.Management.Model.Sensors;
using Processor.Management.Model.Settings;
using SmartAssembly.StringsEncoding;
using System;
using System.Drawing;
using System.Linq;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;

namespace MelneZo.QuickCPU
{
    public partial class FormMain : DevExpress.XtraBars.FluentDesignSystem.FluentDesignForm, ISettingMonitorDataProvider
    {
        /// <summary>
        /// Selects the default palette of the Bezier skin. The SetSkinStyle call is skipped when
        /// that palette is already active, so nothing is restyled when nothing would change.
        /// </summary>
        private void SetDefaultPalette()
        {
            if (DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveSvgPaletteName != DevExpress.LookAndFeel.SkinSvgPalette.Bezier.Default)
            {
                DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(DevExpress.LookAndFeel.SkinSvgPalette.Bezier.Default);
            }
        }

        /// <summary>
        /// Applies the palette name saved in _appSettingManager to the current skin. It falls back
        /// to SetDefaultPalette when the name is null, when the name is empty and the active skin
        /// is not Basic, when the current skin has no such palette, or when no license is available
        /// and the name is not an enabled entry of _applicationRestrictedPalettes. For example, an
        /// unlicensed run with a saved name that matches an enabled restricted entry gets that
        /// palette, while an empty restricted list gives the default. Exceptions are logged and
        /// leave the active palette as it was.
        /// </summary>
        private void InitializeApplicationPalette()
        {
            try
            {
                if (_appSettingManager.ApplicationPaletteName != null)
                {
                    // An empty saved name passes this check only when the active skin is Basic;
                    // the lookup below then runs with that empty name.
                    if (_appSettingManager.ApplicationPaletteName != string.Empty || DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveSkinName == DevExpress.LookAndFeel.SkinStyle.Basic)
                    {
                        var paletteName = _appSettingManager.ApplicationPaletteName;
                        // The returned palette serves only as an existence check; SetSkinStyle
                        // below receives the name and keeps the active skin.
                        var palette = GetPaletteByName(paletteName);
                        if (palette != null)
                        {
                            // With a license, any palette found in the current skin is accepted,
                            // without consulting the restricted list.
                            if (MelneZo.QuickCPU.Service.AppLicenseService.IsLicenseAvailable == true)
                            {
                                DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveSkinName, paletteName);
                            }
                            else
                            {
                                if (_applicationRestrictedPalettes != null && _applicationRestrictedPalettes.Count > 0)
                                {
                                    // Only an entry that matches the caption and is enabled
                                    // counts. SingleOrDefault throws if two enabled entries share
                                    // the caption, in which case the catch below logs it and the
                                    // palette is left unchanged.
                                    var pal = _applicationRestrictedPalettes.Where(p => p.Caption == paletteName && p.Enabled == true).SingleOrDefault();

                                    if (pal != null)
                                    {
                                        DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveSkinName, paletteName);
                                    }
                                    else
                                    {
                                        SetDefaultPalette();
                                    }
                                }
                                else
                                {
                                    SetDefaultPalette();
                                }
                            }
                        }
                        else
                        {
                            SetDefaultPalette();
                        }
                    }
                    else
                    {
                        SetDefaultPalette();
                    }
                }
                else
                {
                    SetDefaultPalette();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107412237) /* Error occurred in InitializeApplicationPalete() method */, ex);
            }
        }

        /// <summary>
        /// Scans the custom SVG palettes of the skin used by the default look and feel and returns
        /// the one whose key name equals paletteName. It returns null when nothing matches, when no
        /// skin is found, or when the lookup throws. The loop does not stop at the first match, so
        /// if more than one key carries that name, the last one seen is returned.
        /// </summary>
        private SvgPalette GetPaletteByName(string paletteName)
        {
            SvgPalette result = null;

            try
            {
                Skin currentSkin = DevExpress.Skins.CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default);

                if (currentSkin != null)
                {
                    foreach (var pal in currentSkin.CustomSvgPalettes)
                    {
                        if (pal.Key.Name == paletteName)
                        {
                            result = pal.Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107411652) /* Error occurred in GetPaleteByName() method */, ex);
            }

            return result;
        }

        /// <summary>
        /// Reads the PageItemSelectionHighlight color from the active palette of the given look and
        /// feel, but only while the Bezier skin is active. It returns Color.Empty for a null
        /// argument, a missing skin or palette, a skin other than Bezier, or any exception, so
        /// callers should read Color.Empty as no color.
        /// </summary>
        private Color GetBrushColorForPalette(UserLookAndFeel lookAndFeel)
        {
            Color result = Color.Empty;

            try
            {
                if (lookAndFeel != null)
                {
                    DevExpress.Skins.Skin skin = DevExpress.Skins.CommonSkins.GetSkin(lookAndFeel);
                    if (skin != null)
                    {
                        // The palette is looked up by the active palette name, so a name missing
                        // from the skin's custom palettes gives no color here.
                        SvgPalette palette = skin.CustomSvgPalettes[lookAndFeel.ActiveSvgPaletteName];
                        if (palette != null && palette.Colors != null && lookAndFeel.ActiveSkinName == DevExpress.LookAndFeel.SkinStyle.Bezier)
                        {
                            result = palette[Strings.Get(107411595) /* PageItemSelectionHighlight */].Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107411614) /* Error occurred in GetBrushColorForPalette() method */, ex);
            }

            return result;
        }

        #region private methods

        /// <summary>
        /// Handles both temperature unit bar items. The item whose caption matches the Fahrenheit
        /// caption selects Fahrenheit, and any other clicked item selects Celsius. The handler
        /// keeps the two check items mutually exclusive, stores the choice in _appSettingManager,
        /// pushes it to the hardware and the controls, and then calls ResetAllCpuSensorData once
        /// the new unit is in place.
        /// </summary>
        private void BarItemTemperatureUnitsClicked(ItemClickEventArgs e)
        {
            try
            {
                if (e != null && e.Item != null)
                {
                    // The choice is made by comparing captions, so a change to the Fahrenheit
                    // item's caption would make every click select Celsius.
                    if (e.Item.Caption == Strings.Get(107411541) /* °Fahrenheit */)
                    {
                        bciTemperatureCelsius.Checked = false;
                        bciTemperatureFahrenheit.Checked = true;
                        _appSettingManager.TemperatureUnitFahrenheit = true;
                        SetTemperatureUnitsForHardwareAndControls(TemperatureUnitType.Fahrenheit);
                    }
                    else
                    {
                        _appSettingManager.TemperatureUnitFahrenheit = false;
                        bciTemperatureFahrenheit.Checked = false;
                        bciTemperatureCelsius.Checked = true;
                        SetTemperatureUnitsForHardwareAndControls(TemperatureUnitType.Celsius);
                    }

                    // Runs after SetTemperatureUnitsForHardwareAndControls has released the sensor
                    // lock, and is skipped when the event args or their item are null.
                    ResetAllCpuSensorData();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107411492) /* An error occured in BarItemTemperatureUnitsClicked() method. */, ex);
            }
        }

        /// <summary>
        /// Holds _lockQuerySensors for the whole switch, so other code that takes this lock cannot
        /// run between the formatting change and the control updates. Celsius maps to Raw
        /// formatting and Fahrenheit to Fahrenheit formatting. The unit is then passed to each of
        /// the four controls that is not null.
        /// </summary>
        private void SetTemperatureUnitsForHardwareAndControls(TemperatureUnitType temperatureUnitType)
        {
            lock (_lockQuerySensors)
            {
                _temperatureUnitType = temperatureUnitType;
                // Raw is the starting value, so any unit other than Fahrenheit leaves the sensors
                // on Raw formatting.
                var formattingType = SensorValueFormattingType.Raw;

                if (temperatureUnitType == TemperatureUnitType.Fahrenheit)
                {
                    formattingType = SensorValueFormattingType.Fahrenheit;
                }

                // The CPU sensors are updated before the controls, all while the lock is held.
                SetProcessorSensorFormattingType(formattingType);

                if (ucProcessorMain != null)
                {
                    ucProcessorMain.SetTemperatureUnits(temperatureUnitType);
                }

                if (CtrlSensorMonitor != null)
                {
                    CtrlSensorMonitor?.SetTemperatureUnits(temperatureUnitType);
                }

                if (CtrlDataCharts != null)
                {
                    CtrlDataCharts?.SetTemperatureUnits(temperatureUnitType);
                }

                if (CtrlAppSettings != null)
                {
                    CtrlAppSettings?.SetTemperatureUnits(temperatureUnitType);
                }
            }
        }

        /// <summary>
        /// Applies one formatting type to the temperature, voltage and VCore sensor types. Other
        /// sensor types keep their formatting, and nothing happens while _cpu is null.
        /// </summary>
        private void SetProcessorSensorFormattingType(SensorValueFormattingType formattingType)
        {
            if (_cpu != null)
            {
                _cpu.SetFormattingTypeForSensors(formattingType, SensorType.Temperature);
                _cpu.SetFormattingTypeForSensors(formattingType, SensorType.Voltage);
                _cpu.SetFormattingTypeForSensors(formattingType, SensorType.VCore);
            }
        }

        #endregion

        #region Windows services

        /// <summary>
        /// Runs the Intel check before the OS check. Because both share this one catch, an
        /// exception in the Intel check skips the OS check, and either failure is only logged.
        /// </summary>
        private void CheckWindowsServiceDependencies()
        {
            try
            {
                CheckIntelCpuServiceDependencies();
                CheckOSServiceDependencies();
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107411939) /* Error occured in CheckWindowsServiceDependencies() method. */, ex);
            }
        }

        /// <summary>
        /// Queries Winmgmt and WmiApSrv, then calls StartWindowsServiceEx for each service whose
        /// query succeeded and reported it not running. A failed query counts as unknown, so that
        /// service is left alone. If both queries fail, the method returns at once.
        /// </summary>
        private void CheckOSServiceDependencies()
        {
            var wmiResponse = _applicationDependencyService.IsWmiServiceRunning();
            var wmiApSrvResponse = _applicationDependencyService.IsServiceRunning(OSServiceName.WmiApSrv);

            if (!wmiResponse.Success && !wmiApSrvResponse.Success)
            {
                return;
            }

            // For example, if the WMI query succeeds and reports running, and the WmiApSrv query
            // succeeds and reports stopped, the verbose line is written and only WmiApSrv is
            // started.
            if ((wmiResponse.Success && !wmiResponse.IsServiceRunning) || (wmiApSrvResponse.Success && !wmiApSrvResponse.IsServiceRunning))
            {
                VerboseLog(Strings.Get(107411898) /* Windows WMI services are not running. Attempting to set the startup type to automatic and start the services. */);

                if (wmiResponse.Success && !wmiResponse.IsServiceRunning)
                {
                    StartWindowsServiceEx(OSServiceName.Winmgmt);
                }

                if (wmiApSrvResponse.Success && !wmiApSrvResponse.IsServiceRunning)
                {
                    StartWindowsServiceEx(OSServiceName.WmiApSrv);
                }
            }
        }

        /// <summary>
        /// Sets the two Intel service flags from the status of DcfSrv and ipfsvc. A flag is false
        /// only when its service is both Stopped and Disabled, when its status query fails, or when
        /// the CPU is not identified as Intel. A stopped service with a Manual start mode, or a
        /// running one, counts as enabled.
        /// </summary>
        private void CheckIntelCpuServiceDependencies()
        {
            // When the CPUID response failed, the else branch below clears both flags without
            // querying either service.
            if (_cpuIdResponse.Success && _cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel)
            {
                var dcf = _applicationDependencyService.GetServiceStatus(OSServiceName.DcfSrv);
                var ipf = _applicationDependencyService.GetServiceStatus(OSServiceName.ipfsvc);

                if (dcf.Success)
                {
                    if (dcf.ServiceStatus == ServiceControllerStatus.Stopped && dcf.StartMode == ServiceStartMode.Disabled)
                    {
                        _intelDynamicServiceEnabled = false;
                    }
                    else
                    {
                        _intelDynamicServiceEnabled = true;
                    }
                }
                else
                {
                    _intelDynamicServiceEnabled = false;
                }

                if (ipf.Success)
                {
                    if (ipf.ServiceStatus == ServiceControllerStatus.Stopped && ipf.StartMode == ServiceStartMode.Disabled)
                    {
                        _intelInnovationServicePlatformFrameworkEnabled = false;
                    }
                    else
                    {
                        _intelInnovationServicePlatformFrameworkEnabled = true;
                    }
                }
                else
                {
                    _intelInnovationServicePlatformFrameworkEnabled = false;
                }
            }
            else
            {
                _intelDynamicServiceEnabled = false;
                _intelInnovationServicePlatformFrameworkEnabled = false;
            }
        }

        /// <summary>
        /// Sets the service's start type to automatic, then starts the service if a running check
        /// reports it stopped. A failure to change the start type is logged but does not prevent
        /// the start attempt. A failed start is both logged and shown to the user through
        /// ShowException. This method uses its own new ApplicationDependencyService rather than the
        /// form's field.
        /// </summary>
        private void StartWindowsService(OSServiceName serviceName)
        {
            var appDependencyService = new ApplicationDependencyService();
            var result = appDependencyService.SetServiceStartTypeToAutoStart(serviceName);

            if (!result.Success)
            {
                _logger.Error(String.Format(Strings.Get(107411817) /* Failed to set the startup type of service {0} to automatic. */, serviceName.ToString()), result.Message, result.StackTrace);
            }
            else
            {
                VerboseLog(String.Format(Strings.Get(107411716) /* Setting startup type of service {0} to automatic. */, serviceName.ToString()));
            }

            // The running check happens after the start type change, so a service that is already
            // running is left as it is and only logged.
            var serviceRunningResponse = appDependencyService.IsServiceRunning(serviceName);

            if (serviceRunningResponse.Success)
            {
                if (!serviceRunningResponse.IsServiceRunning)
                {
                    var startResponse = appDependencyService.StartService(serviceName);

                    if (startResponse.Success)
                    {
                        VerboseLog(String.Format(Strings.Get(107411107) /* Service {0} was started successfully. */, serviceName.ToString()));
                    }
                    else
                    {
                        _logger.Error(String.Format(Strings.Get(107411094) /* An error arised while starting service {0}. */, serviceName.ToString()), startResponse.Message, startResponse.StackTrace);
                        ShowException(String.Format(Strings.Get(107411005) /* QuickCPU failed to start the service {0}.\n More details will be available in the log file. */, serviceName.ToString()));
                    }
                }
                else
                {
                    VerboseLog(String.Format(Strings.Get(107411343) /* Service {0} is already running. */, serviceName.ToString()));
                }
            }
            else
            {
                _logger.Error(String.Format(Strings.Get(107411326) /* An error was found while checking if service {0} was running. */, serviceName.ToString()), serviceRunningResponse.Message, serviceRunningResponse.StackTrace);
            }
        }

        /// <summary>
        /// Reads the service status through _applicationDependencyService and switches a Disabled
        /// or Manual start mode to automatic. It then starts a Stopped service or resumes a Paused
        /// one through ServiceController. Any other state, such as Running or a pending state, is
        /// left alone. The start decision uses the status read before the start type changed.
        /// Exceptions, including those from ServiceController, are logged and not rethrown.
        /// </summary>
        private void StartWindowsServiceEx(OSServiceName serviceName)
        {
            try
            {
                var appDependencyService = new ApplicationDependencyService();
                var serviceStatus = _applicationDependencyService.GetServiceStatus(serviceName);

                if (serviceStatus.Success)
                {
                    if (serviceStatus.StartMode == ServiceStartMode.Disabled || serviceStatus.StartMode == ServiceStartMode.Manual)
                    {
                        _logger.Information(Strings.Get(107411229) + serviceName.ToString() + Strings.Get(107410636));
                        // The start type change goes through the local
                        // ApplicationDependencyService. Its failure is logged only at information
                        // level, and the start or resume step below still follows.
                        var startTypeResult = appDependencyService.SetServiceStartTypeToAutoStart(serviceName);

                        if (!startTypeResult.Success)
                        {
                            _logger.Information(Strings.Get(107410603) + serviceName.ToString() + Strings.Get(107410590));
                        }
                        else
                        {
                            _logger.Information(Strings.Get(107410509) + serviceName.ToString() + Strings.Get(107410472));
                        }
                    }

                    if (serviceStatus.ServiceStatus == ServiceControllerStatus.Stopped)
                    {
                        _logger.Information(Strings.Get(107410455) + serviceName.ToString()/* Starting Windows Service */);

                        // ServiceController takes the enum member's name as the service name, so
                        // each OSServiceName member passed here must spell the exact Windows
                        // service name. Start only sends the request and does not wait for the
                        // service to reach Running.
                        using (var service = new ServiceController(serviceName.ToString()))
                        {
                            service.Start();
                        }
                    }
                    else if (serviceStatus.ServiceStatus == ServiceControllerStatus.Paused)
                    {
                        _logger.Information(Strings.Get(107410882) + serviceName.ToString() /* Resuming Windows Service */);

                        // Continue resumes a paused service. As with Start, the method returns
                        // without waiting for the new state.
                        using (var service = new ServiceController(serviceName.ToString()))
                        {
                            service.Continue();
                        }
                    }
                }
                else
                {
                    _logger.Error(Strings.Get(107410829), serviceStatus.Message, serviceStatus.StackTrace);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107410764) /* Error occured in StartWindowsServiceEx() method. */, ex);
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Reports whether the current Windows identity is in the built-in Administrators role.
        /// Under UAC, a process that is not elevated gets a filtered token, and this check returns
        /// false even for an administrator account.
        /// </summary>
        private bool ApplicationProcessIsRunningAsAdministrator()
        {
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Asks the user whether to relaunch with administrator rights. On OK it launches a new
        /// instance through RunElevated, closes this form and calls Application.Exit, whatever
        /// RunElevated returns. On any other answer the form closes without a relaunch.
        /// </summary>
        private void AttemptToRestartApplicationAsAdministrator()
        {
            string message = Strings.Get(107410739) /* QuickCPU runs well only with Administrator privileges.\n Select OK to exit and rerun as Administrator. */;
            string caption = Strings.Get(107410405) /* Restart as Administrator? */;
            var result = ShowMessageDlg(message, caption, true);
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                RunElevated(System.Windows.Forms.Application.ExecutablePath);
                base.Close();
                System.Windows.Forms.Application.Exit();
            }
            else
            {
                base.Close();
            }
        }

        /// <summary>
        /// Starts the file with the runas verb, which makes Windows show the elevation prompt. It
        /// returns true once the process starts and false when Process.Start throws Win32Exception,
        /// for example when the prompt is cancelled. Other exception types propagate to the caller.
        /// </summary>
        private static bool RunElevated(string fileName)
        {
            var processInfo = new System.Diagnostics.ProcessStartInfo();
            processInfo.Verb = Strings.Get(107410376) /* runas */;
            processInfo.FileName = fileName;

            try
            {
                System.Diagnostics.Process.Start(processInfo);
                return true;
            }
            catch (System.ComponentModel.Win32Exception)
            {
                //Do nothing. Probably the user declined to give elevation
            }

            return false;
        }

        #endregion

        #region Custom events

        /// <summary>
        /// Event adapter that ignores arguments of any other type. For
        /// DomainSettingMonitorStatusEventArgs it forwards the domain type and enabled flag to
        /// SetDomainSettingMonitorStatus, and logs any exception.
        /// </summary>
        internal void OnSetDomainSettingMonitorStatus(object sender, EventArgs e)
        {
            try
            {
                if (e != null && e is DomainSettingMonitorStatusEventArgs)
                {
                    var eArg = (DomainSettingMonitorStatusEventArgs)e;
                    SetDomainSettingMonitorStatus(eArg.DomainType, eArg.IsEnabled);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107410399) /* Error occurred in OnSetDomainSettingMonitorStatus() method. */, ex);
            }
        }

        /// <summary>
        /// Event adapter that forwards the domain and monitoring flag of
        /// DomainSettingMonitorInitEventArgs to InitializeDomainSettingMonitoring. Arguments of any
        /// other type are ignored, and exceptions are logged rather than returned to the raiser.
        /// </summary>
        internal void OnInitializeDomainSettingMonitoring(object sender, EventArgs e)
        {
            try
            {
                if (e != null && e is DomainSettingMonitorInitEventArgs)
                {
                    var eArg = (DomainSettingMonitorInitEventArgs)e;
                    InitializeDomainSettingMonitoring(eArg.SettingDomain, eArg.MonitorSettings);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107410286) /* Error occurred in OnInitializeDomainSettingMonitoring() method. */, ex);
            }
        }

        /// <summary>
        /// Routes a domain to its initializer by DomainType. A null domain or an unknown type does
        /// nothing. The checks are separate ifs, but each compares the same DomainType, so at most
        /// one initializer runs per call. A FIVR domain that fails the overclocking or lock check
        /// is skipped without a log entry.
        /// </summary>
        internal void InitializeDomainSettingMonitoring(ISettingDomain domain, bool monitorSettings = true)
        {
            if (domain != null)
            {
                if (domain.DomainType == SettingDomainType.General)
                {
                    InitializeSettingsForGeneralDomain(domain, monitorSettings);
                }
                if (domain.DomainType == SettingDomainType.TplAndRatios)
                {
                    InitializeSettingsForTplAndRatiosDomain(domain, monitorSettings);
                }
                if (domain.DomainType == SettingDomainType.HWP)
                {
                    InitializeSettingsForSpeedShiftDomain(domain, monitorSettings);
                }
                // Runtime overclocking is tested first, so IsFivrReadOnlyLockSet is called only
                // when overclocking is available.
                if (domain.DomainType == SettingDomainType.FIVR && MelneZo.QuickCPU.Service.Factory.SystemDataFactory.IsRuntimeOverclockingAvailable &&
                    !_intelVoltageService.IsFivrReadOnlyLockSet())
                {
                    InitializeFivrSettingsDomain(domain, monitorSettings);
                }
            }
        }

        /// <summary>
        /// Switches monitoring for one domain's groups. General covers the general and PEP groups,
        /// TplAndRatios covers TPL and turbo ratios, and FIVR covers its own group. HWP uses
        /// hwpMonitorTimer instead of a monitor group. Other domain types do nothing, and
        /// exceptions are logged.
        /// </summary>
        internal void SetDomainSettingMonitorStatus(SettingDomainType domainType, bool isEnabled)
        {
            try
            {
                if (domainType == SettingDomainType.General)
                {
                    SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelGeneral, isEnabled);
                    SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelPep, isEnabled);
                }
                else if (domainType == SettingDomainType.TplAndRatios)
                {
                    SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelTpl, isEnabled);
                    SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelTurboRatios, isEnabled);
                }
                else if (domainType == SettingDomainType.HWP)
                {
                    // The timer is changed on the UI thread through Invoke, which blocks the
                    // calling thread until the delegate has run.
                    this.Invoke((MethodInvoker)delegate
                    {
                        if (isEnabled == false)
                        {
                            if (hwpMonitorTimer.Enabled == true)
                            {
                                hwpMonitorTimer.Stop();
                            }
                        }
                        else
                        {
                            hwpMonitorTimer.Start();
                        }
                    });
                }
                else if (domainType == SettingDomainType.FIVR)
                {
                    SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelFivr, isEnabled);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107410237) /* Error occurred in SetDomainSettingMonitoStatus() method. */, ex);
            }
        }

        #endregion

        #region Hardware setting

        /// <summary>
        /// Sets the profile presence status, starts monitoring for the startup profile's domains
        /// when that profile exists, and publishes the status to UpdateDataFactory at the end.
        /// Without an Intel CPU, the Intel settings element is hidden and the status becomes
        /// NotSupported. When the database file exists, the status follows the profile count and
        /// then moves to ProfileAtStartupPresent and, once the startup domains are initialized, to
        /// ProfileAtStartupLoaded.
        /// </summary>
        internal void InitializeSettingDataForIntelCpu()
        {
            if (_cpu != null && _cpu.Vendor == CpuVendor.Intel)
            {
                if (!_appResourceService.IntelSettingDatabaseFileExists())
                {
                    // A newly created database starts as NoProfile. In this branch the status
                    // stays NoProfile whatever the startup check below finds, and only a creation
                    // failure changes it, to ProfileDbInitError.
                    var initialized = _appResourceService.InitializeAppDatabaseFile();

                    if (initialized.Success)
                    {
                        _settingProfilePresenceStatusType = SettingProfilePresentStatusType.NoProfile;
                        // The startup domains depend on whether the system is a desktop and on the
                        // current power state.
                        var result = _applicationHwSettingService.InitializeDomainSettingsOnAppStartup(_applicationPowerService.IsDesktopSystem(), _applicationPowerService.GetPowerState());

                        if (result.Success)    // Do not start monitoring in QuickCPU, if there is no profile, or this is the first time the application starts
                        {
                            if (result.StartupProfileExists)
                            {
                                if (result.DomainList != null && result.DomainList.Count > 0)
                                {
                                    foreach (var domain in result.DomainList)
                                    {
                                        InitializeDomainSettingMonitoring(domain, true);
                                    }
                                }
                                else
                                {
                                    _logger.Error(Strings.Get(107409652) /* Domain list is empty. */);
                                }
                            }
                            else
                            {
                                VerboseLog(Strings.Get(107409535) /* Profile with startup flag was not found. */);
                            }
                        }
                        else
                        {
                            _logger.Error(Strings.Get(107409450) /* Attempted to initialize application settings at start up, but operation failed. */, result.Message, result.StackTrace);
                        }
                    }
                    else
                    {
                        _settingProfilePresenceStatusType = SettingProfilePresentStatusType.ProfileDbInitError;

                        _logger.Error(Strings.Get(107409917) /* Attempted to initialize application database file, but operation failed. */, initialized.Message, initialized.StackTrace);
                    }
                }
                else
                {
                    // A negative count is treated as a read error. For example, 3 gives
                    // ProfilePresent, 0 gives NoProfile and -1 gives ProfileDbReadError.
                    _settingProfileCount = _applicationHwSettingService.GetSettingProfileCount();

                    if (_settingProfileCount > 0)
                    {
                        _settingProfilePresenceStatusType = SettingProfilePresentStatusType.ProfilePresent;
                    }
                    else if (_settingProfileCount == 0)
                    {
                        _settingProfilePresenceStatusType = SettingProfilePresentStatusType.NoProfile;
                    }
                    else
                    {
                        _settingProfilePresenceStatusType = SettingProfilePresentStatusType.ProfileDbReadError;
                    }

                    // The startup check runs even after a read error, and its result can overwrite
                    // that status with a startup status.
                    var result = _applicationHwSettingService.InitializeDomainSettingsOnAppStartup(_applicationPowerService.IsDesktopSystem(), _applicationPowerService.GetPowerState());

                    if (result.Success)    // Do not start monitoring in QuickCPU, if there is no profile, or this is the first time the application starts
                    {
                        if (result.StartupProfileExists)
                        {
                            _settingProfilePresenceStatusType = SettingProfilePresentStatusType.ProfileAtStartupPresent;

                            // An empty or null domain list is logged as an error and leaves the
                            // status at ProfileAtStartupPresent.
                            if (result.DomainList != null && result.DomainList.Count > 0)
                            {
                                foreach (var domain in result.DomainList)
                                {
                                    InitializeDomainSettingMonitoring(domain, true);
                                }

                                _settingProfilePresenceStatusType = SettingProfilePresentStatusType.ProfileAtStartupLoaded;
                            }
                            else
                            {
                                _logger.Error(Strings.Get(107409840) /* Domain list is empty. */);
                            }
                        }
                        else
                        {
                            VerboseLog(Strings.Get(107409723) /* Profile with startup flag was not found. */);
                        }
                    }
                    else
                    {
                        _settingProfilePresenceStatusType = SettingProfilePresentStatusType.ProfileAtStartupError;

                        _logger.Error(Strings.Get(107409126) /* Attempted to initialize application settings at start up, but operation failed. */, result.Message, result.StackTrace);
                    }
                }
            }
            else
            {
                // With no CPU object or a vendor other than Intel, the Intel settings element is
                // disabled and hidden, and no database work happens.
                acIntelProcessorSettings.Enabled = false;
                acIntelProcessorSettings.Visible = false;
                _settingProfilePresenceStatusType = SettingProfilePresentStatusType.NotSupported;
            }

            // Reached on every path that does not throw, including NotSupported, so the factory
            // gets the status decided by this call.
            MelneZo.QuickCPU.Service.Factory.UpdateDataFactory.SettingProfilePresentStatusTypeValue = _settingProfilePresenceStatusType;
        }

        /// <summary>
        /// Stores the domain even when monitoring is off. It then turns both the General and PEP
        /// groups off before rebuilding their MSR requests, so neither group stays on with the old
        /// request while the new ones are built. Each group is switched back on only if its new
        /// request is valid, so one group can run while the other stays off.
        /// </summary>
        private void InitializeSettingsForGeneralDomain(ISettingDomain domain, bool monitorSettings)
        {
            _generalDomain = domain;

            if (monitorSettings)
            {
                SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelGeneral, false);
                SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelPep, false);
                _intelSetGeneralMsrRequest = _applicationHwSettingService.CreateIntelGeneralMsrRequestFromDomain(domain);
                _intelSetPepMsrRequest = _applicationHwSettingService.CreateIntelPepMsrRequestFromDomain(domain);

                if (_intelSetGeneralMsrRequest.IsValid == true)
                {
                    SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelGeneral, true);
                }

                if (_intelSetPepMsrRequest.IsValid == true)
                {
                    SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelPep, true);
                }
            }
            else
            {
                SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelGeneral, false);
                SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelPep, false);
            }
        }

        /// <summary>
        /// Follows the same pattern for the TPL and turbo ratio groups. The domain is stored, both
        /// groups are turned off, both requests are rebuilt, and each group is switched back on
        /// only if its own request is valid. With monitoring off, both groups are simply turned
        /// off.
        /// </summary>
        private void InitializeSettingsForTplAndRatiosDomain(ISettingDomain domain, bool monitorSettings)
        {
            _tplAndRatiosDomain = domain;

            if (monitorSettings)
            {
                SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelTpl, false);
                SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelTurboRatios, false);
                _intelSetTplMsrRequest = _applicationHwSettingService.CreateIntelTplMsrRequestFromDomain(domain);
                _intelSetTurboRatioMsrRequest = _applicationHwSettingService.CreateIntelTurboRatioMsrRequestFromDomain(domain);

                if (_intelSetTplMsrRequest.IsValid == true)
                {
                    SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelTpl, true);
                }

                if (_intelSetTurboRatioMsrRequest.IsValid == true)
                {
                    SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelTurboRatios, true);
                }
            }
            else
            {
                SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelTpl, false);
                SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelTurboRatios, false);
            }
        }

        /// <summary>
        /// Builds the HWP request from the domain and the platform's package-level and EPP support
        /// flags, then does the rest on the UI thread. For a valid request it may configure the
        /// QuickCPU power plan, stops the timer, stores the request, enables HWP if needed and
        /// restarts the timer. An invalid request is logged and the timer is stopped. Unlike the
        /// other initializers, this one keeps no field for the domain itself.
        /// </summary>
        private void InitializeSettingsForSpeedShiftDomain(ISettingDomain domain, bool monitorSettings)
        {
            if (monitorSettings)
            {
                // The request is built on the calling thread, before Invoke, and only the UI
                // delegate reads it.
                var hwpRequest = _applicationHwSettingService.CreateIntelHwpMsrRequestFromDomain(domain, _intelPlatformCapabilities.HwpPackageLevelSupported, _intelPlatformCapabilities.HwpEppSupported);

                // Do not touch hwpMonitorTimer from another thread (causes "MonitorSetHWPCheckCallback(Object state) -> InitializeSettingsForSpeedShiftDomain"
                this.Invoke((MethodInvoker)delegate
                {
                    if (hwpRequest.IsValid == true)
                    {
                        if (_appSettingManager.HwpActivateQuickCpuPowerPlan == true)
                        {
                            var res = _applicationPowerService.ConfigureQuickCpuPowerPlan(false);

                            // There are three outcomes. A new plan id means the plan is ready, and
                            // the performance type is set to Auto for the current power state.
                            // Success with an empty id turns the HwpActivateQuickCpuPowerPlan
                            // setting off. Failure is only logged.
                            if (res.Success == true && res.NewPowerPlanId != Guid.Empty)
                            {
                                _applicationPowerService.SetCpuPowerSettingPerformanceType(PerformanceSettingType.Auto, _applicationPowerService.GetPowerState(), true);
                            }
                            else if (res.Success == true && res.NewPowerPlanId == Guid.Empty)
                            {
                                _appSettingManager.HwpActivateQuickCpuPowerPlan = false;
                            }
                            else if (res.Success == false)
                            {
                                _logger.Error(Strings.Get(107207098) /* Unexpected application error occurred when trying to create QuickCPU power plans. */, res.Message, res.StackTrace);
                            }
                        }

                        // Stopping the timer first and starting it last brackets both the
                        // replacement of _intelSetHwpMsrRequest and the HWP enable step.
                        if (hwpMonitorTimer.Enabled == true)
                        {
                            hwpMonitorTimer.Stop();
                        }
                        _intelSetHwpMsrRequest = hwpRequest;

                        // HWP is enabled only when the CPUID response succeeded, HWP is not
                        // already enabled and the capability bit reads On. The result is only
                        // logged, and the timer starts either way.
                        if (_cpuIdResponse.Success && !_intelHwpService.IsHwpEnabled(_cpuIdResponse.PlatformCapabilities.HwpSupport))
                        {
                            if (_cpuIdResponse.PlatformCapabilities.HwpSupport == BitFieldStatus.On)
                            {
                                var result = _intelHwpService.EnableHwp();

                                if (result.Success)
                                {
                                    VerboseLog(Strings.Get(107207033) /* HWP was enabled at BIOS level on application startup. */);
                                }
                                else
                                {
                                    VerboseLog(Strings.Get(107206992) /* Attempted to enable HWP at BIOS level during app startup, but an error occurred. */);
                                }
                            }
                        }
                        hwpMonitorTimer.Start();
                    }
                    else
                    {
                        _logger.Error(Strings.Get(107206383) /* Speed Shift (HWP) setting failed validity test. */);

                        if (hwpMonitorTimer.Enabled == true)
                        {
                            hwpMonitorTimer.Stop();
                        }
                    }
                });
            }
            else
            {
                // With monitoring off, the timer is stopped directly on the calling thread rather
                // than through Invoke.
                if (hwpMonitorTimer.Enabled == true)
                {
                    hwpMonitorTimer.Stop();
                }
            }
        }

        /// <summary>
        /// Applies the general domain's pattern to the single FIVR group: turn it off, rebuild
        /// _intelSetFivrMsrRequest, and turn it back on only if the request is valid.
        /// InitializeDomainSettingMonitoring calls this only after its overclocking and read-only
        /// lock checks pass.
        /// </summary>
        private void InitializeFivrSettingsDomain(ISettingDomain domain, bool monitorSettings)
        {
            if (monitorSettings)
            {
                SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelFivr, false);
                _intelSetFivrMsrRequest = _applicationHwSettingService.CreateIntelFivrSettingRequestFromDomain(domain);

                if (_intelSetFivrMsrRequest.IsValid == true)
                {
                    SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelFivr, true);
                }
            }
            else
            {
                SetMonitorIntelSettingsValue(SettingsMonitorGroup.IntelFivr, false);
            }
        }

        #endregion
    }
}
