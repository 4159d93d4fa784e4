using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils.Extensions;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Processor.Management;
using Processor.Management.Battery;
using Processor.Management.Cpu;
using Processor.Management.Cpu.Intel.Platform;
using Processor.Management.Cpu.Intel.Service;
using Processor.Management.Cpu.Service;
using Processor.Management.Cpu.Service.Message;
using Processor.Management.Graphics.ATI;
using Processor.Management.Graphics.Nvidia;
using Processor.Management.HardDrive;
using Processor.Management.Memory.Service;
using Processor.Management.Model;
using Processor.Management.Model.Sensors;
using Processor.Management.SystemResources;
using Processor.Management.SystemResources.Bios.Service;
using System.IO;
using System.Collections.Generic;
using SmartAssembly.StringsEncoding;
using MelneZo.QuickCPU.Infrastructure;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Service;
using Melnezo.Quickcpu.Infrastructure.Logging;
using Melnezo.Quickcpu.Infrastructure.Service;
using System.Linq;

namespace MelneZo.QuickCPU.Controls.Sensor
{
    public partial class UcSensorTreeAll : XtraUserControl
    {
        #region Members

        private ProcessorInformationProvider _processorInformationProvider;

        private AppSettingsManager _appSettingManager;
        private ILogger _logger;
        private CpuBase _cpu;
        private IntelCpuPerfLimitDataService _cpuPerformanceLimitingService;
        private IntelVoltageService _voltageService;
        private GenericMemory _systemMemory;
        private SmBiosService _smbiosService;
        private IntelPlatformArchitecture _intelPlatformArchitecture;
        private IntelPlatformCapabilities _intelPlatformCapabilities;

        private CpuPlatformService _cpuPlatformService;
        private ApplicationDependencyService _applicationDependencyService;
        private ResourceManagementService _resourceManagementService;

        private List<IHardwareDevice> _gpuHardwareList;
        private List<IHardwareDevice> _hddHardwareList;
        private List<IHardwareDevice> _batteryHardwareList;

        private HarddriveService _hddService;
        private BatteryService _batteryService;

        private QueryCPUIDResponse _cpuIdResponse;

        private bool _ctrlConstructorExecSuccess = false;
        private bool _isControlLoaded = false;
        private bool _exceptionInvalidatingSensors = false;

        private string _cpuName;
        private string _systemName;
        private string _productName;
        private string _machineName;

        private bool _perfLimitSensorsInitialized = false;
        private bool _intelFivrSensorsSupported = false;
        private bool _intelRuntimeOverclockingAvailable = true;

        private readonly int _rootNodeImageIndex = 38;
        private SensorValueFormattingType _sensorFormattingType = SensorValueFormattingType.NoFormat;
        private List<MelneZo.QuickCPU.Model.SensorDescription> _lstDisabledSensors = new List<MelneZo.QuickCPU.Model.SensorDescription>();

        private BindingList<TreeListNodeSensor> _sensorDataSource = new BindingList<TreeListNodeSensor>();
        private Dictionary<DeviceId, TreeListNodeSensor> _sensorDataLookup = new Dictionary<DeviceId, TreeListNodeSensor>();
        private Stream _defaultBarLayoutStream = new MemoryStream();

        private int _batteryRefreshCounter = 0;
        private int _hddRefreshCounter = 0;
        private int _memoryRefreshCounter = 0;
        private int _fivrRefreshCounter = 0;
        private int _gpuRefreshCounter = 0;

        private readonly object _lockQuerySensors = new object();

        private int _batteryRefreshRate = 3;
        private int _hddRefreshRate = 3;
        private int _memoryRefreshRate = 2;
        private int _fivrRefreshRate = 3;
        private int _gpuRefreshRate = 2;

        private int _treeListItemId;
        private int NextTreeListItemId => ++_treeListItemId;
        private int CurrentTreeListItemId => _treeListItemId;
        private int _rootNodeId = -1;
        #endregion

        #region Constructors

        public UcSensorTreeAll()
        {
            InitializeComponent();
            InitializeServices();
            _ctrlConstructorExecSuccess = true;
        }

        public UcSensorTreeAll(CpuBase cpu) : this()
        {
            _cpu = cpu;
        }
        #endregion

        #region Properties
        public string SystemName => _systemName;
        #endregion

        #region Control Services

        private void InitializeServices()
        {
            _logger = new Logger();
            _appSettingManager = new AppSettingsManager(); // always initiate before any method access
            _processorInformationProvider = new ProcessorInformationProvider();

            _cpuPerformanceLimitingService = new IntelCpuPerfLimitDataService();
            _voltageService = new IntelVoltageService();
            _systemMemory = new GenericMemory();
            _smbiosService = new SmBiosService();
            _hddService = new HarddriveService();
            _batteryService = new BatteryService();
            _cpuPlatformService = new CpuPlatformService();
            _applicationDependencyService = new ApplicationDependencyService();
            _resourceManagementService = new ResourceManagementService();
        }

        private void InitializePlatform()
        {
            _cpuIdResponse = Service.Factory.CpuDataFactory.CpuIdResponseInst;
            _intelPlatformArchitecture = new IntelPlatformArchitecture(_cpuIdResponse.PlatformData);
            _intelPlatformCapabilities = new IntelPlatformCapabilities(_cpuIdResponse.PlatformData, _cpuIdResponse.PlatformCapabilities);
        }

