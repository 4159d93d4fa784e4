using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.FluentDesignSystem;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraSplashScreen;
using MelneZo.QuickCPU.Contract;
using MelneZo.QuickCPU.Controls.Chart;
using MelneZo.QuickCPU.Controls.Sensor;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Power;
using MelneZo.QuickCPU.Model.Settings;
using MelneZo.QuickCPU.Service;
using MelneZo.QuickCPU.Service.Factory;
using MelneZo.QuickCPU.Service.Message;
using Melnezo.Quickcpu.Infrastructure.Logging;
using Melnezo.Quickcpu.Infrastructure.Service;
using Processor.Management.Cpu.Intel.Platform;
using Processor.Management.Cpu.Intel.Service;
using Processor.Management.Cpu.Service;
using Processor.Management.Power.Service;
using Constants = Processor.Management.Cpu.Intel.Constant.Constants;

namespace MelneZo.QuickCPU
{
    /// <summary>
    /// The main window's construction, start-up and shut-down members and the handlers the designer wires.
    /// </summary>
    public partial class FormMain : FluentDesignForm, ISettingMonitorDataProvider
    {
        private ApplicationPageType _selectedPage = ApplicationPageType.Home;
        private bool _appConstructorExecSuccess = false;
        private readonly string _applicationName = "QuickCPU";
        private readonly string _scheduledTaskName = "QuickCPU Autostart";
        private readonly string _legacyScheduledTaskName = "QuickCPU";
        private readonly string _appParameter = "-autostart";

        // Both rates count ticks of the one-second settings monitor timer.
        private readonly int _iddleStateMonitorIntervalRate = 2;
        private readonly int _memoryAutoCleanupMonitorIntervalRate = 5;
        private IddleStateMonitorSettings _iddleStateMonitorSettings;
        private MemoryCleanupSettings _memoryCleanupSettings;
        private DateTime _memoryAutoCleanupLastPerformed = DateTime.MinValue;
        private DateTime _memoryAutoCleanupLastScheduled = DateTime.MinValue;
        private Guid _powerPlanPriorToIddleStateSwitch = Guid.Empty;

        // Start true; the start-up checks clear what the processor lacks.
        private bool _isPowerPackageEnabled = true;
        private bool _isPowerCoresEnabled = true;
        private bool _isTempDistanceToTjMaxSupported = true;

        private bool _systemTrayNotificationEnabled = false;
        private bool _systemTrayNotificationShowMemoryInfo = false;
        private bool _systemTrayNotificationShowGpuInfo = false;
        private bool _systemTrayNotificationAppearanceReasonLeftClick = false;
        private Color _alertCtrlLabelBrushColor = Color.White;
        private Task _initializationTask = Task.FromResult(true);

        private readonly object _lockQuerySensors = new object();
        private readonly object _syncCoreParkingSensors = new object();
        private readonly object _syncAlertBoolean = new object();
        private readonly object _syncControlCollection = new object();
        private readonly object _syncGpuCoreTemperatureValue = new object();
        private readonly object _syncGpuHotSpotValue = new object();
        private readonly object _syncGpuPowerValue = new object();
        private readonly object _syncGpuCoreClockValue = new object();
        private readonly object _syncGpuMemoryClockValue = new object();
        private readonly object _syncGpuCoreVoltageValue = new object();
        private readonly object _syncGpuCoreUtilizationValue = new object();
        private readonly object _syncGpuFrameUtilizationValue = new object();
        private readonly object _syncGpuMemoryUtilizationValue = new object();
        private readonly object _syncIntelTplMonitor = new object();
        private readonly object _syncIntelFivrMonitor = new object();
        private readonly object _syncIntelGeneralMonitor = new object();
        private readonly object _syncIntelPepMonitor = new object();
        private readonly object _syncIntelTurboRatioMonitor = new object();
        private readonly object _syncIddleStateMonitor = new object();
        private readonly object _syncMemoryAutoCleanup = new object();
        private readonly object _syncMemoryAutoCleanupLastPerformed = new object();
        private readonly object _syncMemoryAutoCleanupLastScheduled = new object();

        public FormMain()
        {
            InitializeComponent();
            try
            {
                InitializeServices();
                InitializeHardware();
                InitializeChildControls();
                CheckWindowsServiceDependencies();
                UserLookAndFeel.Default.StyleChanged += LookAndFeel_StyleChanged;
                AppLicenseService.Instance.LicenseStateChanged += AppLicenseService_LicenseStateChanged;
                _appConstructorExecSuccess = true;
            }
            catch (Exception ex)
            {
                _logger?.Error("Failed to initialize the main window.", ex);
            }
        }

