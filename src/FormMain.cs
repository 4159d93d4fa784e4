/*
 * Declares the state of the main application window: service references, alert label controls,
 * designer controls, and flags, counters and sensor values. The GPU readings, the seven
 * monitor-enabled flags, the two memory-cleanup timestamps and the alert-active flag are each
 * reached through a property that takes its own lock object. Setting any of the seven monitor
 * flags then calls UpdateMsrSettingMonitorTimerStatus. The Ctrl* properties find a page's control
 * by name through GetNavigationFramePageControl and return null rather than throw. The
 * ISettingMonitorDataProvider members merge these flags, or the HWP timer's running state, into
 * four status values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.FluentDesignSystem;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using MelneZo.QuickCPU.Contract;
using MelneZo.QuickCPU.Controls;
using MelneZo.QuickCPU.Controls.Chart;
using MelneZo.QuickCPU.Controls.Memory;
using MelneZo.QuickCPU.Controls.Sensor;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Settings;
using MelneZo.QuickCPU.Service;
using Melnezo.Quickcpu.Infrastructure.Logging;
using Melnezo.Quickcpu.Infrastructure.Service;
using Processor.Management.Cpu;
using Processor.Management.Cpu.Intel.Platform;
using Processor.Management.Cpu.Intel.Service;
using Processor.Management.Cpu.Model;
using Processor.Management.Cpu.Service;
using Processor.Management.Cpu.Service.Message;
using Processor.Management.Model;
using Processor.Management.Model.Sensors;
using Processor.Management.Model.Settings;
using Processor.Management.Power.Service;
using Processor.Management.SystemResources;
using Constants = Processor.Management.Cpu.Intel.Constant.Constants;

namespace MelneZo.QuickCPU
{
    public partial class FormMain : FluentDesignForm, ISettingMonitorDataProvider
    {
        #region private controls

        /// <summary>
        /// Service references held by the form. None is initialized here, so each stays null until
        /// assigned.
        /// </summary>
        private ApplicationFeatureSettingService _applicationFeatureSettingService;
        private ProcessorInformationProvider _processorInformationProvider;
        private ResourceManagementService _resourceManagementService;
        private ApplicationMetadataService _appMetadataService;
        private ApplicationUpdateService _appUpdateService;
        private AppSettingsManager _appSettingManager;
        private ApplicationControlService _appControlService;
        private ApplicationIntegrityService _appIntegrityService;
        private RegistryManager _registryManager;
        private SystemService _systemService;
        /// <summary>
        /// Written with its full namespace because Processor.Management.Memory.Service is not among
        /// the imported namespaces.
        /// </summary>
        private Processor.Management.Memory.Service.SystemMemoryService _systemMemoryService;
        private ProcessorPowerManager _processorPowerManager;
        private ApplicationHardwareSettingService _applicationHwSettingService;
        private ApplicationPowerService _applicationPowerService;
        private ApplicationDependencyService _applicationDependencyService;
        private IntelHwpService _intelHwpService;
        private IntelCpuGenericMsrService _intelProcessorService;
        private IntelProcessorSettingsService _intelSettingService;
        private IntelVoltageService _intelVoltageService;
        private ApplicationResourceService _appResourceService;
        private ApplicationMonitorService _applicationMonitorService;
        private ApplicationGpuService _applicationGpuService;
        private AppLicenseService _appLicenseService;
        /// <summary>
        /// Used by the catch block of GetNavigationFramePageControl. It must be assigned before a
        /// lookup can fail, or the logging call itself throws.
        /// </summary>
        private ILogger _logger;

        /// <summary>
        /// Label controls in pairs: a name ending in Text and the same name without the suffix, in
        /// CPU, memory and GPU groups. lblAlertCpuPowerDram has no Text partner among these fields.
        /// </summary>
        private HyperlinkLabelControl linkCleanMemory;
        private LabelControl lblAlertCpuHeaderText;
        private LabelControl lblAlertCpuUtilizationText;
        private LabelControl lblAlertCpuUtilizationCoresPText;
        private LabelControl lblAlertCpuUtilizationCoresEText;
        private LabelControl lblAlertCpuClockText;
        private LabelControl lblAlertCpuClockCoresPText;
        private LabelControl lblAlertCpuClockCoresEText;
        private LabelControl lblAlertCpuTemperatureText;
        private LabelControl lblAlertCpuTjMaxDistTemperatureText;
        private LabelControl lblAlertCpuPowerPackageText;
        private LabelControl lblAlertCpuPowerCoresText;
        private LabelControl lblAlertmemoryHeaderText;
        private LabelControl lblAlertMemoryInstalledText;
        private LabelControl lblAlertMemoryTotalText;
        private LabelControl lblAlertMemoryLimitText;
        private LabelControl lblAlertMemoryAvailableText;
        private LabelControl lblAlertMemoryUsedText;
        private LabelControl lblAlertMemoryCommitedText;
        private LabelControl lblAlertCpuUtilization;
        private LabelControl lblAlertCpuUtilizationCoresP;
        private LabelControl lblAlertCpuUtilizationCoresE;
        private LabelControl lblAlertCpuClock;
        private LabelControl lblAlertCpuClockCoresP;
        private LabelControl lblAlertCpuClockCoresE;
        private LabelControl lblAlertCpuTemperature;
        private LabelControl lblAlertCpuTjMaxDistTemperature;
        private LabelControl lblAlertCpuPowerPackage;
        private LabelControl lblAlertCpuPowerCores;
        private LabelControl lblAlertCpuPowerDram;
        private LabelControl lblAlertMemoryInstalled;
        private LabelControl lblAlertMemoryTotal;
        private LabelControl lblAlertMemoryLimit;
        private LabelControl lblAlertMemoryAvailable;
        private LabelControl lblAlertMemoryUsed;
        private LabelControl lblAlertMemoryCommited;
        private LabelControl lblAlertGpuHeaderText;
        private LabelControl lblAlertGpuCoreTemperatureText;
        private LabelControl lblAlertGpuHotSpotText;
        private LabelControl lblAlertGpuPowerText;
        private LabelControl lblAlertGpuCoreClockText;
        private LabelControl lblAlertGpuMemoryClockText;
        private LabelControl lblAlertGpuCoreVoltageText;
        private LabelControl lblAlertGpuCoreUtilizationText;
        private LabelControl lblAlertGpuFrameUtilizationText;
        private LabelControl lblAlertGpuMemoryUtilizationText;
        /// <summary>
        /// The nine GPU value labels match, in name and count, the nine GPU availability flags and
        /// the nine GPU value fields below.
        /// </summary>
        private LabelControl lblAlertGpuCoreTemperature;
        private LabelControl lblAlertGpuHotSpot;
        private LabelControl lblAlertGpuPower;
        private LabelControl lblAlertGpuCoreClock;
        private LabelControl lblAlertGpuMemoryClock;
        private LabelControl lblAlertGpuCoreVoltage;
        private LabelControl lblAlertGpuCoreUtilization;
        private LabelControl lblAlertGpuFrameUtilization;
        private LabelControl lblAlertGpuMemoryUtilization;

        #endregion

        #region private fields

        /// <summary>
        /// Tray notification layout and display options start at zero offsets with every option off
        /// until assigned.
        /// </summary>
        private int _sysTrayWindowHeight = 0;
        private bool _alertFormActive = false;
        private bool _systemTrayNotificationMemoryUsageInPercent = false;
        private bool _systemTrayNotificationShowPowerSensors = false;
        private bool _systemTrayNotificationShowTjMaxDistSensors = false;
        private bool _systemTrayNotificationShowCleanMemoryButton = false;
        private int _systemTrayNotificationXoffset = 0;
        private int _systemTrayNotificationYoffset = 0;
        /// <summary>
        /// Per-sensor GPU availability flags. All are false by default, so no GPU sensor counts as
        /// available until one is set.
        /// </summary>
        private bool _isGpuCoreTemperatureSensorAvailable = false;
        private bool _isGpuHotSpotSensorAvailable = false;
        private bool _isGpuPowerSensorAvailable = false;
        private bool _isGpuClockCoreSensorAvailable = false;
        private bool _isGpuClockMemorySensorAvailable = false;
        private bool _isGpuCoreVoltageSensorAvailable = false;
        private bool _isGpuCoreUtilizationSensorAvailable = false;
        private bool _isGpuFrameUtilizationSensorAvailable = false;
        private bool _isGpuMemoryUtilizationSensorAvailable = false;
        private bool _isGpuAvailable = false;
        private bool _isGpuBasicSensorDataAvailable = false;
        private IHardwareDevice _gpu = null;
        private int _numberOfGpuDevices = 0;
        private int _numberOfBasicSensorsAvailable = 0;
        /// <summary>
        /// Backing fields for the lock-guarded Gpu*Value properties. Reading or writing them
        /// through those properties keeps each access under its lock.
        /// </summary>
        private double _gpuCoreTemperatureValue = 0.0d;
        private double _gpuHotSpotValue = 0.0d;
        private double _gpuPowerValue = 0.0d;
        private double _gpuCoreClockValue = 0.0d;
        private double _gpuMemoryClockValue = 0.0d;
        private double _gpuCoreVoltageValue = 0.0d;
        private double _gpuCoreUtilizationValue = 0.0d;
        private double _gpuFrameUtilizationValue = 0.0d;
        private double _gpuMemoryUtilizationValue = 0.0d;
        private CancellationToken _gpuTaskCancellationToken;
        private CancellationTokenSource _gpuTaskCancellation;
        /// <summary>
        /// ulong fits byte counts of any installed size. For example, 32 GiB is 34,359,738,368
        /// bytes, which is beyond the range of int.
        /// </summary>
        private ulong _installedMemoryBytes = 0;
        /// <summary>
        /// Per-monitor error flags, kept apart from the enabled flags below, so a monitor's error
        /// state and its enabled state are tracked separately.
        /// </summary>
        private bool _intelTplMonitorError = false;
        private bool _intelFivrMonitorError = false;
        private bool _intelGeneralMonitorError = false;
        private bool _intelPepMonitorError = false;
        private bool _intelTurboRatioMonitorError = false;
        private bool _memoryAutoCleanupMonitorError = false;
        private bool _invalidateAlertControlDataError = false;
        private bool _iddleStateMonitorError = false;
        private bool _beginShowFromSystemTray = false;
        private bool _mouseClickEventSingle = false;
        private bool _iddleStatePowerPlanSelected = false;
        /// <summary>
        /// Backing fields for the Is*MonitorEnabled properties. The ISettingMonitorDataProvider
        /// members read several of these fields directly, without taking a lock.
        /// </summary>
        private bool _intelTplMonitorEnabled = false;
        private bool _intelFivrMonitorEnabled = false;
        private bool _intelGeneralMonitorEnabled = false;
        private bool _intelPepMonitorEnabled = false;
        private bool _intelTurboRatioMonitorEnabled = false;
        private bool _memoryAutoCleanupMonitorEnabled = false;
        private bool _iddleStateMonitorEnabled = false;

        private ISettingDomain _generalDomain;
        private ISettingDomain _tplAndRatiosDomain;
        private ISettingDomain _speedShiftDomain;
        private ISettingDomain _fivrDomain;
        /// <summary>
        /// Static, unlike the other request fields, so a single value is shared by every FormMain
        /// instance rather than held per form.
        /// </summary>
        private static IntelSetHwpMsrRequest _intelSetHwpMsrRequest = null;
        private IntelSetTplMsrRequest _intelSetTplMsrRequest = null;
        private IntelSetTurboRatioMsrRequest _intelSetTurboRatioMsrRequest = null;
        private IntelSetGeneralMsrRequest _intelSetGeneralMsrRequest = null;
        private IntelSetPepMsrRequest _intelSetPepMsrRequest = null;
        private IntelSetFivrMsrRequest _intelSetFivrMsrRequest = null;
        private IntelPlatformArchitecture _intelPlatformArchitecture = null;
        private IntelPlatformCapabilities _intelPlatformCapabilities = null;
        private QueryCPUIDResponse _cpuIdResponse = null;
        /// <summary>
        /// Interval counters start at zero.
        /// </summary>
        private int _iddleStateMonitorIntervalCounter = 0;
        private int _memoryAutoCleanupMonitorIntervalCounter = 0;

        private AlertInfo _alertInformation;
        /// <summary>
        /// Core parking state: the performance counter list and sensor collection start unassigned,
        /// and _coreParkingInitialized is false by default as a bool field.
        /// </summary>
        private List<PerformanceCounter> _listOfCountersParkingStatus;
        private SensorCollection _sensorCollectionCoreParking;
        private int _numberOfEnabledCores = 0;
        private int _numberOfParkedCores = 0;
        private bool _coreParkingInitialized;

        private CpuBase _cpu = null;
        private CpuBasicInformation _cpuBasicInformation = null;
        /// <summary>
        /// Temperatures default to Celsius until another unit is chosen.
        /// </summary>
        private TemperatureUnitType _temperatureUnitType = TemperatureUnitType.Celsius;

        private bool _appIsAutostarted = false;
        private bool _isAppStartedInSysTray = false;
        private bool _isAppFirstRunFromSysTray = false;
        private bool _applicationLoading = false;
        private bool _intelDynamicServiceEnabled;
        private bool _intelInnovationServicePlatformFrameworkEnabled;
        private bool _closeApplicationTriggered = false;
        private bool _minimizeToTrayWhenClosing = false;
        /// <summary>
        /// Window position and size fields stay zero until assigned.
        /// </summary>
        private int _locationX = 0;
        private int _locationY = 0;
        private int _formWidth = 0;
        private int _formHeight = 0;

        private string _appUpdateUrl;
        private SettingProfilePresentStatusType _settingProfilePresenceStatusType;
        private int _settingProfileCount;

        private DevExpress.XtraBars.Ribbon.GalleryItemCollection _applicationRestrictedPalettes;

        #endregion

        #region designer controls

        private IContainer components;
        private FluentDesignFormContainer applicationContainer;
        private AccordionControl accordionControl;
        private FluentDesignFormControl fluentDesignFormControl1;
        private FluentFormDefaultManager fluentFormDefaultManager1;
        private UcProcessorMain ucProcessorMain;
        private BarSubItem barMenuHelp;
        private BarButtonItem bbiCheckForUpdate;
        private BarButtonItem bbiLog;
        private BarSubItem barMenuEdit;
        private BarSubItem bbiTemperatureUnits;
        private BarCheckItem bciTemperatureCelsius;
        private BarCheckItem bciTemperatureFahrenheit;
        private BarSubItem barMenuOptions;
        private BarCheckItem bciAlwaysOnTop;
        private BarCheckItem bciStartAppOnSystemStartup;
        private BarCheckItem bciStartupOnSystemTray;
        private BarCheckItem bciMinimizeToSystemTray;
        private BarButtonItem bbiAbout;
        private BarButtonItem btnRefresh;
        private BarDockControl barDockControlLeft;
        private Bar barStatus;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlRight;
        private BarStaticItem statusBarVersion;
        private BarStaticItem statusBarCurrentVersion;
        private BarButtonItem bbiNewVersion;
        private BarStaticItem biCopyright;
        private NotifyIcon notifyIcon;
        /// <summary>
        /// Written with its full namespace because both System.Threading and System.Windows.Forms
        /// are imported, which makes a bare Timer ambiguous. A WinForms Timer raises Tick on the UI
        /// thread.
        /// </summary>
        private System.Windows.Forms.Timer sensorTimer;
        private BackgroundWorker backgroundWorker;
        private NavigationFrame navigationFrame;
        private NavigationPage navPageHome;
        private NavigationPage navPageMonitor;
        private AccordionControlElement acHome;
        private AccordionControlElement acMonitor;
        private SkinPaletteDropDownButtonItem skinPaletteDropDownButtonItem1;
        private NavigationPage navPageCharts;
        private AccordionControlElement acCharts;
        private SvgImageCollection imageCollectionContainer;
        private BarButtonItem bbiResetUi;
        private NavigationPage navPageSettings;
        private AccordionControlElement acSettings;
        private BarCheckItem bciAllowMultipleAppInstances;
        private BarButtonItem ppmItemApplicationOpen;
        private BarButtonItem ppmItemApplicationClose;
        private PopupMenu popupMenu;
        private AlertControl alertControl;
        private AccordionControlElement acMemory;
        private NavigationPage navPageMemory;
        private UcSystemMemoryMain ucSystemMemory;
        private BackgroundWorker backgroundWorkerCoreParking;
        private System.Windows.Forms.Timer coreParkingTimer;
        private System.Windows.Forms.Timer monitorSettingsTimer;
        private BackgroundWorker backgroundWorkerSettingMonitor;
        private AccordionControlElement asPowerPlanSettings;
        private NavigationPage navPagePowerPlanSettings;
        private NavigationPage navigationPageComparePowerPlan;
        private AccordionControlElement acComparePowerPlans;
        private AccordionControlElement acPowerPlanManagement;
        private NavigationPage navigationPagePowerPlanManagement;
        /// <summary>
        /// HwpMonitorStatus reports this timer's Enabled property, so starting or stopping it
        /// changes that status directly.
        /// </summary>
        private System.Windows.Forms.Timer hwpMonitorTimer;
        private BackgroundWorker backgroundWorkerHwpMonitor;
        private NavigationPage navPageIntelSettings;
        private AccordionControlElement acIntelProcessorSettings;
        private BarButtonItem ppmMinimumPerformance;
        private BarButtonItem ppmBalancedPerformance;
        private BarButtonItem ppmMaximinPerformance;
        private BarButtonItem ppmCleanMemory;
        private BarButtonItem barBtnScreenCapture;
        private BarButtonItem bbiTuningServices;
        private BarButtonItem barButtonItem1;
        private BarButtonItem bbiLicenseStatus;
        private BarButtonItem bbiApplicationLicense;
        private SkinDropDownButtonItem skinDropDownButtonItem;
        private BarCheckItem bciMinimizeToSystemTrayWhenClosing;

        #endregion

        #region private properties

        /// <summary>
        /// Lock-guarded access to the GPU core temperature. Reads and writes of a double are not
        /// guaranteed atomic on every .NET runtime, so the lock keeps a reader from seeing a partly
        /// written value. Each GPU value property below follows the same pattern with its own lock
        /// object.
        /// </summary>
        private double GpuCoreTemperatureValue
        {
            get
            {
                lock (_syncGpuCoreTemperatureValue)
                {
                    return _gpuCoreTemperatureValue;
                }
            }
            set
            {
                lock (_syncGpuCoreTemperatureValue)
                {
                    _gpuCoreTemperatureValue = value;
                }
            }
        }

        /// <summary>
        /// Same locked get/set pattern, for the GPU hot spot reading.
        /// </summary>
        private double GpuHotSpotValue
        {
            get
            {
                lock (_syncGpuHotSpotValue)
                {
                    return _gpuHotSpotValue;
                }
            }
            set
            {
                lock (_syncGpuHotSpotValue)
                {
                    _gpuHotSpotValue = value;
                }
            }
        }

        /// <summary>
        /// Same locked get/set pattern, for GPU power.
        /// </summary>
        private double GpuPowerValue
        {
            get
            {
                lock (_syncGpuPowerValue)
                {
                    return _gpuPowerValue;
                }
            }
            set
            {
                lock (_syncGpuPowerValue)
                {
                    _gpuPowerValue = value;
                }
            }
        }

        /// <summary>
        /// Core and memory clock values each use a separate lock object, so updating one does not
        /// wait on readers of the other.
        /// </summary>
        private double GpuCoreClockValue
        {
            get
            {
                lock (_syncGpuCoreClockValue)
                {
                    return _gpuCoreClockValue;
                }
            }
            set
            {
                lock (_syncGpuCoreClockValue)
                {
                    _gpuCoreClockValue = value;
                }
            }
        }

        private double GpuMemoryClockValue
        {
            get
            {
                lock (_syncGpuMemoryClockValue)
                {
                    return _gpuMemoryClockValue;
                }
            }
            set
            {
                lock (_syncGpuMemoryClockValue)
                {
                    _gpuMemoryClockValue = value;
                }
            }
        }

        private double GpuCoreVoltageValue
        {
            get
            {
                lock (_syncGpuCoreVoltageValue)
                {
                    return _gpuCoreVoltageValue;
                }
            }
            set
            {
                lock (_syncGpuCoreVoltageValue)
                {
                    _gpuCoreVoltageValue = value;
                }
            }
        }

        /// <summary>
        /// The three utilization values follow the same pattern, one lock object each.
        /// </summary>
        private double GpuCoreUtilizationValue
        {
            get
            {
                lock (_syncGpuCoreUtilizationValue)
                {
                    return _gpuCoreUtilizationValue;
                }
            }
            set
            {
                lock (_syncGpuCoreUtilizationValue)
                {
                    _gpuCoreUtilizationValue = value;
                }
            }
        }

        private double GpuFrameUtilizationValue
        {
            get
            {
                lock (_syncGpuFrameUtilizationValue)
                {
                    return _gpuFrameUtilizationValue;
                }
            }
            set
            {
                lock (_syncGpuFrameUtilizationValue)
                {
                    _gpuFrameUtilizationValue = value;
                }
            }
        }

        private double GpuMemoryUtilizationValue
        {
            get
            {
                lock (_syncGpuMemoryUtilizationValue)
                {
                    return _gpuMemoryUtilizationValue;
                }
            }
            set
            {
                lock (_syncGpuMemoryUtilizationValue)
                {
                    _gpuMemoryUtilizationValue = value;
                }
            }
        }

        /// <summary>
        /// Returns the sensor tree control on the monitor page, looked up by name under the
        /// control-collection lock. It yields null when the page or control is missing, or when the
        /// control found is of another type.
        /// </summary>
        private UcSensorTreeAll CtrlSensorMonitor
        {
            get
            {
                lock (_syncControlCollection)
                {
                    UcSensorTreeAll result = null;
                    // The control name comes from the aliased Intel Constants class.
                    var control = GetNavigationFramePageControl(Constants.NavigationFramePageMonitorControlName, navPageMonitor);

                    // A failed type test leaves result null, so callers must handle null even when
                    // a control with this name exists.
                    if (control != null && control is UcSensorTreeAll)
                    {
                        result = (UcSensorTreeAll)control;
                    }

                    return result;
                }
            }
        }

        /// <summary>
        /// Same lookup as CtrlSensorMonitor, for the chart control on the charts page, under the
        /// same lock.
        /// </summary>
        private UcDataCharts CtrlDataCharts
        {
            get
            {
                lock (_syncControlCollection)
                {
                    UcDataCharts result = null;
                    var control = GetNavigationFramePageControl(Constants.NavigationFramePageChartControlName, navPageCharts);

                    if (control != null && control is UcDataCharts)
                    {
                        result = (UcDataCharts)control;
                    }

                    return result;
                }
            }
        }

        /// <summary>
        /// Same lookup, for the application settings control on the settings page. The three Ctrl*
        /// properties share one lock object, so lookups never run at the same time.
        /// </summary>
        private UcApplicationSettings CtrlAppSettings
        {
            get
            {
                lock (_syncControlCollection)
                {
                    UcApplicationSettings result = null;
                    var control = GetNavigationFramePageControl(Constants.NavigationFramePageAppSettingControlName, navPageSettings);

                    if (control != null && control is UcApplicationSettings)
                    {
                        result = (UcApplicationSettings)control;
                    }

                    return result;
                }
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Finds a named child control of a navigation page by searching navigationFrame's controls
        /// for the page's Name. The page argument supplies only that name. It returns null when any
        /// step is missing, and also when an exception occurs.
        /// </summary>
        private System.Windows.Forms.Control GetNavigationFramePageControl(string controlName, DevExpress.XtraBars.Navigation.NavigationPage navigationPage)
        {
            System.Windows.Forms.Control result = null;

            try
            {
                // Every link is tested before it is indexed: the name, the page, the frame, the
                // page among the frame's children, and the control among the page's children. A
                // page not yet added to navigationFrame therefore leaves result null instead of
                // throwing. ContainsKey matches on each control's Name property, and WinForms
                // ignores case when matching.
                if (controlName != null &&
                    navigationPage != null &&
                    navigationPage.Name != null &&
                    navigationFrame != null &&
                    navigationFrame.Controls != null &&
                    navigationFrame.Controls.ContainsKey(navigationPage.Name) &&
                    navigationFrame.Controls[navigationPage.Name] != null &&
                    navigationFrame.Controls[navigationPage.Name].Controls != null &&
                    navigationFrame.Controls[navigationPage.Name].Controls.ContainsKey(controlName)
                   )
                {
                    // Indexing by key returns the first child whose Name matches controlName.
                    result = navigationFrame.Controls[navigationPage.Name].Controls[controlName];
                }
            }
            catch (Exception exception)
            {
                // The exception is logged and swallowed, so the caller gets null just as if the
                // control were absent and cannot tell the two cases apart.
                _logger.Error(Constants.PlugInCollectionControlGetFPageControlError, exception);
            }

            return result;
        }

        /// <summary>
        /// The setter stores the flag under its own lock and then calls
        /// UpdateMsrSettingMonitorTimerStatus after releasing it. Each of the seven monitor-flag
        /// setters below keeps this order, so changing any flag re-evaluates the same timer status.
        /// </summary>
        private bool IsTplMonitorEnabled
        {
            get
            {
                lock (_syncIntelTplMonitor)
                {
                    return _intelTplMonitorEnabled;
                }
            }
            set
            {
                lock (_syncIntelTplMonitor)
                {
                    _intelTplMonitorEnabled = value;
                }

                // Runs on every assignment, even when the value does not change. For example,
                // setting true while the flag is already true still triggers the update.
                UpdateMsrSettingMonitorTimerStatus();
            }
        }

        /// <summary>
        /// FIVR flag, with the same store-then-update order. FivrMonitorStatus reports this flag's
        /// backing field alone.
        /// </summary>
        private bool IsFivrMonitorEnabled
        {
            get
            {
                lock (_syncIntelFivrMonitor)
                {
                    return _intelFivrMonitorEnabled;
                }
            }
            set
            {
                lock (_syncIntelFivrMonitor)
                {
                    _intelFivrMonitorEnabled = value;
                }

                UpdateMsrSettingMonitorTimerStatus();
            }
        }

        /// <summary>
        /// General and PEP flags, with the same pattern. Either one being true makes
        /// GeneralMonitorStatus true.
        /// </summary>
        private bool IsGeneralMonitorEnabled
        {
            get
            {
                lock (_syncIntelGeneralMonitor)
                {
                    return _intelGeneralMonitorEnabled;
                }
            }
            set
            {
                lock (_syncIntelGeneralMonitor)
                {
                    _intelGeneralMonitorEnabled = value;
                }

                UpdateMsrSettingMonitorTimerStatus();
            }
        }

        private bool IsPepMonitorEnabled
        {
            get
            {
                lock (_syncIntelPepMonitor)
                {
                    return _intelPepMonitorEnabled;
                }
            }
            set
            {
                lock (_syncIntelPepMonitor)
                {
                    _intelPepMonitorEnabled = value;
                }

                UpdateMsrSettingMonitorTimerStatus();
            }
        }

        /// <summary>
        /// Turbo ratio flag. Together with the TPL flag it drives TplrMonitorStatus.
        /// </summary>
        private bool IsTurboRatiosMonitorEnabled
        {
            get
            {
                lock (_syncIntelTurboRatioMonitor)
                {
                    return _intelTurboRatioMonitorEnabled;
                }
            }
            set
            {
                lock (_syncIntelTurboRatioMonitor)
                {
                    _intelTurboRatioMonitorEnabled = value;
                }

                UpdateMsrSettingMonitorTimerStatus();
            }
        }

        /// <summary>
        /// Named for memory auto cleanup, yet its setter calls the same MSR setting-monitor timer
        /// update as the Intel flags.
        /// </summary>
        private bool IsMemoryAutoCleanupMonitorEnabled
        {
            get
            {
                lock (_syncMemoryAutoCleanup)
                {
                    return _memoryAutoCleanupMonitorEnabled;
                }
            }
            set
            {
                lock (_syncMemoryAutoCleanup)
                {
                    _memoryAutoCleanupMonitorEnabled = value;
                }

                UpdateMsrSettingMonitorTimerStatus();
            }
        }

        /// <summary>
        /// The idle-state flag also triggers the shared timer update on every set.
        /// </summary>
        private bool IsIddleStateMonitorEnabled
        {
            get
            {
                lock (_syncIddleStateMonitor)
                {
                    return _iddleStateMonitorEnabled;
                }
            }
            set
            {
                lock (_syncIddleStateMonitor)
                {
                    _iddleStateMonitorEnabled = value;
                }

                UpdateMsrSettingMonitorTimerStatus();
            }
        }

        /// <summary>
        /// DateTime is a 64-bit struct whose reads are not guaranteed atomic in a 32-bit process.
        /// The lock keeps each read of the last-performed time consistent with the last write.
        /// </summary>
        private DateTime MemoryAutoCleanupLastPerformed
        {
            get
            {
                lock (_syncMemoryAutoCleanupLastPerformed)
                {
                    return _memoryAutoCleanupLastPerformed;
                }
            }
            set
            {
                lock (_syncMemoryAutoCleanupLastPerformed)
                {
                    _memoryAutoCleanupLastPerformed = value;
                }
            }
        }

        /// <summary>
        /// Same locked pattern, with its own lock object, for the time a cleanup was last
        /// scheduled.
        /// </summary>
        private DateTime MemoryAutoCleanupLastScheduled
        {
            get
            {
                lock (_syncMemoryAutoCleanupLastScheduled)
                {
                    return _memoryAutoCleanupLastScheduled;
                }
            }
            set
            {
                lock (_syncMemoryAutoCleanupLastScheduled)
                {
                    _memoryAutoCleanupLastScheduled = value;
                }
            }
        }
        #endregion

        #region ISettingMonitorDataProvider

        // Property holds information about active/inactive monitoring the generic MSR(s)
        // register those are related to speed shift technology
        public bool GeneralMonitorStatus
        {
            // True when either the general or the PEP flag is set. For example, general false and
            // PEP true yields true. It reads the backing fields directly rather than through
            // IsGeneralMonitorEnabled and IsPepMonitorEnabled, so it takes no lock.
            get
            {
                return this._intelGeneralMonitorEnabled || this._intelPepMonitorEnabled;
            }
        }

        // Property holds information about active/inactive monitoring the MSR(s)
        // registers those are TPL(s) and RATIOS(s)
        public bool TplrMonitorStatus
        {
            // True when either the turbo ratio flag or the TPL flag is set. For example, both
            // false yields false, and either one true yields true.
            get
            {
                return this._intelTurboRatioMonitorEnabled || this._intelTplMonitorEnabled;
            }
        }

        // Property holds information about active/inactive monitoring the HWP MSR(s)
        public bool HwpMonitorStatus
        {
            // Unlike the other three status members, this reports the timer's own Enabled state
            // rather than a stored flag, so it reflects whether hwpMonitorTimer is currently
            // running.
            get
            {
                return this.hwpMonitorTimer.Enabled;
            }
        }

        // Property holds information about active/inactive monitoring the FIVR MSR(s)
        public bool FivrMonitorStatus
        {
            get
            {
                // Reports the single FIVR backing field directly, with no lock taken.
                return this._intelFivrMonitorEnabled;
            }
        }
        #endregion

        /// <summary>
        /// Lock-guarded flag recording whether the alert form is active. The getter and setter both
        /// go through _syncAlertBoolean.
        /// </summary>
        private bool IsAlertFormActive
        {
            get
            {
                lock (_syncAlertBoolean)
                {
                    return _alertFormActive;
                }
            }
            set
            {
                lock (_syncAlertBoolean)
                {
                    _alertFormActive = value;
                }
            }
        }
    }
}
