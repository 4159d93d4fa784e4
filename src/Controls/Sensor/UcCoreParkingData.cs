/*
 * A WinForms user control that shows CPU core parking two ways: a rolling chart of parked versus
 * enabled core percentages, and a per-core grid with each core's current state and its parked and
 * enabled time percentages. Callers push sensor lists through CoreParkingDistributionDataSource or
 * UpdateGridDataSource. The first successful call builds the grid rows through Initialize; every
 * later call adds one chart point and updates the existing row objects in place through a DeviceId
 * lookup. SetData keeps only the last SelectedTimeRange minutes of points and moves the visible
 * window to the newest data unless the user has zoomed or scrolled away. Data bar styles chosen
 * for the two time columns are saved to app settings when added and restored when the grid loads.
 */
namespace MelneZo.QuickCPU.Controls.Sensor
{
    using MelneZo.Qcpu.Share.Properties;
    using MelneZo.QuickCPU.Model;
    using MelneZo.QuickCPU.Model.Chart.Collection;
    using MelneZo.QuickCPU.Service;
    using Melnezo.Quickcpu.Infrastructure.Logging;
    using DevExpress.Utils;
    using DevExpress.XtraCharts;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Menu;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DXGridColumnMenu = DevExpress.XtraGrid.Menu.GridViewColumnMenu;
    using Processor.Management.Model;
    using Processor.Management.Model.Sensors;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Data;
    using DevExpress.XtraBars;
    using DevExpress.Utils.Menu;
    using System.Drawing;
    using DevExpress.XtraCharts.Native;
    using MelneZo.QuickCPU.Model.Chart;
    using DevExpress.XtraLayout;

    /// <summary><see cref="UcCoreParkingData"/> Class.
    /// Define the structure of Core Parking Distribution Control.
    /// </summary>
    internal partial class UcCoreParkingData : DevExpress.XtraEditors.XtraUserControl, IControlCoreParkingController
    {
        #region Private variables

        /// <summary>
        /// Y coordinate of the splitter between chart and grid. It is set on load, on every
        /// splitter move and when a saved position is applied, and SplitterLocationPositionY
        /// exposes it.
        /// </summary>
        private int _splitterLocationPositionY;
        /// <summary>
        /// Set once Initialize has built the grid rows; UpdateGridDataSource calls Initialize only
        /// while this is false.
        /// </summary>
        private bool _controlInitialized = false;
        /// <summary>
        /// Set when Initialize throws. Only InitializeData clears it, so once it is set
        /// UpdateGridDataSource ignores every later sensor list.
        /// </summary>
        private bool _controlInitializationError = false;
        /// <summary>
        /// Rolling history bound to the chart; the designer binds the series to its TimeStamp,
        /// percentage and core count members, and SetData appends to and trims it.
        /// </summary>
        private ChartCoreParkingDataCollection _chartCoreParkingDataCollection;
        /// <summary>
        /// Width of the visible chart window from the last scroll. TimeSpan.MinValue means no
        /// scroll has happened yet, so SetData falls back to a one-minute window.
        /// </summary>
        private TimeSpan _mainChartTimeRange = TimeSpan.MinValue;
        /// <summary>
        /// True while the user has zoomed or scrolled away from the data edges; SetData then stops
        /// moving the visible range.
        /// </summary>
        private bool _mainChartManualZoom = false;
        /// <summary>
        /// Chart history length in minutes, used by SetData both to drop old points and to set the
        /// whole axis range.
        /// </summary>
        private int _chartSelectedTimeRange = 20;

        /// <summary>
        /// Rows shown in the grid; these are the same objects stored in _sensorDataLookup, so
        /// updates made through the lookup change what the grid shows.
        /// </summary>
        private BindingList<CoreParkingData> _sensorDataSource;
        /// <summary>
        /// Maps each sensor's identifier to its grid row, so updates find rows without searching
        /// the list.
        /// </summary>
        private Dictionary<DeviceId, CoreParkingData> _sensorDataLookup;

        private AppSettingsManager _appSettingManager;
        private ILogger _logger;

        #endregion

        #region Constructor

