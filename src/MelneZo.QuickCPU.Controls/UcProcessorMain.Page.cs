using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using Melnezo.Quickcpu.Infrastructure.Logging;
using MelneZo.QuickCPU.Controls.Sensor;
using MelneZo.QuickCPU.Infrastructure;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Chart;
using MelneZo.QuickCPU.Service;
using MelneZo.QuickCPU.Service.Factory;
using Processor.Management.Cpu;
using Processor.Management.Cpu.Amd.Zen.Service;
using Processor.Management.Cpu.Intel.Platform;
using Processor.Management.Cpu.Intel.Service;
using Processor.Management.Cpu.Model;
using Processor.Management.Cpu.Service;
using Processor.Management.Cpu.Service.Message;
using Processor.Management.Model.Sensors;
using Processor.Management.Power.Model;
using Processor.Management.Power.Service;
using Processor.Management.SystemResources;
using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU.Controls
{
    /// <summary>
    /// The processor page's fields, construction, dock/tile/bar layouts and the members the other parts call.
    /// </summary>
    public partial class UcProcessorMain : XtraUserControl
    {
        private const string DockLayoutVersion = "5.1";

        // Services
        private ILogger _logger;
        private AppSettingsManager _appSettingManager;
        private ApplicationControlService _appControlService;
        private ProcessorPowerManager _processorPowerManager;
        private ProcessorInformationProvider _processorInformationProvider;
        private IntelPlatformCapabilities _intelPlatformCapabilities;
        private CpuPlatformService _cpuPlatformService;
        private ZenSettingService _zenSettingService;
        private ZenStaticDataService _zenStaticDataService;
        private IntelVoltageService _intelVoltageService;
        private ApplicationHardwareSettingService _applicationHwSettingService;
        private ResourceManagementService _resourceManagementService;

        // Processor
        private CpuBase _cpu;
        private QueryCPUIDResponse _cpuIdResponse;
        private CpuBasicInformation _cpuBasicInformation;
        private double _maxFusedRatio;

        // Power plans (GUID_PROCESSOR_SETTINGS_SUBGROUP)
        private readonly Guid _powerSubgroupProcessor = new Guid("54533251-82be-4824-96c1-47b60b740d00");
        private PowerScheme _selectedPowerScheme;
        private bool _showVisiblePowerPlansOnly = true;
        private bool _isPowerModeOverlayAvailable = true;
        private bool _isPowerProfileCoreParkingSettingExists = true;
        private bool _isPowerProfileFrequencyScalingSettingExists = true;
        private bool _isPowerProfileTurboBoostSettingExists = true;
        private bool _isPowerProfilePerfEnergyPreferenceSettingExists = true;

        // Features; the initialisation clears those the processor lacks
        private bool _isPowerTileEnabled = true;
        private bool _isPowerPackageEnabled = true;
        private bool _isPowerCoresEnabled = true;
        private bool _isVidTileEnabled = true;
        private bool _isVidValueEnabled = true;
        private bool _isExtendedUtilizationControlsSupported = true;
        private bool _isExtendedClockControlsSupported = true;
        private bool _isExtendedVidControlsSupported = true;
        private bool _isTempDistanceToTjMaxSupported = true;
        private bool _isBusMultiplierCtrlEnabled = true;

        // Charts and sensors
        private ISensor _selectedChartSensor;
        private SensorValueCollection _selectedSensorValueCollection;
        private TemperatureUnitType _temperatureUnitType = TemperatureUnitType.Celsius;
        private float _cpuTemperaureCurrent = -1f;
        private int _chartSelectedTimeRange = 20;
        private int _realTimeChartTimeRangeMax = 60;
        private readonly int _realTimeChartTimeRangeDefault = 20;
        private int _sensorAverageTimeRange = 5;
        private readonly int _sensorAverageTimeRangeDefault = 5;
        private readonly int _sensorAverageTimeRangeMax = 60;
        private int _chartCpuDistributionRefreshCounter = 0;
        private readonly int _chartCpuDistributionRefreshRate = 2;
        private bool _mainChartManualZoom = false;
        private TimeSpan _mainChartTimeRange = TimeSpan.MinValue;
        private (int Min, int Max) _temperatureLowRange = (0, 60);
        private (int Min, int Max) _temperatureModerateRange = (61, 85);
        private (int Min, int Max) _temperatureHighRange = (86, 999);
        private bool _chartQueryCpuDataDistributionError = false;
        private bool _chartQueryDockableLineChartsDataError = false;

        // Layouts
        private bool _ctrlConstructorExecSuccess = false;
        private Stream _defaultTileLayoutStream;
        private Stream _defaultPanelLayoutStream;
        private Stream _defaultBarLayoutStream;

        /// <summary>Raised when the idle-state configuration dialog applies its settings (IddleStateMonitorEventArgs).</summary>
        internal event EventHandler IdleStateSettingMonitorSet;

        /// <summary>Raised by the performance preset buttons (PerformanceTypeEventArgs).</summary>
        internal event EventHandler OnSetPerformanceProfileType;

        public UcProcessorMain()
        {
            InitializeComponent();
            InitializeServices();
            InitializeProcessor();
            InitializeData();
            _ctrlConstructorExecSuccess = true;
        }

        /// <summary>The core parking panel, for the main window's core parking queries.</summary>
        internal IControlCoreParkingController CoreParkingController => ucCoreParking;

        private void InitializeServices()
        {
            _logger = new Logger();
            _appSettingManager = new AppSettingsManager();
            _appControlService = new ApplicationControlService();
            _processorPowerManager = new ProcessorPowerManager();
            _processorInformationProvider = new ProcessorInformationProvider();
            _cpuPlatformService = new CpuPlatformService();
            _zenSettingService = new ZenSettingService();
            _zenStaticDataService = new ZenStaticDataService();
            _intelVoltageService = new IntelVoltageService();
            _applicationHwSettingService = new ApplicationHardwareSettingService();
            _resourceManagementService = new ResourceManagementService();
        }

        // The CPUID result is shared through CpuDataFactory; the sensors come from the hardware library's processor.
        private void InitializeProcessor()
        {
            if (CpuDataFactory.CpuIdResponseInst == null)
            {
                CpuDataFactory.CpuIdResponseInst = _processorInformationProvider.QueryCpuId();
            }
            _cpuIdResponse = CpuDataFactory.CpuIdResponseInst;
            _intelPlatformCapabilities = new IntelPlatformCapabilities(_cpuIdResponse.PlatformData, _cpuIdResponse.PlatformCapabilities);
            _cpuBasicInformation = _processorInformationProvider.GetCpuBasicInformation();

            var sensorInformation = _processorInformationProvider.GetProcessorSensorInformation();
            if (sensorInformation.Success)
            {
                _cpu = sensorInformation.Processor;
            }
            else
            {
                _logger.Error(Strings.Get(107406661), sensorInformation.Message, sensorInformation.StackTrace);
            }
        }

        private void InitializeData()
        {
            _defaultTileLayoutStream = new MemoryStream();
            _defaultPanelLayoutStream = new MemoryStream();
            _defaultBarLayoutStream = new MemoryStream();
        }

        private void InitializeChartControl()
        {
            chartCpuLoadDistributionUc.ShowLableForAllChartSeries = ChartLabelState.Hidden;
            chartCpuClockDistributionUc.ShowLableForAllChartSeries = ChartLabelState.Hidden;
            chartCpuTemperatureDistributionUc.ShowLableForAllChartSeries = ChartLabelState.Hidden;
            chartCpuHybridWorkloadDelegationUc.CombineCrosshairOption = true;
            ProcessTileItemClick(Strings.Get(107299452));
        }

        private void InitializeDefaultTileItem()
        {
            tileCpuData.SelectedItem = tileItemTemperature;
        }

        private void InitializeBarChartLegendMarkerMode()
        {
            chartCpuLoadDistributionUc.LegendMarkerMode = DevExpress.XtraCharts.LegendMarkerMode.CheckBoxAndMarker;
            chartCpuClockDistributionUc.LegendMarkerMode = DevExpress.XtraCharts.LegendMarkerMode.CheckBoxAndMarker;
            chartCpuTemperatureDistributionUc.LegendMarkerMode = DevExpress.XtraCharts.LegendMarkerMode.CheckBoxAndMarker;
        }

        // Binds the sensor grids and the core parking panel to the processor; panels for what the processor lacks are hidden.
        private void InitializeCpuSensorDockPanels()
        {
            if (_cpu == null)
            {
                return;
            }
            ucSensorTemperature.Initialize(_cpu, SensorType.Temperature);
            ucSensorUtilization.Initialize(_cpu, SensorType.Load);
            ucSensorClock.Initialize(_cpu, SensorType.Clock);
            ucSensorPower.Initialize(_cpu, SensorType.Power);
            if (!_isPowerTileEnabled)
            {
                dockPanelPower.Visibility = DockVisibility.Hidden;
            }
            if (!_cpu.IsHybridCoreArchitectureSupported)
            {
                dockPanelCpuHybridWorkload.Visibility = DockVisibility.Hidden;
            }
            if (_cpu.Vendor != CpuVendor.Intel)
            {
                dockPanelCpuTemperatureDistribution.Visibility = DockVisibility.Hidden;
            }
            InitializeDockableCpuLineChartsVisibility();
            InitializeMaxTemperatureForSensorViewCtrl();
        }

        // The temperature grid's bars run up to TjMax (or 100 °C), in the unit shown.
        private void InitializeMaxTemperatureForSensorViewCtrl()
        {
            float? tjMax = _cpu?.Sensors?.Where(s => s.SensorType == SensorType.TjMax).Select(s => s.Value).FirstOrDefault();
            decimal maximum = (decimal)(tjMax ?? 100f);
            if (_temperatureUnitType == TemperatureUnitType.Fahrenheit)
            {
                maximum = maximum * 9 / 5 + 32;
            }
            ucSensorTemperature.CurrentColumnFormatRuleMaximumValue = maximum;
            ucSensorTemperature.AverageColumnFormatRuleMaximumValue = maximum;
        }

        private void InitializeDockPanelToolBarItems()
        {
            barSubItemCpuPower.Enabled = _isPowerTileEnabled;
            barSubItemCpuHybridWorkload.Enabled = _cpu != null && _cpu.IsHybridCoreArchitectureSupported;
            InitializePanelVisibilityStatusForToolBarMenuItems();
        }

        // Each tick: the dock panels' grids and charts follow the processor's sensors.
        private void InvalidateDockPanelControlsData()
        {
            ucSensorTemperature.InvalidateData();
            ucSensorUtilization.InvalidateData();
            ucSensorClock.InvalidateData();
            ucSensorPower.InvalidateData();
            QueryDataForDockableCpuLineCharts();
            QueryDataForCpuDistributionChartsCollection();
        }

        // Checks the one Show / Auto hide / Hide item of each panel's sub menu that matches the panel.
        private void InitializePanelVisibilityStatusForToolBarMenuItems()
        {
            try
            {
                SetCheckItems(dockPanelTemperature, barCheckItemCpuTemperatureVisible, barCheckItemCpuTemperatureAutoHide, barCheckItemCpuTemperatureHidden);
                SetCheckItems(dockPanelCpuUtilization, barCheckItemCpuUtilizationVisible, barCheckItemCpuUtilizationAutoHide, barCheckItemCpuUtilizationHidden);
                SetCheckItems(dockPanelClock, barCheckItemCpuClockVisible, barCheckItemCpuClockAutoHide, barCheckItemCpuClockHidden);
                SetCheckItems(dockPanelPower, barCheckItemCpuPowerVisible, barCheckItemCpuPowerAutoHide, barCheckItemCpuPowerHidden);
                SetCheckItems(dockPanelCoreParking, barCheckItemCpuCoreParkingVisible, barCheckItemCpuCoreParkingAutoHide, barCheckItemCpuCoreParkingHidden);
                SetCheckItems(dockPanelCpuCharts, barCheckItemCpuChartsVisible, barCheckItemCpuChartsAutoHide, barCheckItemCpuChartsHidden);
                SetCheckItems(dockPanelCpuWorkload, barCheckItemCpuWorkloadVisible, barCheckItemCpuWorkloadAutoHide, barCheckItemCpuWorkloadHidden);
                SetCheckItems(dockPanelCpuClockDistribution, barCheckItemCpuClockDistributionVisible, barCheckItemCpuClockDistributionAutoHide, barCheckItemCpuClockDistributionHidden);
                SetCheckItems(dockPanelCpuTemperatureDistribution, barCheckItemCpuTemperatureDistributionVisible, barCheckItemCpuTemperatureDistributionAutoHide, barCheckItemCpuTemperatureDistributionHidden);
                SetCheckItems(dockPanelCpuHybridWorkload, barCheckItemCpuHybridWorkloadVisible, barCheckItemCpuHybridWorkloadAutoHide, barCheckItemCpuHybridWorkloadHidden);
            }
            catch (Exception ex)
            {
                _logger.Error("InitializePanelVisibilityStatusForToolBarMenuItems error.", ex);
            }
        }

        private static void SetCheckItems(DockPanel panel, BarCheckItem visible, BarCheckItem autoHide, BarCheckItem hidden)
        {
            if (panel != null)
            {
                visible.Checked = panel.Visibility == DockVisibility.Visible;
                autoHide.Checked = panel.Visibility == DockVisibility.AutoHide;
                hidden.Checked = panel.Visibility == DockVisibility.Hidden;
            }
        }

        // A layout saved by an older version lacks the distribution and hybrid panels: they come as designed.
        private void RegisterNewDockPanelsForLayoutVersion(string previousVersion)
        {
            if (!Version.TryParse(previousVersion, out Version previous) || previous < new Version(DockLayoutVersion))
            {
                dockPanelCpuClockDistribution.Visibility = DockVisibility.AutoHide;
                dockPanelCpuHybridWorkload.Visibility = _cpu != null && _cpu.IsHybridCoreArchitectureSupported ? DockVisibility.AutoHide : DockVisibility.Hidden;
            }
            InitializePanelVisibilityStatusForToolBarMenuItems();
        }

        private void ShowPowerStateConfigurationDialog()
        {
            try
            {
                FormIddleStateSettings form = new FormIddleStateSettings
                {
                    StartPosition = FormStartPosition.CenterParent
                };
                form.ApplyIddleStateMonitorSettingsEvent += iddleStateSettingMonitor_Apply;
                form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                _logger.Error("ShowPowerStateConfigurationDialog error.", ex);
                ShowException(ex, "ShowPowerStateConfigurationDialog error.");
            }
        }

        #region Layout

        private static string PanelLayoutFile => Path.Combine(ApplicationPath.PathToApplicationLayoutFolder, "ProcessorLayout.xml");

        private static string BarLayoutFile => Path.Combine(ApplicationPath.PathToApplicationLayoutFolder, "ProcessorBars.xml");

        private static string TileLayoutFile => Path.Combine(ApplicationPath.PathToApplicationLayoutFolder, "ProcessorTiles.xml");

        private void InitializeDefaultControlLayout()
        {
            InitializeDefaultBarLayout();
            InitializeDefaultPanelLayout();
        }

        private void InitializeDefaultTileLayout()
        {
            try
            {
                tileCpuData.SaveLayoutToStream(_defaultTileLayoutStream);
                _defaultTileLayoutStream.Seek(0, SeekOrigin.Begin);
            }
            catch (Exception ex)
            {
                _logger.Error("InitializeDefaultTileLayout error.", ex);
            }
        }

        private void InitializeDefaultBarLayout()
        {
            try
            {
                barManager.SaveLayoutToStream(_defaultBarLayoutStream);
                _defaultBarLayoutStream.Seek(0, SeekOrigin.Begin);
            }
            catch (Exception ex)
            {
                _logger.Error("InitializeDefaultBarLayout error.", ex);
            }
        }

        private void InitializeDefaultPanelLayout()
        {
            try
            {
                dockManager.SaveLayoutToStream(_defaultPanelLayoutStream);
                _defaultPanelLayoutStream.Seek(0, SeekOrigin.Begin);
            }
            catch (Exception ex)
            {
                _logger.Error("InitializeDefaultPanelLayout error.", ex);
            }
        }

        private void RestoreControlLayoutFromFile()
        {
            RestoreBarLayoutFromXml();
            RestoreTileLayoutFromXml();
            RestorePanelLayoutFromXml();
        }

        internal void RestoreDefaultControlLayout()
        {
            RestoreDefaultBarLayout();
            RestoreDefaultPanelLayout();
            RestoreDefaultTileLayout();
        }

        internal void SaveControlLayoutToFile()
        {
            try
            {
                if (_ctrlConstructorExecSuccess && _resourceManagementService.DirectoryExists(ApplicationPath.PathToApplicationLayoutFolder, true))
                {
                    dockManager.SaveLayoutToXml(PanelLayoutFile);
                    barManager.SaveLayoutToXml(BarLayoutFile);
                    tileCpuData.SaveLayoutToXml(TileLayoutFile);
                }
            }
            catch (Exception ex)
            {
                _logger.Information($"SaveControlLayoutToFile in UcProcessorMain error: {ex.Message}.");
            }
        }

        public void RestorePanelLayoutFromXml()
        {
            try
            {
                if (File.Exists(PanelLayoutFile))
                {
                    dockManager.ForceInitialize();
                    dockManager.RestoreLayoutFromXml(PanelLayoutFile);
                    InitializePanelVisibilityStatusForToolBarMenuItems();
                }
            }
            catch (Exception ex)
            {
                _logger.Information($"RestorePanelLayoutFromXml in UcProcessorMain error: {ex.Message}.");
            }
        }

        private void RestoreBarLayoutFromXml()
        {
            try
            {
                if (File.Exists(BarLayoutFile))
                {
                    barManager.RestoreLayoutFromXml(BarLayoutFile);
                }
            }
            catch (Exception ex)
            {
                _logger.Information($"RestoreBarLayoutFromXml in UcProcessorMain error: {ex.Message}.");
            }
        }

        private void RestoreTileLayoutFromXml()
        {
            try
            {
                if (File.Exists(TileLayoutFile))
                {
                    tileCpuData.RestoreLayoutFromXml(TileLayoutFile);
                }
            }
            catch (Exception ex)
            {
                _logger.Information($"RestoreTileLayoutFromXml in UcProcessorMain error: {ex.Message}.");
            }
        }

        private void RestoreDefaultPanelLayout()
        {
            try
            {
                if (_defaultPanelLayoutStream != null && _defaultPanelLayoutStream.Length > 1)
                {
                    _defaultPanelLayoutStream.Seek(0, SeekOrigin.Begin);
                    dockManager.RestoreLayoutFromStream(_defaultPanelLayoutStream);
                    InitializePanelVisibilityStatusForToolBarMenuItems();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("RestoreDefaultPanelLayout error.", ex);
            }
        }

        private void RestoreDefaultTileLayout()
        {
            try
            {
                if (_defaultTileLayoutStream != null && _defaultTileLayoutStream.Length > 0)
                {
                    _defaultTileLayoutStream.Seek(0, SeekOrigin.Begin);
                    tileCpuData.RestoreLayoutFromStream(_defaultTileLayoutStream);
                    _selectedChartSensor = null;
                    ProcessTileItemClick(tileItemTemperature.Tag);
                    InitializeDefaultTileItem();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("RestoreDefaultTileLayout error.", ex);
            }
        }

        private void RestoreDefaultBarLayout()
        {
            try
            {
                if (_defaultBarLayoutStream != null && _defaultBarLayoutStream.Length > 0)
                {
                    _defaultBarLayoutStream.Seek(0, SeekOrigin.Begin);
                    barManager.RestoreLayoutFromStream(_defaultBarLayoutStream);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("RestoreDefaultBarLayout error.", ex);
            }
        }

        #endregion
    }
}
