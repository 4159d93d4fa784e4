/*
 * Builds and refreshes a tree of live CPU sensor readings in a DevExpress TreeList. The tree is
 * bound to a flat BindingList of rows, and each row's ParentId gives its place in the hierarchy.
 * The host calls InitializeCpu before the control loads, or the tree ends up holding only the root
 * node. On Load, the control first gathers the machine, CPU and system names. It then adds a root
 * row, one CPU hardware row, one group row per sensor type and one row per sensor, binds the list
 * and expands the tree. After that, InvalidateSensors copies freshly formatted values into the
 * same row objects through _sensorDataLookup, holding the lock it shares with
 * ResetSensorMinMaxData.
 */
using DevExpress.Utils.Extensions;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using MelneZo.QuickCPU.Controls.Sensor;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Properties;
using MelneZo.QuickCPU.Resources;
using MelneZo.QuickCPU.Service;
using MelneZo.QuickCPU.Service.Factory;
using Melnezo.Quickcpu.Infrastructure.Logging;
using Processor.Management;
using Processor.Management.Cpu;
using Processor.Management.Cpu.Service;
using Processor.Management.Cpu.Service.Message;
using Processor.Management.Model;
using Processor.Management.Model.Sensors;
using Processor.Management.SystemResources.Bios.Service;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace MelneZo.QuickCPU.Controls.Sensor {    
    internal partial class UcSensorTreeList : DevExpress.XtraEditors.XtraUserControl    {
        // services
        private AppSettingsManager _appSettingManager;
        /// <summary>
        /// Created in the constructor and used by every catch block in the control, so all of those
        /// handlers rely on InitializeServices having run.
        /// </summary>
        private ILogger _logger;

        // lookups
        private List<SensorDescription> _lstDisabledSensors = new List<SensorDescription>();
        /// <summary>
        /// Maps a sensor identifier to the same row object that sits in _sensorDataSource, so
        /// writing through this lookup changes the bound row. Only leaf sensor rows are stored
        /// here; root, hardware and group rows are not, so refreshes never touch them.
        /// </summary>
        private Dictionary<DeviceId, TreeListNodeSensor> _sensorDataLookup = new Dictionary<DeviceId, TreeListNodeSensor>();
        /// <summary>
        /// Flat list bound to the TreeList; the designer sets ParentFieldName to ParentId, so
        /// nesting comes only from each row's parent ID and not from the order of the list.
        /// </summary>
        private BindingList<TreeListNodeSensor> _sensorDataSource = new BindingList<TreeListNodeSensor>();

        // properties
        private CpuBase _cpu;
        private SmBiosService _smbiosService;
        private CpuPlatformService _cpuPlatformService;

        /// <summary>
        /// Row ID counter. NextTreeListItemId pre-increments, so the first ID issued is 1, and
        /// CurrentTreeListItemId returns the last ID issued. Example: the root gets 1, the CPU node
        /// gets 2 and the first sensor-type group gets 3.
        /// </summary>
        private int _treeListItemId;
        private int NextTreeListItemId => ++_treeListItemId;
        private int CurrentTreeListItemId => _treeListItemId;
        /// <summary>
        /// Index into the designer's image collection, used for the root row's icon.
        /// </summary>
        private readonly int _rootNodeImageIndex = 38;
        /// <summary>
        /// Filled by InitializeMachineData; _cpuName feeds the CPU hardware row's label and
        /// _machineName the root row's label.
        /// </summary>
        private string _cpuName;
        private string _systemName;
        private string _productName;
        private string _machineName;
        /// <summary>
        /// Left at the enum default until SetTemperatureUnits is called; passed to every formatting
        /// call on the sensors.
        /// </summary>
        private SensorValueFormattingType _sensorFormattingType;
        /// <summary>
        /// Serializes the copying of formatted values in InvalidateSensors with the min/max/average
        /// reset, so the two never interleave on the same sensors.
        /// </summary>
        private object _lockQuerySensors = new object();
        /// <summary>
        /// Stays -1 until InitializeTreeListRootNode assigns the root its ID; the CPU node uses it
        /// as its parent.
        /// </summary>
        private int _rootNodeId = -1;        

        /// <summary>
        /// Sets up only the designer controls and the services; no rows exist until the Load event
        /// runs.
        /// </summary>
        public UcSensorTreeList() {
            InitializeComponent();
            InitializeServices();
        }

        /// <summary>
        /// Replaces both collections with empty ones. They must be replaced together, because
        /// lookup entries are the very rows in the list. treeListSensors.DataSource keeps the
        /// previous list until it is assigned again.
        /// </summary>
        private void InitializeDataOnStart() {
            _sensorDataSource = new BindingList<TreeListNodeSensor>();
            _sensorDataLookup = new Dictionary<DeviceId, TreeListNodeSensor>();
        }

        /// <summary>
        /// Each service is created fresh per control instance; the SMBIOS service is read later by
        /// InitializeMachineData.
        /// </summary>
        private void InitializeServices() {
            _logger = new Logger();            
            _appSettingManager = new AppSettingsManager();            
            _smbiosService = new SmBiosService();                    
            _cpuPlatformService = new CpuPlatformService();            
        }

        /// <summary>
        /// Only stores the CPU. The tree is built from it in the Load handler, so a CPU set after
        /// Load is not shown until the tree is rebuilt.
        /// </summary>
        internal void InitializeCpu(CpuBase cpu) {
            this._cpu = cpu;            
        }

        /// <summary>
        /// Shows a modal error dialog owned by this control and centred on it. If the dialog itself
        /// fails, the failure is logged and not rethrown, so callers that are already inside catch
        /// blocks do not throw a second time.
        /// </summary>
        private void ShowException (Exception exception, string customError) {
            try {
                var fErrorReport = new FormErrorReport(ApplicationGlobals.ApplicationID, exception, customError) { StartPosition = FormStartPosition.CenterParent };
                fErrorReport.ShowDialog(this);
            } catch (Exception exitUiException) {                
                _logger.Error (Strings.Ui_SensorTree_Debug_Log_Debug_ExitDialogShowExceptionString, exitUiException);
            }
        }

        /// <summary>
        /// Writes only when both services exist and the verbose logging setting is on. Any
        /// exception here is swallowed, so logging can never break the caller.
        /// </summary>
        private void VerboseLog(string message) {
            try {
                if (_logger != null && _appSettingManager != null && _appSettingManager.VerboseLoggingEnabled) {
                    _logger.Information(string.Format(Resources.Strings.UI_SensorTree_Verbose_Log_DebugInfo_String, message));
                }                
            } catch (Exception vlogEx) {
                // don't handle verbose exceptions
            }
            
        }

        /// <summary>
        /// Only redraws and expands the tree; it does not rebuild rows or clear min/max data.
        /// </summary>
        public void ResetAll ()
        {
            this.treeListSensors.Refresh();
            this.treeListSensors.ExpandAll();
        }

        /// <summary>
        /// Collects the labels used by the root and CPU rows, each with a fallback. The machine
        /// name falls back to a default label when the formatted text is null or empty. The CPU
        /// name comes from the shared CPUID response only when that query succeeded and returned a
        /// non-empty name. The system name is set only when SMBIOS reports a product name, with the
        /// manufacturer left empty if it is missing.
        /// </summary>
        private void InitializeMachineData () {
            try {                
                _machineName = string.Format(SR.Ui_SensorTree_Machine_Node_String, Environment.MachineName);

                if (_machineName == null || _machineName == string.Empty) {
                    _machineName = SR.Ui_SensorTree_Machine_Node_DefaultValue_String;
                }

                QueryCPUIDResponse cpuIdResponse = CpuDataFactory.CpuIdResponseInst;

                // The response must both succeed and carry a non-empty name; a successful query
                // with an empty name still gets the default label.
                if (cpuIdResponse.Success
                    && cpuIdResponse.PlatformData.Name != null
                    && cpuIdResponse.PlatformData.Name != string.Empty) {
                    _cpuName = cpuIdResponse.PlatformData.Name;
                } else {
                    _cpuName = SR.Ui_SensorTree_CPU_Default_Label_String;
                }

                // Get System name.                
                if (_smbiosService != null && _smbiosService.System != null &&
                    _smbiosService.System.ProductName != null && _smbiosService.System.ProductName != string.Empty) {
                    var sysProductName = _smbiosService.System.ProductName;
                    var sysManufacturerName = string.Empty;

                    if (_smbiosService.System.ManufacturerName != null &&
                        _smbiosService.System.ManufacturerName != string.Empty) {
                        sysManufacturerName = _smbiosService.System.ManufacturerName;
                    }

                    _productName = sysProductName;
                    // Example: manufacturer "X" and product "Y" are passed to the format string in
                    // that order; without a manufacturer the first argument is an empty string.
                    _systemName = string.Format(SR.Ui_SensorTree_Machine_Group_Node_String, sysManufacturerName, sysProductName);                    
                }
            }
            catch (Exception exception) {                
                // On any failure, only the machine name is reset to its default; the CPU and
                // system names keep whatever was assigned before the exception.
                VerboseLog(Strings.UI_SensorTree_Verbose_Logging_Query_Exception);

                // swallow exceptions and continue
                _machineName = Resources.Strings.Ui_SensorTree_Machine_Node_DefaultValue_String;
            }
        }

        /// <summary>
        /// Clears the running min, max and average on every CPU sensor under the same lock that
        /// InvalidateSensors uses. The displayed values change only when the next refresh copies
        /// them in. Failures are logged and not rethrown.
        /// </summary>
        public void ResetSensorMinMaxData () {
            lock(_lockQuerySensors) {
                try {
                    if (_cpu != null && _cpu.Sensors != null && _cpu.Sensors.Count > 0) {
                        _cpu.Sensors.ForEach(s => { s.ResetMinMaxAvg(); });
                    }
                } catch (Exception resetDataException) {                    
                    // log exception
                    _logger.Error(Strings.UI_SensorTree_Debug_Log_Error_MinMaxAvgDataReset, resetDataException);                
                }
            }
        }

        /// <summary>
        /// Adds a group row for one sensor type under the given hardware row and returns the new
        /// row's ID, which the caller records as that type's parent. It throws ArgumentException
        /// for a null sensor or a negative parent ID. The row is not added to _sensorDataLookup, so
        /// it shows a label only and never receives values.
        /// </summary>
        private int AddTreeListNodeForSensor (ISensor sensor, HardwareType hardwareType,  int hardwareId) {            
            if (sensor == null || hardwareId < 0) {
                throw new ArgumentException(String.Format(Strings.UI_SensorTree_Exception_Device_FormattedString, hardwareId));
            }                        

            var imageIndex = GetImageIndexBySensorType(sensor.SensorType);

            _sensorDataSource.Add(new TreeListNodeSensor(NextTreeListItemId, hardwareId, hardwareType, 
                 sensor.SensorType, GetSensorFriendlyNameByType(sensor.SensorType), imageIndex));

            return CurrentTreeListItemId;
        }

        /// <summary>
        /// Decides whether a system-wide sensor row should become the parent for the sensors of its
        /// type that follow it. That happens only when the sensor has the System flag, its type is
        /// one of those listed, and at least one sensor of the same type carries the
        /// LogicalProcessor, Efficient or Performance flag. Request_Duty_Cycle qualifies only on
        /// CPU hardware.
        /// </summary>
        private bool ProceedWithCtrlTreeNodeParentIndexUpdateFor (ISensor sensor, List<ISensor> cpuSensors) {            
            if (sensor != null && cpuSensors != null && sensor.SensorGranularity.HasFlag(SensorAttributeType.System)) {
                if ((sensor.SensorType == SensorType.Clock) || 
                    (sensor.SensorType == SensorType.Frequency) || 
                    (sensor.SensorType == SensorType.Frequency_PLL) || 
                    (sensor.SensorType == SensorType.Ratio) ||
                    (sensor.SensorType == SensorType.Ratio_PLL) ||
                    (sensor.SensorType == SensorType.Request_Duty_Cycle && sensor.Hardware.TypeOfHardware == HardwareType.CPU) ||
                     (sensor.SensorType == SensorType.Load)) {

                    // find how many core specific sensors exist of similar type                
                    var sensorCoreSpecificList = cpuSensors.Where(s => s.SensorType == sensor.SensorType
                            && (s.SensorGranularity.HasFlag(SensorAttributeType.LogicalProcessor) ||
                            s.SensorGranularity.HasFlag(SensorAttributeType.Efficient) ||
                            s.SensorGranularity.HasFlag(SensorAttributeType.Performance))).ToList();


                    if (sensorCoreSpecificList != null && sensorCoreSpecificList.Count > 0) {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// For hybrid AMD CPUs, moves the per-logical-processor rows of one sensor type under
        /// either the Performance row or the Efficient row. It runs only after all rows exist, and
        /// it overrides the parent IDs set while the rows were built. Any exception, including
        /// SingleOrDefault finding more than one Performance or Efficient row, is logged, and the
        /// hierarchy is left as it was.
        /// </summary>
        private void AssignTreeNodeHierarchyForHybridCpuCoresFor (SensorType sensorType) {
            try {
                if (_cpu != null && _cpu.Sensors != null && _cpu.Vendor == CpuVendor.AuthenticAMD
                    && _cpu.IsHybridCoreArchitectureSupported && _sensorDataLookup.Count > 0) {

                    var lstSensDataLookup = _sensorDataLookup.Where(dl => dl.Value.HardwareType == HardwareType.CPU && dl.Value.SensorType == sensorType).ToList();
                    
                    if (lstSensDataLookup != null && lstSensDataLookup.Count > 0) {
                        // Find parent node(s)
                        var parentPerfNode = lstSensDataLookup.Where(kvp => kvp.Value.SensorGranularityType.HasFlag(SensorAttributeType.Performance)).SingleOrDefault();
                        var parentEfficientNode = lstSensDataLookup.Where(kvp => kvp.Value.SensorGranularityType.HasFlag(SensorAttributeType.Efficient)).SingleOrDefault();

                        // Find child nodes
                        var childNodeLp = lstSensDataLookup.Where(kvp => kvp.Value.SensorGranularityType.HasFlag(SensorAttributeType.LogicalProcessor)).ToList();

                        // Both a Performance row and an Efficient row are needed as parents; with
                        // only one of them there is nowhere to place the other kind of core.
                        if (parentPerfNode.Equals(default(KeyValuePair<DeviceId, TreeListNodeSensor>)) ||
                            parentEfficientNode.Equals(default(KeyValuePair<DeviceId, TreeListNodeSensor>))) {
                            // Not a true hybrid architecture, ignore
                            return;
                        }

                        // A single logical-processor row is left where it is; splitting applies
                        // only when there are two or more.
                        if (childNodeLp != null && childNodeLp.Count > 1) {

                            int coreIndex = 0;
                            // Rows are split by their position in Index order, compared with
                            // NumberOfPerformanceCores. Example: with 2 performance cores and rows
                            // at indexes 0 to 5, rows 0 and 1 go under Performance and rows 2 to 5
                            // go under Efficient.
                            childNodeLp = childNodeLp.OrderBy(kvp => kvp.Value.Index).ToList();

                            foreach (var childNode in childNodeLp) {
                                if (coreIndex < _cpu.NumberOfPerformanceCores) {
                                    childNode.Value.SetParentId(parentPerfNode.Value.ID);
                                } else {
                                    childNode.Value.SetParentId(parentEfficientNode.Value.ID);
                                }

                                coreIndex++;
                            }

                        }
                    }
                }
            } catch (Exception ex) {                
                _logger.Error(string.Format(Strings.UI_SensorTree_Debug_Log_Error_HybridArchProf_FormattedString, sensorType.ToString()), ex);
            }
        }


        /// <summary>
        /// The order matters. The root must exist first so that the CPU node has a parent ID, all
        /// rows are added before the list is bound, and expanding only works once the tree has
        /// nodes. Failures are logged and shown to the user, not rethrown.
        /// </summary>
        private void InitializeTreeListSensorCollection ()
        {
            try
            {
                this.InitializeTreeListRootNode();
                this.InitializeCpuSensors();

                this.treeListSensors.DataSource = this._sensorDataSource;

                this.ExpandAllNodes(false);                
            }
            catch (Exception uiLoadEx)
            {                
                _logger.Error(Strings.Ui_SensorTree_Debug_Log_Error_LoadDialogInitException, uiLoadEx);
                ShowException(uiLoadEx, SR.Ui_SensorTree_Debug_Log_Error_LoadDialogInitException);
            }
        }

        /// <summary>
        /// Walks from the first top-level node, which is the root, into each hardware node, and
        /// applies the check-box style recursively to every group node and its descendants. It does
        /// nothing when the tree has no nodes or the root has no children, for example before Load.
        /// </summary>
        public void SetCheckControlStateForSensorTree (bool isEnabled) {
            if (this.treeListSensors != null && this.treeListSensors.Nodes != null && 
                this.treeListSensors.Nodes.Count > 0 && this.treeListSensors.Nodes[0].Nodes != null && 
                this.treeListSensors.Nodes[0].Nodes.Count > 0) {

                foreach (TreeListNode hardwareNode in this.treeListSensors.Nodes[0].Nodes) {
                    if (hardwareNode.Nodes != null && hardwareNode.Nodes.Count > 0) {
                        hardwareNode.Nodes.ForEach(n => { this.SetCheckControlStateForSensorNode(n, isEnabled); });
                        this.treeListSensors.Invalidate();
                        this.treeListSensors.Refresh();
                    }
                }                
            }
        }

        /// <summary>
        /// ChildrenCheckBoxStyle sets how the children of this node show check boxes: Check shows
        /// them, and Default returns to the tree's own setting. The recursion goes as deep as the
        /// tree does.
        /// </summary>
        private void SetCheckControlStateForSensorNode (TreeListNode node, bool isEnabled) {
            if (node != null) {

                if (isEnabled) {
                    node.ChildrenCheckBoxStyle = DevExpress.XtraTreeList.NodeCheckBoxStyle.Check;
                } else {
                    node.ChildrenCheckBoxStyle = DevExpress.XtraTreeList.NodeCheckBoxStyle.Default;
                }

                if (node.Nodes != null && node.Nodes.Count > 0) {
                    foreach (TreeListNode cNode in node.Nodes) {
                        SetCheckControlStateForSensorNode(cNode, isEnabled);
                    }
                }
            }
        }

        /// <summary>
        /// A parent ID of -1 matches no row, so the root is the only top-level node; its hardware
        /// and sensor types are Unknown.
        /// </summary>
        private void InitializeTreeListRootNode ()
        {
            this._rootNodeId = NextTreeListItemId;
            _sensorDataSource.Add(new TreeListNodeSensor(_rootNodeId, -1, HardwareType.Unknown, SensorType.Unknown, _machineName, _rootNodeImageIndex));               
        }

        /// <summary>
        /// Builds the CPU part of the tree: one hardware row under the root, one group row per
        /// sensor type, and one leaf row per sensor. Only sensors whose data type is ValueType are
        /// included. Sorting by type and then by Index keeps sensors of the same type together, so
        /// the System sensor re-parenting below applies to the same-type sensors that follow it.
        /// </summary>
        private void InitializeCpuSensors ()
        {
            if (this._cpu != null && this._cpu.Sensors != null)
            {
                var cpuSensors = this._cpu.Sensors.Where(s => s.TypeOfSensorData() == SensorDataType.ValueType).OrderBy(s => s.SensorType).ThenBy(s => s.Index).ToList();

                // Add CPU hardware node
                var cpuNodeId = NextTreeListItemId;
                var cpuImgIndex = GetImageIndexByHardwareTypeName(this._cpu.TypeOfHardware);               
                _sensorDataSource.Add(new TreeListNodeSensor(cpuNodeId, _rootNodeId, this._cpu.TypeOfHardware, 
                    SensorType.Unknown, GetHardwareFriendlyNameByType(this._cpu), cpuImgIndex));                

                // Holds the current parent row ID for each sensor type. It starts as the group
                // row's ID and can be replaced by a system sensor's own row ID.
                var sensorTypeIdLookup = new Dictionary<SensorType, int>();

                // create sensor nodes
                foreach (var sensor in cpuSensors)
                {
                    if (!sensorTypeIdLookup.ContainsKey(sensor.SensorType)) {
                        sensorTypeIdLookup[sensor.SensorType] = AddTreeListNodeForSensor(sensor, this._cpu.TypeOfHardware, cpuNodeId);
                    }

                    // A second sensor with an identifier already seen is skipped, so the first one
                    // wins. Sensors whose name and type match an entry in _lstDisabledSensors get
                    // no row and are never refreshed.
                    if (!_sensorDataLookup.ContainsKey(sensor.Identifier))
                    {
                        var disabledSensor = _lstDisabledSensors.Where(s => s.SensorName == sensor.Name && s.SensorType == sensor.SensorType).SingleOrDefault();

                        if (disabledSensor == null) {
                            // The row takes its parent from sensorTypeIdLookup, so it lands under
                            // either the type's group row or the latest qualifying system sensor
                            // row of that type.
                            _sensorDataLookup.Add(sensor.Identifier, new TreeListNodeSensor(NextTreeListItemId, sensorTypeIdLookup[sensor.SensorType],
                                this._cpu.TypeOfHardware, sensor.SensorType, sensor.SensorGranularity, sensor.Identifier, sensor.Name, sensor.Index,
                                sensor.Value, sensor.Min, sensor.Max, sensor.Average, sensor.ValueFormatted(this._sensorFormattingType),
                                sensor.MinFormatted(this._sensorFormattingType), sensor.MaxFormatted(this._sensorFormattingType)));

                            _sensorDataSource.Add(_sensorDataLookup[sensor.Identifier]);

                            if (this.ProceedWithCtrlTreeNodeParentIndexUpdateFor(sensor, cpuSensors)) {

                                if (sensorTypeIdLookup.ContainsKey(sensor.SensorType)) {
                                    // CurrentTreeListItemId is the ID just given to this sensor's
                                    // row, because NextTreeListItemId was read while that row was
                                    // being constructed.
                                    sensorTypeIdLookup[sensor.SensorType] = this.CurrentTreeListItemId;
                                }
                            }
                        }

                        
                    }
                }

                // Create hierarchy
                if (this._cpu.Vendor == CpuVendor.AuthenticAMD && this._cpu.IsHybridCoreArchitectureSupported) {
                    AssignTreeNodeHierarchyForHybridCpuCoresFor(SensorType.Clock);
                    AssignTreeNodeHierarchyForHybridCpuCoresFor(SensorType.Frequency);
                    AssignTreeNodeHierarchyForHybridCpuCoresFor(SensorType.Frequency_PLL);
                    AssignTreeNodeHierarchyForHybridCpuCoresFor(SensorType.Ratio);
                    AssignTreeNodeHierarchyForHybridCpuCoresFor(SensorType.Ratio_PLL);
                    AssignTreeNodeHierarchyForHybridCpuCoresFor(SensorType.Request_Duty_Cycle);
                }
            }  
        }

        /// <summary>
        /// Copies current, min, max and average text from each ValueType sensor into its existing
        /// row. Sensors that have no row, such as disabled ones or duplicates, are skipped. No rows
        /// are added or removed here.
        /// </summary>
        internal void InvalidateSensors ()
        {            
            if (this._cpu != null && this._cpu.Sensors != null) {
                var sensors = this._cpu.Sensors.Where(s => s.TypeOfSensorData() == SensorDataType.ValueType).ToList();

                if (sensors != null)
                {
                    lock(_lockQuerySensors) { 
                        sensors.ForEach(s =>
                        {
                            if (this._sensorDataLookup.ContainsKey(s.Identifier))
                            {
                                this._sensorDataLookup[s.Identifier].ValueFormatted = s.ValueFormatted(this._sensorFormattingType);
                                this._sensorDataLookup[s.Identifier].MinFormatted = s.MinFormatted(this._sensorFormattingType);
                                this._sensorDataLookup[s.Identifier].MaxFormatted = s.MaxFormatted(this._sensorFormattingType);
                                this._sensorDataLookup[s.Identifier].AverageFormatted = s.AverageFormatted(this._sensorFormattingType);
                            }
                        });
                    }
                }
            }            
        }

        /// <summary>
        /// Maps a hardware type to an image index in the designer's collection: CPU to 22, GPU to
        /// 23, Motherboard to 12 and any other type to 0.
        /// </summary>
        private int GetImageIndexByHardwareTypeName (HardwareType hardwareType)
        {
            int imageIndex;

            switch (hardwareType) {
                case HardwareType.GPU:
                    imageIndex = 23;
                    break;
                case HardwareType.CPU:
                    imageIndex = 22;
                    break;
                case HardwareType.Motherboard:
                    imageIndex = 12;
                    break;

                default:
                    imageIndex = 0;
                    break;

            }

            return imageIndex;
        }

        /// <summary>
        /// Rounds a value in the range 100 to 399 down to its hundred, then returns that enum
        /// member if it is defined, otherwise Unknown. Example: 257 becomes 200. Values outside
        /// that range become 0, which is returned only if HardwareType defines 0.
        /// </summary>
        private HardwareType GetHardwareTypeFromInteger(int hardwareTypeVal) {
            var htype = HardwareType.Unknown;
            var typeVal = 0;

            try {
                                
                if (hardwareTypeVal >= 100 && hardwareTypeVal < 200) {
                    typeVal = 100;
                } else if (hardwareTypeVal >= 200 && hardwareTypeVal < 300) {
                    typeVal = 200;
                } else if (hardwareTypeVal >= 300 && hardwareTypeVal < 400) {
                    typeVal = 300;
                } else {
                    typeVal = 0;
                }


                if (Enum.IsDefined(typeof(HardwareType), typeVal)) {
                    htype = (HardwareType)typeVal;
                }                
            } catch (Exception) {
                // ignore error
            }

            return htype;
        }
        
        /// <summary>
        /// Motherboard, CPU and GPU devices all get the label built from _cpuName, or the default
        /// CPU label when no name was found. Other types get the unknown-device label, and a null
        /// device gets an empty string.
        /// </summary>
        private string GetHardwareFriendlyNameByType (IHardwareDevice device)
        {
            string name = string.Empty;
            
            if (device != null)
            {

                switch (device.TypeOfHardware)
                {
                    case HardwareType.Motherboard:
                    case HardwareType.CPU:
                    case HardwareType.GPU:
                        {
                            if (_cpuName != null && _cpuName != string.Empty) {
                                name = string.Format(Strings.UI_SensorTree_Device_CPU_String, this._cpuName);
                            } else {
                                name = Strings.UI_SensorTree_CPU_Default_Label_String;
                            }

                            break;
                        }                        
                    default:
                        {
                            name = Strings.UI_SensorTree_Device_Label_Unknown;
                            break;
                        }                        
                }
            }

            return name;
        }

        /// <summary>
        /// Several sensor types share an image, for example Clock and Frequency, or every fan and
        /// control type. Any type not listed gets image 0.
        /// </summary>
        private int GetImageIndexBySensorType (SensorType sensorType)
        {
            int imageIndex;

            switch (sensorType) {
                case SensorType.Clock:
                case SensorType.Frequency:
                    imageIndex = 1;
                    break;
                case SensorType.Frequency_PLL:
                    imageIndex = 2;
                    break;
                case SensorType.Ratio:
                case SensorType.Multiplier:
                    imageIndex = 3;
                    break;
                case SensorType.Ratio_PLL:
                    imageIndex = 4;
                    break;
                case SensorType.Temperature:
                    imageIndex = 5;
                    break;
                case SensorType.Load:
                    imageIndex = 6;
                    break;
                case SensorType.Factor:
                    imageIndex = 27;
                    break;
                case SensorType.Request_Duty_Cycle:
                    imageIndex = 7;
                    break;
                case SensorType.Voltage:
                    imageIndex = 8;
                    break;
                case SensorType.Fan:
                case SensorType.Control:
                case SensorType.Control_Linear:
                case SensorType.Control_Logarithmic:
                case SensorType.FanController:
                    imageIndex = 10;
                    break;
                case SensorType.Power:
                    imageIndex = 26;
                    break;
                case SensorType.Energy:
                    imageIndex = 28;
                    break;
                case SensorType.Data:
                case SensorType.Invalid_State:
                case SensorType.Pstate:
                case SensorType.Cstate:
                case SensorType.MTRR_Fixed:
                case SensorType.MTRR_Variable:
                    imageIndex = 11;
                    break;
                case SensorType.WattHour:
                    imageIndex = 29;
                    break;
                case SensorType.Time_Ns:
                case SensorType.Time_Us:
                case SensorType.Time_Ms:
                case SensorType.Time:
                    imageIndex = 9;
                    break;
                case SensorType.BatteryCapacity:
                    imageIndex = 31;
                    break;
                case SensorType.AvgBatteryCapacity:
                    imageIndex = 32;
                    break;
                case SensorType.AmpHour:
                    imageIndex = 33;
                    break;
                case SensorType.Decibel:
                    imageIndex = 34;
                    break;
                case SensorType.Decibel_A:
                    imageIndex = 35;
                    break;
                case SensorType.Current:
                    imageIndex = 37;
                    break;
                default:
                    imageIndex = 0;
                    break;
            }

            return imageIndex;
        }

        /// <summary>
        /// Returns a localized label. Multiplier and Ratio share a label, and any type not listed
        /// falls back to its enum name.
        /// </summary>
        string GetSensorFriendlyNameByType (SensorType sensorType)
        {
            string friendlyName = sensorType.ToString();

            switch (sensorType)
            {
                case SensorType.Clock:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Clock;
                    break;
                case SensorType.Frequency:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Frequency;
                    break;
                case SensorType.Frequency_PLL:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Frequency_PLL;
                    break;
                case SensorType.Multiplier:
                case SensorType.Ratio:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Multiplier;
                    break;
                case SensorType.Ratio_PLL:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Ratio_PLL;
                    break;
                case SensorType.Temperature:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Temperature;
                    break;
                case SensorType.Load:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Load;
                    break;
                case SensorType.Factor:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Factor;
                    break;
                case SensorType.Request_Duty_Cycle:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_PWM_Speed;
                    break;
                case SensorType.Voltage:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Voltage;
                    break;
                case SensorType.Fan:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Fan;
                    break;
                case SensorType.Control:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Control;
                    break;
                case SensorType.Control_Linear:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Control_Linear;
                    break;
                case SensorType.Control_Logarithmic:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Control_Logarithmic;
                    break;
                case SensorType.FanController:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_FanController;
                    break;
                case SensorType.Time_Ns:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Time_Ns;
                    break;
                case SensorType.Time_Us:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Time_Us;
                    break;
                case SensorType.Time_Ms:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Time_Ms;
                    break;
                case SensorType.Data:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Data;
                    break;
                case SensorType.Invalid_State:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Invalid_State;
                    break;
                case SensorType.Pstate:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_P_State;
                    break;
                case SensorType.Cstate:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_C_State;
                    break;
                case SensorType.MTRR_Fixed:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Fixed_MTRR;
                    break;
                case SensorType.Power:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Power;
                    break;
                case SensorType.MTRR_Variable:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Variable_MTRR;
                    break;
                case SensorType.WattHour:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_WattHour;
                    break;
                case SensorType.Time:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Time;
                    break;
                case SensorType.BatteryCapacity:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_BatteryCapacity;
                    break;
                case SensorType.Decibel:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Decibel;
                    break;
                case SensorType.Decibel_A:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Decibel_A;
                    break;
                case SensorType.Current:
                    friendlyName = Strings.UI_SensorTree_Sensor_Label_Current;
                    break;
                default:
                    friendlyName = sensorType.ToString();
                    break;

            }

            return friendlyName;
        }

        /// <summary>
        /// Exports the tree as it is currently displayed to fileName, with the export progress
        /// indicator turned on. A document type not listed here does nothing. Failures are logged
        /// and shown to the user, not rethrown.
        /// </summary>
        public void ExportTo (DocumentType documentType, string fileName) {
            try {
                switch (documentType) {
                    case DocumentType.pdf:
                        this.treeListSensors.OptionsPrint.ShowPrintExportProgress = true;
                        this.treeListSensors.ExportToPdf(fileName);
                        break;

                    case DocumentType.html:
                        this.treeListSensors.OptionsPrint.ShowPrintExportProgress = true;
                        this.treeListSensors.ExportToHtml(fileName);
                        break;

                    case DocumentType.docx:
                        this.treeListSensors.OptionsPrint.ShowPrintExportProgress = true;
                        this.treeListSensors.ExportToDocx(fileName);
                        break;

                    case DocumentType.xls:
                        this.treeListSensors.OptionsPrint.ShowPrintExportProgress = true;
                        this.treeListSensors.ExportToXls(fileName);
                        break;

                    case DocumentType.xlsx:
                        this.treeListSensors.OptionsPrint.ShowPrintExportProgress = true;
                        this.treeListSensors.ExportToXlsx(fileName);
                        break;

                    case DocumentType.csv:
                        this.treeListSensors.OptionsPrint.ShowPrintExportProgress = true;
                        this.treeListSensors.ExportToCsv(fileName);
                        break;

                    case DocumentType.rtf:
                        this.treeListSensors.OptionsPrint.ShowPrintExportProgress = true;
                        this.treeListSensors.ExportToRtf(fileName);
                        break;
                }
            } catch (Exception exportEx) {                
                _logger.Error(string.Format(Strings.UI_Reporting_Error_Log_Exporting_PData_FormattedString, documentType.ToString()), exportEx);
                this.ShowException(exportEx, string.Format(Strings.UI_Reporting_Error_Log_Exporting_PData_FormattedString, documentType.ToString()));
            }
        }

        /// <summary>
        /// ForceInitialize makes the TreeList finish initializing, so its nodes exist before
        /// ExpandAll runs. This is useful when the control has not been shown yet.
        /// </summary>
        public void ExpandAllNodes (bool forceInitialize = false) {
            if (forceInitialize) {
                treeListSensors.ForceInitialize();
            }

            treeListSensors.ExpandAll();
        }

        /// <summary>
        /// The machine data must be gathered first, because the root and CPU row labels read
        /// _machineName and _cpuName when the rows are created.
        /// </summary>
        private void UcSensorTreeList_Load (object sender, EventArgs e)
        {
            try {
                this.InitializeMachineData();
                this.InitializeTreeListSensorCollection();

            } catch (Exception uiLoadEx)
            {                
                _logger.Error(Strings.Ui_SensorTree_Debug_Log_Error_LoadDialogInitException, uiLoadEx);
                this.ShowException(uiLoadEx, SR.Ui_SensorTree_Debug_Log_Error_LoadDialogInitException);
            }
        }

        private void treeListSensors_AfterCheckNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            TreeListNodeSensor sensorDataAbstract = ((TreeList)sender).GetDataRecordByNode(e.Node) as TreeListNodeSensor;
        }

        /// <summary>
        /// None selects Integer formatting, and every other unit selects TemperatureTypes. The
        /// change shows only after the next InvalidateSensors; rows built earlier keep text
        /// formatted the old way until then.
        /// </summary>
        public void SetTemperatureUnits (TemperatureUnitType temperatureUnitType) {
            if (temperatureUnitType == TemperatureUnitType.None) {
                _sensorFormattingType = SensorValueFormattingType.Integer;
            } else {
                _sensorFormattingType = SensorValueFormattingType.TemperatureTypes;
            }
        }
    }
}
