/*
 * Shows a grid of live sensor readings (value, min, max, average) for one sensor type of one
 * hardware device. Initialize sets the column display format and two data-bar format rules for
 * that type, then builds one SensorData row per matching sensor and binds the rows to the grid.
 * The rows are also kept in a dictionary by sensor identifier, so InvalidateData can refresh them
 * in place without rebuilding the list. When the user adds a data-bar rule through the grid menu,
 * the chosen bar style is written back to the application settings for that sensor type. At load
 * time, the license state decides whether that menu item is shown.
 */
using MelneZo.QuickCPU.Service;
using MelneZo.QuickCPU.Model;
using Processor.Management.Model;
using Processor.Management.Model.Sensors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using Melnezo.Quickcpu.Infrastructure.Logging;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;

namespace MelneZo.QuickCPU.Controls.Sensor {
    public partial class UcSensorView : DevExpress.XtraEditors.XtraUserControl {
        #region Fields and Properties
        /// <summary>
        /// These must match the Name values the designer gives the columns, because
        /// FormatRules_CollectionChanged compares gridRule.Column.Name against them to tell which
        /// column a new rule belongs to.
        /// </summary>
        readonly string _gridColumnAverageName  = "gcAverage";
        readonly string _gridColumnValueName    = "gcValue";

        /// <summary>
        /// Tags stored on the two grid format rules. GetFormatConditionRuleBarForColumn finds a
        /// rule only by matching one of these strings, so each tag has to stay unique within the
        /// view.
        /// </summary>
        readonly string _formatRuleTagForCurrentValue = "CORETFR";
        readonly string _formatRuleTagForAverageValue = "AVGTFR";
        /// <summary>
        /// Prefixes for the rule names; the sensor type is appended with an underscore, so a Load
        /// view gets "SensorViewBarRule_Load" and "SensorViewAverageBarRule_Load".
        /// </summary>
        readonly string _formatRuleNameValue = "SensorViewBarRule";
        readonly string _formatRuleNameAverage = "SensorViewAverageBarRule";

        private ILogger _logger;
        private ApplicationControlService _appControlService;
        private AppSettingsManager _appSettingsManager;
        private IHardwareDevice _hardwareDevice;
        private SensorType _sensorType;
        /// <summary>
        /// Bound to the grid through a RealTimeSource; it holds the same SensorData instances that
        /// are stored in _sensorDataLookup.
        /// </summary>
        private BindingList<SensorData> _sensorDataSource;
        /// <summary>
        /// Maps each sensor identifier to its row, so updates change the bound row objects
        /// directly; it also drops any later sensor that repeats an identifier.
        /// </summary>
        private Dictionary<DeviceId, SensorData> _sensorDataLookup;
        /// <summary>
        /// Set to true only after Initialize has received a device with a non-null Sensors list and
        /// has bound the grid.
        /// </summary>
        private bool _ctrlInitialized = false;
        public bool IsInitialized { get { return _ctrlInitialized; } }

        #endregion

        #region Constructor, Destructor

        /// <summary>
        /// The services are created right after the designer layout, so the logger and settings
        /// manager exist before Load fires or Initialize is called.
        /// </summary>
        public UcSensorView() {
            InitializeComponent();
            InitializeServices();
        }
        #endregion

        #region private Methodes

        /// <summary>
        /// Each control creates its own logger, control service and settings manager instead of
        /// receiving shared ones.
        /// </summary>
        private void InitializeServices() {
            // initialize logging
            _logger = new Logger();

            // initialize app managment 
            _appControlService = new ApplicationControlService();

            // initilize app settings manager
            _appSettingsManager = new AppSettingsManager();
        }

        /// <summary>
        /// All four numeric columns get the same custom format string, looked up once from the
        /// sensor type in the short U1 formatting style, so value, min, max and average read alike.
        /// </summary>
        private void InitializeFormattingType(SensorType sensorType) {
            var gridValueFormatString = _appControlService.GetGridValueFormatStringBySensorType(sensorType, SensorValueFormattingType.U1Short);

            gcValue.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            gcValue.DisplayFormat.FormatString = gridValueFormatString;

            gcMin.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            gcMin.DisplayFormat.FormatString = gridValueFormatString;

            gcMax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            gcMax.DisplayFormat.FormatString = gridValueFormatString;

            gcAverage.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            gcAverage.DisplayFormat.FormatString = gridValueFormatString;
        }

