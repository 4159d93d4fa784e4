/*
 * Handles the user actions on the processor control. Tile clicks choose which CPU sensor feeds the
 * line chart. The plan and mode combo boxes work through _processorPowerManager, track bars copy
 * their values into labels, and toolbar items change dock panel visibility or raise the control's
 * events. Most handlers only hand off to members such as SetChartDataSource, RefreshData,
 * ApplySettings or InitializePowerMode. The shared state is _selectedChartSensor, which stops a
 * repeated tile click from rebinding the chart, and _selectedPowerScheme, which the plan combo
 * sets. The tile, plan, mode and toolbar check-item handlers catch exceptions and log them through
 * _logger, so nothing escapes to the caller.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using Processor.Management.Cpu;
using Processor.Management.Model.Sensors;
using MelneZo.QuickCPU.Model.Chart;
using MelneZo.QuickCPU.Model.Event;
using MelneZo.QuickCPU.Model.Power;
using Processor.Management.Power.Model;
using Processor.Management.Power.Service.Message;
using System;
using System.Linq;
using DevExpress.Utils;
using SmartAssembly.StringsEncoding;
using System.Windows.Forms;

namespace MelneZo.QuickCPU.Controls
{
    /// <summary>
    /// Provides components for data visualization and access to processor properties and power state options
    /// </summary>
    public partial class UcProcessorMain : XtraUserControl
    {
        /// <summary>
        /// Sets which of the CpuPower and CpuClock panes shows the X axis and scrolls. In each
        /// branch, axis visibility and axis scrolling are switched together for a pane, and exactly
        /// one of the two panes gets both. If you change one of these calls, change its partner
        /// too, or a pane ends up with a scrollable axis it does not show.
        /// </summary>
        private void InitializeDockableCpuLineChartsVisibility()
        {
            // With _isPowerPackageEnabled true, the power pane is set to Auto visibility and takes
            // the X axis, and the clock pane loses it. With it false, the power pane is forced
            // Visible without an axis, and the clock pane takes the axis.
            if (_isPowerPackageEnabled)
            {
                ucCpuLineCharts.SetPaneVisibilityState(ApplicationChartType.CpuPower, DevExpress.XtraCharts.ChartElementVisibility.Auto);
                ucCpuLineCharts.SetAxisXVisibilityInPane(true, ApplicationChartType.CpuPower);
                ucCpuLineCharts.SetAxisXScrollingInPane(ApplicationChartType.CpuPower, true);

                ucCpuLineCharts.SetAxisXVisibilityInPane(false, ApplicationChartType.CpuClock);
                ucCpuLineCharts.SetAxisXScrollingInPane(ApplicationChartType.CpuClock, false);

            }
            else
            {
                ucCpuLineCharts.SetPaneVisibilityState(ApplicationChartType.CpuPower, DevExpress.XtraCharts.ChartElementVisibility.Visible);
                ucCpuLineCharts.SetAxisXVisibilityInPane(false, ApplicationChartType.CpuPower);
                ucCpuLineCharts.SetAxisXScrollingInPane(ApplicationChartType.CpuPower, false);

                ucCpuLineCharts.SetAxisXVisibilityInPane(true, ApplicationChartType.CpuClock);
                ucCpuLineCharts.SetAxisXScrollingInPane(ApplicationChartType.CpuClock, true);
            }
        }

        /// <summary>
        /// Ignores clicks on items without a Tag, because the Tag is the only key
        /// ProcessTileItemClick uses to choose a sensor.
        /// </summary>
        private void tileItem_ItemClick(object sender, TileItemEventArgs e)
        {
            if (e.Item != null && e.Item.Tag != null)
            {
                ProcessTileItemClick(e.Item.Tag);
            }
        }

        /// <summary>
        /// Maps a tile tag to a sensor and binds that sensor to the chart. Each named branch
        /// rebinds only when no sensor is charted yet or the charted one has a different
        /// SensorType, so clicking the active tile again does nothing. Any exception, including one
        /// thrown by a sensor lookup, is logged and also shown to the user.
        /// </summary>
        private void ProcessTileItemClick(object itemTag)
        {
            try
            {
                if (itemTag != null)
                {
                    // A Tag that is not a string gives null here, so it falls through to the final
                    // default branch.
                    string tag = itemTag as string;

                    // These tag keys are the same keys dockManager_ActivePanelChanged uses for the
                    // temperature, load, clock and power panels. A tile and its matching panel
                    // must therefore carry the same tag.
                    if (tag == SmartAssembly.StringsEncoding.Strings.Get(107299452))
                    {
                        // Skips the work when a temperature sensor is already charted. If the
                        // selected sensor is null, the chart is treated as empty and the branch
                        // always runs.
                        if (_selectedChartSensor == null || _selectedChartSensor.SensorType != SensorType.Temperature)
                        {
                            // The tile is selected before the sensor lookup. If
                            // GetCpuPackageTemperatureSensor returns null, the tile is highlighted
                            // while the chart keeps its previous data source.
                            tileCpuData.SelectedItem = tileItemTemperature;
                            ISensor sensorTemp = GetCpuPackageTemperatureSensor();
                            if (sensorTemp != null)
                            {
                                SetChartDataSource(sensorTemp);
                            }
                        }
                    }
                    else if (tag == SmartAssembly.StringsEncoding.Strings.Get(107131396))
                    {
                        if (_selectedChartSensor == null || _selectedChartSensor.SensorType != SensorType.Load)
                        {
                            tileCpuData.SelectedItem = tileItemUtilization;
                            // Asks for the package-level load sensor. A null result leaves the
                            // chart unchanged, as in the other branches.
                            ISensor sensorUtilization = GetCpuLoadSensor(SensorAttributeType.Package, false);
                            if (sensorUtilization != null)
                            {
                                SetChartDataSource(sensorUtilization);
                            }
                        }
                    }
                    else if (tag == SmartAssembly.StringsEncoding.Strings.Get(107131419))
                    {
                        if (_selectedChartSensor == null || _selectedChartSensor.SensorType != SensorType.Clock)
                        {
                            tileCpuData.SelectedItem = tileItemClock;
                            // Asks for the package-level clock sensor in the same way as the load
                            // branch.
                            ISensor sensorClock = GetCpuClockSensor(SensorAttributeType.Package, false);
                            if (sensorClock != null)
                            {
                                SetChartDataSource(sensorClock);
                            }
                        }
                    }
                    else if (tag == SmartAssembly.StringsEncoding.Strings.Get(107131410))
                    {
                        if (_selectedChartSensor == null || _selectedChartSensor.SensorType != SensorType.Power)
                        {
                            tileCpuData.SelectedItem = tileItemPower;
                            ISensor sensorPower = null;
                            // The power sensor is chosen per vendor. Intel CPUs are matched by
                            // sensor name, and all other vendors by the Package granularity flag.
                            if (_cpu.Vendor == CpuVendor.Intel)
                            {
                                // SingleOrDefault returns null when nothing matches. It throws
                                // when more than one sensor matches, and the catch block below
                                // then logs and shows that exception.
                                sensorPower = _cpu.Sensors.Where(s => s.SensorType == SensorType.Power && s.Name == SmartAssembly.StringsEncoding.Strings.Get(107206149)).SingleOrDefault();
                            }
                            else
                            {
                                // HasFlag accepts any power sensor whose granularity includes
                                // Package, even if other flags are also set. Two such sensors
                                // would make SingleOrDefault throw.
                                sensorPower = _cpu.Sensors.Where(s => s.SensorType == SensorType.Power && s.SensorGranularity.HasFlag(SensorAttributeType.Package)).SingleOrDefault();
                            }

                            if (sensorPower != null)
                            {
                                SetChartDataSource(sensorPower);
                            }
                        }
                    }
                    else if (tag == SmartAssembly.StringsEncoding.Strings.Get(107131881))
                    {
                        if (_selectedChartSensor == null || _selectedChartSensor.SensorType != SensorType.Voltage)
                        {
                            tileCpuData.SelectedItem = tileItemVid;
                            ISensor cpuVoltageSensor = null;
                            // Intel reads the package-level voltage sensor. Other vendors read the
                            // SoC voltage sensor, with the second argument set to true instead of
                            // false.
                            if (_cpu.Vendor == CpuVendor.Intel)
                            {
                                cpuVoltageSensor = GetCpuVoltageSensor(SensorAttributeType.Package, false);
                            }
                            else
                            {
                                cpuVoltageSensor = GetCpuVoltageSensor(SensorAttributeType.SoC, true);
                            }

                            if (cpuVoltageSensor != null)
                            {
                                SetChartDataSource(cpuVoltageSensor);
                            }
                        }
                    }
                    else
                    {
                        // Default for any unrecognised tag. Unlike the temperature branch, it does
                        // not check _selectedChartSensor, so it rebinds temperature even when
                        // temperature is already charted.
                        tileCpuData.SelectedItem = tileItemTemperature;
                        ISensor sensorTemperature = GetCpuPackageTemperatureSensor();
                        if (sensorTemperature != null)
                        {
                            SetChartDataSource(sensorTemperature);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // The same string key serves as the log message and the text shown to the user.
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107131876), ex);
                ShowException(ex, SmartAssembly.StringsEncoding.Strings.Get(107131876));
            }
        }

        /// <summary>
        /// Marks right-button presses as handled when they arrive as DXMouseEventArgs, so the tile
        /// control does not act on them. Other buttons, and plain MouseEventArgs, pass through
        /// untouched.
        /// </summary>
        private void tileCpuData_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            DXMouseEventArgs dxArgs = e as DXMouseEventArgs;
            if (dxArgs != null)
            {
                dxArgs.Handled = true;
            }
        }

        /// <summary>
        /// Keeps the activate link in step with the chosen plan. The link is disabled with one
        /// caption when the chosen plan is already active, and enabled with another caption
        /// otherwise.
        /// </summary>
        private void comboActivePowerPlan_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The selection is stored before any check. _selectedPowerScheme is therefore
                // updated even when the link state below is left alone.
                _selectedPowerScheme = (PowerScheme)((ComboBoxEdit)sender).SelectedItem;

                Guid activeScheme = _processorPowerManager.GetActivePowerSchemeId();

                // If nothing is selected, or the manager reports Guid.Empty as the active scheme,
                // the link keeps whatever state and caption it had before.
                if (_selectedPowerScheme != null && activeScheme != Guid.Empty)
                {
                    if (_selectedPowerScheme.SchemeGuid == activeScheme)
                    {
                        linkActivatePowerPlan.Enabled = false;
                        linkActivatePowerPlan.Text = SmartAssembly.StringsEncoding.Strings.Get(107396958);
                    }
                    else
                    {
                        linkActivatePowerPlan.Enabled = true;
                        linkActivatePowerPlan.Text = SmartAssembly.StringsEncoding.Strings.Get(107131815);
                    }
                }

            }
            catch (Exception ex)
            {
                // Failures here are only logged. Unlike ProcessTileItemClick, this handler does
                // not show an error to the user.
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107131826), ex);
            }
        }

        /// <summary>
        /// Initializes the power mode based on the selected power mode.
        /// This method is an event handler for the SelectedIndexChanged event of the comboActivePowerMode control.
        /// </summary>
        private void comboActivePowerMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitializePowerMode();
        }

        /// <summary>
        /// Applies the new power mode before the combo box commits the value. Setting e.Cancel when
        /// the manager fails keeps the combo on its previous mode. When the overlay is unavailable,
        /// the active plan is incompatible, battery saver is on, or the new value is not a
        /// PowerMode, the combo changes without SetPowerMode being called.
        /// </summary>
        private void comboActivePowerMode_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                if (_isPowerModeOverlayAvailable)
                {
                    PowerMode powerModeToSet = null;

                    // The is check already excludes null, so the null test adds nothing.
                    if (e.NewValue != null && e.NewValue is PowerMode)
                    {
                        powerModeToSet = e.NewValue as PowerMode;
                    }

                    // The active scheme and the battery saver status are read again on every
                    // change, so the check reflects the current system state rather than a cached
                    // one.
                    Guid activeScheme = _processorPowerManager.GetActivePowerSchemeId();
                    bool batterySaverStatus = _processorPowerManager.GetBatterySaverStatus();

                    // All three conditions must hold before any mode is sent. For example, with a
                    // compatible plan and a valid mode but battery saver on, the branch is skipped
                    // and no error is raised.
                    if (ProcessorPowerPlan.IsCompatibleWithPowerMode(activeScheme) && !batterySaverStatus && powerModeToSet != null)
                    {
                        SetPowerModeControlState(true);
                        SetPowerModeResponse response = _processorPowerManager.SetPowerMode(powerModeToSet);
                        if (!response.Success)
                        {
                            // Cancelling the change keeps the combo box showing the mode that is
                            // actually in effect. The manager's message and stack trace go to the
                            // log.
                            e.Cancel = true;
                            _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107131753), response.Message, response.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception also cancels the edit, so the combo box never shows a mode that was
                // not applied.
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107131732), ex);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The four track-bar handlers format the slider Value with the same format string key, so
        /// editing that one string changes every index label. The sender is cast with as and used
        /// directly, so each handler must only be attached to TrackBarControl events.
        /// </summary>
        private void trackCpuCoreParking_ValueChanged(object sender, EventArgs e)
        {
            lblCoreParkingIndex.Text = String.Format(SmartAssembly.StringsEncoding.Strings.Get(107402780), (sender as TrackBarControl).Value.ToString());
        }

        private void trackFrequencyScaling_ValueChanged(object sender, EventArgs e)
        {
            // Copies the frequency scaling slider value into its label, in the same format as the
            // other sliders.
            lblFrequencyScalingIndex.Text = String.Format(SmartAssembly.StringsEncoding.Strings.Get(107402780), (sender as TrackBarControl).Value.ToString());
        }

        private void trackCpuTurboBoost_ValueChanged(object sender, EventArgs e)
        {
            // Copies the turbo boost slider value into its label.
            lblTurboBoostIndex.Text = String.Format(SmartAssembly.StringsEncoding.Strings.Get(107402780), (sender as TrackBarControl).Value.ToString());
        }

        private void trackPerformancePreference_ValueChanged(object sender, EventArgs e)
        {
            // Copies the performance preference slider value into its label.
            lblPerformancePreference.Text = String.Format(SmartAssembly.StringsEncoding.Strings.Get(107402780), (sender as TrackBarControl).Value.ToString());
        }

        private void linkActivatePowerPlan_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Activation works on the plan chosen in the combo box. The link is only enabled while
            // that plan differs from the active one.
            ActivateSelectedPowerPlan();
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            ApplySettings();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reloads the data first and then resets row focus in the sensor grids.
            // barBtnRefresh_ItemClick uses the same two steps in the same order, so the button and
            // the toolbar item behave alike.
            RefreshData();
            ResetGridRowFocusForControls();

        }

        /// <summary>
        /// On selects AC and Off selects DC. Both the editable power settings and the actual-state
        /// display are reinitialised for that power source, and the tooltip is updated to match.
        /// </summary>
        private void togglePowerState_Toggled(object sender, EventArgs e)
        {
            if (sender != null)
            {
                // The sender is cast with as and dereferenced, so this handler must only be wired
                // to a ToggleSwitch.
                if ((sender as DevExpress.XtraEditors.ToggleSwitch).IsOn)
                {
                    (sender as DevExpress.XtraEditors.ToggleSwitch).ToolTip = SmartAssembly.StringsEncoding.Strings.Get(107131671);
                    InitializePowerSettingControls(PowerStateType.AC);
                    InitializeActualPowerStateControl(PowerStateType.AC);
                }
                else
                {
                    (sender as DevExpress.XtraEditors.ToggleSwitch).ToolTip = SmartAssembly.StringsEncoding.Strings.Get(107131074);
                    InitializePowerSettingControls(PowerStateType.DC);
                    InitializeActualPowerStateControl(PowerStateType.DC);
                }
            }
        }

        /// <summary>
        /// When a dock panel becomes active, resets the grid row focus of the sensor control that
        /// belongs to its tag. Four keys match the tile keys in ProcessTileItemClick, and one extra
        /// key selects core parking. Panels with any other tag, or no tag, are ignored.
        /// </summary>
        private void dockManager_ActivePanelChanged(object sender, DevExpress.XtraBars.Docking.ActivePanelChangedEventArgs e)
        {
            if (e.Panel != null && e.Panel.Tag != null)
            {
                if (e.Panel.Tag.ToString() == SmartAssembly.StringsEncoding.Strings.Get(107299452))
                {
                    ucSensorTemperature.ResetRowFocus();
                }
                else if (e.Panel.Tag.ToString() == SmartAssembly.StringsEncoding.Strings.Get(107131396))
                {
                    ucSensorUtilization.ResetRowFocus();
                }
                else if (e.Panel.Tag.ToString() == SmartAssembly.StringsEncoding.Strings.Get(107131419))
                {
                    ucSensorClock.ResetRowFocus();
                }
                else if (e.Panel.Tag.ToString() == SmartAssembly.StringsEncoding.Strings.Get(107131021))
                {
                    ucCoreParking.ResetRowFocus();
                }
                else if (e.Panel.Tag.ToString() == SmartAssembly.StringsEncoding.Strings.Get(107131410))
                {
                    ucSensorPower.ResetRowFocus();
                }
            }
        }

        private void iddleStateSettingMonitor_Apply(object sender, EventArgs e)
        {
            // Forwards the apply action to IdleStateSettingMonitorSet with the original sender.
            // When nothing has subscribed, it does nothing.
            if (IdleStateSettingMonitorSet != null)
            {
                IdleStateSettingMonitorSet(sender, e);
            }
        }

        private void linkIddleConfig_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Opens the power state configuration dialog.
            ShowPowerStateConfigurationDialog();
        }

        private void barBtnPerformanceMinimum_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Each of the three profile buttons raises OnSetPerformanceProfileType with this
            // control as the sender, its own PerformanceSettingType, and false as the second
            // argument.
            if (OnSetPerformanceProfileType != null)
            {
                OnSetPerformanceProfileType(this, new PerformanceTypeEventArgs(PerformanceSettingType.Minimum, false));
            }
        }

        private void barBtnBalancedPerformance_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The balanced button maps to PerformanceSettingType.Auto.
            if (OnSetPerformanceProfileType != null)
            {
                OnSetPerformanceProfileType(this, new PerformanceTypeEventArgs(PerformanceSettingType.Auto, false));
            }
        }

        private void barBtnMaximumPerformance_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The maximum button maps to PerformanceSettingType.Maximum.
            if (OnSetPerformanceProfileType != null)
            {
                OnSetPerformanceProfileType(this, new PerformanceTypeEventArgs(PerformanceSettingType.Maximum, false));
            }
        }

        private void barBtnRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same order as btnRefresh_Click: reload the data, then reset grid row focus.
            RefreshData();
            ResetGridRowFocusForControls();
        }

        private void dockManager_Load(object sender, EventArgs e)
        {
            // The load, visibility-change and closed-panel events all rebuild the toolbar check
            // states. The menu therefore tracks panel visibility however it changed, including
            // changes made by dragging or closing panels.
            InitializePanelVisibilityStatusForToolBarMenuItems();
        }

        private void dockManager_VisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e)
        {
            InitializePanelVisibilityStatusForToolBarMenuItems();
        }

        private void dockManager_ClosedPanel(object sender, DevExpress.XtraBars.Docking.DockPanelEventArgs e)
        {
            InitializePanelVisibilityStatusForToolBarMenuItems();
        }

        private void barBtnResetDockPanels_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Restores the default dock panel layout.
            RestoreDefaultPanelLayout();
        }

        private void barBtnResetTiles_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Restores the default tile layout.
            RestoreDefaultTileLayout();
        }

        private void barBtnResetPowerSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Restores the power schemes.
            RestorePowerSchemes();
        }

        #region toolbar menu items

        /// <summary>
        /// Makes the owning sub-menu act like a radio group for the core parking panel. The item
        /// whose caption matches the clicked caption is checked and all its siblings are unchecked.
        /// The caption then selects Visible, AutoHide or Hidden for dockPanelCoreParking. The five
        /// handlers below repeat this pattern exactly, differing only in the dock panel and the log
        /// key.
        /// </summary>
        private void barCheckItemCpuCoreParking_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Null event data or a missing owner item skips everything, including the
                // check-state update.
                if (e != null && e.Link != null && e.Link.OwnerItem != null)
                {
                    // Walks every link of the owning sub-menu. Items are matched by Caption, so
                    // two items sharing a caption would both end up checked.
                    foreach (BarCheckItemLink itemLink in (e.Link.OwnerItem as DevExpress.XtraBars.BarSubItem).ItemLinks)
                    {
                        BarCheckItem checkItem = itemLink.Item;
                        if (checkItem != null)
                        {
                            if (checkItem.Caption == e.Item.Caption)
                            {
                                checkItem.Checked = true;

                                if (dockPanelCoreParking != null)
                                {
                                    // These three caption keys are shared by all six panel
                                    // handlers. A caption that matches none of them still changes
                                    // the check state but leaves the panel's visibility alone.
                                    if (checkItem.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131008))
                                    {
                                        // A panel in AutoHide is first set to Hidden and then to
                                        // Visible, rather than being switched straight from
                                        // AutoHide to Visible.
                                        if (dockPanelCoreParking.Visibility == DevExpress.XtraBars.Docking.DockVisibility.AutoHide)
                                        {
                                            dockPanelCoreParking.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                                        }
                                        dockPanelCoreParking.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                                    }
                                    else if (checkItem.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131027))
                                    {
                                        dockPanelCoreParking.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
                                    }
                                    else if (checkItem.Caption == SmartAssembly.StringsEncoding.Strings.Get(107130986))
                                    {
                                        dockPanelCoreParking.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                                    }
                                }

                            }
                            else
                            {
                                checkItem.Checked = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged only, with a key that is specific to this handler.
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107131005), ex);
            }
        }

        /// <summary>
        /// Same radio-group and visibility pattern as barCheckItemCpuCoreParking_ItemClick, applied
        /// to dockPanelTemperature.
        /// </summary>
        private void barCheckItemCpuTemperature_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (e != null && e.Link != null && e.Link.OwnerItem != null)
                {
                    foreach (BarCheckItemLink itemLink in (e.Link.OwnerItem as DevExpress.XtraBars.BarSubItem).ItemLinks)
                    {
                        BarCheckItem checkItem = itemLink.Item;
                        if (checkItem != null)
                        {
                            if (checkItem.Caption == e.Item.Caption)
                            {
                                checkItem.Checked = true;

                                if (dockPanelTemperature != null)
                                {
                                    if (checkItem.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131008))
                                    {
                                        // As for core parking, AutoHide goes through Hidden before
                                        // Visible.
                                        if (dockPanelTemperature.Visibility == DevExpress.XtraBars.Docking.DockVisibility.AutoHide)
                                        {
                                            dockPanelTemperature.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                                        }
                                        dockPanelTemperature.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                                    }
                                    else if (checkItem.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131027))
                                    {
                                        dockPanelTemperature.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
                                    }
                                    else if (checkItem.Caption == SmartAssembly.StringsEncoding.Strings.Get(107130986))
                                    {
                                        dockPanelTemperature.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                                    }
                                }

                            }
                            else
                            {
                                checkItem.Checked = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with the temperature handler's own key.
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107130884), ex);
            }
        }

        /// <summary>
        /// Same pattern, applied to dockPanelCpuUtilization.
        /// </summary>
        private void barCheckItemCpuUtilization_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (e != null && e.Link != null && e.Link.OwnerItem != null)
                {
                    foreach (BarCheckItemLink itemLink in (e.Link.OwnerItem as DevExpress.XtraBars.BarSubItem).ItemLinks)
                    {
                        BarCheckItem checkItem = itemLink.Item;
                        if (checkItem != null)
                        {
                            if (checkItem.Caption == e.Item.Caption)
                            {
                                checkItem.Checked = true;

                                if (dockPanelCpuUtilization != null)
                                {
                                    if (checkItem.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131008))
                                    {
                                        // As for core parking, AutoHide goes through Hidden before
                                        // Visible.
                                        if (dockPanelCpuUtilization.Visibility == DevExpress.XtraBars.Docking.DockVisibility.AutoHide)
                                        {
                                            dockPanelCpuUtilization.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                                        }
                                        dockPanelCpuUtilization.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                                    }
                                    else if (checkItem.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131027))
                                    {
                                        dockPanelCpuUtilization.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
                                    }
                                    else if (checkItem.Caption == SmartAssembly.StringsEncoding.Strings.Get(107130986))
                                    {
                                        dockPanelCpuUtilization.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                                    }
                                }

                            }
                            else
                            {
                                checkItem.Checked = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with the utilization handler's own key.
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107131299), ex);
            }
        }

        /// <summary>
        /// Same pattern, applied to dockPanelClock.
        /// </summary>
        private void barCheckItemCpuClock_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (e != null && e.Link != null && e.Link.OwnerItem != null)
                {
                    foreach (BarCheckItemLink itemLink in (e.Link.OwnerItem as DevExpress.XtraBars.BarSubItem).ItemLinks)
                    {
                        BarCheckItem checkItem = itemLink.Item;
                        if (checkItem != null)
                        {
                            if (checkItem.Caption == e.Item.Caption)
                            {
                                checkItem.Checked = true;

                                if (dockPanelClock != null)
                                {
                                    if (checkItem.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131008))
                                    {
                                        // As for core parking, AutoHide goes through Hidden before
                                        // Visible.
                                        if (dockPanelClock.Visibility == DevExpress.XtraBars.Docking.DockVisibility.AutoHide)
                                        {
                                            dockPanelClock.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                                        }
                                        dockPanelClock.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                                    }
                                    else if (checkItem.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131027))
                                    {
                                        dockPanelClock.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
                                    }
                                    else if (checkItem.Caption == SmartAssembly.StringsEncoding.Strings.Get(107130986))
                                    {
                                        dockPanelClock.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                                    }
                                }

                            }
                            else
                            {
                                checkItem.Checked = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with the clock handler's own key.
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107131202), ex);
            }
        }

        /// <summary>
        /// Same pattern, applied to dockPanelPower.
        /// </summary>
        private void barCheckItemCpuPower_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (e != null && e.Link != null && e.Link.OwnerItem != null)
                {
                    foreach (BarCheckItemLink itemLink in (e.Link.OwnerItem as DevExpress.XtraBars.BarSubItem).ItemLinks)
                    {
                        BarCheckItem checkItem = itemLink.Item;
                        if (checkItem != null)
                        {
                            if (checkItem.Caption == e.Item.Caption)
                            {
                                checkItem.Checked = true;

                                if (dockPanelPower != null)
                                {
                                    if (checkItem.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131008))
                                    {
                                        // As for core parking, AutoHide goes through Hidden before
                                        // Visible.
                                        if (dockPanelPower.Visibility == DevExpress.XtraBars.Docking.DockVisibility.AutoHide)
                                        {
                                            dockPanelPower.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                                        }
                                        dockPanelPower.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                                    }
                                    else if (checkItem.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131027))
                                    {
                                        dockPanelPower.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
                                    }
                                    else if (checkItem.Caption == SmartAssembly.StringsEncoding.Strings.Get(107130986))
                                    {
                                        dockPanelPower.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                                    }
                                }

                            }
                            else
                            {
                                checkItem.Checked = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with the power handler's own key.
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107130601), ex);
            }
        }

        /// <summary>
        /// Same pattern, applied to dockPanelCpuCharts, the panel that holds the line charts set up
        /// by InitializeDockableCpuLineChartsVisibility.
        /// </summary>
        private void barCheckItemCpuCharts_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (e != null && e.Link != null && e.Link.OwnerItem != null)
                {
                    foreach (BarCheckItemLink itemLink in (e.Link.OwnerItem as DevExpress.XtraBars.BarSubItem).ItemLinks)
                    {
                        BarCheckItem checkItem = itemLink.Item;
                        if (checkItem != null)
                        {
                            if (checkItem.Caption == e.Item.Caption)
                            {
                                checkItem.Checked = true;

                                if (dockPanelCpuCharts != null)
                                {
                                    if (checkItem.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131008))
                                    {
                                        // As for core parking, AutoHide goes through Hidden before
                                        // Visible.
                                        if (dockPanelCpuCharts.Visibility == DevExpress.XtraBars.Docking.DockVisibility.AutoHide)
                                        {
                                            dockPanelCpuCharts.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                                        }
                                        dockPanelCpuCharts.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                                    }
                                    else if (checkItem.Caption == SmartAssembly.StringsEncoding.Strings.Get(107131027))
                                    {
                                        dockPanelCpuCharts.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
                                    }
                                    else if (checkItem.Caption == SmartAssembly.StringsEncoding.Strings.Get(107130986))
                                    {
                                        dockPanelCpuCharts.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                                    }
                                }

                            }
                            else
                            {
                                checkItem.Checked = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with the charts handler's own key.
                _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107130544), ex);
            }
        }
        #endregion


    }
}
