/*
 * Keeps the main form's setting monitors, error dialogs, sensor support flags and window geometry
 * in step with stored application settings. Seven boolean monitor flags, set through
 * SetMonitorIntelSettingsValue, decide whether the shared monitorSettingsTimer runs. The
 * tick-driven monitors for idle power plan switching and memory auto cleanup each count their own
 * calls and do real work only when the counter wraps to zero. Intel register monitors hand
 * prepared request objects to _applicationMonitorService. Idle and memory cleanup settings are
 * loaded at startup, replaced when an apply event arrives, validated each time and stored back
 * through _applicationFeatureSettingService, while form size and location are held in fields and
 * written to the setting manager on exit.
 */
using MelneZo.QuickCPU.Contract;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Event;
using MelneZo.QuickCPU.Model.Settings;
using MelneZo.QuickCPU.Service;
using MelneZo.QuickCPU.Service.Message;
using Melnezo.Quickcpu.Infrastructure.Model;
using DevExpress.XtraBars.FluentDesignSystem;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraEditors;
using log4net;
using Microsoft.Win32;
using Processor.Management.Cpu;
using Processor.Management.Memory.Service.Message;
using Processor.Management.Model;
using Processor.Management.Model.Sensors;
using Processor.Management.Power;
using Processor.Management.Power.Service.Message;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MelneZo.QuickCPU
{
    public partial class FormMain : FluentDesignForm, ISettingMonitorDataProvider
    {

        /// <summary>
        /// Starts monitorSettingsTimer when at least one of the seven monitor flags is set and
        /// stops it when none is, checking Enabled first so a running timer is not restarted. The
        /// work is marshalled with Invoke, which blocks the caller until the form's thread has run
        /// it, so the method can be called from any thread. If Invoke fails, for example before the
        /// window handle exists, the error is only logged and the timer keeps its current state.
        /// </summary>
        private void UpdateMsrSettingMonitorTimerStatus()
        {
            try
            {
                Invoke(new MethodInvoker(
                            delegate
                            {

                                if (!IsFivrMonitorEnabled && !IsGeneralMonitorEnabled && !IsTplMonitorEnabled
                                && !IsPepMonitorEnabled && !IsTurboRatiosMonitorEnabled && !IsMemoryAutoCleanupMonitorEnabled
                                && !IsIddleStateMonitorEnabled)
                                {
                                    if (monitorSettingsTimer.Enabled)
                                    {
                                        monitorSettingsTimer.Stop();
                                    }
                                }
                                else if (!monitorSettingsTimer.Enabled)
                                {
                                    monitorSettingsTimer.Start();
                                }

                            }
               ));
            }
            catch (Exception ex)
            {
                _logger.Error("Could not update Msr settings monitor timer status. Unexpected generic error", ex);
            }

        }

        /// <summary>
        /// Maps a monitor group to its enabled flag; a group not listed in the switch is ignored.
        /// Nothing in this method starts or stops the shared timer;
        /// UpdateMsrSettingMonitorTimerStatus is what brings the timer in line with the flags.
        /// </summary>
        private void SetMonitorIntelSettingsValue(SettingsMonitorGroup settingType, bool monitorEnabled)
        {
            switch (settingType)
            {

                case SettingsMonitorGroup.IntelTpl:
                    IsTplMonitorEnabled = monitorEnabled;
                    break;

                case SettingsMonitorGroup.IntelFivr:
                    IsFivrMonitorEnabled = monitorEnabled;
                    break;

                case SettingsMonitorGroup.IntelGeneral:
                    IsGeneralMonitorEnabled = monitorEnabled;
                    break;

                case SettingsMonitorGroup.IntelPep:
                    IsPepMonitorEnabled = monitorEnabled;
                    break;

                case SettingsMonitorGroup.IntelTurboRatios:
                    IsTurboRatiosMonitorEnabled = monitorEnabled;
                    break;

                case SettingsMonitorGroup.SystemMemoryCleanup:
                    IsMemoryAutoCleanupMonitorEnabled = monitorEnabled;
                    break;

                case SettingsMonitorGroup.IddleStateMonitor:
                    IsIddleStateMonitorEnabled = monitorEnabled;
                    break;
            }
        }

        /// <summary>
        /// Hands the stored HWP request to the monitor service's compare-and-set call; unlike the
        /// PEP, turbo ratio and general monitors, no enabled flag is passed along.
        /// </summary>
        private void MonitorIntelHwpSettings()
        {
            _applicationMonitorService.CompareAndSetHwpSettings(_intelSetHwpMsrRequest);
        }

        /// <summary>
        /// Works out how many logical processors the PEP monitor should cover: the count reported
        /// by _cpu when it is positive, otherwise the count from _cpuBasicInformation, which is
        /// also used when _cpu is null. For example, if _cpu reports 0, the call falls back to the
        /// basic information value, such as 16.
        /// </summary>
        private void MonitorIntelPepSettings()
        {
            int maxLogicalCpus = 0;
            if (_cpu != null)
            {
                if (_cpu.NumberOfLogicalProcessors > 0)
                {
                    maxLogicalCpus = maxLogicalCpus + _cpu.NumberOfLogicalProcessors;
                }
                else
                {
                    maxLogicalCpus = _cpuBasicInformation.NumberOfLogicalCores;
                }
            }
            else
            {
                maxLogicalCpus = _cpuBasicInformation.NumberOfLogicalCores;
            }

            _applicationMonitorService.MonitorIntelPepSettings(_intelSetPepMsrRequest, IsPepMonitorEnabled, maxLogicalCpus);
        }

        private void MonitorIntelTplSettings()
        {
            _applicationMonitorService.MonitorIntelTplSettings(_intelSetTplMsrRequest);
        }

        private void MonitorIntelTurboRatiosSettings()
        {
            _applicationMonitorService.MonitorIntelTurboRatiosSettings(_intelSetTurboRatioMsrRequest, IsTurboRatiosMonitorEnabled);
        }

        /// <summary>
        /// Besides the request and the enabled flag, the general monitor also receives
        /// _intelPlatformCapabilities, the same object the Intel power sensor flags are read from.
        /// </summary>
        private void MonitorIntelGeneralMsrSettings()
        {
            _applicationMonitorService.MonitorIntelGeneralMsrSettings(_intelSetGeneralMsrRequest, _intelPlatformCapabilities, IsGeneralMonitorEnabled);
        }

        /// <summary>
        /// Only forwards the stored FIVR request to the service's initialisation call; no FIVR
        /// state is kept here.
        /// </summary>
        private void InitializeFivrProfileSettings()
        {
            _applicationMonitorService.InitializeFivrProfileSettings(_intelSetFivrMsrRequest);
        }

        /// <summary>
        /// The ShowException overloads all open FormErrorReport modally, centred on this form, and
        /// dispose it when it closes; they differ in the details passed and in whether they marshal
        /// to the form's thread. This overload calls ShowDialog directly, so it must run on the
        /// form's thread.
        /// </summary>
        private void ShowException(Exception exception)
        {
            using (FormErrorReport fErrorEx = new FormErrorReport(ApplicationGlobals.ApplicationID, exception))
            {
                fErrorEx.StartPosition = FormStartPosition.CenterParent;
                fErrorEx.ShowDialog(this);
            }
        }

        private void ShowException(Exception exception, string customError, bool invoke = false)
        {
            // With invoke true the dialog is shown through Invoke, for callers on other threads;
            // with false it is shown directly, as MonitorIddleStateSettings does from its catch
            // block.
            if (invoke)
            {
                Invoke(new MethodInvoker(() =>
                {

                    using (FormErrorReport fErrorEx = new FormErrorReport(ApplicationGlobals.ApplicationID, exception, customError))
                    {
                        fErrorEx.StartPosition = FormStartPosition.CenterParent;
                        fErrorEx.ShowDialog(this);
                    }

                }));
            }
            else
            {
                using (FormErrorReport fErrorEx = new FormErrorReport(ApplicationGlobals.ApplicationID, exception, customError))
                {
                    fErrorEx.StartPosition = FormStartPosition.CenterParent;
                    fErrorEx.ShowDialog(this);
                }
            }

        }

        /// <summary>
        /// Always marshals through Invoke, so the calling thread is blocked until the user closes
        /// the dialog.
        /// </summary>
        private void ShowException(string errorMessage, string stackTrace, string customError)
        {
            Invoke(new MethodInvoker(() =>
            {

                using (FormErrorReport fErrorEx = new FormErrorReport(ApplicationGlobals.ApplicationID, errorMessage, stackTrace, customError))
                {
                    fErrorEx.StartPosition = FormStartPosition.CenterParent;
                    fErrorEx.ShowDialog(this);
                }

            }));
        }

        /// <summary>
        /// Same as the previous overload but also passes an ExceptionType, such as the one chosen
        /// by GetExceptionTypeForDriverLoadFailure, to the report form.
        /// </summary>
        private void ShowException(string errorMessage, string stackTrace, string customError, ExceptionType exceptionType)
        {
            Invoke(new MethodInvoker(() =>
            {

                using (FormErrorReport fErrorEx = new FormErrorReport(ApplicationGlobals.ApplicationID, errorMessage, stackTrace, customError, exceptionType))
                {
                    fErrorEx.StartPosition = FormStartPosition.CenterParent;
                    fErrorEx.ShowDialog(this);
                }

            }));
        }

        /// <summary>
        /// Exception-object variant that carries an ExceptionType; note its parameter order differs
        /// from the string-based overload above.
        /// </summary>
        private void ShowException(Exception exception, ExceptionType exceptionType, string customError)
        {
            Invoke(new MethodInvoker(() =>
            {

                using (FormErrorReport fErrorEx = new FormErrorReport(ApplicationGlobals.ApplicationID, exception, exceptionType, customError))
                {
                    fErrorEx.StartPosition = FormStartPosition.CenterParent;
                    fErrorEx.ShowDialog(this);
                }

            }));
        }

        /// <summary>
        /// Message-only variant, again marshalled through Invoke and blocking until the dialog
        /// closes.
        /// </summary>
        private void ShowException(string errorMessage)
        {
            Invoke(new MethodInvoker(() =>
            {

                using (FormErrorReport fErrorEx = new FormErrorReport(ApplicationGlobals.ApplicationID, errorMessage))
                {
                    fErrorEx.StartPosition = FormStartPosition.CenterParent;
                    fErrorEx.ShowDialog(this);
                }

            }));
        }

        /// <summary>
        /// Picks the report category for a failed driver load. Only when the Windows version's
        /// major number is 6 and its minor number is 0 or 1, and the error text contains "0x2", is
        /// DriverLoadFailVistaSeven returned; every other case, including a null error or any
        /// exception while reading the version, yields DriverLoadFail. For example, version 6.1
        /// with "0x2" in the text gives DriverLoadFailVistaSeven, while 10.0 with the same text
        /// gives DriverLoadFail.
        /// </summary>
        private ExceptionType GetExceptionTypeForDriverLoadFailure(string error)
        {
            try
            {
                if (Environment.OSVersion.Version.Major == 6)
                {
                    if (Environment.OSVersion.Version.Minor == 0 || Environment.OSVersion.Version.Minor == 1)
                    {
                        if (error != null)
                        {
                            if (error.Contains("0x2"))
                            {
                                return ExceptionType.DriverLoadFailVistaSeven;
                            }
                        }

                        return ExceptionType.DriverLoadFail;
                    }
                }
            }
            catch (Exception) { }
            return ExceptionType.DriverLoadFail;
        }

        /// <summary>
        /// Runs the two sensor checks in order; both only ever clear flags, so the flags must start
        /// as true for a supported sensor to stay enabled.
        /// </summary>
        private void InitializeSensorSupportFlags()
        {
            InitializeCpuTemperatureSensorSupportFlag();
            InitializeCpuPowerSensorSupportFlag();
        }

        /// <summary>
        /// Clears _isTempDistanceToTjMaxSupported when the temperature reading can't be used: no
        /// CPU object, a vendor other than Intel or an AMD Ryzen, no temperature sensor, or a
        /// lowest-index temperature sensor without a value. When _cpu.Sensors is null the flag is
        /// left as it was.
        /// </summary>
        private void InitializeCpuTemperatureSensorSupportFlag()
        {
            if (_cpu != null)
            {
                if (_cpuIdResponse.PlatformData.Vendor != CpuVendor.Intel)
                {
                    if (_cpuIdResponse.PlatformData.Vendor != CpuVendor.Amd || !_cpuIdResponse.PlatformData.IsRyzenCpu)
                    {
                        _isTempDistanceToTjMaxSupported = false;
                        return;
                    }
                }

                if (_cpu.Sensors != null)
                {

                    if (_cpu.Sensors.Where(s => s.SensorType == SensorType.Temperature).Count() > 0)
                    {

                        // Of all temperature sensors the one with the smallest Index is taken as
                        // the CPU reading; with sensors at index 3 and 1, index 1 is checked, and
                        // if its Value is empty the feature is switched off.
                        ISensor cpuTempSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Temperature).OrderBy(s => s.Index).FirstOrDefault();
                        if (cpuTempSensor == null || !cpuTempSensor.Value.HasValue)
                        {
                            _isTempDistanceToTjMaxSupported = false;
                        }
                    }
                    else
                    {
                        _isTempDistanceToTjMaxSupported = false;
                    }

                }
            }
            else
            {
                _isTempDistanceToTjMaxSupported = false;
                return;
            }

        }

        /// <summary>
        /// Clears power sensor flags the platform can't serve. AMD Ryzen keeps package power and
        /// loses core power, other AMD loses both, Intel keeps each flag only if
        /// _intelPlatformCapabilities reports the matching sensor, and any other vendor loses both.
        /// No flag is set to true here, and unlike the temperature check this method reads
        /// _cpuIdResponse without checking _cpu.
        /// </summary>
        private void InitializeCpuPowerSensorSupportFlag()
        {
            if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.Amd)
            {
                if (_cpuIdResponse.PlatformData.IsRyzenCpu)
                {
                    _isPowerCoresEnabled = false;
                    return;
                }
                else
                {
                    _isPowerPackageEnabled = false;
                    _isPowerCoresEnabled = false;
                    return;
                }
            }

            if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel)
            {
                bool packagePowerSupported = _intelPlatformCapabilities.CpuPackagePowerSensorSupported();
                bool corePowerSupported = _intelPlatformCapabilities.CpuCoresPowerSensorSupported();

                // The three Intel branches cover every unsupported combination: neither sensor
                // clears both flags, missing core power clears only the core flag, missing package
                // power clears only the package flag; with both supported nothing changes.
                if (packagePowerSupported == false && corePowerSupported == false)
                {
                    _isPowerPackageEnabled = false;
                    _isPowerCoresEnabled = false;
                    return;
                }
                else if (!corePowerSupported)
                {
                    _isPowerCoresEnabled = false;
                    return;
                }
                else if (!packagePowerSupported)
                {
                    _isPowerPackageEnabled = false;
                    return;
                }
            }
            else
            {
                _isPowerPackageEnabled = false;
                _isPowerCoresEnabled = false;
            }
        }

        /// <summary>
        /// Shows FormShowMessage modally, centred on this form, and returns the button the user
        /// chose. If building or showing the dialog throws, the error is logged and Cancel is
        /// returned, so callers treat a failed dialog like a cancelled one.
        /// </summary>
        private DialogResult ShowMessageDlg(string message, string caption = null, bool showCancelButton = false)
        {
            try
            {
                using (FormShowMessage messageForm = new FormShowMessage(message, caption, showCancelButton))
                {
                    messageForm.StartPosition = FormStartPosition.CenterParent;
                    return messageForm.ShowDialog(this);
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Can't display message. Unexpected generic error.", ex);
            }

            return DialogResult.Cancel;
        }


        /// <summary>
        /// Copies stored application settings into the check items without applying their effects,
        /// which InitializeApplicationFormFunctionalityStartupSettings does.
        /// MinimizeToSystemTrayWhenClosing is also cached in _minimizeToTrayWhenClosing, and
        /// exactly one of the two temperature unit items ends up checked.
        /// </summary>
        private void InitializeApplicationFormUIStartupSettings()
        {
            //Application settings
            bciAlwaysOnTop.Checked = _appSettingManager.AlwaysOnTop;
            bciStartAppOnSystemStartup.Checked = _appSettingManager.StartAppOnSystemStartup;
            bciMinimizeToSystemTray.Checked = _appSettingManager.MinimizeToSystemTray;
            bciStartupOnSystemTray.Checked = _appSettingManager.StartupOnSystemTray;
            bciMinimizeToSystemTrayWhenClosing.Checked = _minimizeToTrayWhenClosing = _appSettingManager.MinimizeToSystemTrayWhenClosing;
            bciAllowMultipleAppInstances.Checked = _appSettingManager.AllowMultipleApplicationInstances;

            if (_appSettingManager.TemperatureUnitFahrenheit)
            {
                bciTemperatureCelsius.Checked = false;
                bciTemperatureFahrenheit.Checked = true;
            }
            else
            {
                bciTemperatureCelsius.Checked = true;
                bciTemperatureFahrenheit.Checked = false;
            }
        }

        /// <summary>
        /// Applies settings that change the form's behaviour at startup: always on top sets
        /// TopMost, and tray startup is tied to the start-with-system setting.
        /// </summary>
        private void InitializeApplicationFormFunctionalityStartupSettings()
        {
            //Application settings
            if (_appSettingManager.AlwaysOnTop)
            {
                TopMost = true;
            }

            //Apply settings only if start app on system startup is disabled
            if (!_appSettingManager.StartAppOnSystemStartup)
            {

                // Tray startup is switched off and its check item disabled; a stored true value is
                // overwritten with false so the change persists, while a stored false only needs
                // the item disabled.
                if (_appSettingManager.StartupOnSystemTray)
                {
                    bciStartupOnSystemTray.Checked = false;
                    bciStartupOnSystemTray.Enabled = false;

                    _appSettingManager.StartupOnSystemTray = false;
                }
                else
                {
                    if (bciStartupOnSystemTray.Enabled)
                    {
                        bciStartupOnSystemTray.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Shows and restores the window from the tray. The saved panel layout is restored only
        /// once, on the first open of a run that began in the tray; clearing
        /// _isAppFirstRunFromSysTray makes later opens skip it.
        /// </summary>
        private void OpenApplicationFromSystemTray()
        {
            Show();
            WindowState = FormWindowState.Normal;

            if (_isAppStartedInSysTray && _isAppFirstRunFromSysTray)
            {
                _isAppFirstRunFromSysTray = false;
                ucProcessorMain.RestorePanelLayoutFromXml();
            }
        }

        /// <summary>
        /// Writes the size and location fields, kept current by SaveFormDimensionsOnStart,
        /// SetFormSizeData and SetFormLocationData, to the setting manager. The fields rather than
        /// the live form are used, so whatever they last held is what gets saved; errors are only
        /// logged.
        /// </summary>
        private void SaveFormDimensionsOnExit()
        {
            try
            {
                if (_appSettingManager != null)
                {
                    _appSettingManager.MainFormHeight = _formHeight;
                    _appSettingManager.MainFormWidth = _formWidth;
                    _appSettingManager.MainFormLocationX = _locationX;
                    _appSettingManager.MainFormLocationY = _locationY;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to execute save main form dimensions operation. Unexpected generic error.", ex);
            }
        }

        /// <summary>
        /// Seeds the size and location fields from the live form so that an exit without any later
        /// resize or move still saves real values.
        /// </summary>
        private void SaveFormDimensionsOnStart()
        {
            try
            {
                _formHeight = Height;
                _formWidth = Width;
                _locationX = Location.X;
                _locationY = Location.Y;
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to execute save main form dimensions on start operation. Unexpected generic error.", ex);
            }
        }

        /// <summary>
        /// Applies the saved size and location, fitted to the working area of the screen that holds
        /// the form. Size needs both height and width stored and is applied only if the fitted
        /// width exceeds 300 and the height exceeds 200; location needs both coordinates too and
        /// sets StartPosition to Manual so the form uses it.
        /// </summary>
        private void RestoreFormDimensions()
        {
            try
            {
                if (_appSettingManager != null)
                {
                    if (_appSettingManager.MainFormHeight != null)
                    {
                        if (_appSettingManager.MainFormWidth != null)
                        {
                            int formMinHeight = 200;
                            int locationY = 0;
                            int width = _appSettingManager.MainFormWidth.Value;
                            int height = _appSettingManager.MainFormHeight.Value;

                            // Example: a saved 1600 by 1200 on a 1920 by 1040 working area gives a
                            // size of 1600 by 1040.
                            Rectangle screenRectangle = Screen.FromControl(this).WorkingArea;
                            width = Math.Min(width, screenRectangle.Width);
                            height = Math.Min(height, screenRectangle.Height);

                            if (width > 300 && height > formMinHeight)
                            {
                                Size = new Size(width, height);
                            }

                            if (_appSettingManager.MainFormLocationX != null)
                            {
                                if (_appSettingManager.MainFormLocationY != null)
                                {
                                    int locationX = _appSettingManager.MainFormLocationX.Value;
                                    locationY = _appSettingManager.MainFormLocationY.Value;

                                    // Only the upper bound is limited, by the working area's width
                                    // and height minus the form's size, so negative coordinates
                                    // pass through unchanged. Continuing the example, a saved X of
                                    // 500 becomes min(500, 1920 - 1600) = 320 and a saved Y of 100
                                    // becomes min(100, 1040 - 1040) = 0. These bounds use the
                                    // fitted size even when that size was rejected above.
                                    locationX = Math.Min(locationX, screenRectangle.Width - width);
                                    locationY = Math.Min(locationY, screenRectangle.Height - height);
                                    StartPosition = FormStartPosition.Manual;
                                    Location = new Point(locationX, locationY);

                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Failed to execute restore main form dimensions operation. Unexpected generic error.", ex);
            }
        }

        /// <summary>
        /// Asks the core parking controller to reposition its splitter; any error is logged and
        /// ignored.
        /// </summary>
        private void RestoreControlsDimensions()
        {
            try
            {
                ucProcessorMain.CoreParkingController.SetSplitterLocationPositionY();
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to execute restore main form controls dimentions operation. Unexpected generic error.", ex);
            }
        }

        /// <summary>
        /// Opens the log viewer modally over this form; failures are logged instead of shown to the
        /// user.
        /// </summary>
        private void OpenApplicationLogs()
        {

            try
            {
                FormApplicationLogs formApplicationLogs = new FormApplicationLogs();
                formApplicationLogs.StartPosition = FormStartPosition.CenterParent;
                formApplicationLogs.ShowDialog(this);
            }
            catch (Exception ex)
            {
                _logger.Error("Can't open application logs window. Unexpected generic error.", ex);
            }
        }

        /// <summary>
        /// Updates the size fields that SaveFormDimensionsOnExit later stores.
        /// </summary>
        private void SetFormSizeData(Size formSize)
        {
            try
            {
                _formHeight = formSize.Height;
                _formWidth = formSize.Width;
            }
            catch (Exception ex)
            {
                _logger.Error("Can't save form size. Unexpected generic error.", ex);
            }

        }

        /// <summary>
        /// Updates the location fields that SaveFormDimensionsOnExit later stores.
        /// </summary>
        private void SetFormLocationData(Point location)
        {
            try
            {
                _locationX = location.X;
                _locationY = location.Y;
            }
            catch (Exception ex)
            {
                _logger.Error("Can't save form location. Unexpected generic error.", ex);
            }
        }

        /// <summary>
        /// Event handler that forwards the apply event to ProcessApplyIddleStateMonitorSettings.
        /// </summary>
        private void iddleStateSettingMonitor_Apply(object sender, EventArgs e)
        {
            ProcessApplyIddleStateMonitorSettings(e);
        }

        /// <summary>
        /// Accepts only IddleStateMonitorEventArgs with non-null Settings and silently ignores any
        /// other argument; accepted settings go through InvalidateIddleStateMonitorSettings for
        /// validation.
        /// </summary>
        private void ProcessApplyIddleStateMonitorSettings(EventArgs e)
        {
            try
            {
                if (e != null)
                {
                    if (e is IddleStateMonitorEventArgs)
                    {
                        IddleStateMonitorEventArgs eventArgs = (IddleStateMonitorEventArgs)e;
                        if (eventArgs.Settings != null)
                        {
                            InvalidateIddleStateMonitorSettings(eventArgs.Settings);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to process apply iddle state monitor settings operation. Unexpected generic error.", ex);
            }
        }

        /// <summary>
        /// Replaces the active idle settings only when they pass IsValid: the new object becomes
        /// _iddleStateMonitorSettings, is persisted through the feature setting service, and its
        /// enabled value drives the idle monitor flag. Invalid settings are logged and the current
        /// ones kept; null is ignored.
        /// </summary>
        private void InvalidateIddleStateMonitorSettings(IddleStateMonitorSettings settings)
        {

            try
            {
                if (settings != null)
                {
                    if (settings.IsValid())
                    {

                        _iddleStateMonitorSettings = settings;

                        _applicationFeatureSettingService.SetIddleStateMonitorSettings(settings);

                        SetMonitorIntelSettingsValue(SettingsMonitorGroup.IddleStateMonitor, settings.IddleStateMonitorEnabled);
                    }
                    else
                    {
                        _logger.Error("Failed to invalidate iddle state monitor settings operation. Invalid settings.");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to invalidate iddle state monitor settings operation. Unexpected generic error.", ex);
            }
        }

        /// <summary>
        /// Loads idle settings at startup. On a successful response the loaded object is kept even
        /// when invalid, but it is then reset in memory only, not stored back, and the monitor flag
        /// is left unchanged; an unsuccessful response leaves _iddleStateMonitorSettings as it was.
        /// </summary>
        private void InitializeIddleStateMonitorSettings()
        {
            try
            {
                GetIddleStateMonitorSettingsResponse response = _applicationFeatureSettingService.GetIddleStateMonitorSettings();

                if (response.Success)
                {
                    _iddleStateMonitorSettings = response.Settings;

                    if (_iddleStateMonitorSettings.IsValid())
                    {
                        SetMonitorIntelSettingsValue(SettingsMonitorGroup.IddleStateMonitor, _iddleStateMonitorSettings.IddleStateMonitorEnabled);
                    }
                    else
                    {
                        _iddleStateMonitorSettings.Reset();
                        _logger.Error("Failed to initialize iddle state monitor settings operation. Invalid settings.");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to initialize iddle state monitor settings operation. Unexpected generic error.", ex);
            }
        }

        /// <summary>
        /// Called once per timer tick and does the idle check only when
        /// _iddleStateMonitorIntervalCounter is zero. The counter is advanced modulo
        /// _iddleStateMonitorIntervalRate, so with a rate of 5 the check runs on ticks 0, 5, 10 and
        /// so on; a rate of zero would make the modulo throw and land in the catch block.
        /// </summary>
        private void MonitorIddleStateSettings()
        {
            try
            {
                if (_iddleStateMonitorIntervalCounter == 0)
                {
                    // Once _iddleStateMonitorError is set by the catch block, checks are skipped
                    // on every later tick until it is cleared, even if the monitor is enabled
                    // again.
                    if (IsIddleStateMonitorEnabled && !_iddleStateMonitorError)
                    {
                        if (_iddleStateMonitorSettings != null && _iddleStateMonitorSettings.IsValid())
                        {
                            // Being idle for at least the configured number of seconds selects the
                            // idle plan; otherwise the previously active plan is restored.
                            if (_systemService.IsSystemIdle(_iddleStateMonitorSettings.IddleStatePowerPlanSwitchSeconds.Value))
                            {
                                SetPowerPlanForIddleState();
                            }
                            else
                            {
                                ResetPowerPlanForIddleState();
                            }
                        }
                        else
                        {
                            _logger.Error("Failed to monitor iddle state settings operation. Invalid settings.");
                            // Invalid settings switch the idle monitor flag off rather than
                            // setting the error flag.
                            SetMonitorIntelSettingsValue(SettingsMonitorGroup.IddleStateMonitor, false);
                        }
                    }
                }

                // Advanced on every call, including skipped and disabled ones, so the interval
                // keeps its rhythm while the monitor is off.
                _iddleStateMonitorIntervalCounter++;
                _iddleStateMonitorIntervalCounter = _iddleStateMonitorIntervalCounter % _iddleStateMonitorIntervalRate;
            }
            catch (Exception ex)
            {
                // Any exception sets the error flag, logs, shows the error dialog directly on the
                // current thread and switches the monitor off.
                _iddleStateMonitorError = true;

                _logger.Error("Failed to monitor iddle state settings operation. Unexpected generic error.", ex);

                ShowException(ex, "Failed to monitor iddle state settings operation. Unexpected generic error.", false);

                SetMonitorIntelSettingsValue(SettingsMonitorGroup.IddleStateMonitor, false);
            }

        }

        /// <summary>
        /// Switches to the idle plan only when the active plan can be read as a non-empty GUID, an
        /// idle plan is configured, and it differs from the active one. The plan that was active is
        /// remembered in _powerPlanPriorToIddleStateSwitch and _iddleStatePowerPlanSelected is set,
        /// so ResetPowerPlanForIddleState knows what to restore. If the idle plan is already active
        /// nothing is recorded, so a later reset does nothing.
        /// </summary>
        private void SetPowerPlanForIddleState()
        {
            Guid activePowerPlanId = _processorPowerManager.GetActivePowerSchemeId();

            if (activePowerPlanId != Guid.Empty)
            {
                if (_iddleStateMonitorSettings.PowerPlanIdForIddleState != null)
                {

                    if (activePowerPlanId != _iddleStateMonitorSettings.PowerPlanIdForIddleState.Value)
                    {

                        // A failed switch turns the idle monitor off, so the switch is not tried
                        // again on each interval.
                        if (!_processorPowerManager.SetActivePowerScheme(_iddleStateMonitorSettings.PowerPlanIdForIddleState.Value).Success)
                        {
                            _logger.Error("Failed to set the selected power plan, for iddle state. Unknown error.");
                            SetMonitorIntelSettingsValue(SettingsMonitorGroup.IddleStateMonitor, false);
                            return;
                        }

                        _iddleStatePowerPlanSelected = true;
                        _powerPlanPriorToIddleStateSwitch = activePowerPlanId;

                        //Update the form with new power plan selected
                        ucProcessorMain.RefreshData();

                        LogSelectedPowerPlanForIddleState(_iddleStateMonitorSettings.PowerPlanIdForIddleState.Value, true);

                        return;
                    }

                }
            }
        }

        /// <summary>
        /// Restores the remembered plan only after this monitor has itself switched plans. On
        /// success the flag and the remembered GUID are cleared, so repeated active ticks do
        /// nothing until the next idle switch; on failure both are kept and the monitor is switched
        /// off.
        /// </summary>
        private void ResetPowerPlanForIddleState()
        {
            if (_iddleStatePowerPlanSelected && _powerPlanPriorToIddleStateSwitch != Guid.Empty)
            {

                if (!_processorPowerManager.SetActivePowerScheme(_powerPlanPriorToIddleStateSwitch).Success)
                {
                    _logger.Error("Failed to reset power plan to default. Unknown error.");
                    SetMonitorIntelSettingsValue(SettingsMonitorGroup.IddleStateMonitor, false);
                    return;
                }

                _iddleStatePowerPlanSelected = false;

                // Logged before the GUID is cleared, because the log call needs the plan id.
                LogSelectedPowerPlanForIddleState(_powerPlanPriorToIddleStateSwitch, false);
                _powerPlanPriorToIddleStateSwitch = Guid.Empty;

                //Update the form with new power plan selected
                ucProcessorMain.RefreshData();
            }
        }

        /// <summary>
        /// Writes an information entry naming the plan, or its GUID text when the scheme has no
        /// name, only when logging is enabled in the idle settings. Every failure here, including a
        /// failed scheme lookup, is swallowed, so logging cannot interrupt a plan switch.
        /// </summary>
        private void LogSelectedPowerPlanForIddleState(Guid powerPlanId, bool isIddle)
        {
            try
            {
                if (_iddleStateMonitorSettings.EnableLogging)
                {
                    GetPowerSchemeResponse powerSchemeResponse = _processorPowerManager.GetPowerSchemeById(powerPlanId);

                    if (powerSchemeResponse.Success && powerSchemeResponse.Scheme != null)
                    {
                        string powerPlanName = powerPlanId.ToString();

                        if (!string.IsNullOrEmpty(powerSchemeResponse.Scheme.SchemeName))
                        {
                            powerPlanName = powerSchemeResponse.Scheme.SchemeName;
                        }

                        if (isIddle)
                        {
                            _logger.Information(string.Format("[{0}]. {1}. Selected iddle state power plan.", DateTime.Now.ToString(), powerPlanName));
                        }
                        else
                        {
                            _logger.Information(string.Format("[{0}]. {1}. Reset power plan to default.", DateTime.Now.ToString(), powerPlanName));
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Event handler that forwards the apply event to ProcessApplyMemoryAutoCleanup.
        /// </summary>
        private void autocleanupSettings_Apply(object sender, EventArgs e)
        {
            ProcessApplyMemoryAutoCleanup(e);
        }

        /// <summary>
        /// Casts the argument straight to MemoryAutoCleanupEventArgs, so an argument of another
        /// type throws and is logged by the catch block; null arguments and null settings are
        /// ignored.
        /// </summary>
        private void ProcessApplyMemoryAutoCleanup(EventArgs e)
        {
            try
            {
                if (e != null)
                {
                    MemoryAutoCleanupEventArgs eventArgs = (MemoryAutoCleanupEventArgs)e;
                    if (eventArgs.MemoryAutoCleanSettings != null)
                    {
                        InvalidateMemoryAutoCleanupSettings(eventArgs.MemoryAutoCleanSettings);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to process apply memory auto cleanup settings operation. Unexpected generic error.", ex);
            }
        }

        /// <summary>
        /// Loads memory cleanup settings at startup. Valid settings start the interval clock for
        /// the Any and TimeInterval types, reset the tick counter so the next tick checks, and set
        /// the monitor flag; when cleanup is disabled the pie chart subtitle is blanked through
        /// Invoke. Invalid settings are reset to defaults and written back, and the monitor flag is
        /// left unchanged.
        /// </summary>
        private void InitializeMemoryAutoCleanupSettings()
        {
            try
            {
                GetMemoryAutoCleanupSettingsResponse response = _applicationFeatureSettingService.GetMemoryAutoCleanupSettings();

                if (response.Success)
                {
                    _memoryCleanupSettings = response.MemoryCleanupSettings;

                    if (_memoryCleanupSettings.IsValid())
                    {

                        if (_memoryCleanupSettings.AutoCleanupType == MemoryAutoCleanupType.Any ||
                            _memoryCleanupSettings.AutoCleanupType == MemoryAutoCleanupType.TimeInterval)
                        {
                            // Starting the clock now means the first time-based cleanup comes one
                            // full interval after this point, not immediately.
                            MemoryAutoCleanupLastScheduled = DateTime.Now;
                        }

                        _memoryAutoCleanupMonitorIntervalCounter = 0;
                        SetMonitorIntelSettingsValue(SettingsMonitorGroup.SystemMemoryCleanup, _memoryCleanupSettings.MemoryAutoCleanupEnabled);

                        if (!IsMemoryAutoCleanupMonitorEnabled)
                        {
                            Invoke(new MethodInvoker(
                                delegate
                                {
                                    ucSystemMemory.SetMemoryPieChartViewSubTitle = " ";
                                }
                             ));
                        }
                    }
                    else
                    {
                        _logger.Error("Failed to initialize memory auto cleanup settings. Setting to default.");
                        _memoryCleanupSettings.ResetAutoCleanupValuesToDefault();
                        _applicationFeatureSettingService.SetMemoryAutoCleanupSettings(_memoryCleanupSettings);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to initialize memory auto cleanup settings. Unexpected generic error.", ex);
            }
        }

        /// <summary>
        /// Applies new cleanup settings: only valid ones replace _memoryCleanupSettings, are
        /// persisted, restart the interval clock and tick counter, and update the monitor flag.
        /// Unlike the startup path the subtitle is set without Invoke, so this must be called on
        /// the form's thread.
        /// </summary>
        private void InvalidateMemoryAutoCleanupSettings(MemoryCleanupSettings settings)
        {
            try
            {
                if (settings != null)
                {
                    if (settings.IsValid())
                    {
                        _memoryCleanupSettings = settings;

                        _applicationFeatureSettingService.SetMemoryAutoCleanupSettings(_memoryCleanupSettings);

                        if (_memoryCleanupSettings.AutoCleanupType == MemoryAutoCleanupType.Any ||
                            _memoryCleanupSettings.AutoCleanupType == MemoryAutoCleanupType.TimeInterval)
                        {
                            MemoryAutoCleanupLastScheduled = DateTime.Now;
                        }

                        _memoryAutoCleanupMonitorIntervalCounter = 0;
                        SetMonitorIntelSettingsValue(SettingsMonitorGroup.SystemMemoryCleanup, _memoryCleanupSettings.MemoryAutoCleanupEnabled);

                        if (!IsMemoryAutoCleanupMonitorEnabled)
                        {
                            ucSystemMemory.SetMemoryPieChartViewSubTitle = " ";
                        }
                    }
                    else
                    {
                        _logger.Error("Failed to invalidate memory auto cleanup settings. Invalid settings.");
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Failed to invalidate memory auto cleanup settings. Unexpected generic error.", ex);
            }
        }

        /// <summary>
        /// Called once per timer tick; like the idle monitor it works only when
        /// _memoryAutoCleanupMonitorIntervalCounter is zero and advances it modulo
        /// _memoryAutoCleanupMonitorIntervalRate. A set _memoryAutoCleanupMonitorError, from
        /// invalid settings or an exception, stops all later cleanups until cleared.
        /// </summary>
        private void MonitorMemoryCleanupSettings()
        {
            try
            {
                if (_memoryAutoCleanupMonitorIntervalCounter == 0)
                {
                    if (IsMemoryAutoCleanupMonitorEnabled && !_memoryAutoCleanupMonitorError)
                    {
                        //Don't perform auto cleanup more than once a minute
                        if ((DateTime.Now > MemoryAutoCleanupLastPerformed.AddMinutes(1) || MemoryAutoCleanupLastPerformed == DateTime.MinValue))
                        {
                            if (_memoryCleanupSettings != null && _memoryCleanupSettings.IsValid())
                            {
                                // For the Any type either trigger is enough. With a threshold of
                                // 80 and a usage of 85, cleanup runs at once; with usage at 60 and
                                // an interval of 30 minutes, it runs on the first checked tick
                                // more than 30 minutes after the last scheduled time. Both
                                // timestamps are then reset, restarting the one-minute guard and
                                // the interval.
                                if (_memoryCleanupSettings.AutoCleanupType == MemoryAutoCleanupType.Any)
                                {
                                    bool memoryUsageCapacity = false;
                                    bool invokeTimeInterval = false;

                                    GetSysMemoryCapacityPercentageResponse memCapacityResponse = _systemMemoryService.GetSysMemoryCapacityPercentage();
                                    // A failed usage query counts as not above the threshold, so
                                    // only the time trigger can fire.
                                    if (memCapacityResponse.Success)
                                    {
                                        memoryUsageCapacity = memCapacityResponse.MemoryUsed > _memoryCleanupSettings.AutoCleanupAfterUsageIsAbove;
                                    }

                                    // MinValue means the clock was never started, so the time
                                    // trigger stays off.
                                    if (MemoryAutoCleanupLastScheduled != DateTime.MinValue)
                                    {
                                        invokeTimeInterval = DateTime.Now > MemoryAutoCleanupLastScheduled.AddMinutes(_memoryCleanupSettings.AutoCleanupAfterTimeInterval);
                                    }

                                    if (memoryUsageCapacity || invokeTimeInterval)
                                    {
                                        CleanMemory(false, _memoryCleanupSettings.MemoryAutoCleanupWorkingSet, _memoryCleanupSettings.MemoryAutoCleanupSystemCache, _memoryCleanupSettings.MemoryAutoCleanupStandbyList);
                                        MemoryAutoCleanupLastPerformed = DateTime.Now;
                                        MemoryAutoCleanupLastScheduled = DateTime.Now;
                                    }
                                }
                                else if (_memoryCleanupSettings.AutoCleanupType == MemoryAutoCleanupType.MemoryUsageCapacity)
                                {
                                    // For the usage-only type LastScheduled is not touched, and
                                    // repeated cleanups while usage stays high are spaced only by
                                    // the one-minute guard.
                                    bool memoryUsageCapacity = false;

                                    GetSysMemoryCapacityPercentageResponse memCapacityResponse = _systemMemoryService.GetSysMemoryCapacityPercentage();
                                    if (memCapacityResponse.Success)
                                    {
                                        memoryUsageCapacity = memCapacityResponse.MemoryUsed > _memoryCleanupSettings.AutoCleanupAfterUsageIsAbove;
                                    }

                                    if (memoryUsageCapacity)
                                    {
                                        CleanMemory(false, _memoryCleanupSettings.MemoryAutoCleanupWorkingSet, _memoryCleanupSettings.MemoryAutoCleanupSystemCache, _memoryCleanupSettings.MemoryAutoCleanupStandbyList);
                                        MemoryAutoCleanupLastPerformed = DateTime.Now;
                                    }
                                }
                                else if (_memoryCleanupSettings.AutoCleanupType == MemoryAutoCleanupType.TimeInterval)
                                {
                                    // For the time-only type memory usage is never queried; the
                                    // interval alone decides.
                                    bool invokeTimeInterval = false;

                                    if (MemoryAutoCleanupLastScheduled != DateTime.MinValue)
                                    {
                                        invokeTimeInterval = DateTime.Now > MemoryAutoCleanupLastScheduled.AddMinutes(_memoryCleanupSettings.AutoCleanupAfterTimeInterval);
                                    }

                                    if (invokeTimeInterval)
                                    {
                                        CleanMemory(false, _memoryCleanupSettings.MemoryAutoCleanupWorkingSet, _memoryCleanupSettings.MemoryAutoCleanupSystemCache, _memoryCleanupSettings.MemoryAutoCleanupStandbyList);
                                        MemoryAutoCleanupLastPerformed = DateTime.Now;
                                        MemoryAutoCleanupLastScheduled = DateTime.Now;
                                    }
                                }

                            }
                            else
                            {
                                // Invalid settings set the error flag here, unlike the idle
                                // monitor, which clears its enabled flag instead.
                                _logger.Error("Failed to monitor memory settings. Invalid settings.");
                                _memoryAutoCleanupMonitorError = true;
                            }
                        }
                    }
                }

                _memoryAutoCleanupMonitorIntervalCounter++;
                _memoryAutoCleanupMonitorIntervalCounter = _memoryAutoCleanupMonitorIntervalCounter % _memoryAutoCleanupMonitorIntervalRate;
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to monitor memory settings. Unexpected generic error.", ex);
                _memoryAutoCleanupMonitorError = true;
            }
        }
    }
}