        private void ShowException(Exception exception, string customError)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(delegate ()
                    {
                        ApplicationExceptionService.ShowException(exception, customError, this);
                    }));
                }
                else
                {
                    ApplicationExceptionService.ShowException(exception, customError, this);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107136508), ex);
            }
        }

        private void VerboseLog(string message)
        {
            try
            {
                if (_logger != null && _appSettingManager != null && _appSettingManager.VerboseLoggingEnabled)
                {
                    _logger.Information(string.Format(Strings.Get(107401312), message));
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
        #endregion

        #region Data Initializers/Providers
        private void InitializeData()
        {
            _sensorFormattingType = SensorValueFormattingType.NoFormat;

            // Cpu type has logic specific for Intel, cross check to make runtime overclocking tools are available
            if (_cpuIdResponse != null && _cpuIdResponse.Success && _cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel)
            {
                _intelRuntimeOverclockingAvailable = MelneZo.QuickCPU.Service.Factory.SystemDataFactory.IsRuntimeOverclockingAvailable;
            }

            if (_lstDisabledSensors == null)
            {
                _lstDisabledSensors = new List<MelneZo.QuickCPU.Model.SensorDescription>();
            }

            if (_appSettingManager.TemperatureUnitFahrenheit)
            {
                _sensorFormattingType = SensorValueFormattingType.Fahrenheit;
            }

            _hddRefreshCounter = 0;
            _memoryRefreshCounter = 0;

            InitializeMachineData();
        }

        private void InitializeMachineData()
        {
            try
            {
                _machineName = string.Format(Strings.Get(107136447), Environment.MachineName);

                if (_machineName == null || _machineName == string.Empty)
                {
                    _machineName = Strings.Get(107303622);
                }

                if (_cpuIdResponse.Success && _cpuIdResponse.PlatformData.Name != null && _cpuIdResponse.PlatformData.Name != string.Empty)
                {
                    _cpuName = _cpuIdResponse.PlatformData.Name;
                }
                else
                {
                    _cpuName = Strings.Get(107136438);
                }

                if (_smbiosService != null)
                {
                    if (_smbiosService.System != null)
                    {
                        if (_smbiosService.System.ProductName != null && _smbiosService.System.ProductName != string.Empty)
                        {
                            string productName = _smbiosService.System.ProductName;
                            string manufacturerName = string.Empty;

                            if (_smbiosService.System.ManufacturerName != null && _smbiosService.System.ManufacturerName != string.Empty)
                            {
                                manufacturerName = _smbiosService.System.ManufacturerName;
                            }

                            _productName = productName;
                            _systemName = string.Format(Strings.Get(107136393), manufacturerName, productName);
                        }
                    }
                }
            }
            catch (Exception)
            {
                VerboseLog(Strings.Get(107136412));
                _machineName = Strings.Get(107303622);
            }
        }

        private void InitializeHarddriveHardware()
        {
            _hddHardwareList = new List<IHardwareDevice>();

            try
            {
                InitializeHardwareResponse response = _hddService.InitializeHardware();

                if (response.Success)
                {
                    if (response.HardwareDevicess != null)
                    {
                        _hddHardwareList.AddRange(response.HardwareDevicess);
                    }
                }
                else
                {
                    _logger.Error(Strings.Get(107136327), response.Message, response.StackTrace);
                }
            }
            catch (Exception exception)
            {
                _logger.Error(Strings.Get(107136294), exception);
            }
        }

        private void InitializeBatteryHardware()
        {
            _batteryHardwareList = new List<IHardwareDevice>();

            try
            {
                InitializeHardwareResponse response = _batteryService.InitializeHardware();

                if (response.Success)
                {
                    if (response.HardwareDevicess != null)
                    {
                        _batteryHardwareList.AddRange(response.HardwareDevicess);
                    }
                }
                else
                {
                    _logger.Error(Strings.Get(107136281), response.Message, response.StackTrace);
                }
            }
            catch (Exception exception)
            {
                _logger.Error(Strings.Get(107135728), exception);
            }
        }

        private void InitializeGpuHardware()
        {
            _gpuHardwareList = new List<IHardwareDevice>();

            try
            {
                InitializeHardwareResponse responseNvidia = NvidiaHarwareService.InitializeHardware();
                InitializeHardwareResponse responseAti = AtiHardwareService.InitializeHardware();

                if (responseNvidia.Success)
                {
                    if (responseNvidia.HardwareAvailable && responseNvidia.HardwareDevicess != null)
                    {
                        _gpuHardwareList.AddRange(responseNvidia.HardwareDevicess);
                    }
                    else if (!responseNvidia.HardwareAvailable && responseNvidia.Message != null)
                    {
                        VerboseLog(string.Format(Strings.Get(107135655), responseNvidia.Message));
                    }
                }
                else
                {
                    _logger.Error(Strings.Get(107135638), responseNvidia.Message, responseNvidia.StackTrace);
                }

                if (responseAti.Success)
                {
                    if (responseAti.HardwareAvailable && responseAti.HardwareDevicess != null)
                    {
                        _gpuHardwareList.AddRange(responseAti.HardwareDevicess);
                    }
                    else if (!responseAti.HardwareAvailable && responseAti.Message != null)
                    {
                        VerboseLog(string.Format(Strings.Get(107135565), responseAti.Message));
                    }
                }
                else
                {
                    _logger.Error(Strings.Get(107135520), responseAti.Message, responseAti.StackTrace);
                }
            }
            catch (Exception exception)
            {
                _logger.Error(Strings.Get(107135515), exception);
            }
        }

        private void InitializeSensors()
        {
            if (_cpu != null)
            {
                // Initialize Cpu Performance Limiting Sensors
                if (_intelPlatformCapabilities.IntelCpuPerformanceLimitSensorsSupported() && _cpu.Vendor == CpuVendor.Intel)
                {
                    MelneZo.CommonTypes.Response response = _cpuPerformanceLimitingService.InitializeSensors();

                    if (!response.Success)
                    {
                        _logger.Error(Strings.Get(107135946), response.Message, response.StackTrace);
                    }
                    else
                    {
                        _perfLimitSensorsInitialized = true;
                    }
                }
                else
                {
                    _perfLimitSensorsInitialized = false;
                }

                // Initialize Intel Fivr Sensors
                if (_voltageService.IsFivrControlSupported() && _cpu.Vendor == CpuVendor.Intel)
                {
                    _intelFivrSensorsSupported = true;
                    _voltageService.InitializeFivrSensors();
                }
                else
                {
                    _intelFivrSensorsSupported = false;
                }
            }
        }

        internal void InitializeCpu(CpuBase cpu)
        {
            _cpu = cpu;
        }

        public void ResetSensorMinMaxData(bool exceptCpu = false)
        {
            lock (_lockQuerySensors)
            {
                try
                {
                    if (_cpu != null && !exceptCpu)
                    {
                        if (_cpu.Sensors != null && _cpu.Sensors.Count > 0)
                        {
                            _cpu.Sensors.ForEach(s => s.ResetMinMaxAvg());
                        }
                    }

                    if (_perfLimitSensorsInitialized && _cpuPerformanceLimitingService != null)
                    {
                        if (_cpuPerformanceLimitingService.Sensors != null && _cpuPerformanceLimitingService.Sensors.Count > 0)
                        {
                            _cpuPerformanceLimitingService.Sensors.ForEach(s => s.ResetMinMaxAvg());
                        }
                    }

                    if (_intelFivrSensorsSupported && _intelRuntimeOverclockingAvailable)
                    {
                        _voltageService.FivrSensors?.ForEach(s => s.ResetMinMaxAvg());
                    }

                    _sensorDataSource?.ForEach(s => s.ResetMinMax());

                    _systemMemory?.Sensors?.ForEach(s => s.ResetMinMaxAvg());

                    if (_gpuHardwareList != null)
                    {
                        foreach (IHardwareDevice gpu in _gpuHardwareList)
                        {
                            if (gpu.Sensors != null)
                            {
                                gpu.Sensors.ForEach(s => s.ResetMinMaxAvg());
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    _logger.Error(Strings.Get(107135881), exception);
                }
            }
        }

        private void InitializeFormattingTypeForControls()
        {
            ResetFormattingTypeForHardwareSensors(_sensorFormattingType);
        }

        private void ResetFormattingTypeForHardwareSensors(SensorValueFormattingType valueFormattingType)
        {
            if (valueFormattingType == SensorValueFormattingType.Celsius || valueFormattingType == SensorValueFormattingType.Fahrenheit)
            {
                // CPU
                if (_cpu != null)
                {
                    _cpu.SetFormattingTypeForSensors(valueFormattingType, SensorType.Voltage);
                    _cpu.SetFormattingTypeForSensors(valueFormattingType, SensorType.ThermalMargin);
                    _cpu.SetFormattingTypeForSensors(valueFormattingType, SensorType.CoreVoltage);
                }

                if (_gpuHardwareList != null && _gpuHardwareList.Count > 0)
                {
                    foreach (IHardwareDevice gpu in _gpuHardwareList)
                    {
                        gpu.SetFormattingTypeForSensors(valueFormattingType, SensorType.Voltage);
                    }
                }

                // SSD
                if (_hddHardwareList != null && _hddHardwareList.Count > 0)
                {
                    foreach (IHardwareDevice hdd in _hddHardwareList)
                    {
                        hdd.SetFormattingTypeForSensors(valueFormattingType, SensorType.Voltage);
                    }
                }
            }
        }
        #endregion

        #region TreeListSensor Collection Initializer

        private int AddTreeListNodeForSensor(ISensor sensor, HardwareType hardwareType, int hardwareId)
        {
            if (sensor == null || hardwareId < 0)
            {
                throw new ArgumentException(string.Format(Strings.Get(107135812), hardwareId));
            }

            int imgIndex = GetImageIndexBySensorType(sensor.SensorType);

            _sensorDataSource.Add(
                new TreeListNodeSensor(
                    NextTreeListItemId,
                    hardwareId,
                    hardwareType,
                    sensor.SensorType,
                    GetSensorFriendlyNameByType(sensor.SensorType),
                    imgIndex
                    )
                );

            return CurrentTreeListItemId;
        }

        private bool ProceedWithCtrlTreeNodeParentIndexUpdateFor(ISensor sensor, List<ISensor> cpuSensors)
        {
            if (sensor != null && cpuSensors != null && sensor.SensorGranularity.HasFlag(SensorAttributeType.CpuGeneral))
            {
                if (
                    sensor.SensorType == SensorType.Voltage ||
                    sensor.SensorType == SensorType.CoreVoltage ||
                    sensor.SensorType == SensorType.Clock ||
                    sensor.SensorType == SensorType.Temperature ||
                    sensor.SensorType == SensorType.Load ||
                    (
                        sensor.SensorType == SensorType.Power && sensor.Hardware.TypeOfHardware == HardwareType.Cpu ||
                        sensor.SensorType == SensorType.Flow
                    )
                )
                {
                    List<ISensor> cpuSensorsOfInterest = cpuSensors.Where(
                        s => s.SensorType == sensor.SensorType &&
                            (
                                s.SensorGranularity.HasFlag(SensorAttributeType.CpuCore) ||
                                s.SensorGranularity.HasFlag(SensorAttributeType.CpuPerfCore) ||
                                s.SensorGranularity.HasFlag(SensorAttributeType.CpuEfficientCore)
                            )
                        ).ToList();

                    if (cpuSensorsOfInterest != null && cpuSensorsOfInterest.Count > 0)
                    {
                        return true;
                    }
                    else
                    {   //all is well, proceed with regular branching
                        return false;
                    }
                }
            }

            return false;
        }

        private void AssignTreeNodeHierarchyForHybridCpuCoresFor(SensorType sensorType)
        {
            try
            {
                if (_cpu != null && _cpu.Sensors != null && _cpu.Vendor == CpuVendor.Intel && _cpu.IsHybridCoreArchitectureSupported)
                {
                    if (_sensorDataLookup.Count > 0)
                    {
                        List<KeyValuePair<DeviceId, TreeListNodeSensor>> cpuTypedFilteredList = _sensorDataLookup.Where(dl =>
                             dl.Value.HardwareType == HardwareType.Cpu && dl.Value.SensorType == sensorType).ToList();

                        // Select Child Sensor
                        if (cpuTypedFilteredList != null && cpuTypedFilteredList.Count > 0)
                        {
                            // Find parent node for efficient cores
                            KeyValuePair<DeviceId, TreeListNodeSensor> efficientParentNodeSensor = cpuTypedFilteredList.Where(kvp => kvp.Value.SensorGranularityType.HasFlag(SensorAttributeType.CpuEfficientCore)).SingleOrDefault();
                            // Find parent node for performance cores
                            KeyValuePair<DeviceId, TreeListNodeSensor> perfParentNodeSensor = cpuTypedFilteredList.Where(kvp => kvp.Value.SensorGranularityType.HasFlag(SensorAttributeType.CpuPerfCore)).SingleOrDefault();
                            // Find child nodes
                            List<KeyValuePair<DeviceId, TreeListNodeSensor>> cpuChildTypedFilteredList = cpuTypedFilteredList.Where(kvp => kvp.Value.SensorGranularityType.HasFlag(SensorAttributeType.CpuCore)).ToList();

                            if (!efficientParentNodeSensor.Equals(default(KeyValuePair<DeviceId, TreeListNodeSensor>)))
                            {
                                if (!perfParentNodeSensor.Equals(default(KeyValuePair<DeviceId, TreeListNodeSensor>)))
                                {
                                    if (cpuChildTypedFilteredList != null && cpuChildTypedFilteredList.Count > 1)
                                    {
                                        int branchIndex = 0;
                                        cpuChildTypedFilteredList = cpuChildTypedFilteredList.OrderBy(kvp => kvp.Value.Index).ToList();
                                        foreach (KeyValuePair<DeviceId, TreeListNodeSensor> childSensor in cpuChildTypedFilteredList)
                                        {
                                            if (childSensor.Value.SensorGranularityType.HasFlag(SensorAttributeType.CpuEfficientCluster))
                                            {
                                                childSensor.Value.SetParentId(efficientParentNodeSensor.Value.ID);
                                            }
                                            else
                                            {   // item is of perf or balanced
                                                childSensor.Value.SetParentId(perfParentNodeSensor.Value.ID);
                                            }

                                            branchIndex++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error(string.Format(Strings.Get(107135170), sensorType.ToString()), exception);
            }
        }

        private void InitializeTreeListSensorCollection()
        {
            InitializeTreeListRootNode();
            InitializeCpuSensors();
            InitializeSystemMemorySensors();
            InitializeGpuSensors();
            InitializeHardDriveSensors();
            InitializeBatterySensors();

            treeListSensors.DataSource = _sensorDataSource;
        }

        public void SetCheckControlStateForSensorTree(bool isEnabled)
        {
            if (treeListSensors != null && treeListSensors.Nodes != null && treeListSensors.Nodes.Count > 0)
            {
                if (treeListSensors.Nodes[0].Nodes != null && treeListSensors.Nodes[0].Nodes.Count > 0)
                {
                    foreach (TreeListNode group in treeListSensors.Nodes[0].Nodes)
                    {
                        if (group.Nodes != null && group.Nodes.Count > 0)
                        {
                            group.Nodes.ForEach(n => SetCheckControlStateForSensorNode(n, isEnabled));

                            treeListSensors.Invalidate();
                            treeListSensors.Refresh();
                        }
                    }
                }
            }
        }

        private void SetCheckControlStateForSensorNode(TreeListNode node, bool isEnabled)
        {
            if (node != null)
            {
                if (isEnabled)
                {
                    node.ChildrenCheckBoxStyle = NodeCheckBoxStyle.Check;
                }
                else
                {
                    node.ChildrenCheckBoxStyle = NodeCheckBoxStyle.Default;
                }

                // Has children
                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    foreach (TreeListNode childNode in node.Nodes)
                    {
                        SetCheckControlStateForSensorNode(childNode, isEnabled);
                    }
                }
            }
        }

        private void InitializeTreeListRootNode()
        {
            _rootNodeId = NextTreeListItemId;

            _sensorDataSource.Add(
                new TreeListNodeSensor(
                    _rootNodeId,
                    -1,
                    HardwareType.None,
                    SensorType.None,
                    _machineName,
                    _rootNodeImageIndex
                )
            );
        }

        private void InitializeCpuSensors()
        {
            if (_cpu != null)
            {

                if (_cpu.Sensors != null)
                {
                    List<ISensor> cpuSensors = _cpu.Sensors
                                        .Where(s => s.TypeOfSensorData() == SensorDataType.ValueType)
                                        .OrderBy(s => s.SensorType)
                                        .ThenBy(s => s.Index)
                                        .ToList();

                    if (_perfLimitSensorsInitialized && _cpuPerformanceLimitingService.Sensors != null)
                    {
                        cpuSensors.AddRange(_cpuPerformanceLimitingService.Sensors);
                    }

                    if (_intelFivrSensorsSupported && _intelRuntimeOverclockingAvailable && _voltageService.FivrSensors != null)
                    {
                        List<ISensor> fivrSensors = _voltageService.FivrSensors.Where(s => s.SensorType != SensorType.Control).ToList();

                        if (fivrSensors != null && fivrSensors.Count > 0)
                        {
                            cpuSensors.AddRange(fivrSensors);
                        }
                    }

                    int hardwareNodeId = NextTreeListItemId;
                    int imgIndex = GetImageIndexByHardwareTypeName(_cpu.TypeOfHardware);
                    string friendlyName = GetHardwareFriendlyNameByType(_cpu);

                    _sensorDataSource.Add(
                        new TreeListNodeSensor(
                            hardwareNodeId,
                            _rootNodeId,
                            _cpu.TypeOfHardware,
                            SensorType.None,
                            friendlyName,
                            imgIndex
                        )
                    );

                    Dictionary<SensorType, int> groupedNodes = new Dictionary<SensorType, int>();

                    foreach (ISensor sensor in cpuSensors)
                    {
                        if (!groupedNodes.ContainsKey(sensor.SensorType))
                        {
                            groupedNodes[sensor.SensorType] = AddTreeListNodeForSensor(sensor, _cpu.TypeOfHardware, hardwareNodeId);

                        }

                        if (!_sensorDataLookup.ContainsKey(sensor.Identifier))
                        {
                            if (_intelFivrSensorsSupported && _intelRuntimeOverclockingAvailable)
                            {
                                if (sensor.SensorType == SensorType.SmallData ||
                                    sensor.SensorType == SensorType.Control ||
                                    sensor.SensorType == SensorType.Current ||
                                    sensor.SensorType == SensorType.Throttling ||
                                    sensor.SensorType == SensorType.Frequency)
                                {
                                    if (Enum.IsDefined(typeof(VoltageDomain), sensor.Name) && Enum.TryParse(sensor.Name, out VoltageDomain volDomain))
                                    {
                                        if (_voltageService != null)
                                        {
                                            string platformName = _voltageService.GetFivrDomainDescription(volDomain, false);

                                            if (platformName == string.Empty)
                                            {   // Failed to get platform name, revert to default name
                                                platformName = sensor.Name;
                                            }

                                            _sensorDataLookup.Add(
                                            sensor.Identifier,
                                            new TreeListNodeSensor(
                                                NextTreeListItemId,
                                                groupedNodes[sensor.SensorType],
                                                _cpu.TypeOfHardware,
                                                sensor.SensorType,
                                                sensor.SensorGranularity,
                                                sensor.Identifier,
                                                platformName,
                                                sensor.Index,
                                                sensor.Value,
                                                sensor.Min,
                                                sensor.Max,
                                                sensor.Average,
                                                sensor.ValueFormatted(_sensorFormattingType),
                                                sensor.MinFormatted(_sensorFormattingType),
                                                sensor.MaxFormatted(_sensorFormattingType)
                                                )
                                            );

                                            _sensorDataSource.Add(_sensorDataLookup[sensor.Identifier]);

                                            continue;
                                        }
                                    }

                                    _sensorDataLookup.Add(
                                        sensor.Identifier,
                                        new TreeListNodeSensor(
                                            NextTreeListItemId,
                                            groupedNodes[sensor.SensorType],
                                            _cpu.TypeOfHardware,
                                            sensor.SensorType,
                                            sensor.SensorGranularity,
                                            sensor.Identifier,
                                            sensor.Name,
                                            sensor.Index,
                                            sensor.Value,
                                            sensor.Min,
                                            sensor.Max,
                                            sensor.Average,
                                            sensor.ValueFormatted(_sensorFormattingType),
                                            sensor.MinFormatted(_sensorFormattingType),
                                            sensor.MaxFormatted(_sensorFormattingType)
                                            )
                                        );

                                    _sensorDataSource.Add(_sensorDataLookup[sensor.Identifier]);

                                    continue;
                                }
                            }

                            if (_lstDisabledSensors.Where(s => s.SensorName == sensor.Name && s.SensorType == sensor.SensorType).SingleOrDefault() == null)
                            {
                                _sensorDataLookup.Add(
                                    sensor.Identifier,
                                    new TreeListNodeSensor(
                                        NextTreeListItemId,
                                        groupedNodes[sensor.SensorType],
                                        _cpu.TypeOfHardware,
                                        sensor.SensorType,
                                        sensor.SensorGranularity,
                                        sensor.Identifier,
                                        sensor.Name,
                                        sensor.Index,
                                        sensor.Value,
                                        sensor.Min,
                                        sensor.Max,
                                        sensor.Average,
                                        sensor.ValueFormatted(_sensorFormattingType),
                                        sensor.MinFormatted(_sensorFormattingType),
                                        sensor.MaxFormatted(_sensorFormattingType)
                                        )
                                    );

                                _sensorDataSource.Add(_sensorDataLookup[sensor.Identifier]);

                                if (ProceedWithCtrlTreeNodeParentIndexUpdateFor(sensor, cpuSensors))
                                {
                                    if (groupedNodes.ContainsKey(sensor.SensorType))
                                    {
                                        groupedNodes[sensor.SensorType] = CurrentTreeListItemId;
                                    }
                                }
                            }
                        }
                    }

                    if (_cpu.Vendor == CpuVendor.Intel && _cpu.IsHybridCoreArchitectureSupported)
                    {
                        AssignTreeNodeHierarchyForHybridCpuCoresFor(SensorType.Voltage);
                        AssignTreeNodeHierarchyForHybridCpuCoresFor(SensorType.CoreVoltage);
                        AssignTreeNodeHierarchyForHybridCpuCoresFor(SensorType.Clock);
                        AssignTreeNodeHierarchyForHybridCpuCoresFor(SensorType.Temperature);
                        AssignTreeNodeHierarchyForHybridCpuCoresFor(SensorType.Load);
                        AssignTreeNodeHierarchyForHybridCpuCoresFor(SensorType.Power);
                    }
                }
            }
        }

        private void InitializeSystemMemorySensors()
        {
            if (_systemMemory != null && _systemMemory.Sensors != null)
            {
                List<ISensor> sensors = _systemMemory.Sensors.OrderBy(s => s.Index).ToList();

                if (sensors != null)
                {
                    int hardwareNodeId = NextTreeListItemId;
                    int imgIndex = GetImageIndexByHardwareTypeName(HardwareType.Memory);
                    string friendlyName = GetHardwareFriendlyNameByType(_systemMemory);

                    _sensorDataSource.Add(
                        new TreeListNodeSensor(
                            hardwareNodeId,
                            _rootNodeId,
                            HardwareType.Memory,
                            SensorType.None,
                            friendlyName,
                            imgIndex
                        )
                    );

                    Dictionary<SensorType, int> groupedNodes = new Dictionary<SensorType, int>();

                    foreach (ISensor sensor in sensors)
                    {
                        if (!groupedNodes.ContainsKey(sensor.SensorType))
                        {
                            groupedNodes[sensor.SensorType] = AddTreeListNodeForSensor(sensor, HardwareType.Memory, hardwareNodeId);
                        }

                        if (!_sensorDataLookup.ContainsKey(sensor.Identifier))
                        {
                            _sensorDataLookup.Add(
                                sensor.Identifier,
                                new TreeListNodeSensor(
                                    NextTreeListItemId,
                                    groupedNodes[sensor.SensorType],
                                    HardwareType.Memory,
                                    sensor.SensorType,
                                    sensor.SensorGranularity,
                                    sensor.Identifier,
                                    sensor.Name,
                                    sensor.Index,
                                    sensor.Value,
                                    sensor.Min,
                                    sensor.Max,
                                    sensor.Average,
                                    sensor.ValueFormatted(_sensorFormattingType),
                                    sensor.MinFormatted(_sensorFormattingType),
                                    sensor.MaxFormatted(_sensorFormattingType)
                                    )
                                );

                            _sensorDataSource.Add(_sensorDataLookup[sensor.Identifier]);
                        }
                    }
                }
            }
        }

        private void InitializeGpuSensors()
        {
            if (_gpuHardwareList != null)
            {
                foreach (IHardwareDevice gpu in _gpuHardwareList)
                {
                    if (gpu.Sensors != null)
                    {
                        int hardwareNodeId = NextTreeListItemId;
                        int imgIndex = GetImageIndexByHardwareTypeName(gpu.TypeOfHardware);
                        string friendlyName = GetHardwareFriendlyNameByType(gpu);

                        _sensorDataSource.Add(
                            new TreeListNodeSensor(
                                hardwareNodeId,
                                _rootNodeId,
                                gpu.TypeOfHardware,
                                SensorType.None,
                                friendlyName,
                                imgIndex
                            )
                        );

                        Dictionary<SensorType, int> groupedNodes = new Dictionary<SensorType, int>();

                        foreach (ISensor sensor in gpu.Sensors)
                        {
                            if (!groupedNodes.ContainsKey(sensor.SensorType))
                            {
                                groupedNodes[sensor.SensorType] = AddTreeListNodeForSensor(sensor, gpu.TypeOfHardware, hardwareNodeId);
                            }

                            if (!_sensorDataLookup.ContainsKey(sensor.Identifier))
                            {
                                _sensorDataLookup.Add(
                                    sensor.Identifier,
                                    new TreeListNodeSensor(
                                        NextTreeListItemId,
                                        groupedNodes[sensor.SensorType],
                                        gpu.TypeOfHardware,
                                        sensor.SensorType,
                                        sensor.SensorGranularity,
                                        sensor.Identifier,
                                        sensor.Name,
                                        sensor.Index,
                                        sensor.Value,
                                        sensor.Min,
                                        sensor.Max,
                                        sensor.Average,
                                        sensor.ValueFormatted(_sensorFormattingType),
                                        sensor.MinFormatted(_sensorFormattingType),
                                        sensor.MaxFormatted(_sensorFormattingType)
                                        )
                                    );

                                _sensorDataSource.Add(_sensorDataLookup[sensor.Identifier]);
                            }
                        }
                    }
                }
            }
        }

        private void InitializeHardDriveSensors()
        {
            if (_hddHardwareList != null)
            {
                foreach (IHardwareDevice hdd in _hddHardwareList)
                {
                    if (hdd.Sensors != null)
                    {
                        int hardwareNodeId = NextTreeListItemId;
                        int imgIndex = GetImageIndexByHardwareTypeName(hdd.TypeOfHardware);
                        string friendlyName = GetHardwareFriendlyNameByType(hdd);

                        _sensorDataSource.Add(
                            new TreeListNodeSensor(
                                hardwareNodeId,
                                _rootNodeId,
                                hdd.TypeOfHardware,
                                SensorType.None,
                                friendlyName,
                                imgIndex
                            )
                        );

                        Dictionary<SensorType, int> groupedNodes = new Dictionary<SensorType, int>();

                        foreach (ISensor sensor in hdd.Sensors)
                        {
                            if (!groupedNodes.ContainsKey(sensor.SensorType))
                            {
                                groupedNodes[sensor.SensorType] = AddTreeListNodeForSensor(sensor, hdd.TypeOfHardware, hardwareNodeId);
                            }

                            if (!_sensorDataLookup.ContainsKey(sensor.Identifier))
                            {
                                _sensorDataLookup.Add(
                                    sensor.Identifier,
                                    new TreeListNodeSensor(
                                        NextTreeListItemId,
                                        groupedNodes[sensor.SensorType],
                                        hdd.TypeOfHardware,
                                        sensor.SensorType,
                                        sensor.SensorGranularity,
                                        sensor.Identifier,
                                        sensor.Name,
                                        sensor.Index,
                                        sensor.Value,
                                        sensor.Min,
                                        sensor.Max,
                                        sensor.Average,
                                        sensor.ValueFormatted(_sensorFormattingType),
                                        sensor.MinFormatted(_sensorFormattingType),
                                        sensor.MaxFormatted(_sensorFormattingType)
                                    )
                                );

                                _sensorDataSource.Add(_sensorDataLookup[sensor.Identifier]);
                            }
                        }
                    }
                }
            }
        }

        private void InitializeBatterySensors()
        {
            if (_batteryHardwareList != null)
            {
                foreach (IHardwareDevice battery in _batteryHardwareList)
                {
                    if (battery.Sensors != null)
                    {
                        int hardwareNodeId = NextTreeListItemId;
                        int imgIndex = GetImageIndexByHardwareTypeName(battery.TypeOfHardware);
                        string friendlyName = GetHardwareFriendlyNameByType(battery);

                        _sensorDataSource.Add(
                            new TreeListNodeSensor(
                                hardwareNodeId,
                                _rootNodeId,
                                battery.TypeOfHardware,
                                SensorType.None,
                                friendlyName,
                                imgIndex
                            )
                        );

                        Dictionary<SensorType, int> groupedNodes = new Dictionary<SensorType, int>();

                        foreach (ISensor sensor in battery.Sensors)
                        {
                            if (!groupedNodes.ContainsKey(sensor.SensorType))
                            {
                                groupedNodes[sensor.SensorType] = AddTreeListNodeForSensor(sensor, battery.TypeOfHardware, hardwareNodeId);
                            }

                            if (!_sensorDataLookup.ContainsKey(sensor.Identifier))
                            {
                                _sensorDataLookup.Add(
                                    sensor.Identifier,
                                    new TreeListNodeSensor(
                                        NextTreeListItemId,
                                        groupedNodes[sensor.SensorType],
                                        battery.TypeOfHardware,
                                        sensor.SensorType,
                                        sensor.SensorGranularity,
                                        sensor.Identifier,
                                        sensor.Name,
                                        sensor.Index,
                                        sensor.Value,
                                        sensor.Min,
                                        sensor.Max,
                                        sensor.Average,
                                        sensor.ValueFormatted(_sensorFormattingType),
                                        sensor.MinFormatted(_sensorFormattingType),
                                        sensor.MaxFormatted(_sensorFormattingType)
                                    )
                                );

                                _sensorDataSource.Add(_sensorDataLookup[sensor.Identifier]);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Data Invalidate

        internal void InvalidateSensors()
        {
            try
            {
                if (_isControlLoaded && !_exceptionInvalidatingSensors)
                {
                    if (_cpu != null && _cpu.Sensors != null)
                    {
                        List<ISensor> cpuSensors = _cpu.Sensors
                                        .Where(s => s.TypeOfSensorData() == SensorDataType.ValueType)
                                        .ToList();

                        if (cpuSensors != null)
                        {

                            lock (_lockQuerySensors)
                            {
                                cpuSensors.ForEach(s =>
                                {
                                    if (_sensorDataLookup.ContainsKey(s.Identifier))
                                    {
                                        _sensorDataLookup[s.Identifier].ValueFormatted = s.ValueFormatted(_sensorFormattingType);
                                        _sensorDataLookup[s.Identifier].MinFormatted = s.MinFormatted(_sensorFormattingType);
                                        _sensorDataLookup[s.Identifier].MaxFormatted = s.MaxFormatted(_sensorFormattingType);
                                        _sensorDataLookup[s.Identifier].AverageFormatted = s.AverageFormatted(_sensorFormattingType);
                                    }
                                });
                            }
                        }

                        // CPU Sensors
                        if (_cpu.Vendor == CpuVendor.Intel)
                        {
                            // Intel Performance Limiting Sensors
                            if (_perfLimitSensorsInitialized || _intelFivrSensorsSupported)
                            {
                                if (_perfLimitSensorsInitialized)
                                {
                                    if (_cpuPerformanceLimitingService.Sensors != null)
                                    {
                                        _cpuPerformanceLimitingService.InvalidateSensors(true);

                                        lock (_lockQuerySensors)
                                        {
                                            _cpuPerformanceLimitingService.Sensors.ForEach(s =>
                                            {
                                                if (_sensorDataLookup.ContainsKey(s.Identifier))
                                                {
                                                    _sensorDataLookup[s.Identifier].ValueFormatted = s.ValueFormatted(_sensorFormattingType);
                                                    _sensorDataLookup[s.Identifier].MinFormatted = s.MinFormatted(_sensorFormattingType);
                                                    _sensorDataLookup[s.Identifier].MaxFormatted = s.MaxFormatted(_sensorFormattingType);
                                                    _sensorDataLookup[s.Identifier].AverageFormatted = s.AverageFormatted(_sensorFormattingType);
                                                }
                                            });
                                        }
                                    }
                                }

                                // Intel Cpu Fivr Sensors
                                if (_intelFivrSensorsSupported && _intelRuntimeOverclockingAvailable)
                                {
                                    if(_fivrRefreshCounter == 0) // Perform only if refresh counter is 0
                                    {
                                        _voltageService.InvalidateFivrSensors();

                                        if (_voltageService.FivrSensors != null)
                                        {
                                            lock (_lockQuerySensors)
                                            {
                                                _voltageService.FivrSensors.ForEach(s =>
                                                {
                                                    if (_sensorDataLookup.ContainsKey(s.Identifier))
                                                    {
                                                        _sensorDataLookup[s.Identifier].ValueFormatted = s.ValueFormatted(_sensorFormattingType);
                                                        _sensorDataLookup[s.Identifier].MinFormatted = s.MinFormatted(_sensorFormattingType);
                                                        _sensorDataLookup[s.Identifier].MaxFormatted = s.MaxFormatted(_sensorFormattingType);
                                                        _sensorDataLookup[s.Identifier].AverageFormatted = s.AverageFormatted(_sensorFormattingType);
                                                    }
                                                });
                                            }
                                        }
                                    }

                                    _fivrRefreshCounter++;
                                    _fivrRefreshCounter %= _fivrRefreshRate; // are we within the rate?
                                }
                            }
                        }
                    }

                    if (_systemMemory != null)
                    {
                        if (_memoryRefreshCounter == 0)
                        {
                            _systemMemory.Invalidate();

                            if (_systemMemory.Sensors != null)
                            {
                                lock (_lockQuerySensors)
                                {
                                    _systemMemory.Sensors.ForEach(s =>
                                    {
                                        if (_sensorDataLookup.ContainsKey(s.Identifier))
                                        {
                                            _sensorDataLookup[s.Identifier].ValueFormatted = s.ValueFormatted(_sensorFormattingType);
                                            _sensorDataLookup[s.Identifier].MinFormatted = s.MinFormatted(_sensorFormattingType);
                                            _sensorDataLookup[s.Identifier].MaxFormatted = s.MaxFormatted(_sensorFormattingType);
                                            _sensorDataLookup[s.Identifier].AverageFormatted = s.AverageFormatted(_sensorFormattingType);
                                        }
                                    });
                                }
                            }
                        }
                        _memoryRefreshCounter++;
                        _memoryRefreshCounter %= _memoryRefreshRate;
                    }

                    // GPU Sensors
                    if (_gpuHardwareList != null)
                    {
                        if (_gpuRefreshCounter == 0)
                        {
                            foreach (IHardwareDevice gpu in _gpuHardwareList)
                            {
                                gpu.Invalidate();

                                if (gpu.Sensors != null)
                                {
                                    lock (_lockQuerySensors)
                                    {
                                        gpu.Sensors.ForEach(s =>
                                        {
                                            if (_sensorDataLookup.ContainsKey(s.Identifier))
                                            {
                                                _sensorDataLookup[s.Identifier].ValueFormatted = s.ValueFormatted(_sensorFormattingType);
                                                _sensorDataLookup[s.Identifier].MinFormatted = s.MinFormatted(_sensorFormattingType);
                                                _sensorDataLookup[s.Identifier].MaxFormatted = s.MaxFormatted(_sensorFormattingType);
                                                _sensorDataLookup[s.Identifier].AverageFormatted = s.AverageFormatted(_sensorFormattingType);
                                            }
                                        });
                                    }
                                }
                            }
                        }
                        _gpuRefreshCounter++;
                        _gpuRefreshCounter %= _gpuRefreshRate;
                    }

                    // Hard Drive Sensors
                    if (_hddHardwareList != null)
                    {
                        if (_hddRefreshCounter == 0)
                        {
                            foreach (IHardwareDevice hdd in _hddHardwareList)
                            {
                                hdd.Invalidate();

                                if (hdd.Sensors != null)
                                {
                                    lock (_lockQuerySensors)
                                    {
                                        hdd.Sensors.ForEach(s =>
                                        {
                                            if (_sensorDataLookup.ContainsKey(s.Identifier))
                                            {
                                                _sensorDataLookup[s.Identifier].ValueFormatted = s.ValueFormatted(_sensorFormattingType);
                                                _sensorDataLookup[s.Identifier].MinFormatted = s.MinFormatted(_sensorFormattingType);
                                                _sensorDataLookup[s.Identifier].MaxFormatted = s.MaxFormatted(_sensorFormattingType);
                                                _sensorDataLookup[s.Identifier].AverageFormatted = s.AverageFormatted(_sensorFormattingType);
                                            }
                                        });
                                    }
                                }
                            }
                        }
                        _hddRefreshCounter++;
                        _hddRefreshCounter %= _hddRefreshRate;
                    }

                    // Battery Sensors
                    if (_batteryHardwareList != null)
                    {
                        if (_batteryRefreshCounter == 0)
                        {
                            foreach (IHardwareDevice battery in _batteryHardwareList)
                            {
                                battery.Invalidate();
                                if (battery.Sensors != null)
                                {
                                    lock (_lockQuerySensors)
                                    {
                                        battery.Sensors.ForEach(s =>
                                        {
                                            if (_sensorDataLookup.ContainsKey(s.Identifier))
                                            {
                                                _sensorDataLookup[s.Identifier].ValueFormatted = s.ValueFormatted(_sensorFormattingType);
                                                _sensorDataLookup[s.Identifier].MinFormatted = s.MinFormatted(_sensorFormattingType);
                                                _sensorDataLookup[s.Identifier].MaxFormatted = s.MaxFormatted(_sensorFormattingType);
                                                _sensorDataLookup[s.Identifier].AverageFormatted = s.AverageFormatted(_sensorFormattingType);
                                            }
                                        });
                                    }
                                }
                            }
                        }

                        _batteryRefreshCounter++;
                        _batteryRefreshCounter %= _batteryRefreshRate;
                    }
                }
            }
            catch (ObjectDisposedException)
            {
                // Control disposed
            }
            catch (Exception exception)
            {
                _exceptionInvalidatingSensors = true;
                _logger.Error(Strings.Get(107135101), exception);
                ShowException(exception, Strings.Get(107135101));
            }
        }
        #endregion

        #region Data Updater

        public void CloseResources()
        {
            _isControlLoaded = false;
            CloseGpuResources();
            CloseHddResources();
        }

        private void CloseHddResources()
        {
            try
            {
                if (_hddService != null)
                {
                    _hddService.Close();
                }
            }
            catch (Exception exception)
            {
                _logger.Error(Strings.Get(107135008), exception);
            }
        }

        public void CloseGpuResources()
        {
            try
            {
                NvidiaHarwareService.CloseResources();
                AtiHardwareService.CloseResources();
            }
            catch (Exception exception)
            {
                _logger.Error(Strings.Get(107135467), exception);
            }
        }
        #endregion

        #region Helper Methods

        private int GetImageIndexByHardwareTypeName(HardwareType hardwareType)
        {
            int imgIndex = 0;

            switch (hardwareType)
            {
                case HardwareType.Cpu:
                    imgIndex = 22;
                    break;
                case HardwareType.LoadControl:
                    imgIndex = 12;
                    break;
                case HardwareType.Memory:
                    imgIndex = 13;
                    break;
                case HardwareType.Unknown:
                    imgIndex = 23;
                    break;
                case HardwareType.Nvidia:
                    imgIndex = 24;
                    break;
                case HardwareType.Ssd:
                    imgIndex = 30;
                    break;
                case HardwareType.Battery:
                    imgIndex = 36;
                    break;
                case HardwareType.Ati:
                    imgIndex = 25;
                    break;
                default:
                    imgIndex = 0;
                    break;
            }

            return imgIndex;
        }

        private HardwareType GetHardwareTypeFromInteger(int hardwareTypeVal)
        {
            HardwareType hardwareTypeReturn = HardwareType.None;

            int typeCheckInt = 0;

            try
            {
                if (hardwareTypeVal >= 100 && hardwareTypeVal < 200)
                {   // LoadControl
                    typeCheckInt = 100;
                }
                else if (hardwareTypeVal >= 200 && hardwareTypeVal < 300)
                {   // Cpu
                    typeCheckInt = 200;
                }
                else if (hardwareTypeVal >= 300 && hardwareTypeVal < 400)
                {   // Unknown
                    typeCheckInt = 300;
                }
                else if (hardwareTypeVal >= 400 && hardwareTypeVal < 500)
                {   // Memory
                    typeCheckInt = 400;
                }
                else if (hardwareTypeVal >= 500 && hardwareTypeVal < 600)
                {   // Nvidia
                    typeCheckInt = 500;
                }
                else if (hardwareTypeVal >= 600 && hardwareTypeVal < 700)
                {   // Ati
                    typeCheckInt = 600;
                }
                else if (hardwareTypeVal >= 700 && hardwareTypeVal < 800)
                {   // Ssd
                    typeCheckInt = 700;
                }
                else if (hardwareTypeVal >= 800 && hardwareTypeVal < 900)
                {   // Battery
                    typeCheckInt = 800;
                }
                else
                {   // Invalid
                    typeCheckInt = 0;
                }

                if (Enum.IsDefined(typeof(HardwareType), typeCheckInt))
                {
                    hardwareTypeReturn = (HardwareType)typeCheckInt;
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return hardwareTypeReturn;
        }

        private string GetHardwareFriendlyNameByType(IHardwareDevice device)
        {
            string friendlyName = string.Empty;

            if (device != null)
            {
                switch (device.TypeOfHardware)
                {
                    case HardwareType.Memory:
                        friendlyName = Strings.Get(107135401);
                        break;
                    case HardwareType.LoadControl:
                    case HardwareType.Cpu:
                    case HardwareType.Unknown:
                        if (_cpuName != null && _cpuName != string.Empty)
                        {
                            friendlyName = string.Format(Strings.Get(107135446), _cpuName);
                        }
                        else
                        {
                            friendlyName = Strings.Get(107136438);
                        }
                        break;
                    case HardwareType.Ati:
                        friendlyName = GetAtiGpuName(device);
                        break;
                    case HardwareType.Nvidia:
                        friendlyName = GetNvidiaGpuName(device);
                        break;
                    case HardwareType.Battery:
                        friendlyName = GetBatteryName(device);
                        break;
                    case HardwareType.Ssd:
                        friendlyName = GetHarddriveName(device);
                        break;
                    default:
                        friendlyName = Strings.Get(107135412);
                        break;
                }
            }

            return friendlyName;
        }

        private int GetImageIndexBySensorType(SensorType sensorType)
        {
            int imgIndex = 0;

            switch (sensorType)
            {
                case SensorType.Voltage:
                case SensorType.CoreVoltage:
                    imgIndex = 1;
                    break;
                case SensorType.Clock:
                    imgIndex = 2;
                    break;
                case SensorType.Temperature:
                case SensorType.NvidiaGpuTemperature:
                    imgIndex = 3;
                    break;
                case SensorType.Load:
                    imgIndex = 4;
                    break;
                case SensorType.Fan:
                    imgIndex = 5;
                    break;
                case SensorType.Flow:
                    imgIndex = 6;
                    break;
                case SensorType.Power:
                    imgIndex = 7;
                    break;
                case SensorType.Data:
                    imgIndex = 8;
                    break;
                case SensorType.Energy:
                case SensorType.Smalldata:
                case SensorType.Level:
                case SensorType.GenericMemoryTiming:
                    imgIndex = 9;
                    break;
                case SensorType.Throttling:
                    imgIndex = 10;
                    break;
                case SensorType.Current:
                case SensorType.Frequency:
                case SensorType.SmallData:
                case SensorType.Control:
                    imgIndex = 10;
                    break;
                case SensorType.AtiUtilization:
                    imgIndex = 11;
                    break;
                case SensorType.SsdHealth:
                    imgIndex = 26;
                    break;
                case SensorType.Ratio:
                    imgIndex = 27;
                    break;
                case SensorType.SsdTemperature:
                    imgIndex = 28;
                    break;
                case SensorType.GenericMemoryLoad:
                case SensorType.GenericMemoryData:
                case SensorType.GenericProcessorInfo:
                case SensorType.GenericMemoryInfo:
                case SensorType.GenericMemoryClock:
                    imgIndex = 11;
                    break;
                case SensorType.GenericMemoryPowerState:
                    imgIndex = 29;
                    break;
                case SensorType.NvidiaGpuClockFrequency:
                    imgIndex = 31;
                    break;
                case SensorType.NvidiaGpuUtilization:
                    imgIndex = 32;
                    break;
                case SensorType.NvidiaGpuMemorySpace:
                    imgIndex = 33;
                    break;
                case SensorType.BatteryChargeLevel:
                    imgIndex = 34;
                    break;
                case SensorType.BatteryCycleCount:
                    imgIndex = 35;
                    break;
                case SensorType.BatteryEstimatedRunTime:
                    imgIndex = 37;
                    break;
                default:
                    imgIndex = 0;
                    break;
            }

            return imgIndex;
        }

        private string GetSensorFriendlyNameByType(SensorType sensorType)
        {
            string friendlyName = sensorType.ToString();

            switch (sensorType)
            {
                case SensorType.Voltage:
                    friendlyName = Strings.Get(107299452);
                    break;
                case SensorType.CoreVoltage:
                    friendlyName = Strings.Get(107135387);
                    break;
                case SensorType.Clock:
                    friendlyName = Strings.Get(107130206);
                    break;
                case SensorType.Temperature:
                case SensorType.NvidiaGpuTemperature:
                    friendlyName = Strings.Get(107135330);
                    break;
                case SensorType.Load:
                    friendlyName = Strings.Get(107135345);
                    break;
                case SensorType.Fan:
                    friendlyName = Strings.Get(107135296);
                    break;
                case SensorType.Flow:
                    friendlyName = Strings.Get(107131410);
                    break;
                case SensorType.Ratio:
                    friendlyName = Strings.Get(107102145);
                    break;
                case SensorType.Power:
                    friendlyName = Strings.Get(107135315);
                    break;
                case SensorType.Data:
                    friendlyName = Strings.Get(107135270);
                    break;
                case SensorType.Throttling:
                    friendlyName = Strings.Get(107101775);
                    break;
                case SensorType.Current:
                    friendlyName = Strings.Get(107101792);
                    break;
                case SensorType.Frequency:
                    friendlyName = Strings.Get(107101782);
                    break;
                case SensorType.SmallData:
                    friendlyName = Strings.Get(107101826);
                    break;
                case SensorType.Control:
                    friendlyName = Strings.Get(107101841);
                    break;
                case SensorType.Energy:
                    friendlyName = Strings.Get(107135245);
                    break;
                case SensorType.Smalldata:
                    friendlyName = Strings.Get(107101920);
                    break;
                case SensorType.Level:
                    friendlyName = Strings.Get(107101867);
                    break;
                case SensorType.AtiUtilization:
                    friendlyName = Strings.Get(107135401);
                    break;
                case SensorType.GenericMemoryLoad:
                    friendlyName = Strings.Get(107101753);
                    break;
                case SensorType.GenericMemoryData:
                    friendlyName = Strings.Get(107101700);
                    break;
                case SensorType.GenericProcessorInfo:
                    friendlyName = Strings.Get(107102194);
                    break;
                case SensorType.GenericMemoryInfo:
                    friendlyName = Strings.Get(107102191);
                    break;
                case SensorType.SsdHealth:
                    friendlyName = Strings.Get(107102160);
                    break;
                case SensorType.GenericMemoryClock:
                    friendlyName = Strings.Get(107350558);
                    break;
                case SensorType.GenericMemoryPowerState:
                    friendlyName = Strings.Get(107102115);
                    break;
                case SensorType.GenericMemoryTiming:
                    friendlyName = Strings.Get(107102094);
                    break;
                case SensorType.NvidiaGpuClockFrequency:
                    friendlyName = Strings.Get(107102057);
                    break;
                case SensorType.BatteryChargeLevel:
                    friendlyName = Strings.Get(107102068);
                    break;
                case SensorType.BatteryCycleCount:
                    friendlyName = Strings.Get(107102027);
                    break;
                case SensorType.BatteryEstimatedRunTime:
                    friendlyName = Strings.Get(107137099);
                    break;
                default:
                    friendlyName = sensorType.ToString();
                    break;
            }

            return friendlyName;
        }

        private string GetHarddriveName(IHardwareDevice hddDevice)
        {
            try
            {
                if (hddDevice != null && hddDevice.DeviceName != null)
                {
                    if (hddDevice.Parameters.Tag != null && hddDevice.Parameters.Tag != string.Empty)
                    {
                        if (hddDevice.Parameters.Index == 0)
                        {
                            return string.Format(Strings.Get(107102042), hddDevice.Parameters.Tag, hddDevice.DeviceName);
                        }
                        else
                        {
                            return string.Format(Strings.Get(107102013), hddDevice.Parameters.Index, hddDevice.Parameters.Tag, hddDevice.DeviceName);
                        }
                    }
                    else
                    {
                        if (hddDevice.Parameters.Index == 0)
                        {
                            return string.Format(Strings.Get(107101976), hddDevice.DeviceName);
                        }
                        else
                        {
                            return string.Format(Strings.Get(107101411), hddDevice.Parameters.Index, hddDevice.DeviceName);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return Strings.Get(107101382);
        }

        private string GetBatteryName(IHardwareDevice batteryDevice)
        {
            try
            {
                if (batteryDevice != null && batteryDevice.DeviceName != null)
                {
                    if (batteryDevice.Parameters.Tag != null && batteryDevice.Parameters.Tag != string.Empty)
                    {
                        if (batteryDevice.Parameters.Index == 0)
                        {
                            return string.Format(Strings.Get(107101357), batteryDevice.Parameters.Tag, batteryDevice.DeviceName);
                        }
                        else
                        {
                            return string.Format(Strings.Get(107101360), batteryDevice.Parameters.Index, batteryDevice.Parameters.Tag, batteryDevice.DeviceName);
                        }
                    }
                    else
                    {
                        if (batteryDevice.Parameters.Index == 0)
                        {
                            return string.Format(Strings.Get(107101295), batteryDevice.DeviceName);
                        }
                        else
                        {
                            return string.Format(Strings.Get(107101306), batteryDevice.Parameters.Index, batteryDevice.DeviceName);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return Strings.Get(107101249);
        }

        private string GetNvidiaGpuName(IHardwareDevice gpuDevice)
        {
            try
            {
                if (gpuDevice != null && gpuDevice.DeviceName != null)
                {
                    if (gpuDevice.Parameters.Index == 0)
                    {
                        return string.Format(Strings.Get(107101268), gpuDevice.DeviceName);
                    }
                    else
                    {
                        return string.Format(Strings.Get(107101223), gpuDevice.Parameters.Index, gpuDevice.DeviceName);
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return Strings.Get(107101234);
        }

        private string GetAtiGpuName(IHardwareDevice gpuDevice)
        {
            try
            {
                if (gpuDevice != null)
                {
                    if (gpuDevice.Parameters.Index == 0)
                    {
                        return string.Format(Strings.Get(107101268), gpuDevice.DeviceName);
                    }
                    else
                    {
                        return string.Format(Strings.Get(107101223), gpuDevice.Parameters.Index, gpuDevice.DeviceName);
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return Strings.Get(107101185);
        }

        private string GetDocumentExtensions(DocumentType document)
        {
            string extensions = string.Empty;

            switch (document)
            {
                case DocumentType.pdf:
                    extensions = Strings.Get(107142832);
                    break;
                case DocumentType.html:
                    extensions = Strings.Get(107142827);
                    break;
                case DocumentType.docx:
                    extensions = Strings.Get(107142841);
                    break;
                case DocumentType.xls:
                    extensions = Strings.Get(107142814);
                    break;
                case DocumentType.xlsx:
                    extensions = Strings.Get(107142805);
                    break;
                case DocumentType.csv:
                    extensions = Strings.Get(107142818);
                    break;
                case DocumentType.rtf:
                    extensions = Strings.Get(107142791);
                    break;
                default:
                    extensions = string.Empty;
                    break;
            }

            return extensions;
        }

        private string GetDocumentFileName(DocumentType document)
        {
            string fileName = string.Empty;

            switch (document)
            {
                case DocumentType.pdf:
                    fileName = Strings.Get(107142749);
                    break;
                case DocumentType.html:
                    fileName = Strings.Get(107142764);
                    break;
                case DocumentType.docx:
                    fileName = Strings.Get(107142734);
                    break;
                case DocumentType.xls:
                    fileName = Strings.Get(107142691);
                    break;
                case DocumentType.xlsx:
                    fileName = Strings.Get(107142706);
                    break;
                case DocumentType.csv:
                    fileName = Strings.Get(107142779);
                    break;
                case DocumentType.rtf:
                    fileName = Strings.Get(107142736);
                    break;
                default:
                    fileName = string.Empty;
                    break;
            }

            return fileName;
        }

        private void GenerateSensorReportForDocument(DocumentType document)
        {
            try
            {
                string extensions = GetDocumentExtensions(document);
                string fileName = GetDocumentFileName(document);
                string outputFile = string.Format(Strings.Get(107101204), DateTime.Now.ToString(Strings.Get(107392139)), extensions);

                using (XtraSaveFileDialog saveFileDialog = new XtraSaveFileDialog())
                {
                    saveFileDialog.Title = Strings.Get(107145408);
                    saveFileDialog.InitialDirectory = Path.GetDirectoryName(outputFile);
                    saveFileDialog.FileName = outputFile;
                    saveFileDialog.Filter = string.Format(Strings.Get(107143470), fileName, extensions, extensions);

                    saveFileDialog.OverwritePrompt = true;
                    saveFileDialog.StartPosition = FormStartPosition.CenterParent;

                    DialogResult result = saveFileDialog.ShowDialog();

                    if (result == DialogResult.OK)
                    {
                        bool isLicenseValid = MelneZo.QuickCPU.Service.LicenseGuard.IsLicenseValid();

                        if (isLicenseValid)
                        {
                            if (treeListSensors != null)
                            {
                                outputFile = saveFileDialog.FileName;

                                if (document == DocumentType.pdf)
                                {
                                    ExportTo(DocumentType.pdf, outputFile);
                                }
                                else if (document == DocumentType.csv)
                                {
                                    ExportTo(DocumentType.csv, outputFile);
                                }
                                else if (document == DocumentType.docx)
                                {
                                    ExportTo(DocumentType.docx, outputFile);
                                }
                                else if (document == DocumentType.html)
                                {
                                    ExportTo(DocumentType.html, outputFile);
                                }
                                else if (document == DocumentType.rtf)
                                {
                                    ExportTo(DocumentType.rtf, outputFile);
                                }
                                else if (document == DocumentType.xls)
                                {
                                    ExportTo(DocumentType.xls, outputFile);
                                }
                                else if (document == DocumentType.xlsx)
                                {
                                    ExportTo(DocumentType.xlsx, outputFile);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error(string.Format(Strings.Get(107101639), document.ToString()), exception);
            }
        }

        public void ExportTo(DocumentType documentType, string fileName)
        {
            try
            {
                bool isLicenseValid = MelneZo.QuickCPU.Service.LicenseGuard.IsLicenseValid();

                if (!isLicenseValid)
                {
                    return;
                }

                switch (documentType)
                {
                    case DocumentType.pdf:
                        treeListSensors.OptionsPrint.ShowPrintExportProgress = true;
                        treeListSensors.ExportToPdf(fileName);
                        break;
                    case DocumentType.html:
                        treeListSensors.OptionsPrint.ShowPrintExportProgress = true;
                        treeListSensors.ExportToHtml(fileName);
                        break;
                    case DocumentType.docx:
                        treeListSensors.OptionsPrint.ShowPrintExportProgress = true;
                        treeListSensors.ExportToDocx(fileName);
                        break;
                    case DocumentType.xls:
                        treeListSensors.OptionsPrint.ShowPrintExportProgress = true;
                        treeListSensors.ExportToXls(fileName);
                        break;
                    case DocumentType.xlsx:
                        treeListSensors.OptionsPrint.ShowPrintExportProgress = true;
                        treeListSensors.ExportToXlsx(fileName);
                        break;
                    case DocumentType.csv:
                        treeListSensors.OptionsPrint.ShowPrintExportProgress = true;
                        treeListSensors.ExportToCsv(fileName);
                        break;
                    case DocumentType.rtf:
                        treeListSensors.OptionsPrint.ShowPrintExportProgress = true;
                        treeListSensors.ExportToRtf(fileName);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exception)
            {
                _logger.Error(string.Format(Strings.Get(107101618), documentType.ToString()), exception);
                ShowException(exception, string.Format(Strings.Get(107101618), documentType.ToString()));
            }
        }

        public void ExportPrintOptionExpandAllDetails(bool expandAllDetails)
        {
        }

        public void ExpandAllNodes(bool forceInitialize = false)
        {
            if (forceInitialize)
            {
                treeListSensors.ForceInitialize();
            }

            treeListSensors.ExpandAll();
        }

        internal void SaveControlLayoutToFile()
        {
            SaveBarLayoutToXml();
        }

        private void InitializeDefaultControlLayout()
        {
            InitializeDefaultBarLayout();
        }

        private void RestoreControlLayoutFromFile()
        {
            RestoreBarLayoutFromXml();
        }

        internal void RestoreDefaultControlLayout()
        {
            RestoreDefaultBarLayout();
        }

        internal void InitializeDefaultBarLayout()
        {
            try
            {
                InitializeToolBarLicensedContent();

                barManager.SaveLayoutToStream(_defaultBarLayoutStream);
                _defaultBarLayoutStream.Seek(0, SeekOrigin.Begin);
            }
            catch (Exception exception)
            {
                _logger.Error(Strings.Get(107101541), exception);
            }
        }

        internal void RestoreDefaultBarLayout()
        {
            try
            {
                if (_defaultBarLayoutStream != null)
                {
                    _ = _defaultBarLayoutStream.Seek(0, SeekOrigin.Begin);
                    barManager.RestoreLayoutFromStream(_defaultBarLayoutStream);
                }

                if (toolBar != null)
                {
                    toolBar.Reset();
                }

                barManager.ResetUsageData();

                InitializeToolBarLicensedContent();
            }
            catch (Exception exception)
            {
                _logger.Error(Strings.Get(107101488), exception);
            }
        }

        internal void BarLayoutUpgrade(string oldLayoutVersion)
        {
            try
            {
                if (barManager != null && barManager.OptionsLayout != null)
                {
                    RestoreDefaultBarLayout();

                    if (toolBar != null)
                    {
                        toolBar.Reset();
                    }

                    InitializeToolBarLicensedContent();
                }
            }
            catch (Exception exception)
            {
                _logger.Error(Strings.Get(107100875), exception);
            }
        }

        internal void SaveBarLayoutToXml()
        {
            try
            {
                if (_ctrlConstructorExecSuccess)
                {
                    if (_resourceManagementService.DirectoryExists(ApplicationPath.PathToBarLayoutFolderForMonitorCtrl, true))
                    {
                        barManager.SaveLayoutToXml(ApplicationPath.PathToBarLayoutFileForMonitorCtrl);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Information(string.Format(Strings.Get(107100850), ex.Message));
            }
        }

        internal void RestoreBarLayoutFromXml()
        {
            try
            {
                string barLayoutXml = ApplicationPath.PathToBarLayoutFileForMonitorCtrl;

                if (File.Exists(barLayoutXml))
                {
                    barManager.RestoreLayoutFromXml(barLayoutXml);
                    InitializeDockPanelToolBarItems();
                }
            }
            catch (Exception ex)
            {
                _logger.Information(string.Format(Strings.Get(107100789), ex.Message));
            }
        }

        private void InitializeDockPanelToolBarItems()
        {
            InitializeToolBarLicensedContent();
        }
        #endregion

        #region Events

        private void UcSensorTreeAll_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeTemperatureUnitsFromApplicationSettings();
                InitializePlatform();
                InitializeGpuHardware();
                InitializeHarddriveHardware();
                InitializeBatteryHardware();
                InitializeData();
                InitializeSensors();
                InitializeTreeListSensorCollection();
                InitializeFormattingTypeForControls();

                barManager.ForceInitialize();

                InitializeDefaultControlLayout();
                RestoreControlLayoutFromFile();

                _isControlLoaded = true;
                InvalidateSensors();
                ExpandAllNodes(false);
            }
            catch (Exception exception)
            {
                _logger.Error(Strings.Get(107100720), exception);
                ShowException(exception, Strings.Get(107100720));
            }
        }

        private void InitializeToolBarLicensedContent()
        {
            try
            {
                bool isLicenseValid = AppLicenseService.IsLicenseAvailable;

                if (!isLicenseValid)
                {
                    bbiExportToDoc.Enabled = false;
                    bbiExportToXls.Enabled = false;
                    bbiExportToHtml.Enabled = false;
                    bbiExportToPdf.Enabled = false;
                    bbiExportToRtf.Enabled = false;
                    bbiExportToCsv.Enabled = false;
                }
                else
                {
                    bbiExportToDoc.Enabled = true;
                    bbiExportToXls.Enabled = true;
                    bbiExportToHtml.Enabled = true;
                    bbiExportToPdf.Enabled = true;
                    bbiExportToRtf.Enabled = true;
                    bbiExportToCsv.Enabled = true;
                }
            }
            catch (Exception exception)
            {
                _logger.Error(Strings.Get(107101179), exception);
            }
        }

        private void treeListSensors_AfterCheckNode(object sender, NodeEventArgs e)
        {
            object objectData = ((TreeList)sender).GetDataRecordByNode(e.Node);     

            if (objectData != null)
            {
                if (objectData.GetType() == typeof(TreeListNodeSensor))
                {
                }
            }
        }

        private void InitializeTemperatureUnitsFromApplicationSettings()
        {
            if (_appSettingManager.TemperatureUnitFahrenheit)
            {
                SetTemperatureUnits(TemperatureUnitType.Fahrenheit);
            }
            else
            {
                SetTemperatureUnits(TemperatureUnitType.Celsius);
            }
        }

        internal void SetTemperatureUnits(TemperatureUnitType temperatureUnitType)
        {
            if (temperatureUnitType == TemperatureUnitType.Celsius)
            {
                _sensorFormattingType = SensorValueFormattingType.Celsius;
            }
            else
            {
                _sensorFormattingType = SensorValueFormattingType.Fahrenheit;
            }
        }

        private void bbiExportToPdf_ItemClick(object sender, ItemClickEventArgs e)
        {
            GenerateSensorReportForDocument(DocumentType.pdf);
        }

        private void bbiExportToCsv_ItemClick(object sender, ItemClickEventArgs e)
        {
            GenerateSensorReportForDocument(DocumentType.csv);
        }

        private void bbiExportToHtml_ItemClick(object sender, ItemClickEventArgs e)
        {
            GenerateSensorReportForDocument(DocumentType.html);
        }

        private void bbiExportToDoc_ItemClick(object sender, ItemClickEventArgs e)
        {
            GenerateSensorReportForDocument(DocumentType.docx);
        }

        private void bbiExportToXls_ItemClick(object sender, ItemClickEventArgs e)
        {
            GenerateSensorReportForDocument(DocumentType.xlsx);
        }

        private void bbiExportToRtf_ItemClick(object sender, ItemClickEventArgs e)
        {
            GenerateSensorReportForDocument(DocumentType.rtf);
        }

        private void barBtnResetToolBarLayout_ItemClick(object sender, ItemClickEventArgs e)
        {
            RestoreDefaultBarLayout();
        }
        #endregion
    }
}