        #region Start-up

        private void InitializeServices()
        {
            _logger = new Logger();
            _appSettingManager = new AppSettingsManager();
            _processorInformationProvider = new ProcessorInformationProvider();
            _applicationFeatureSettingService = new ApplicationFeatureSettingService();
            _systemService = new SystemService();
            _systemMemoryService = new Processor.Management.Memory.Service.SystemMemoryService();
            _processorPowerManager = new ProcessorPowerManager();
            _applicationHwSettingService = new ApplicationHardwareSettingService();
            _applicationPowerService = new ApplicationPowerService();
            _applicationDependencyService = new ApplicationDependencyService();
            _intelHwpService = new IntelHwpService();
            _intelVoltageService = new IntelVoltageService();
            _appResourceService = new ApplicationResourceService();
            _applicationMonitorService = new ApplicationMonitorService();
            _applicationGpuService = new ApplicationGpuService();
        }

        private void InitializeHardware()
        {
            LoadDriver();
            if (CpuDataFactory.CpuIdResponseInst == null)
            {
                CpuDataFactory.CpuIdResponseInst = _processorInformationProvider.QueryCpuId();
            }
            _cpuIdResponse = CpuDataFactory.CpuIdResponseInst;
            _cpuBasicInformation = _processorInformationProvider.GetCpuBasicInformation();
            _intelPlatformCapabilities = new IntelPlatformCapabilities(_cpuIdResponse.PlatformData, _cpuIdResponse.PlatformCapabilities);
            InitializeCpuHardware();
            _installedMemoryBytes = _systemMemoryService.GetPhysicallyInstalledSystemMemory();
        }

        // The pages read the main window's processor; the child controls' events come back here.
        private void InitializeChildControls()
        {
            SetTemperatureUnitsForHardwareAndControls(_appSettingManager.TemperatureUnitFahrenheit ? TemperatureUnitType.Fahrenheit : TemperatureUnitType.Celsius);
            ucSystemMemory.ApplyAutoCleanupMemorySettingsEvent += autocleanupSettings_Apply;
            ucProcessorMain.IdleStateSettingMonitorSet += iddleStateSettingMonitor_Apply;
            ucProcessorMain.OnSetPerformanceProfileType += OnPerformanceProfileType_Apply;
        }

        private void InitializeApplicationVersion()
        {
            statusBarCurrentVersion.Caption = new VersionManager().GetApplicationVersionString() + (ApplicationGlobals.IsBetaVersion ? " beta" : string.Empty);
        }

        private void InitializeApplicationEdition()
        {
            Text = _applicationName + (LicenseGuard.IsLicenseValid() ? " Pro" : " Free");
        }

        // Unlicensed, only the Bezier skin is offered.
        private void InitializeApplicationSkin()
        {
            string skin = UserLookAndFeel.Default.ActiveSkinName;
            if (skin != SkinStyle.Bezier && (skin != SkinStyle.Basic || !AppLicenseService.IsLicenseAvailable))
            {
                UserLookAndFeel.Default.SetSkinStyle(SkinStyle.Bezier);
            }
        }

        private void InvalidateApplicationSkin()
        {
            if (!LicenseGuard.IsLicenseValid() && UserLookAndFeel.Default.ActiveSkinName != SkinStyle.Bezier)
            {
                UserLookAndFeel.Default.SetSkinStyle(SkinStyle.Bezier);
            }
        }

        private void LookAndFeel_StyleChanged(object sender, EventArgs e)
        {
            if (!_applicationLoading && _appSettingManager != null)
            {
                _appSettingManager.ApplicationPaletteName = UserLookAndFeel.Default.ActiveSvgPaletteName;
            }
        }

        // The licence service raises its change on the watchdog's thread.
        private void AppLicenseService_LicenseStateChanged(object sender, EventArgs e)
        {
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(new EventHandler(OnProceedWithLicenseActivation), sender, e);
            }
        }