        /// <summary>
        /// The call order matters: services must exist before InitializeData hooks the format rule
        /// handler, which uses the logger and settings. That handler must be attached before the
        /// custom rules are added.
        /// </summary>
        public UcCoreParkingData()
        {
            this.InitializeComponent();
            this.InitializeServices();
            this.InitializeData();
            this.AddCustomFormattingRuleToCurrentValue(); //add rule to big grid column used for show core parking sensor state
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the last recorded position; reading it does not query the splitter.
        /// </summary>
        public int SplitterLocationPositionY => _splitterLocationPositionY;

        #endregion

        #region Private Methods

        /// <summary>Initialize services.
        /// </summary>
        private void InitializeServices()
        {
            // Created here, so every later method that logs or reads settings depends on the
            // constructor having run InitializeServices first.
            _logger = new Logger();
            _appSettingManager = new AppSettingsManager();
        }


        /// <summary>Initialize data.
        /// </summary>
        private void InitializeData()
        {
            gridViewCoreData.FormatRules.CollectionChanged += new EventHandler<DevExpress.XtraEditors.FormatConditionCollectionChangedEventArgs>(this.FormatRules_CollectionChanged); //handler for option when user change conditional format options or selection

            //initialize chart data
            _chartCoreParkingDataCollection = new ChartCoreParkingDataCollection();
            // The chart reads this collection directly, so SetData and ClearDataSource change the
            // plot without rebinding.
            chartCpuCoreParking.DataSource = _chartCoreParkingDataCollection;

            // Resetting both flags makes the next UpdateGridDataSource call run Initialize again.
            _controlInitializationError = false;
            _controlInitialized = false;
        }

        /// <summary>Initialize licensed content.
        /// </summary>
        private void InitializeLicensedContent()
        {
            // The conditional formatting menu item is where the data bar styles saved by
            // FormatRules_CollectionChanged come from, so without a license that path is not
            // offered.
            try
            {
                if (AppLicenseService.IsLicenseAvailable)
                {
                    gridViewCoreData.OptionsMenu.ShowConditionalFormattingItem = true;
                }
                else
                {
                    gridViewCoreData.OptionsMenu.ShowConditionalFormattingItem = false;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Resources.FormGeneralUIManager_InitializeLicensedContent_Error, ex);
            }
        }

        /// <summary>Reset cores panels splitter position
        /// </summary>
        public void SetSplitterLocationPositionY()
        {
            // Applies the saved splitter position. When no position is saved, the default of 250
            // is written to settings and used.
            try
            {
                if (_appSettingManager.CoreParkingPanelSplitterLocationY != null)
                {
                    if (splitterCoreParkingControls != null)
                    {
                        // The setting is nullable; the cast is reached only after the null check
                        // above.
                        _splitterLocationPositionY = (int)_appSettingManager.CoreParkingPanelSplitterLocationY;

                        splitterCoreParkingControls.Location = new Point(splitterCoreParkingControls.Location.X, _splitterLocationPositionY);
                    }
                }
                else
                {
                    // Storing the default means later calls take the first branch and read 250
                    // back.
                    _appSettingManager.CoreParkingPanelSplitterLocationY = 250;
                    _splitterLocationPositionY = 250;

                    if (splitterCoreParkingControls != null)
                    {
                        splitterCoreParkingControls.Location = new Point(splitterCoreParkingControls.Location.X, _splitterLocationPositionY);
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error(Resources.CpuCoreDetails_ResetSplitterPositionY_Error, ex);
            }
        }


        /// <summary>Add rule to big grid column used for show core parking sensor state.
        /// </summary>
        public void AddCustomFormattingRuleToCurrentValue()
        {
            // Adds two value rules keyed on the CurrentState column but painted on the State
            // column. For example, a row whose state value is 1 gets the light green style, and a
            // row whose value is 0 matches the second rule.
            const string ruleParkedName = "NumberMatch_Rule_1";
            const string ruleUnparkedName = "NumberMatch_Rule_2";

            try
            {
                // Value 1 is the state that GetNumberOfParkedCores counts as parked.
                GridFormatRule gridFormatRuleParked = new GridFormatRule();
                gridFormatRuleParked.Name = ruleParkedName;
                DevExpress.XtraEditors.FormatConditionRuleValue formatConditionRuleParked = new DevExpress.XtraEditors.FormatConditionRuleValue();
                formatConditionRuleParked.PredefinedName = GridFormattingPredefinedConditionStyleNames.LightGreen;
                formatConditionRuleParked.Condition = DevExpress.XtraEditors.FormatCondition.Equal;
                formatConditionRuleParked.Value1 = 1;
                formatConditionRuleParked.AllowAnimation = DevExpress.Utils.DefaultBoolean.False;
                gridFormatRuleParked.Rule = formatConditionRuleParked;
                gridFormatRuleParked.Column = this.gcCurrentValue;
                gridFormatRuleParked.ColumnApplyTo = gcCurrentValueFormatted;

                // This rule sets no predefined style, so it only matches rows with value 0.
                GridFormatRule gridFormatRuleUnparked = new GridFormatRule();
                gridFormatRuleUnparked.Name = ruleUnparkedName;
                DevExpress.XtraEditors.FormatConditionRuleValue formatConditionRuleUnparked = new DevExpress.XtraEditors.FormatConditionRuleValue();
                formatConditionRuleUnparked.Condition = DevExpress.XtraEditors.FormatCondition.Equal;
                formatConditionRuleUnparked.Value1 = 0;
                formatConditionRuleUnparked.AllowAnimation = DevExpress.Utils.DefaultBoolean.False;
                gridFormatRuleUnparked.Rule = formatConditionRuleUnparked;
                gridFormatRuleUnparked.Column = this.gcCurrentValue;
                gridFormatRuleUnparked.ColumnApplyTo = gcCurrentValueFormatted;

                // Adding these raises FormatRules_CollectionChanged, whose data bar type check
                // lets them pass without touching settings.
                gridViewCoreData.FormatRules.Add(gridFormatRuleParked);
                gridViewCoreData.FormatRules.Add(gridFormatRuleUnparked);
            }
            catch (Exception ex)
            {
                this._logger.Error(Resources.UcTemperature_AddCustomFormattingRuleToGridColumn_Error, ex);
            }
        }

        /// <summary>
        /// Restores the user's saved data bar styles onto the designer rules for the Time Enabled
        /// and Time Parked columns. Settings hold type ids, which DataBarRulePredefinedName maps
        /// back to style names.
        /// </summary>
        private void InitializeDataBarRulesPredefinedName()
        {
            // These must match the rule names set in the designer.
            const string ruleCoresEnabledName = "DataBar_Rule_1";
            const string ruleCoresParkedName = "DataBar_Rule_2";

            try
            {
                // Without a license the designer styles, green and orange gradients, stay in
                // place.
                if (this.gridViewCoreData.FormatRules != null && AppLicenseService.IsLicenseAvailable)
                {
                    // SingleOrDefault throws if two rules share a name; the catch below then logs
                    // it and no styles change.
                    GridFormatRule formatRuleCoresEnabled = this.gridViewCoreData.FormatRules.Where(r => r.Name == ruleCoresEnabledName).SingleOrDefault();
                    GridFormatRule formatRuleCoresParked = this.gridViewCoreData.FormatRules.Where(r => r.Name == ruleCoresParkedName).SingleOrDefault();

                    if (formatRuleCoresEnabled != null && formatRuleCoresParked != null)
                    {
                        // A null result from the mapping leaves both designer styles unchanged,
                        // because the check below requires both names.
                        string predefinedNameByTypeIdForCoresEnabled = DataBarRulePredefinedName.GetPredefinedNameByTypeId(_appSettingManager.GridDataBarRulePredefinedNameCoresEnabled);
                        string predefinedNameByTypeIdForCoresParked = DataBarRulePredefinedName.GetPredefinedNameByTypeId(_appSettingManager.GridDataBarRulePredefinedNameCoresParked);

                        // The exact type comparison, rather than a cast, keeps other rule types
                        // from being changed.
                        if (predefinedNameByTypeIdForCoresEnabled != null && predefinedNameByTypeIdForCoresParked != null &&
                            formatRuleCoresEnabled.Rule != null && formatRuleCoresEnabled.Rule.GetType() == typeof(FormatConditionRuleDataBar) &&
                            formatRuleCoresParked.Rule != null && formatRuleCoresParked.Rule.GetType() == typeof(FormatConditionRuleDataBar))
                        {
                            ((DevExpress.XtraEditors.FormatConditionRuleDataBar)formatRuleCoresEnabled.Rule).PredefinedName = predefinedNameByTypeIdForCoresEnabled;
                            ((DevExpress.XtraEditors.FormatConditionRuleDataBar)formatRuleCoresParked.Rule).PredefinedName = predefinedNameByTypeIdForCoresParked;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error(Resources.UcCoreParkingData_InitializeDataBarRulesPredefinedName_Error, ex);
            }
        }

        /// <summary>Performs needed initialization at the process start.
        /// </summary>
        public void Initialize(List<ISensor> sensors)
        {
            // Builds the grid rows from core-granularity core parking sensors. Identifiers already
            // added are skipped, so the first sensor with a given identifier wins. A null list
            // throws inside the filter and is handled by the catch.
            try
            {
                // New collections are built on each call, so a repeated call replaces the grid's
                // rows instead of adding to them.
                _sensorDataLookup = new Dictionary<DeviceId, CoreParkingData>();
                _sensorDataSource = new BindingList<CoreParkingData>();

                // All filtered sensors share SensorType, so the effective order is by Index.
                var coreParkingSensors = sensors.Where(s => s.SensorType == SensorType.CoreParking && s.SensorGranularity.HasFlag(SensorAttributeType.Core))
                    .OrderBy(s => s.SensorType).ThenBy(s => s.Index).ToList();

                if (coreParkingSensors != null)
                {
                    //build the main grid data source which the grid control will link to
                    foreach (var sensor in coreParkingSensors)
                    {
                        if (_sensorDataLookup.ContainsKey(sensor.Identifier) == false)
                        {
                            float percentageValue = 0;

                            if (sensor.Average != null)
                            {
                                if (sensor.Average != null)
                                {
                                    percentageValue = (float)sensor.Average;
                                }
                            }

                            // Average is treated as the parked fraction from 0 to 1. For example,
                            // an Average of 0.25 gives 100 - 25 = 75 percent enabled.
                            float percentOfTimeEnabled = (float)Math.Round(100 - (percentageValue * 100), 2);
                            // This reduces to the average times 100, rounded: 0.25 gives 25
                            // percent parked. Together with the line above the two always add up
                            // to 100.
                            float percentOfTimeParked = (float)Math.Round(100 - (100 - (percentageValue * 100)), 2);

                            // The formatted percent strings use the same format resource as the
                            // designer columns.
                            var coreParkingData = new CoreParkingData(
                                sensor.Name,
                                sensor.Value,
                                percentOfTimeParked,
                                percentOfTimeEnabled,
                                sensor.ValueFormatted(SensorValueFormattingType.Display),
                                string.Format(Resources.PercentFormat, percentOfTimeParked),
                                string.Format(Resources.PercentFormat, percentOfTimeEnabled)
                            );

                            _sensorDataLookup.Add(sensor.Identifier, coreParkingData);

                            //add the data to the grid control data source
                            _sensorDataSource.Add(_sensorDataLookup[sensor.Identifier]);
                        }
                    }

                    // The binding list is handed to the grid through a RealTimeSource rather than
                    // bound directly.
                    RealTimeSource source = new RealTimeSource { DataSource = _sensorDataSource };

                    //set grid data source
                    this.gridCoreData.DataSource = source;

                    // Clears the focused row so no row is highlighted after binding.
                    this.ResetRowFocus();

                    // Set only after binding succeeds; a failure above leaves it false and sets
                    // the error flag instead.
                    this._controlInitialized = true;
                }
            }
            catch (Exception ex)
            {
                // Blocks all later updates; see _controlInitializationError.
                this._controlInitializationError = true;

                _logger.Error(Resources.UcCoreParkingData_Initialize_Error, ex);
                this.ShowException(ex, Resources.UcCoreParkingData_Initialize_Error);
            }
            finally
            {
                // Runs whether initialization succeeded or failed, so the loading panel is hidden
                // in both cases.
                this.ShowGridLoadingPanel(false);
            }
        }


        /// <summary>Update grid data source.
        /// </summary>
        /// <param name="sensors"></param>
        public void UpdateGridDataSource(List<ISensor> sensors)
        {
            try
            {
                // A null list is ignored here; a failed earlier initialization stops all updates.
                if (sensors != null && _controlInitializationError == false)
                {
                    // The first update builds the rows; if Initialize fails, the check below skips
                    // this update.
                    if (_controlInitialized == false)
                    {
                        this.Initialize(sensors);
                    }

                    // Checked again because Initialize may just have set it.
                    if (_controlInitialized == true)
                    {
                        // Same filter as Initialize but without ordering, since only counts and
                        // lookups by identifier are needed.
                        List<ISensor> coreParkingSensors = sensors.Where(s => s.SensorType == SensorType.CoreParking && s.SensorGranularity.HasFlag(SensorAttributeType.Core)).ToList();

                        if (coreParkingSensors != null && coreParkingSensors.Count > 0)
                        {
                            // For example, 8 core sensors with 2 reporting value 1 give 2 parked,
                            // 6 enabled, 25 percent parked and 75 percent unparked.
                            int totalCoresNumber = coreParkingSensors.Count;
                            int parkedCoresNumber = GetNumberOfParkedCores(coreParkingSensors);
                            int enabledCoresNumber = totalCoresNumber - parkedCoresNumber;
                            double percentParked = GetPercentageOfParkedCores(totalCoresNumber, parkedCoresNumber);
                            double percentUnparked = 100 - percentParked;

                            // Each update adds exactly one chart point stamped with the current
                            // time.
                            ChartCoreParkingData chartCoreParkingData = new ChartCoreParkingData(DateTime.Now, percentParked, percentUnparked, parkedCoresNumber, enabledCoresNumber);

                            // The point must be stored before the title is updated, and then the
                            // per-core rows are updated.
                            this.SetData(chartCoreParkingData);

                            this.SetTitle(percentParked, percentUnparked);

                            // Sensors without a row, meaning they were not present when Initialize
                            // ran, are skipped.
                            foreach (var sensor in coreParkingSensors)
                            {
                                if (_sensorDataLookup.ContainsKey(sensor.Identifier))
                                {
                                    _sensorDataLookup[sensor.Identifier].CurrentState = sensor.Value;
                                    _sensorDataLookup[sensor.Identifier].CurrentStateFormatted = sensor.ValueFormatted(SensorValueFormattingType.GridFormatted);

                                    if (sensor.Average != null)
                                    {
                                        if (sensor.Average != null)
                                        {
                                            // Same arithmetic as in Initialize: an Average of 0.4
                                            // gives 60 percent enabled and 40 percent parked.
                                            _sensorDataLookup[sensor.Identifier].PercentOfTimeEnabled = (float)Math.Round(100 - ((float)sensor.Average * 100), 2);

                                            _sensorDataLookup[sensor.Identifier].PercentOfTimeParked = (float)Math.Round(100 - (100 - ((float)sensor.Average * 100)), 2);

                                            // Skips the zeroing below, which applies only when no
                                            // average is available.
                                            continue;
                                        }
                                    }

                                    // With no average both columns show 0, so the pair no longer
                                    // adds up to 100.
                                    _sensorDataLookup[sensor.Identifier].PercentOfTimeParked = 0;
                                    _sensorDataLookup[sensor.Identifier].PercentOfTimeEnabled = 0;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Resources.UpdateGridDataSource_Error, ex);
                this.ShowException(ex, Resources.UpdateGridDataSource_Error);
            }
        }

        /// <summary>
        /// Percentage of sensors whose value is 1, rounded to two places; returns 0 for a null or
        /// empty list.
        /// </summary>
        private double GetPercentageOfParkedCores(List<ISensor> coreParkingSensors)
        {
            double percentageParkedCores = 0;

            if (coreParkingSensors != null && coreParkingSensors.Count > 0)
            {
                // Value 1 marks a parked core throughout this control.
                List<ISensor> parkedCoresSensors = coreParkingSensors.Where(s => s.Value == 1).ToList();

                if (parkedCoresSensors != null)
                {
                    int parkedCoresNumber = parkedCoresSensors.Count;
                    int totalCoresNumber = coreParkingSensors.Count;

                    // For example, 3 parked out of 7 gives 42.86.
                    percentageParkedCores = Math.Round(parkedCoresNumber * 100.0 / totalCoresNumber, 2);
                }
            }

            return percentageParkedCores;
        }

        /// <summary>
        /// Same rounding as the list overload, from counts already computed: 1 of 4 gives 25. A
        /// total of 0 gives 0 instead of dividing by zero.
        /// </summary>
        private double GetPercentageOfParkedCores(int totalNumberOfCores, int parkedCoresNumber)
        {
            double percentageParkedCores = 0;

            if (totalNumberOfCores > 0)
            {
                percentageParkedCores = Math.Round(parkedCoresNumber * 100.0 / totalNumberOfCores, 2);
            }

            return percentageParkedCores;
        }

        /// <summary>
        /// Counts sensors whose value is exactly 1; returns 0 for a null or empty list.
        /// </summary>
        private int GetNumberOfParkedCores(List<ISensor> coreParkingSensors)
        {
            int parkedCores = 0;

            if (coreParkingSensors != null && coreParkingSensors.Count > 0)
            {
                List<ISensor> parkedCoresSensors = coreParkingSensors.Where(s => s.Value == 1).ToList();

                if (parkedCoresSensors != null)
                {
                    parkedCores = parkedCoresSensors.Count;
                }
            }

            return parkedCores;
        }

        /// <summary>
        /// Total minus sensors with value 1. Any value other than 1 counts as enabled, so 8 sensors
        /// with 3 ones give 5.
        /// </summary>
        private int GetNumberOfEnabledCores(List<ISensor> coreParkingSensors)
        {
            int enabledCores = 0;

            if (coreParkingSensors != null && coreParkingSensors.Count > 0)
            {
                int totalCores = coreParkingSensors.Count;

                List<ISensor> parkedCoresSensors = coreParkingSensors.Where(s => s.Value == 1).ToList();

                if (parkedCoresSensors != null)
                {
                    enabledCores = totalCores - parkedCoresSensors.Count;
                }
            }

            return enabledCores;
        }

        /// <summary>Set row focus on grid control.
        /// </summary>
        public void ResetRowFocus()
        {
            // Used after binding and after format rule changes.
            try
            {
                if (this.gridViewCoreData != null)
                {
                    // Moves focus to no row, so no row shows focus.
                    this.gridViewCoreData.FocusInvalidRow();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Resources.UcCoreParkingData_ResetRowFocus_Error, ex);
            }
        }

        /// <summary>Refresh core parking grid.
        /// </summary>
        private void RefreshCoreParkingDataGrid()
        {
            // Reloads the view's data, then invalidates, updates and repaints the control in that
            // order.
            if (this.gridViewCoreData != null)
            {
                this.gridViewCoreData.RefreshData();
                this.gridCoreData.Invalidate(true);
                this.gridCoreData.Update();
                this.gridCoreData.Refresh();
            }
        }

        //impllement other part of interface class (chart part)

        public string Palette
        {
            // Write-only. A name the chart's palette repository does not contain is ignored and
            // the current palette stays.
            set
            {
                if (this.chartCpuCoreParking.PaletteRepository != null && this.chartCpuCoreParking.PaletteRepository.PaletteNames != null && this.chartCpuCoreParking.PaletteRepository.PaletteNames.Contains(value))
                {
                    this.chartCpuCoreParking.PaletteName = value;
                }
            }
        }

        /// <summary>
        /// Minutes of chart history; a new value takes effect the next time SetData runs.
        /// </summary>
        public int SelectedTimeRange
        {
            get { return _chartSelectedTimeRange; }
            set { _chartSelectedTimeRange = value; }
        }

        /// <summary>
        /// Write-only; replaces the text of the first chart title, the one the designer creates.
        /// SetTitle uses it on every update.
        /// </summary>
        public string Title
        {
            set
            {
                if (this.chartCpuCoreParking.Titles != null && this.chartCpuCoreParking.Titles.Count > 0)
                {
                    this.chartCpuCoreParking.Titles[0].Text = value;
                }
            }
        }
        /// <summary>
        /// Write-only entry point for callers; assigning a list runs a full UpdateGridDataSource
        /// pass.
        /// </summary>
        public List<ISensor> CoreParkingDistributionDataSource
        {
            set 
            { 
                this.UpdateGridDataSource(value);
            }
        }

        /// <summary>
        /// Clears only the chart history; grid rows and their values stay.
        /// </summary>
        public void ClearDataSource()
        {
            _chartCoreParkingDataCollection.Clear();
        }

        /// <summary>
        /// Adds a tooltip to both average columns that includes the column caption and the
        /// averaging window in minutes. A value of 0 or less clears the tooltips.
        /// </summary>
        public void SetTimeRangeTextForAverageGridColumn(int minutes)
        {
            const string gridColumnTimeEnabledName = "gcTimeEnabled";
            const string gridColumnTimeParkedName = "gcTimeParked";

            // A null view also lands in the else branch.
            if (this.gridViewCoreData != null && minutes > 0)
            {
                if (this.gridViewCoreData.Columns != null && this.gridViewCoreData.Columns.Count > 0)
                {
                    GridColumn gridColumnTimeEnabled = this.gridViewCoreData.Columns.ColumnByName(gridColumnTimeEnabledName);
                    GridColumn gridColumnTimeParked = this.gridViewCoreData.Columns.ColumnByName(gridColumnTimeParkedName);

                    if (gridColumnTimeEnabled != null && gridColumnTimeEnabled.Caption != null)
                    {
                        // Column names here must match the designer's Name values, since
                        // ColumnByName looks them up by name.
                        gridColumnTimeEnabled.ToolTip = string.Format(Resources.UcCoreParkingData_SetTimeRangeTextForAverageGridColumn_Message, gridColumnTimeEnabled.Caption, minutes);
                    }

                    if (gridColumnTimeParked != null && gridColumnTimeParked.Caption != null)
                    {
                        gridColumnTimeParked.ToolTip = string.Format(Resources.UcCoreParkingData_SetTimeRangeTextForAverageGridColumn_Message, gridColumnTimeParked.Caption, minutes);
                    }
                }

            }
            else
            {
                if (this.gridViewCoreData.Columns != null && this.gridViewCoreData.Columns.Count > 0)
                {
                    GridColumn gridColumnTimeEnabled = this.gridViewCoreData.Columns.ColumnByName(gridColumnTimeEnabledName);
                    GridColumn gridColumnTimeParked = this.gridViewCoreData.Columns.ColumnByName(gridColumnTimeParkedName);

                    if (gridColumnTimeEnabled != null && gridColumnTimeEnabled.Caption != null)
                    {
                        gridColumnTimeEnabled.ToolTip = string.Empty;
                    }

                    if (gridColumnTimeParked != null && gridColumnTimeParked.Caption != null)
                    {
                        gridColumnTimeParked.ToolTip = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Adds one point, drops points older than SelectedTimeRange minutes before it, then resets
        /// the axis ranges. A null point changes nothing.
        /// </summary>
        public void SetData(ChartCoreParkingData chartData)
        {
            if (chartData != null)
            {
                this._chartCoreParkingDataCollection.Add(chartData);                

                //remove excess old data
                if (_chartCoreParkingDataCollection.Count > 0)
                {
                    // The point just added never meets this condition, because its own timestamp
                    // is not earlier than itself minus the range, so the loop stops before the
                    // collection is empty. For example, with 20 minutes and a new point at 10:30,
                    // points before 10:10 are removed.
                    while (_chartCoreParkingDataCollection[0].TimeStamp < chartData.TimeStamp.AddMinutes(_chartSelectedTimeRange * -1))
                    {
                        _chartCoreParkingDataCollection.RemoveAt(0);
                    }
                }

                if (chartCpuCoreParking.Diagram != null)
                {
                    var diagram = (SwiftPlotDiagram)chartCpuCoreParking.Diagram;

                    // The whole range ends at the current time rather than at the point's
                    // timestamp, and spans the same number of minutes used for trimming.
                    diagram.AxisX.WholeRange.SetMinMaxValues(DateTime.Now.AddMinutes(_chartSelectedTimeRange * -1), DateTime.Now);

                    //change chart zoom to allow new data to be visible
                    if (_mainChartManualZoom == false)
                    {
                        // A saved window width is kept. For example, after a scroll that showed 90
                        // seconds, the view keeps showing the latest 90 seconds.
                        if (_mainChartTimeRange != TimeSpan.MinValue)
                        {
                            diagram.AxisX.VisualRange.SetMinMaxValues(DateTime.Now.AddSeconds(-_mainChartTimeRange.TotalSeconds), DateTime.Now);
                        }
                        else
                        {
                            // Default visible window of one minute before any scroll.
                            diagram.AxisX.VisualRange.SetMinMaxValues(DateTime.Now.AddMinutes(-1), DateTime.Now);
                        }
                    }
                }
            }
        }

        // Set diagram title
        private void SetTitle(double percentParked, double percentUnparked)
        {
            // Guards against negative percentages before the title text is rebuilt.
            if (percentParked >= 0 && percentUnparked >= 0)
            {
                // The unparked percentage is the first format argument and the parked one the
                // second.
                this.Title = string.Format(Resources.UcCoreParkingData_SetTitle_Message, percentUnparked, percentParked);
            }
        }

        /// <summary>Show or hide grid loading panel.
        /// </summary>
        /// <param name="showPanel">if set to <c>true</c> [show panel].</param>
        public void ShowGridLoadingPanel(bool showPanel)
        {
            // Initialize calls this with false in its finally block; failures are only logged.
            try
            {
                if (this.gridViewCoreData != null)
                {
                    if (showPanel)
                    {
                        gridViewCoreData.ShowLoadingPanel();
                    }
                    else
                    {
                        gridViewCoreData.HideLoadingPanel();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Resources.ProcessorDetails_ShowGridLoadingPanel_Error, ex);
            }
        }

        #endregion

        #region Events

        /// <summary>Core parking chart scroll.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DevExpress.XtraCharts.ChartScrollEventArgs"/> instance containing the event data.</param>
        internal void chartCpuSensors_Scroll(object sender, ChartScrollEventArgs e)
        {
            // Same logic as chartCpuCoreParking_Scroll, which the designer wires to the chart's
            // Scroll event.
            SwiftPlotDiagram diagram = (SwiftPlotDiagram)chartCpuCoreParking.Diagram;

            DateTime newMinValue = (DateTime)e.NewXRange.MinValue;
            DateTime newMaxValue = (DateTime)e.NewXRange.MaxValue;

            _mainChartTimeRange = newMaxValue - newMinValue;

            DateTime wholeMinValue = (DateTime)diagram.AxisX.WholeRange.MinValue;
            DateTime wholeMaxValue = (DateTime)diagram.AxisX.WholeRange.MaxValue;

            // Manual mode is chosen only when both edges of the new range are more than one second
            // from the whole range's edges.
            if (Math.Abs(newMinValue.Subtract(wholeMinValue).TotalSeconds) > 1 && Math.Abs(newMaxValue.Subtract(wholeMaxValue).TotalSeconds) > 1)
            {
                _mainChartManualZoom = true;
            }
            else
            {
                _mainChartManualZoom = false;
            }
        }

        /// <summary>Core parking chart zoom.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DevExpress.XtraCharts.ChartZoomEventArgs"/> instance containing the event data.</param>
        internal void chartCpuSensors_Zoom(object sender, ChartZoomEventArgs e)
        {
            // Any zoom freezes the automatic window; only a later scroll that reaches an edge
            // releases it.
            _mainChartManualZoom = true;
        }

        /// <summary> Show exception.
        /// </summary>
        /// <param name="exception">Exception details.</param>
        /// <param name="customError">Custom error in case exception details are null</param>
        private void ShowException(Exception exception, string customError)
        {
            // Failures while showing the error are logged rather than thrown.
            try
            {
                ApplicationExceptionService.ShowException(exception, customError, this);
            }
            catch (Exception ex)
            {
                _logger.Error(Resources.ProcessorDetails_ShowException_Error, ex);
            }
        }

        /// <summary>
        /// Handles the chart's Scroll event. It remembers the new window width and decides whether
        /// SetData should keep following new data.
        /// </summary>
        private void chartCpuCoreParking_Scroll(object sender, ChartScrollEventArgs e)
        {
            SwiftPlotDiagram diagram = (SwiftPlotDiagram)chartCpuCoreParking.Diagram;

            DateTime newMinValue = (DateTime)e.NewXRange.MinValue;
            DateTime newMaxValue = (DateTime)e.NewXRange.MaxValue;

            // This width is reused by SetData to size the window at the newest data.
            _mainChartTimeRange = newMaxValue - newMinValue;

            DateTime wholeMinValue = (DateTime)diagram.AxisX.WholeRange.MinValue;
            DateTime wholeMaxValue = (DateTime)diagram.AxisX.WholeRange.MaxValue;

            // For example, with a whole range from 10:00 to 10:20, scrolling to 10:05 to 10:10
            // sets manual mode, while 10:15 to 10:20 touches the right edge, clears it and resumes
            // following new data.
            if (Math.Abs(newMinValue.Subtract(wholeMinValue).TotalSeconds) > 1 && Math.Abs(newMaxValue.Subtract(wholeMaxValue).TotalSeconds) > 1)
            {
                _mainChartManualZoom = true;
            }
            else
            {
                _mainChartManualZoom = false;
            }
        }

        /// <summary>
        /// Handles the chart's Zoom event; any zoom stops SetData from moving the visible range.
        /// </summary>
        private void chartCpuCoreParking_Zoom(object sender, ChartZoomEventArgs e)
        {
            _mainChartManualZoom = true;
        }

        /// <summary>
        /// Saved data bar styles are applied when the grid loads, after the designer rules exist.
        /// </summary>
        private void gridCoreData_Load(object sender, EventArgs e)
        {
            this.InitializeDataBarRulesPredefinedName();
        }

        // Handler for option when user change conditional format options or selection
        private void FormatRules_CollectionChanged(object sender, DevExpress.XtraEditors.FormatConditionCollectionChangedEventArgs e)
        {
            // Saves the style of a newly added data bar rule so
            // InitializeDataBarRulesPredefinedName can restore it on the next load. Removals and
            // other rule types change no settings, but row focus is still reset.
            try
            {
                //get the data bar conditional format rules 
                if (e.Action == CollectionChangedAction.Add && e.Element != null && e.Element.Rule != null && e.Element.Rule.GetType() == typeof(FormatConditionRuleDataBar))
                {
                    // Returns null when the rule cannot be cast; nothing is saved then.
                    var ruleDataBar = TryCastFormatConditionBaseRule(e.Element);

                    if (ruleDataBar != null)
                    {
                        // The owning grid rule is found by rule reference to learn which column it
                        // is on.
                        GridFormatRule gridRule = this.gridViewCoreData.FormatRules.Where(r => r.Rule == ruleDataBar).SingleOrDefault();

                        if (gridRule != null && gridRule.Column != null)
                        {
                            const string gridColumnTimeEnabledName = "gcTimeEnabled";
                            const string gridColumnTimeParkedName = "gcTimeParked";

                            // Column names must match the designer names; rules on other columns
                            // are ignored.
                            if (gridRule.Column.Name == gridColumnTimeEnabledName)
                            {
                                if (DataBarRulePredefinedName.NameExists(ruleDataBar.PredefinedName))
                                {
                                    // Only style names that DataBarRulePredefinedName knows are
                                    // stored, as type ids.
                                    _appSettingManager.GridDataBarRulePredefinedNameCoresEnabled = (int)DataBarRulePredefinedName.GetPredefinedNameTypeByName(ruleDataBar.PredefinedName);
                                }
                            }
                            else if (gridRule.Column.Name == gridColumnTimeParkedName)
                            {
                                if (DataBarRulePredefinedName.NameExists(ruleDataBar.PredefinedName))
                                {
                                    _appSettingManager.GridDataBarRulePredefinedNameCoresParked = (int)DataBarRulePredefinedName.GetPredefinedNameTypeByName(ruleDataBar.PredefinedName);
                                }
                            }
                        }
                    }
                }

                // Runs for every collection change, including the custom rules added in the
                // constructor.
                this.ResetRowFocus();
            }
            catch (Exception ex)
            {
                this._logger.Error(Resources.FormatRules_CollectionChanged_Error, ex);
            }
        }

        /// <summary>
        /// Wraps RuleCast so that any exception becomes a null result.
        /// </summary>
        private FormatConditionRuleDataBar TryCastFormatConditionBaseRule(FormatRuleBase rule)
        {
            try
            {
                return rule.RuleCast<FormatConditionRuleDataBar>();
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Handles the layout splitter's move event and records its new Y position.
        /// </summary>
        private void splitterCoreParkingControls_PositionChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                // The sender is cast to SplitterItem, since this handler is attached to the
                // splitter.
                _splitterLocationPositionY = ((SplitterItem)sender).Location.Y;
            }
        }

        /// <summary>
        /// Runs when the control loads: applies license-dependent menu options, then records the
        /// splitter's starting position.
        /// </summary>
        private void UcCoreParkingData_Load(object sender, EventArgs e)
        {
            this.InitializeLicensedContent();

            // Captures the position from the layout, so SplitterLocationPositionY is valid before
            // the user moves the splitter.
            _splitterLocationPositionY = this.splitterCoreParkingControls.Location.Y;
        }

        #endregion
    }
}