        /// <summary>
        /// Runs on Load and overrides the designer default of showing the conditional formatting
        /// menu item; without a license the user cannot add data-bar rules from the menu, so
        /// nothing gets saved to settings through FormatRules_CollectionChanged.
        /// </summary>
        private void InitializeLicensedContent() {
            try {
                // set up context of ui show or hide by license state
                if (!AppLicenseService.IsLicenseAvailable) {
                    // hide the conditional formatting menu item
                    gridViewSensorData.OptionsMenu.ShowConditionalFormattingItem = false;
                }
                else {
                    // show the conditional formatting menu item
                    gridViewSensorData.OptionsMenu.ShowConditionalFormattingItem = true;
                }
            }
            catch (Exception exp) {
                // Failures are logged and swallowed, so the menu item keeps its previous
                // visibility.
                this._logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107136205), exp);
            }
        }

        /// <summary>
        /// Builds one data-bar rule for the Value column and one for the Average column, picks
        /// their range mode and bar style by sensor type, adds both to the view, and only then
        /// subscribes to rule collection changes. Any exception is logged and leaves whatever rules
        /// were added so far.
        /// </summary>
        private void InitializeBarFormattingRules(SensorType sensorType) {

            try {
                #region first conditional formatting bar rule for realtime value value
                // The tag is what the range properties and the lookup helper use to find this rule
                // later.
                var ruleBarConditionCurrentValue = new GridFormatRule();
                ruleBarConditionCurrentValue.Tag = _formatRuleTagForCurrentValue;
                ruleBarConditionCurrentValue.Name = string.Format("{0}_{1}", _formatRuleNameValue, sensorType);

                // The rule is set up after it is attached to its GridFormatRule but before that
                // rule enters the view, so the view receives it fully configured.
                var ruleBarCurrent = new FormatConditionRuleDataBar();
                ruleBarConditionCurrentValue.Column = gcValue;
                ruleBarConditionCurrentValue.Rule = ruleBarCurrent;
                #endregion

                #region first condition formatting bar rule for average value
                var ruleBarConditionAverageValue = new GridFormatRule();
                ruleBarConditionAverageValue.Tag = _formatRuleTagForAverageValue;
                ruleBarConditionAverageValue.Name = string.Format("{0}_{1}", _formatRuleNameAverage, sensorType);

                var ruleBarAverage = new FormatConditionRuleDataBar();
                ruleBarConditionAverageValue.Column = gcAverage;
                ruleBarConditionAverageValue.Rule = ruleBarAverage;
                #endregion

                #region set databar predefined name by the given sensor type
                // Stay null unless the sensor type has a saved setting; a null name or a missing
                // license falls back to a fixed style id, and for the Average column that fallback
                // is the same in all four typed branches.
                string ruleBarCurrentValuePredefinedName = null;
                string ruleBarAverageValuePredefinedName = null;

                // check the sensor type for setting the right predefined name
                if (sensorType == SensorType.Load) {

                    // Load readings use a fixed 0 to 100 bar scale, so, for example, a value of 50
                    // fills half the cell whatever the other rows show.
                    ruleBarCurrentValuePredefinedName = DataBarRulePredefinedName.GetPredefinedNameByTypeId(_appSettingsManager.SensorViewRealtimeGridColumnDataBarColorForLoad);
                    ruleBarAverageValuePredefinedName = DataBarRulePredefinedName.GetPredefinedNameByTypeId(_appSettingsManager.SensorViewAvgGridColumnDataBarColorForLoad);

                    // set up minimum and maximum for current databar
                    ruleBarCurrent.MinimumType = FormatConditionValueType.Value;
                    ruleBarCurrent.MaximumType = FormatConditionValueType.Value;
                    ruleBarCurrent.Minimum = 0;
                    ruleBarCurrent.Maximum = 100;
                    // get the predefined name for the current bar type
                    ruleBarCurrent.PredefinedName = ruleBarCurrentValuePredefinedName != null && AppLicenseService.IsLicenseAvailable ? ruleBarCurrentValuePredefinedName : SmartAssembly.StringsEncoding.Strings.Get(107374480);

                    // set up minimum and maximum for average databar
                    ruleBarAverage.MinimumType = FormatConditionValueType.Value;
                    ruleBarAverage.MaximumType = FormatConditionValueType.Value;
                    ruleBarAverage.Minimum = 0;
                    ruleBarAverage.Maximum = 100;
                    // get the predefined name for the average bar type
                    ruleBarAverage.PredefinedName = ruleBarAverageValuePredefinedName != null && AppLicenseService.IsLicenseAvailable ? ruleBarAverageValuePredefinedName : SmartAssembly.StringsEncoding.Strings.Get(107374104);
                }
                else if (sensorType == SensorType.Temperature || sensorType == SensorType.TemperatureDistance) {

                    // Temperature and TemperatureDistance share both the saved colour settings and
                    // the fixed 0 to 100 scale, so a reading of 100 or more shows a full bar.
                    ruleBarCurrentValuePredefinedName = DataBarRulePredefinedName.GetPredefinedNameByTypeId(_appSettingsManager.SensorViewRealtimeGridColumnDataBarColorForTemperature);
                    ruleBarAverageValuePredefinedName = DataBarRulePredefinedName.GetPredefinedNameByTypeId(_appSettingsManager.SensorViewAvgGridColumnDataBarColorForTemperature);

                    // set up minimum and maximum for current databar
                    ruleBarCurrent.MinimumType = FormatConditionValueType.Value;
                    ruleBarCurrent.MaximumType = FormatConditionValueType.Value;
                    ruleBarCurrent.Minimum = 0;
                    ruleBarCurrent.Maximum = 100;
                    // get the predefined name for the current bar type
                    ruleBarCurrent.PredefinedName = ruleBarCurrentValuePredefinedName != null && AppLicenseService.IsLicenseAvailable ? ruleBarCurrentValuePredefinedName : SmartAssembly.StringsEncoding.Strings.Get(107374352);

                    // set up minimum and maximum for average databar
                    ruleBarAverage.MinimumType = FormatConditionValueType.Value;
                    ruleBarAverage.MaximumType = FormatConditionValueType.Value;
                    ruleBarAverage.Minimum = 0;
                    ruleBarAverage.Maximum = 100;
                    // get the predefined name for the average bar type
                    ruleBarAverage.PredefinedName = ruleBarAverageValuePredefinedName != null && AppLicenseService.IsLicenseAvailable ? ruleBarAverageValuePredefinedName : SmartAssembly.StringsEncoding.Strings.Get(107374104);
                }
                else if (sensorType == SensorType.Clock || sensorType == SensorType.Multiplier) {

                    // Clock and Multiplier share one pair of settings, and, unlike Load and
                    // Temperature, their bars use automatic scaling.
                    ruleBarCurrentValuePredefinedName = DataBarRulePredefinedName.GetPredefinedNameByTypeId(_appSettingsManager.SensorViewRealtimeGridColumnDataBarColorForClock);
                    ruleBarAverageValuePredefinedName = DataBarRulePredefinedName.GetPredefinedNameByTypeId(_appSettingsManager.SensorViewAvgGridColumnDataBarColorForClock);

                    // set up minimum and maximum for current databar
                    ruleBarCurrent.MinimumType = FormatConditionValueType.Automatic;
                    // With automatic bounds and the Maximum automatic type, the bar range comes
                    // from the column data rather than from fixed numbers.
                    ruleBarCurrent.MaximumType = FormatConditionValueType.Automatic;
                    ruleBarCurrent.AutomaticType = FormatConditionAutomaticType.Maximum;
                    // get the predefined name for the current bar type
                    ruleBarCurrent.PredefinedName = ruleBarCurrentValuePredefinedName != null && AppLicenseService.IsLicenseAvailable ? ruleBarCurrentValuePredefinedName : SmartAssembly.StringsEncoding.Strings.Get(107374390);

                    // set up minimum and maximum for average databar
                    ruleBarAverage.MinimumType = FormatConditionValueType.Automatic;
                    ruleBarAverage.MaximumType = FormatConditionValueType.Automatic;
                    ruleBarAverage.AutomaticType = FormatConditionAutomaticType.Maximum;
                    // get the predefined name for the average bar name
                    ruleBarAverage.PredefinedName = ruleBarAverageValuePredefinedName != null && AppLicenseService.IsLicenseAvailable ? ruleBarAverageValuePredefinedName : SmartAssembly.StringsEncoding.Strings.Get(107374104);
                }
                else if (sensorType == SensorType.Power) {
                    // Power uses its own saved settings and the same automatic scaling as Clock.
                    ruleBarCurrentValuePredefinedName = DataBarRulePredefinedName.GetPredefinedNameByTypeId(_appSettingsManager.SensorViewRealtimeGridColumnDataBarColorForPower);
                    ruleBarAverageValuePredefinedName = DataBarRulePredefinedName.GetPredefinedNameByTypeId(_appSettingsManager.SensorViewAvgGridColumnDataBarColorForPower);

                    // set up minimum and maximum for current databar
                    ruleBarCurrent.MinimumType = FormatConditionValueType.Automatic;
                    ruleBarCurrent.MaximumType = FormatConditionValueType.Automatic;
                    ruleBarCurrent.AutomaticType = FormatConditionAutomaticType.Maximum;
                    // get the predefined name for the current bar type
                    ruleBarCurrent.PredefinedName = ruleBarCurrentValuePredefinedName != null && AppLicenseService.IsLicenseAvailable ? ruleBarCurrentValuePredefinedName : SmartAssembly.StringsEncoding.Strings.Get(107374420);

                    // set up minimum and maximum for average databar
                    ruleBarAverage.MinimumType = FormatConditionValueType.Automatic;
                    ruleBarAverage.MaximumType = FormatConditionValueType.Automatic;
                    ruleBarAverage.AutomaticType = FormatConditionAutomaticType.Maximum;
                    // get the predefined name for the average bar name
                    ruleBarAverage.PredefinedName = ruleBarAverageValuePredefinedName != null && AppLicenseService.IsLicenseAvailable ? ruleBarAverageValuePredefinedName : SmartAssembly.StringsEncoding.Strings.Get(107374104);
                }
                else {
                    // setup the default automaitc min/max for bars
                    ruleBarCurrent.MinimumType = FormatConditionValueType.Automatic;
                    // Any other sensor type has no saved colour settings and no license check;
                    // both bars always get the fixed default styles.
                    ruleBarCurrent.MaximumType = FormatConditionValueType.Automatic;
                    ruleBarCurrent.AutomaticType = FormatConditionAutomaticType.Maximum;

                    ruleBarAverage.MinimumType = FormatConditionValueType.Automatic;
                    ruleBarAverage.MaximumType = FormatConditionValueType.Automatic;
                    ruleBarAverage.AutomaticType = FormatConditionAutomaticType.Maximum;

                    // set the default bar name
                    ruleBarCurrent.PredefinedName = SmartAssembly.StringsEncoding.Strings.Get(107373799);
                    ruleBarAverage.PredefinedName = SmartAssembly.StringsEncoding.Strings.Get(107374575);
                }
                #endregion

                #region add bar formatting rules to the grid view
                // Both rules are added before the CollectionChanged handler below is attached, so
                // these initial defaults are not written back to the settings as if the user had
                // picked them.
                gridViewSensorData.FormatRules.Add(ruleBarConditionCurrentValue);
                gridViewSensorData.FormatRules.Add(ruleBarConditionAverageValue);
                #endregion

                #region create collection changed event for saving the databar color state when used
                // Each call attaches another handler, so the rule setup is expected to run once
                // per control.
                gridViewSensorData.FormatRules.CollectionChanged += FormatRules_CollectionChanged;
                #endregion
            }
            catch (Exception exp) {
                this._logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107137688), exp);
            }
        }

        #region Property for chnage value of line databar gauge via configuration
        /// <summary>
        /// gets or sets the minimumm value of the current bar formatting
        /// </summary>
        internal decimal? CurrentColumnFormatRuleMinimumValue {
            // A null value is ignored, and so is a set made before a rule with this tag exists;
            // the change goes straight to the live data-bar rule of the Value column.
            set {
                if (value.HasValue) {
                    var ruleCondition = GetFormatConditionRuleBarForColumn(this._formatRuleTagForCurrentValue);

                    if (ruleCondition != null && ruleCondition is FormatConditionRuleDataBar) {
                        (ruleCondition as FormatConditionRuleDataBar).Minimum = value.Value;
                    }
                }
            }
            // Returns null when no data-bar rule with the current-value tag is in the view, for
            // example before Initialize has run.
            get {
                var ruleCondition = GetFormatConditionRuleBarForColumn(this._formatRuleTagForCurrentValue);

                if (ruleCondition != null && ruleCondition is FormatConditionRuleDataBar) {
                    return (ruleCondition as FormatConditionRuleDataBar).Minimum;
                }

                return null;
            }
        }

        /// <summary>
        /// gets or sets the maximum value of the current bar formatting
        /// </summary>
        internal decimal? CurrentColumnFormatRuleMaximumValue {
            set {
                if (value.HasValue) {
                    var ruleCondition = GetFormatConditionRuleBarForColumn(this._formatRuleTagForCurrentValue);

                    if (ruleCondition != null && ruleCondition is FormatConditionRuleDataBar) {
                        (ruleCondition as FormatConditionRuleDataBar).Maximum = value.Value;
                    }
                }
            }
            get {
                var ruleCondition = GetFormatConditionRuleBarForColumn(this._formatRuleTagForCurrentValue);

                if (ruleCondition != null && ruleCondition is FormatConditionRuleDataBar) {
                    return (ruleCondition as FormatConditionRuleDataBar).Maximum;
                }

                return null;
            }
        }

        /// <summary>
        /// gets or sets the minimumm value of the average bar formatting
        /// </summary>
        internal decimal? AverageColumnFormatRuleMinimumValue {
            set {
                if (value.HasValue) {
                    var ruleCondition = GetFormatConditionRuleBarForColumn(this._formatRuleTagForAverageValue);

                    if (ruleCondition != null && ruleCondition is FormatConditionRuleDataBar) {
                        (ruleCondition as FormatConditionRuleDataBar).Minimum = value.Value;
                    }
                }
            }
            get {
                var ruleCondition = GetFormatConditionRuleBarForColumn(this._formatRuleTagForAverageValue);

                if (ruleCondition != null && ruleCondition is FormatConditionRuleDataBar) {
                    return (ruleCondition as FormatConditionRuleDataBar).Minimum;
                }

                return null;
            }
        }

        /// <summary>
        /// gets or sets the maximum value of the average bar formatting
        /// </summary>
        internal decimal? AverageColumnFormatRuleMaximumValue {
            set {
                if (value.HasValue) {
                    var ruleCondition = GetFormatConditionRuleBarForColumn(this._formatRuleTagForAverageValue);

                    if (ruleCondition != null && ruleCondition is FormatConditionRuleDataBar) {
                        (ruleCondition as FormatConditionRuleDataBar).Maximum = value.Value;
                    }
                }
            }
            get {
                var ruleCondition = GetFormatConditionRuleBarForColumn(this._formatRuleTagForAverageValue);

                if (ruleCondition != null && ruleCondition is FormatConditionRuleDataBar) {
                    return (ruleCondition as FormatConditionRuleDataBar).Maximum;
                }

                return null;
            }
        }

        /// <summary>
        /// Finds the single format rule whose Tag is the given string and returns its condition
        /// only if that condition is a data bar. SingleOrDefault throws if two rules share the tag,
        /// and these callers do not catch it.
        /// </summary>
        private FormatConditionRuleBase GetFormatConditionRuleBarForColumn(string columnTag) {
            if (this.gridViewSensorData != null && this.gridViewSensorData.FormatRules != null) {
                var formatRule = this.gridViewSensorData.FormatRules.Where(f => f.Tag != null && f.Tag is string && (string)f.Tag == columnTag).SingleOrDefault();

                if (formatRule != null && formatRule.Rule is FormatConditionRuleDataBar) {
                    return formatRule.Rule;
                }
            }

            return null;
        }
        #endregion

        /// <summary>
        /// set the right range text of the caption and tooltip of the average grid column
        /// </summary>
        /// <param name="minutes">how many minutes is available as data in database</param>
        public void SetTimeRangeTextForAverageGridColumn(int minutes) {

            // The base caption text is fetched by id and used on its own when no positive minute
            // count is given.
            var textAverage = SmartAssembly.StringsEncoding.Strings.Get(107303613);

            // A count of zero or less falls back to the plain text for both the tooltip and the
            // caption; a positive count is formatted together with the text into each of them.
            if (this.gcAverage != null && minutes > 0) {
                this.gcAverage.ToolTip = string.Format(SmartAssembly.StringsEncoding.Strings.Get(107137799), textAverage, minutes);
                this.gcAverage.Caption = string.Format(SmartAssembly.StringsEncoding.Strings.Get(107136155), textAverage, minutes);
            }
            else {
                this.gcAverage.ToolTip = textAverage;
                this.gcAverage.Caption = textAverage;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Does nothing when hardware is null. Otherwise the formatting and rules are set up before
        /// the Sensors check, so a device with a null Sensors list still gets the rules, but no
        /// rows and no IsInitialized flag.
        /// </summary>
        public void Initialize(IHardwareDevice hardware, SensorType sensorType) {

            if (hardware != null) {
                // setup formatting type for sensor cell values
                InitializeFormattingType(sensorType);

                // initialize databars
                InitializeBarFormattingRules(sensorType);

                // These two fields are read by InvalidateData and by the settings save, so they
                // must be set before either one runs.
                _hardwareDevice = hardware;

                _sensorType = sensorType;

                // Each call starts with a new list and lookup and rebinds the grid, so rows from
                // an earlier device are dropped.
                _sensorDataSource = new BindingList<SensorData>();
                _sensorDataLookup = new Dictionary<DeviceId, SensorData>();

                if (_hardwareDevice.Sensors != null) {

                    // Keeps only sensors of the chosen type and leaves out the core-average and
                    // total-average entries, ordering the rest by Index. InvalidateData repeats
                    // this exact filter.
                    var filteredSortedSensors = _hardwareDevice.Sensors
                        .Where(s => s.SensorType == this._sensorType && !s.SensorGranularity.HasFlag(SensorAttributeType.CoreAverage) && !s.SensorGranularity.HasFlag(SensorAttributeType.TotalAverage))
                        .OrderBy(s => s.SensorType)
                        .ThenBy(s => s.Index)
                        .ToList();

                    if (filteredSortedSensors != null) {
                        // Counts individual cores from 1 in Index order; it advances only for rows
                        // that are actually added and carry the CoreIndividual flag.
                        var coreIndex = 1;

                        foreach (var item in filteredSortedSensors) {

                            var itemName = item.Name;

                            // When the granularity carries extended attributes, the row name is
                            // built from the running core index instead of the sensor's own name;
                            // for example the second CoreIndividual sensor is named with index 2.
                            var cpuCoreDesc = new CpuCoreDescription(item.SensorGranularity);

                            if (cpuCoreDesc.HasExtendedAttributes) {
                                itemName = cpuCoreDesc.GetCoreNameByIndex(coreIndex);
                            }

                            // A repeated identifier is skipped, so the first sensor in Index order
                            // wins and the core counter does not advance for the repeat.
                            if (!_sensorDataLookup.ContainsKey(item.Identifier)) {
                                var sensorData = new SensorData(String.Empty, null, _hardwareDevice.TypeOfHardware, item.SensorType, item.Identifier, itemName, item.Index, 
                                                                (float)item.ValueRounded, (float)item.MinRounded, (float)item.MaxRounded, (float)item.AverageRounded,
                                                                item.ValueFormatted(SensorValueFormattingType.U1Short), item.MinFormatted(SensorValueFormattingType.U1Short), item.MaxFormatted(SensorValueFormattingType.U1Short));

                                // The list gets the exact instance stored in the lookup, so later
                                // changes made through the lookup show up in the bound row.
                                this._sensorDataLookup.Add(item.Identifier, sensorData);
                                this._sensorDataSource.Add(this._sensorDataLookup[item.Identifier]);

                                // Non-core rows leave the counter alone, so core numbering stays
                                // consecutive even when other sensors are mixed into the same
                                // list.
                                if (item.SensorGranularity.HasFlag(SensorAttributeType.CoreIndividual)) {
                                    coreIndex += 1;
                                }
                            }
                        }

                        // RealTimeSource wraps the binding list as the grid's data source instead
                        // of binding the list directly.
                        var sourceData = new RealTimeSource() { DataSource = this._sensorDataSource };

                        this.gridSensorData.DataSource = sourceData;

                        // reset focus ugly but working for initial completement
                        this.ResetRowFocus();

                        // Set only on this path, after the grid has its data source.
                        _ctrlInitialized = true;
                    }
                }
            }
        }

        /// <summary>
        /// Copies fresh rounded value, min, max and average into the existing rows. It is a no-op
        /// before a successful Initialize, and sensors that were not present at Initialize are
        /// ignored because they have no lookup entry. The formatted strings given to each row at
        /// construction are not refreshed here.
        /// </summary>
        public void InvalidateData() {
            if (_hardwareDevice != null && _hardwareDevice.Sensors != null) {

                var filteredSortedSensors = _hardwareDevice.Sensors
                    .Where(s => s.SensorType == this._sensorType && !s.SensorGranularity.HasFlag(SensorAttributeType.CoreAverage) && !s.SensorGranularity.HasFlag(SensorAttributeType.TotalAverage))
                    .OrderBy(s => s.SensorType)
                    .ThenBy(s => s.Index)
                    .ToList();

                if (filteredSortedSensors != null) {
                    foreach (var item in filteredSortedSensors) {
                        if (this._sensorDataLookup.ContainsKey(item.Identifier)) {
                            this._sensorDataLookup[item.Identifier].Value = (float)item.ValueRounded;
                            this._sensorDataLookup[item.Identifier].Min = (float)item.MinRounded;
                            this._sensorDataLookup[item.Identifier].Max = (float)item.MaxRounded;
                            this._sensorDataLookup[item.Identifier].Average = (float)item.AverageRounded;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// FocusInvalidRow leaves the view with no focused row; errors are logged, not rethrown.
        /// </summary>
        public void ResetRowFocus() {
            try {
                if (this.gridViewSensorData != null) {
                    this.gridViewSensorData.FocusInvalidRow();
                }
            }
            catch (Exception exp) {
                this._logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107136102), exp);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// The license check waits for Load, not the constructor, and overrides the designer
        /// setting of the menu item.
        /// </summary>
        private void UcSensorView_Load(object sender, EventArgs e) {
            // initialize licensed content
            InitializeLicensedContent();
        }

        /// <summary>
        /// Reacts only to added rules whose condition is exactly a FormatConditionRuleDataBar
        /// (subclasses fail the type check). It finds which column the rule belongs to and saves
        /// the chosen style for the current sensor type. Every change, of any kind, ends by
        /// clearing the row focus.
        /// </summary>
        private void FormatRules_CollectionChanged(object sender, FormatConditionCollectionChangedEventArgs e) {
            try {
                if (e.Action == DevExpress.Utils.CollectionChangedAction.Add && e.Element   != null && e.Element.Rule != null && e.Element.Rule.GetType() == typeof(DevExpress.XtraEditors.FormatConditionRuleDataBar)) {
                    // A null here means the cast failed; the exception is swallowed inside the
                    // helper.
                    var rule = this.TryCastFormatConditionBaseRule(e.Element);

                    if (rule != null) {
                        // Matches by reference to the rule instance, which finds the
                        // GridFormatRule wrapping the added condition.
                        var gridRule = this.gridViewSensorData.FormatRules.Where(r => r.Rule == rule).SingleOrDefault();

                        if (gridRule != null && gridRule.Column != null) {
                            // Rules on Min, Max or Name columns fall through without saving.
                            if (gridRule.Column.Name == this._gridColumnAverageName) {
                                // Only style names known to DataBarRulePredefinedName are
                                // persisted; any other name leaves the saved setting unchanged.
                                if (DataBarRulePredefinedName.NameExists(rule.PredefinedName)) {
                                    SaveAverageGridColumnDataBarColorForSensor(this._sensorType, rule.PredefinedName);
                                }
                            } 
                            else if (gridRule.Column.Name == this._gridColumnValueName) {
                                if (DataBarRulePredefinedName.NameExists(rule.PredefinedName)) {
                                    SaveRealtimeGridColumnDataBarColorForSensor(this._sensorType, rule.PredefinedName);
                                }
                            }
                        }
                    }
                }

                // reset the grid row focus to the right position
                ResetRowFocus();
            }
            catch (Exception exp) {
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107137118), exp);
            }
        }

        /// <summary>
        /// Stores the numeric style type for the Average bar. Temperature and TemperatureDistance
        /// write one shared setting, as do Clock and Multiplier; any other sensor type saves
        /// nothing, which matches the rule setup where those types read no setting.
        /// </summary>
        private void SaveAverageGridColumnDataBarColorForSensor(SensorType sensorType, string ruleName) {
            if (sensorType == SensorType.Temperature || sensorType == SensorType.TemperatureDistance) {
                this._appSettingsManager.SensorViewAvgGridColumnDataBarColorForTemperature = (int)DataBarRulePredefinedName.GetPredefinedNameTypeByName(ruleName);
            }
            else if (sensorType == SensorType.Load) {
                this._appSettingsManager.SensorViewAvgGridColumnDataBarColorForLoad = (int)DataBarRulePredefinedName.GetPredefinedNameTypeByName(ruleName);
            }
            else if (sensorType == SensorType.Clock || sensorType == SensorType.Multiplier) {
                this._appSettingsManager.SensorViewAvgGridColumnDataBarColorForClock = (int)DataBarRulePredefinedName.GetPredefinedNameTypeByName(ruleName);
            }
            else if (sensorType == SensorType.Power) {
                this._appSettingsManager.SensorViewAvgGridColumnDataBarColorForPower = (int)DataBarRulePredefinedName.GetPredefinedNameTypeByName(ruleName);
            }
        }

        /// <summary>
        /// Same mapping as the Average save, but for the Value column settings that
        /// InitializeBarFormattingRules reads for the real-time bar.
        /// </summary>
        private void SaveRealtimeGridColumnDataBarColorForSensor(SensorType sensorType, string ruleName) {
            if (sensorType == SensorType.Temperature || sensorType == SensorType.TemperatureDistance) {
                this._appSettingsManager.SensorViewRealtimeGridColumnDataBarColorForTemperature = (int)DataBarRulePredefinedName.GetPredefinedNameTypeByName(ruleName);
            }
            else if (sensorType == SensorType.Load) {
                this._appSettingsManager.SensorViewRealtimeGridColumnDataBarColorForLoad = (int)DataBarRulePredefinedName.GetPredefinedNameTypeByName(ruleName);
            }
            else if (sensorType == SensorType.Clock || sensorType == SensorType.Multiplier) {
                this._appSettingsManager.SensorViewRealtimeGridColumnDataBarColorForClock = (int)DataBarRulePredefinedName.GetPredefinedNameTypeByName(ruleName);
            }
            else if (sensorType == SensorType.Power) {
                this._appSettingsManager.SensorViewRealtimeGridColumnDataBarColorForPower = (int)DataBarRulePredefinedName.GetPredefinedNameTypeByName(ruleName);
            }
        }

        /// <summary>
        /// Any exception from RuleCast is turned into a null return, which the caller treats as
        /// nothing to save.
        /// </summary>
        private DevExpress.XtraEditors.FormatConditionRuleDataBar TryCastFormatConditionBaseRule(FormatRuleBase rule) {
            try {
                return rule.RuleCast<DevExpress.XtraEditors.FormatConditionRuleDataBar>();
            }
            catch (Exception) {}

            return null;
        }

        #endregion
    }
}
