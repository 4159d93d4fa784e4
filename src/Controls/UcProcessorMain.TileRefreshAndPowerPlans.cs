using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using MelneZo.CommonTypes;
using MelneZo.QuickCPU.Service;
using DevExpress.XtraEditors;
using DevExpress.XtraGauges.Core.Model;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Processor.Management.Cpu;
using Processor.Management.Model.Sensors;
using Processor.Management.Power.Model;
using Processor.Management.Power.Service;
using Processor.Management.Power.Service.Message;
using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU.Controls
{
    public partial class UcProcessorMain : XtraUserControl
    {
        #region private methods

        /// <summary>
        /// Queries the cpu temperature for AMD K15h processors.
        /// </summary>
        private void QueryAmdLegacyTemperatureSensors()
        {
            List<ISensor> sensorList = (_cpu.Sensors.Where(s => s.SensorType == SensorType.Temperature)).ToList();

            if(sensorList != null && sensorList.Count >= 1)
            {
                ISensor hottestSensor = null;

                if (sensorList.Count == 1)
                {
                    hottestSensor = sensorList[0];
                }
                else
                {
                    hottestSensor = sensorList.Aggregate((v1, v2) => (v1.Value > v2.Value) ? v1 : v2);
                }

                TileTemperaturePackageValue = ConvertTemperatureValue(hottestSensor, SensorValueType.Value);

                if (hottestSensor != null && hottestSensor.Value.HasValue)
                {
                    _cpuTemperaureCurrent = (float)hottestSensor.Value;
                }
                else
                {
                    _cpuTemperaureCurrent = -1;
                }

                return;
            }
        }

        /// <summary>
        /// Refresh the data for the utilization tile control.
        /// </summary>
        private void InvalidateUtilizationTile()
        {
            ISensor packageSensor = GetCpuLoadSensor(SensorAttributeType.Package, false);

            if (packageSensor != null)
            {
                if (packageSensor.Value.HasValue)
                {
                    TileUtilizationPackageValue = packageSensor.ValueFormatted(SensorValueFormattingType.Strict);
                }
            }

            if (_isExtendedUtilizationControlsSupported)
            {
                ISensor exMaxSensor = null;
                ISensor exMinSensor = null;

                if (_cpu.IsHybridCoreArchitectureSupported)
                {
                    exMaxSensor = GetCpuLoadSensor(SensorAttributeType.PCore, false);
                    exMinSensor = GetCpuLoadSensor(SensorAttributeType.ECore, false);
                }
                else
                {
                    exMaxSensor = GetCpuLoadSensor(SensorAttributeType.Core, true);
                    exMinSensor = GetCpuLoadSensor(SensorAttributeType.Core, false);
                }

                if (exMaxSensor != null)
                {
                    TileUtilizationExMaxValue = exMaxSensor.ValueFormatted(SensorValueFormattingType.Strict);
                }
                else
                {
                    TileUtilizationExMaxValue = Strings.Get(107298942);
                }

                if (exMinSensor != null)
                {
                    TileUtilizationExMinValue = exMinSensor.ValueFormatted(SensorValueFormattingType.Strict);
                }
                else
                {
                    TileUtilizationExMinValue = Strings.Get(107298942);
                }
            }
        }

        /// <summary>
        /// Refresh the data for the clock tile control.
        /// </summary>
        private void InvalidateClockTile()
        {
            ISensor packageSensor = GetCpuClockSensor(SensorAttributeType.Package, false);

            if (packageSensor != null)
            {
                if (packageSensor.Value.HasValue)
                {
                    TileClockPackageValue = packageSensor.ValueFormatted(SensorValueFormattingType.Strict);
                }
            }

            if (_isExtendedClockControlsSupported)
            {
                ISensor exMaxSensor = null;
                ISensor exMinSensor = null;

                if (_cpu.IsHybridCoreArchitectureSupported)
                {
                    exMaxSensor = GetCpuClockSensor(SensorAttributeType.PCore, false);
                    exMinSensor = GetCpuClockSensor(SensorAttributeType.ECore, false);
                }
                else
                {
                    exMaxSensor = GetCpuClockSensor(SensorAttributeType.Core, true);
                    exMinSensor = GetCpuClockSensor(SensorAttributeType.Core, false);
                }

                if (exMaxSensor != null)
                {
                    TileClockExMaxValue = exMaxSensor.ValueFormatted(SensorValueFormattingType.Strict);
                }
                else
                {
                    TileClockExMaxValue = Strings.Get(107298937);
                }

                if (exMinSensor != null)
                {
                    TileClockExMinValue = exMinSensor.ValueFormatted(SensorValueFormattingType.Strict);
                }
                else
                {
                    TileClockExMinValue = Strings.Get(107298937);
                }
            }
        }

        /// <summary>
        /// Refresh the data for the power tile control.
        /// </summary>
        private void InvalidatePowerTile()
        {
            if(_isPowerTileEnabled)
            {
                if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel)
                {
                    if (_isPowerPackageEnabled)
                    {
                        ISensor packageSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Power && s.Name == Strings.Get(107206149)).SingleOrDefault();
                        if (packageSensor != null)
                        {
                            if (packageSensor.Value.HasValue)
                            {
                                TilePowerPackageValue = packageSensor.ValueFormatted(SensorValueFormattingType.Strict);
                            }
                        }
                    }

                    if (_isPowerCoresEnabled)
                    {
                        ISensor coresSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Power && s.Name == Strings.Get(107206816)).SingleOrDefault();
                        if (coresSensor != null)
                        {
                            if (coresSensor.Value.HasValue)
                            {
                                TilePowerCoresValue = coresSensor.ValueFormatted(SensorValueFormattingType.Strict);
                            }
                        }
                    }
                }
                else if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.AMD)
                {
                    if (_cpuIdResponse.PlatformData.IsRyzenCpu && _isPowerPackageEnabled)
                    {
                        ISensor packageSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Power && s.SensorGranularity.HasFlag(SensorAttributeType.Package)).FirstOrDefault();
                        if (packageSensor != null)
                        {
                            if (packageSensor.Value.HasValue)
                            {
                                TilePowerPackageValue = packageSensor.ValueFormatted(SensorValueFormattingType.Strict);
                            }
                        }
                   }
                }
            }
        }

        /// <summary>
        /// Refresh the data for the VID tile control.
        /// </summary>
        private void InvalidateVIDTile()
        {
            if (_isVidTileEnabled && _isVidValueEnabled)
            {
                if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel)
                {
                    if (_isExtendedVidControlsSupported)
                    {
                        //Package sensor
                        ISensor packageSensor = GetCpuVoltageSensor(SensorAttributeType.Package, false);
                        if(packageSensor != null && packageSensor.Value.HasValue)
                        {
                            TileVidValue = packageSensor.ValueFormatted(SensorValueFormattingType.Strict);
                        }
                        else
                        {
                            packageSensor = GetCpuVoltageSensor(SensorAttributeType.Core, true);
                            if(packageSensor != null && packageSensor.Value.HasValue)
                            {
                                TileVidValue = packageSensor.ValueFormatted(SensorValueFormattingType.Strict);
                            }
                        }                  

                        ISensor exMaxSensor = null;
                        ISensor exMinSensor = null;

                        //Max and Min sensors
                        if (_cpu.IsHybridCoreArchitectureSupported)
                        {
                            //Extended sensors for hybrid core architecture (P-Core & E-Core)
                            exMaxSensor = GetCpuVoltageSensor(SensorAttributeType.PCore, false);
                            exMinSensor = GetCpuVoltageSensor(SensorAttributeType.ECore, false);
                        }
                        else
                        {
                            //Extended sensors for performance core architecture
                            exMaxSensor = GetCpuVoltageSensor(SensorAttributeType.Core, true);
                            exMinSensor = GetCpuVoltageSensor(SensorAttributeType.Core, false);
                        }

                        if (exMaxSensor != null)
                        {
                            TileVidExMaxValue = exMaxSensor.ValueFormatted(SensorValueFormattingType.Strict);
                        }
                        else
                        {
                            TileVidExMaxValue = Strings.Get(107298928);
                        }

                        if (exMinSensor != null)
                        {
                            TileVidExMinValue = exMinSensor.ValueFormatted(SensorValueFormattingType.Strict);
                        }
                        else
                        {
                            TileVidExMinValue = Strings.Get(107298928);
                        }
                    }
                    else
                    {
                        //A single sensor for package
                        ISensor packageSensor = GetCpuVoltageSensor(SensorAttributeType.Package, false);

                        if (packageSensor != null && packageSensor.Value.HasValue)
                        {
                            TileVidValue = packageSensor.ValueFormatted(SensorValueFormattingType.Strict);
                        }
                    }
                }
                else
                {
                    ISensor coreSensor = GetCpuVoltageSensor(SensorAttributeType.Core, true);

                    if (coreSensor != null && coreSensor.Value != null)
                    {
                        TileVidValue = coreSensor.ValueFormatted(SensorValueFormattingType.Strict);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the cpu thermal state indicator with the cpu thermal state based on the current load and temperature.
        /// </summary>
        private void InvalidateGaugeThermalState()
        {
            int state = GetCpuThermalStateValue(_cpuTemperaureCurrent);
            gaugeTemperatureStateIndicator.StateIndex = state;
        }

        /// <summary>
        /// Updates the cpu bus and multiplier value.
        /// </summary>
        private void InvalidateBusAndMultiplier()
        {
            if (_isBusMultiplierCtrlEnabled)
            {
                ISensor busSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Frequency).FirstOrDefault();
                ISensor multiplierSensor = _cpu.Sensors.Where(s => s.SensorType == SensorType.Multiplier && s.SensorGranularity.HasFlag(SensorAttributeType.Package)).FirstOrDefault();

                if (busSensor != null && multiplierSensor != null)
                {
                    string busValue = Strings.Get(107298891);
                    if (busSensor.Value.HasValue)
                    {
                        busValue = string.Format(Strings.Get(107298882), busSensor.Value);
                    }

                    string multiValue = Strings.Get(107405951);
                    if (multiplierSensor.Value.HasValue)
                    {
                        multiValue = Math.Round((double)multiplierSensor.Value, 0).ToString();
                    }

                    lblBusMultiplierValue.Text = string.Format(Strings.Get(107298901), busValue, multiValue);
                }
            }
        }

        private PowerStateType GetPowerState()
        {
            if(IsDesktopSystem())
            {
                return PowerStateType.AC;
            }
            else
            {
                if (_processorPowerManager.GetPowerLineStatus() == PowerLineStatus.Offline)
                {
                    return PowerStateType.DC;
                }
                else
                {
                    return PowerStateType.AC;
                }
            }
        }

        private PowerStateType GetUserSelectedPowerState()
        {
            if (togglePowerState.IsOn)
            {
                return PowerStateType.AC;
            }
            else
            {
                return PowerStateType.DC;
            }
        }

        /// <summary>
        /// Checks whether the system is a desktop device without a battery.
        /// </summary>
        /// <returns>'true' if desktop system, else 'false' </returns>
        private bool IsDesktopSystem()
        {
            if(_processorPowerManager.GetBatteryChargeStatus() == BatteryChargeStatus.NoSystemBattery)
            {
                IsDesktopDeviceResponse gpdtResponse = _processorPowerManager.IsDesktopDevice();
                if (gpdtResponse.Success && gpdtResponse.DeviteType == PowerDeviceType.Ups)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks if the current processor power scheme has the same id as the one set in the 
        /// member variable '_selectedPowerScheme'.
        /// </summary>
        /// <returns>'true' if selected power plan is different from the current active power plan, else 'false'.</returns>
        private bool IsPowerPlanSelectionChanged()
        {
            Guid id = _processorPowerManager.GetActivePowerSchemeId();
            if (_selectedPowerScheme != null && id != Guid.Empty)
            {
                return _selectedPowerScheme.SchemeGuid != id;
            }

            return false;
        }

        /// <summary>
        /// Selecting a power plan from the combo box only changes the value on the member variable '_selectedPowerScheme'.
        /// The method is invoked to modify the power state.
        /// </summary>
        private void MakeSelectedPowerPlanActive()
        {
            if (_selectedPowerScheme != null)
            {
                PowerResponse pr = _processorPowerManager.SetActivePowerScheme(_selectedPowerScheme.SchemeGuid);
                if (!pr.Success)
                {
                    _logger.Error(Strings.Get(107298856), pr.Message, pr.StackTrace);
                    ApplicationExceptionService.ShowException(pr.Message, pr.StackTrace, string.Format(Strings.Get(107298843), _selectedPowerScheme.SchemeName != null ? _selectedPowerScheme.SchemeName : Strings.Get(107395846)), this);
                }
            }
            else if(comboActivePowerPlan.SelectedItem != null)
            {
                _selectedPowerScheme = (PowerScheme)comboActivePowerPlan.SelectedItem;
                PowerResponse pr = _processorPowerManager.SetActivePowerScheme(_selectedPowerScheme.SchemeGuid);
                if (!pr.Success)
                {
                    _logger.Error(Strings.Get(107299274), pr.Message, pr.StackTrace);
                    ApplicationExceptionService.ShowException(pr.Message, pr.StackTrace, string.Format(Strings.Get(107298843), _selectedPowerScheme.SchemeName != null ? _selectedPowerScheme.SchemeName : Strings.Get(107395846)), this);
                }
            }

            //Verify if power scheme has been modified
            if (!IsPowerPlanSelectionChanged())
            {
                linkActivatePowerPlan.Text = Strings.Get(107396958);
                linkActivatePowerPlan.Enabled = false;
            }
        }

        /// <summary>
        /// Sets the power mode based on the power state and current power plan.
        /// </summary>
        /// <param name="powerMode">Power mode type.</param>
        /// <returns>'true' if power mode set, else 'false'.</returns>
        private bool SetActivePowerMode(PowerMode powerMode)
        {
            //Verify if selected power plan supports power mode policies (Not windows built-in power plans) and battery saver isnt active.
            Guid planId = _processorPowerManager.GetActivePowerSchemeId();
            bool isBatterySaverActive = _processorPowerManager.GetBatterySaverStatus();
            if (ProcessorPowerPlan.IsCompatibleWithPowerMode(planId) && !isBatterySaverActive)
            {
                SetPowerModeControlState(true);

                //Apply power mode...
                SetPowerModeResponse smr = _processorPowerManager.SetPowerMode(powerMode);
                if ((smr.Success == true) && (powerMode.Id == smr.EffectivePowerModeId))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                SetPowerModeControlState(false);
            }

            return false;
        }

        /// <summary>
        /// Reads the cpu min core (CPMIN) value from the power plan based on the current power state, and updates the track control.
        /// </summary>
        /// <param name="powerState">Current power state.</param>
        private void UpdateCoreParkingIndexControl(PowerStateType powerState)
        {
            int index = _processorPowerManager.GetCpuCoreParkingIndex(powerState);
            trackCpuCoreParking.Value = index;
        }

        /// <summary>
        /// Reads the cpu frequency scaling (PROCFREQMAX) value from the power plan based on the current power state, and updates the track control.
        /// </summary>
        /// <param name="powerState">Current power state.</param>
        private void UpdateFrequencyScalingIndexControl(PowerStateType powerState)
        {
            int index = _processorPowerManager.GetCpuFrequencyScalingIndex(powerState);
            trackFrequencyScaling.Value = index;
        }

        /// <summary>
        /// Reads the cpu turbo boost (PERFBOOSTMODE) value from the power plan based on the current power state, and updates the track control.
        /// </summary>
        /// <param name="powerState">Current power state.</param>
        private void UpdateTurboBoostIndexControl(PowerStateType powerState)
        {
            int index = _processorPowerManager.GetCpuTurboBoostIndex(powerState);
            trackCpuTurboBoost.Value = index;
        }

        /// <summary>
        /// Reads the cpu energy performance preference (PERFEPP) value from the power plan based on the current power state, and updates the track control.
        /// </summary>
        /// <param name="powerState">Current power state.</param>
        private void UpdatePowerPlanPerformancePreferenceIndexControl(PowerStateType powerState)
        {
            if (_isPowerProfilePerfEnergyPreferenceSettingExists)
            {
                int currentPerformancePreference = _processorPowerManager.GetProcessorEnergyPerformancePreference(powerState);
                if (currentPerformancePreference >= 0)
                {
                    trackPerformancePreference.Value = 100 - currentPerformancePreference;
                }
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Updates UI to reflect the correct processor power state.
        /// </summary>
        public void RefreshData()
        {
            try
            {
                btnRefresh.Enabled = false;
                btnApply.Enabled = false;

                PowerStateType powerState = GetPowerState();
                InitializeLegacyPowerPlanAvailabilitySettings();
                InitializePowerState();
                InitializePowerPlanControl();
                InitializePowerSettingControls(powerState);
                InitializePowerMode();

                btnApply.Enabled = true;
                btnRefresh.Enabled = true;
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107299261), ex);
                ShowException(ex, Strings.Get(107299180));
            }
            finally
            {
                btnApply.Enabled = true;
                btnRefresh.Enabled = true;
            }
        }

        /// <summary>
        /// SEt the row focus to row handle zero in grid control data source and
        /// reset to default state.
        /// </summary>
        public void ResetGridRowFocusForControls()
        {
            try
            {
                if(ucCoreParking != null)
                {
                    ucCoreParking.ResetRowFocus();
                }

                if (ucSensorUtilization != null)
                {
                    ucSensorUtilization.ResetRowFocus();
                }

                if (ucSensorTemperature != null)
                {
                    ucSensorTemperature.ResetRowFocus();
                }

                if(ucSensorClock != null)
                {
                    ucSensorClock.ResetRowFocus();
                }

                if (ucSensorPower != null)
                {
                    ucSensorPower.ResetRowFocus();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107299163), ex);
            }
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Resets the underlying data for each chart instance.
        /// </summary>
        internal void ResetApplicationChartData()
        {
            try
            {
                ucCoreParking.ClearDataSource();
                ucCpuLineCharts.ClearDataSource();
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107134702), ex);
            }
        }

        #endregion

        #region control events

        /// <summary>
        /// Restore the power plans to its default state.
        /// </summary>
        private void RestorePowerSchemes()
        {
            try
            {
                FormRestorePowerSchemesSubmit dialog = new FormRestorePowerSchemesSubmit();
                dialog.StartPosition = FormStartPosition.CenterParent;
                DialogResult userResponse = dialog.ShowDialog(this);
                dialog.Dispose();

                if (userResponse == DialogResult.OK)
                {
                    //Imports default power plans (including high performance power plan)...
                    bool isSuccess = _processorPowerManager.RestoreDefaultPowerSchemes();
                    if (isSuccess)
                    {
                        RefreshData();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107134629), ex);
            }
        }

        /// <summary>
        /// Activates the power plan selected from the list.
        /// </summary>
        private void ActivateSelectedPowerPlan()
        {
            try
            {
                //Apply power plan settings...
                PowerStateType powerState = GetUserSelectedPowerState();
                MakeSelectedPowerPlanActive();

                UpdateCoreParkingIndexControl(powerState);
                UpdateFrequencyScalingIndexControl(powerState);
                UpdateTurboBoostIndexControl(powerState);
                UpdatePowerPlanPerformancePreferenceIndexControl(powerState);

                RefreshData();
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107134568), ex);
                ShowException(ex, Strings.Get(107134555));
            }
        }

        /// <summary>
        /// Applies Power Settings saved on UI to the selected power plan.
        /// </summary>
        private void ApplySettings()
        {
            try
            {
                //Disable controls...
                btnApply.Enabled = false;
                btnRefresh.Enabled = false;

                //Activate power plan selected from the list control if selection was changed.
                if (IsPowerPlanSelectionChanged())
                {
                    MakeSelectedPowerPlanActive();
                }

                PowerStateType powerState = GetUserSelectedPowerState();

                //Populate the data for power request...
                SavePowerSettingsRequest request = new SavePowerSettingsRequest();
                request.CpuCoreParkingIndex = trackCpuCoreParking.Value;
                request.CpuFrequencyScalingIndex = trackFrequencyScaling.Value;
                request.CpuTurboBoostIndex = trackCpuTurboBoost.Value;

                if (_isPowerProfilePerfEnergyPreferenceSettingExists)
                {
                    request.CpuEnergyPerfPref = 100 - trackPerformancePreference.Value;
                }

                request.PowerState = powerState;

                //Set the cpu core parking, frequency scaling, performance preference and turbo boost settings on the selected power plan
                SavePowerSettingsResponse psResponse = _processorPowerManager.SavePowerSettings(request);
                if (psResponse.Success)
                {
                    UpdateCoreParkingIndexControl(powerState);
                    UpdateFrequencyScalingIndexControl(powerState);
                    UpdateTurboBoostIndexControl(powerState);

                    if (_isPowerProfilePerfEnergyPreferenceSettingExists)
                    {
                        UpdatePowerPlanPerformancePreferenceIndexControl(powerState);
                    }

                    //Save and Refresh platform specific (P-Core/E-Core OR Higher Frequency/Efficient/Auto) policy cntrol settings...
                    if(_cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel)
                    {
                        if(_intelPlatformCapabilities.IsHybridCorePlatform() == true)
                        {
                            ctrlPowerSettingsEx.SaveSettings(powerState);
                            ctrlPowerSettingsEx.RefreshData(powerState);
                        }
                    }
                    else if(_cpuIdResponse.PlatformData.Vendor == CpuVendor.AMD)
                    {
                        if(_cpuIdResponse.PlatformData.Family == 26 && _cpuIdResponse.PlatformData.ModelEx == 36)
                        {
                            ctrlPowerSettingsEx.SaveSettings(powerState);
                            ctrlPowerSettingsEx.RefreshData(powerState);
                        }
                    }
                }
                else
                {
                    throw new Exception(psResponse.Message);
                }

                //Reapply the power policy to current plan
                PowerResponse pr = ResetActivePowerPlan();
                if (!pr.Success)
                {
                    throw new Exception(pr.Message);
                }

                ApplicationControlService.ShowInformationMessage(Strings.Get(107401779), this);
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107134474), ex);
                ShowException(ex, Strings.Get(107134474));
            }
            finally
            {
                btnApply.Enabled = true;
                btnRefresh.Enabled = true;
            }
        }

        /// <summary>
        /// Resets the selected power plan to active.
        /// </summary>
        private PowerResponse ResetActivePowerPlan()
        {
            PowerResponse pr = new PowerResponse();
            pr.Success = false;

            Guid guid = _processorPowerManager.GetActivePowerSchemeId();
            if (guid != Guid.Empty)
            {
                pr = _processorPowerManager.SetActivePowerScheme(guid);
            }
            else
            {
                pr.Message = Strings.Get(107134969);
            }

            return pr;
        }

        /// <summary>
        /// Verifies whether power subgroup settings have been overwritten and reinitializes all the controls on the form.
        /// </summary>
        private void InitializePowerDomainControls()
        {
            PowerStateType powerState = GetPowerState();

            InitializeLegacyPowerPlanAvailabilitySettings();
            InitializePowerState();
            InitializePowerPlanControl();
            InitializePowerModeControls();
            InitializePowerSettingAvailability();
            InitializePowerSettingControls(powerState);

            InitalizePowerSettingsForHybridPlatform(powerState);
        }

        /// <summary>
        /// Retrieves legacy power plan availability setting from application configuration store.
        /// </summary>
        private void InitializeLegacyPowerPlanAvailabilitySettings()
        {
            _showVisiblePowerPlansOnly = _appSettingManager.ShowVisiblePowerPlansOnly;
        }

        /// <summary>
        /// Set the power domain controls for processors with P-Cores and E-Cores architecture and
        /// Processors with performance cores (Zen5 and above).
        /// </summary>
        private void InitalizePowerSettingsForHybridPlatform(PowerStateType powerState)
        {
            try
            {
                if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel)
                {
                    if (_intelPlatformCapabilities.IsHybridCorePlatform())
                    {
                        //Initialize P-Core/E-Core settings in the user control
                        bool isCpPolicyInitialized = ctrlPowerSettingsEx.InitializeControlFor(powerState);

                        if (isCpPolicyInitialized == false)
                        {
                            HideHybridCorePolicyControls();
                        }
                    }
                    else
                    {
                        HideHybridCorePolicyControls();
                    }
                }
                else if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.AMD)
                {
                    if (_cpuIdResponse.PlatformData.Family == 26 && _cpuIdResponse.PlatformData.ModelEx == 36)
                    {
                        //Initialize platform specific settings in the user control
                        bool isCpPolicyInitialized = ctrlPowerSettingsEx.InitializeControlFor(powerState);

                        if (isCpPolicyInitialized == false)
                        {
                            HideHybridCorePolicyControls();
                        }
                    }
                    else
                    {
                        HideHybridCorePolicyControls();
                    }
                }
                else
                {
                    HideHybridCorePolicyControls();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107134852), ex);
            }
        }

        /// <summary>
        /// Hides the hyrbid core policy control layout item and sets the current visibility
        /// for other Power Policy counter controls to default value.
        /// </summary>
        private void HideHybridCorePolicyControls()
        {
            //Hide the P-Core/E-Core Settings panel...
            ApplicationControlService.SetLayoutControlItemVisibilityState(layoutMain, popupPowerPolicy, false, true);

            //Move the Power Performance Setting panel above Power Policy panel...
            layoutControlItemHybridCorePolicyCtrl.Move(layoutControlItemPerformanceCtrl, InsertType.Bottom);
        }

        /// <summary>
        /// Verify whether the settings specific to current using power plan exists on the processor.
        /// </summary>
        private void InitializePowerSettingAvailability()
        {
            Guid guid = _processorPowerManager.GetActivePowerSchemeId();
            if (guid != Guid.Empty)
            {
                GetSettingAvailibilityStateResponse csp = _processorPowerManager.GetSettingAvailibilityState(guid, _powerSubgroupProcessor, ProcessorPowerPolicySetting.PerformanceCoreParkingMinCores);
                GetSettingAvailibilityStateResponse fsc = _processorPowerManager.GetSettingAvailibilityState(guid, _powerSubgroupProcessor, ProcessorPowerPolicySetting.MinimumProcessorStateFrequencyScaling);
                GetSettingAvailibilityStateResponse tbs = _processorPowerManager.GetSettingAvailibilityState(guid, _powerSubgroupProcessor, ProcessorPowerPolicySetting.ProcessorTurboBoost);
                GetSettingAvailibilityStateResponse epp = _processorPowerManager.GetSettingAvailibilityState(guid, _powerSubgroupProcessor, ProcessorPowerPolicySetting.ProcessorEnergyPerformancePreference);

                if (csp.Success)
                {
                    _isPowerProfileCoreParkingSettingExists = csp.SettingAvailable;
                }

                if (fsc.Success)
                {
                    _isPowerProfileFrequencyScalingSettingExists = fsc.SettingAvailable;
                }

                if (tbs.Success)
                {
                    _isPowerProfileTurboBoostSettingExists = tbs.SettingAvailable;
                }

                if (epp.Success)
                {
                    _isPowerProfilePerfEnergyPreferenceSettingExists = epp.SettingAvailable;
                }
            }
        }

        #endregion
    }
}