        private void InitializeIntelTuningServiceToolBarItem()
        {
            bool servicesEnabled = _intelDynamicServiceEnabled || _intelInnovationServicePlatformFrameworkEnabled;
            bbiTuningServices.Visibility = servicesEnabled ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        private void ShowIncompatibleSettingsDialog()
        {
            if (_intelDynamicServiceEnabled || _intelInnovationServicePlatformFrameworkEnabled)
            {
                ApplicationControlService.ShowInformationMessage("Intel Dynamic Tuning or Intel Innovation Platform Framework services are running. " +
                    "They may override the processor settings QuickCPU applies.", this);
            }
        }

        // Started by the system with the autostart parameter and set to start in the tray: the window stays hidden.
        private bool IsAutoStartingMinimized()
        {
            _appIsAutostarted = Environment.GetCommandLineArgs().Skip(1).Contains(_appParameter);
            _isAppStartedInSysTray = _appIsAutostarted && _appSettingManager.StartupOnSystemTray;
            if (_isAppStartedInSysTray)
            {
                _isAppFirstRunFromSysTray = true;
                WindowState = FormWindowState.Minimized;
                BeginInvoke(new MethodInvoker(Hide));
            }
            return _isAppStartedInSysTray;
        }

        private async Task CheckForUpdateAsync()
        {
            try
            {
                var response = await Task.Run(() => new ApplicationUpdateService(ApplicationGlobals.ApplicationID).CheckForUpdate());
                if (response.IsSuccess && response.UpdateAvailable)
                {
                    _appUpdateUrl = _appSettingManager.UpdateServerAddress;
                    bbiNewVersion.Caption = string.Format("New version {0} available", response.LatestVersion);
                    bbiNewVersion.Visibility = BarItemVisibility.Always;
                }
                else if (!response.IsSuccess)
                {
                    VerboseLog(response.Message);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to check for an update.", ex);
            }
        }

        private void InitializeGpuAvailibilityAndSensors(Task<GetGpuDataAndSensorAvailibilityResponse> gpuTask)
        {
            _gpuTaskCancellation = new CancellationTokenSource();
            _gpuTaskCancellationToken = _gpuTaskCancellation.Token;
            _initializationTask = gpuTask.ContinueWith(task =>
            {
                if (task.Status != TaskStatus.RanToCompletion || !task.Result.Success)
                {
                    _logger.Error("Failed to query the graphics device and its sensors.", task.Exception?.GetBaseException());
                    return;
                }
                GetGpuDataAndSensorAvailibilityResponse response = task.Result;
                _gpu = response.GpuDevice;
                _numberOfGpuDevices = response.NumberOfGpuDevices;
                _isGpuCoreTemperatureSensorAvailable = response.IsCoreTemperatureSensorAvailable;
                _isGpuHotSpotSensorAvailable = response.IsHotSpotSensorAvailable;
                _isGpuPowerSensorAvailable = response.IsPowerSensorAvailable;
                _isGpuClockCoreSensorAvailable = response.IsClockCoreSensorAvailable;
                _isGpuClockMemorySensorAvailable = response.IsClockMemorySensorAvailable;
                _isGpuCoreVoltageSensorAvailable = response.IsCoreVoltageSensorAvailable;
                _isGpuCoreUtilizationSensorAvailable = response.IsCoreUtilizationSensorAvailable;
                _isGpuFrameUtilizationSensorAvailable = response.IsFrameUtilizationSensorAvailable;
                _isGpuMemoryUtilizationSensorAvailable = response.IsMemoryUtilizationSensorAvailable;
                _numberOfBasicSensorsAvailable = new[]
                {
                    _isGpuCoreTemperatureSensorAvailable, _isGpuHotSpotSensorAvailable, _isGpuPowerSensorAvailable, _isGpuClockCoreSensorAvailable,
                    _isGpuClockMemorySensorAvailable, _isGpuCoreVoltageSensorAvailable, _isGpuCoreUtilizationSensorAvailable,
                    _isGpuFrameUtilizationSensorAvailable, _isGpuMemoryUtilizationSensorAvailable
                }.Count(available => available);
                _isGpuBasicSensorDataAvailable = _numberOfBasicSensorsAvailable > 0;
                _isGpuAvailable = response.IsGpuAvailable && _gpu != null;
                if (_isGpuAvailable && _isGpuBasicSensorDataAvailable)
                {
                    Task.Run(() => QueryGpuSensorsAsync(_gpuTaskCancellationToken));
                }
            });
        }

        // Reads the graphics sensors once a second, for the tray pop-up.
        private async Task QueryGpuSensorsAsync(CancellationToken token)
        {
            try
            {
                while (!token.IsCancellationRequested)
                {
                    _gpu.Invalidate();
                    GpuCoreTemperatureValue = _applicationGpuService.GetTemperatureSensorValue(_gpu);
                    GpuHotSpotValue = _applicationGpuService.GetHotSpotSensorValue(_gpu);
                    GpuPowerValue = _applicationGpuService.GetPowerSensorValue(_gpu);
                    GpuCoreClockValue = _applicationGpuService.GetCoreClockSensorValue(_gpu);
                    GpuMemoryClockValue = _applicationGpuService.GetMemoryClockSensorValue(_gpu);
                    GpuCoreVoltageValue = _applicationGpuService.GetCoreVoltageSensorValue(_gpu);
                    GpuCoreUtilizationValue = _applicationGpuService.GetCoreUtilizationSensorValue(_gpu);
                    GpuFrameUtilizationValue = _applicationGpuService.GetFrameUtilizationSensorValue(_gpu);
                    GpuMemoryUtilizationValue = _applicationGpuService.GetMemoryUtilizationSensorValue(_gpu);
                    await Task.Delay(1000, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to query the graphics sensors.", ex);
            }
        }

        private async Task WaitForInitializationCompleted()
        {
            await Task.WhenAny(_initializationTask, Task.Delay(5000));
        }

        internal static void ShowSplashScreen(bool show)
        {
            if (show)
            {
                // The splash shares the thread that builds the main window: it paints before that work starts.
                SplashScreenManager.ShowForm(typeof(AppSplashScreen));
                Application.DoEvents();
            }
            else if (SplashScreenManager.IsSplashFormVisible)
            {
                SplashScreenManager.CloseForm(false);
            }
        }

        private void ApplicationCloseResources()
        {
            sensorTimer.Stop();
            coreParkingTimer.Stop();
            monitorSettingsTimer.Stop();
            hwpMonitorTimer.Stop();
            _gpuTaskCancellation?.Cancel();
            UserLookAndFeel.Default.StyleChanged -= LookAndFeel_StyleChanged;
            AppLicenseService.Instance.LicenseStateChanged -= AppLicenseService_LicenseStateChanged;
            notifyIcon.Visible = false;
            try
            {
                ResetPowerPlanForIddleState();
                _applicationGpuService?.CloseResources();
                _listOfCountersParkingStatus?.ForEach(counter => counter.Dispose());
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to release the application resources.", ex);
            }
        }

        private string ConvertTemperatureValue(float? temperatureValue)
        {
            return ConvertTemperatureValue(temperatureValue, false);
        }

        #endregion

        #region Navigation

        private async void NavigateControl(object tag)
        {
            if (!(tag is ApplicationPageType))
            {
                return;
            }
            var selectedPage = (ApplicationPageType)tag;
            try
            {
                SaveDockPanelLayoutForSelectedPage();
                if (selectedPage == ApplicationPageType.IntelCpuSettings)
                {
                    ShowIncompatibleSettingsDialog();
                }
                SplashScreenManager.ShowDefaultWaitForm();
                await WaitForInitializationCompleted();
                CreatePageControl(selectedPage);
                PerformUserCtrlAction(_selectedPage, selectedPage);
                _selectedPage = selectedPage;
                navigationFrame.SelectedPage = GetNavigationPage(selectedPage);
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to open the selected page.", ex);
            }
            finally
            {
                SplashScreenManager.CloseDefaultWaitForm();
            }
        }

        // The Monitor and Charts pages get their control when first opened (RestoreApplicationUiToDefault expects this);
        // the control's Load keeps its default layout.
        private void CreatePageControl(ApplicationPageType page)
        {
            if (page == ApplicationPageType.Monitor && CtrlSensorMonitor == null)
            {
                var monitor = new UcSensorTreeAll { Name = Constants.NavigationFramePageMonitorControlName, Dock = DockStyle.Fill };
                monitor.InitializeCpu(_cpu);
                navPageMonitor.Controls.Add(monitor);
            }
            else if (page == ApplicationPageType.Charts && CtrlDataCharts == null)
            {
                var charts = new UcDataCharts { Name = Constants.NavigationFramePageChartControlName, Dock = DockStyle.Fill };
                charts.InitializeCpu(_cpu);
                charts.SetTemperatureUnits(_temperatureUnitType);
                navPageCharts.Controls.Add(charts);
            }
        }

        private NavigationPage GetNavigationPage(ApplicationPageType page)
        {
            switch (page)
            {
                case ApplicationPageType.Monitor:
                    return navPageMonitor;
                case ApplicationPageType.Charts:
                    return navPageCharts;
                case ApplicationPageType.Setting:
                    return navPageSettings;
                case ApplicationPageType.Memory:
                    return navPageMemory;
                case ApplicationPageType.PowerPlanSettings:
                    return navPagePowerPlanSettings;
                case ApplicationPageType.PowerPlanManage:
                    return navigationPagePowerPlanManagement;
                case ApplicationPageType.PowerPlanCompare:
                    return navigationPageComparePowerPlan;
                case ApplicationPageType.IntelCpuSettings:
                    return navPageIntelSettings;
                default:
                    return navPageHome;
            }
        }

        #endregion

        #region Timers

        private void monitorSettingsTimer_Tick(object sender, EventArgs e)
        {
            if (!backgroundWorkerSettingMonitor.IsBusy)
            {
                backgroundWorkerSettingMonitor.RunWorkerAsync();
            }
        }

        // Re-applies the Intel settings that drifted, cleans memory and follows the idle state.
        private void BackgroundWorkerSettingMonitor_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (IsPepMonitorEnabled)
                {
                    MonitorIntelPepSettings();
                }
                if (IsTplMonitorEnabled)
                {
                    MonitorIntelTplSettings();
                }
                if (IsTurboRatiosMonitorEnabled)
                {
                    MonitorIntelTurboRatiosSettings();
                }
                if (IsGeneralMonitorEnabled)
                {
                    MonitorIntelGeneralMsrSettings();
                }
                if (IsFivrMonitorEnabled)
                {
                    InitializeFivrProfileSettings();
                }
                MonitorMemoryCleanupSettings();
                Invoke(new MethodInvoker(MonitorIddleStateSettings));
            }
            catch (ObjectDisposedException)
            {
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to monitor the settings.", ex);
            }
        }

        private void hwpMonitorTimer_Tick(object sender, EventArgs e)
        {
            if (!backgroundWorkerHwpMonitor.IsBusy)
            {
                backgroundWorkerHwpMonitor.RunWorkerAsync();
            }
        }

        private void BackgroundWorkerHwpMonitor_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (_intelSetHwpMsrRequest != null && _intelSetHwpMsrRequest.IsValid)
                {
                    MonitorIntelHwpSettings();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to monitor the HWP settings.", ex);
            }
        }

        #endregion

        #region Tray pop-up and menu

        private void alertControl_BeforeFormShow(object sender, AlertFormEventArgs e)
        {
            e.AlertForm.BackColor = Color.FromArgb(37, 37, 38);
            InitializeAlertControlCaption();
            Color labelColor = GetBrushColorForPalette(UserLookAndFeel.Default);
            _alertCtrlLabelBrushColor = labelColor == Color.Empty ? Color.White : labelColor;
            SetSysTrayNotificationControlForeColor(_alertCtrlLabelBrushColor);
            AddControlsToAlertFormBeforeShown(e);
            QueryHardwareSensorsForSystemTrayAlert();
        }

        private void alertControl_FormClosing(object sender, AlertFormClosingEventArgs e)
        {
            IsAlertFormActive = false;
        }

        private void linkCleanMemory_Click(object sender, EventArgs e)
        {
            CleanMemory(true);
        }

        private void ppmCleanMemory_ItemClick(object sender, ItemClickEventArgs e)
        {
            CleanMemory();
        }

        private void ppmMinimumPerformance_ItemClick(object sender, ItemClickEventArgs e)
        {
            SetCpuIndicesToPerformanceType(PerformanceSettingType.Minimum, false);
        }

        private void ppmBalancedPerformance_ItemClick(object sender, ItemClickEventArgs e)
        {
            SetCpuIndicesToPerformanceType(PerformanceSettingType.Auto, false);
        }

        private void ppmMaximinPerformance_ItemClick(object sender, ItemClickEventArgs e)
        {
            SetCpuIndicesToPerformanceType(PerformanceSettingType.Maximum, false);
        }

        #endregion

        #region Menu items

        private void bciMinimizeToSystemTrayWhenClosing_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            _minimizeToTrayWhenClosing = ((BarCheckItem)e.Item).Checked;
            _appSettingManager.MinimizeToSystemTrayWhenClosing = _minimizeToTrayWhenClosing;
        }

        private void bbiApplicationLicense_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (AppLicenseService.IsLicenseAvailable)
            {
                ProceedWithLicenseMaintenance();
            }
            else
            {
                ProceedWithLicenseActivation();
            }
        }

        private void bbiLicenseStatus_ItemClick(object sender, ItemClickEventArgs e)
        {
            ProceedWithLicenseActivation();
        }

        private void barBtnScreenCapture_ItemClick(object sender, ItemClickEventArgs e)
        {
            DoApplicationScreenCapture();
        }

        private void bbiTuningServices_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowIncompatibleSettingsDialog();
        }

        #endregion
    }
}
