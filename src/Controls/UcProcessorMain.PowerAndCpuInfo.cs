/*
 * Fills the processor page's power and CPU information controls from the power manager, the CPUID
 * result, the platform services and the information provider held in this control's fields. The
 * power methods read per-power-state indices and plans, set the power-state toggle to the actual
 * power source, and enable or blank the power mode combo depending on overlay availability,
 * battery saver status and whether the active plan is compatible. InitializeCpuStaticData runs the
 * static CPU sections in a fixed order. Later steps overwrite labels set by earlier ones: the code
 * name replaces the CPU ID, the manufacturing value replaces the revision, and the microcode
 * version replaces the vendor. Changing that order therefore changes which value stays visible.
 * The power plan list and the core parking placeholders are written through Invoke, so those two
 * can be called from a non-UI thread.
 */
using MelneZo.CommonTypes;
using MelneZo.QuickCPU.Service;
using Melnezo.Quickcpu.Infrastructure.Logging;
using DevExpress.XtraEditors;
using Processor.Management.Cpu;
using Processor.Management.Cpu.Amd.Zen.Service;
using Processor.Management.Cpu.Amd.Zen.Service.Message;
using Processor.Management.Cpu.Intel.Platform;
using Processor.Management.Cpu.Intel.Service.Message;
using Processor.Management.Cpu.Model;
using Processor.Management.Cpu.Service;
using Processor.Management.Cpu.Service.Message;
using Processor.Management.Power.Model;
using Processor.Management.Power.Service;
using Processor.Management.Power.Service.Message;
using System;
using System.Linq;
using System.Windows.Forms;
using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU.Controls
{
    /// <summary>
    /// Represents processor main user control.
    /// </summary>
    public partial class UcProcessorMain : XtraUserControl
    {
        /// <summary>
        /// Initialize power setting controls.
        /// </summary>
        /// <param name="powerState">Power state value.</param>
        private void InitializePowerSettingControls(PowerStateType powerState)
        {
            // All four values are read for the power state passed in, so the sliders show the
            // settings of that state rather than of the current power source.
            int cpuCoreParkingIndex = _processorPowerManager.GetCpuCoreParkingIndex(powerState);
            int cpuFrequencyScalingIndex = _processorPowerManager.GetCpuFrequencyScalingIndex(powerState);
            int cpuTurboBoostIndex = _processorPowerManager.GetCpuTurboBoostIndex(powerState);
            int performancePreference = _processorPowerManager.GetProcessorEnergyPerformancePreference(powerState);

            // The value -1 is kept when the manager reports a negative preference. Otherwise the
            // preference is inverted onto the slider scale: a preference of 30 gives an index of
            // 70, and a preference of 0 gives 100.
            int performancePreferenceIndex = -1;

            if (performancePreference >= 0)
            {
                performancePreferenceIndex = 100 - performancePreference;
            }

            // The same format string is used for all four index labels, with the index passed as
            // its only argument.
            lblCoreParkingIndex.Text = string.Format(Strings.Get(107402780), cpuCoreParkingIndex.ToString());
            trackCpuCoreParking.Value = cpuCoreParkingIndex;

            lblFrequencyScalingIndex.Text = string.Format(Strings.Get(107402780), cpuFrequencyScalingIndex.ToString());
            trackFrequencyScaling.Value = cpuFrequencyScalingIndex;

            lblTurboBoostIndex.Text = string.Format(Strings.Get(107402780), cpuTurboBoostIndex.ToString());
            trackCpuTurboBoost.Value = cpuTurboBoostIndex;

            // When the energy-performance preference setting exists, its label and slider are
            // enabled and show the inverted index. Otherwise both layout items are disabled and
            // the slider value is not touched.
            if (this._isPowerProfilePerfEnergyPreferenceSettingExists)
            {
                ApplicationControlService.SetLayoutControlItemEnabledState(layoutMain, lblPerformancePreference, true);
                ApplicationControlService.SetLayoutControlItemEnabledState(layoutMain, trackPerformancePreference, true);
                lblPerformancePreference.Text = string.Format(Strings.Get(107402780), performancePreferenceIndex.ToString());
                trackPerformancePreference.Value = performancePreferenceIndex;
            }
            else
            {
                ApplicationControlService.SetLayoutControlItemEnabledState(layoutMain, lblPerformancePreference, false);
                ApplicationControlService.SetLayoutControlItemEnabledState(layoutMain, trackPerformancePreference, false);
            }

            // The extended power settings control is refreshed only on Intel hybrid-core
            // platforms, or on AMD parts whose Family is exactly 0x1A and ModelEx exactly 0x24. On
            // every other CPU it keeps whatever it showed before.
            if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel)
            {
                if (_intelPlatformCapabilities.IsHybridCorePlatform())
                {
                    ctrlPowerSettingsEx.RefreshData(powerState);
                }
            }
            else if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.AMD)
            {
                if (this._cpuIdResponse.PlatformData.Family == 0x1A && this._cpuIdResponse.PlatformData.ModelEx == 0x24)
                {
                    ctrlPowerSettingsEx.RefreshData(powerState);
                }
            }
        }

        /// <summary>
        /// Initialize power plan control.
        /// </summary>
        private void InitializePowerPlanControl()
        {
            PowerScheme activeScheme;
            // Only visible plans are listed by default. The category is widened to all plans when
            // _showVisiblePowerPlansOnly is false.
            PowerPlanCategoryType powerSchemeCategory = PowerPlanCategoryType.Visible;

            if (!_showVisiblePowerPlansOnly)
            {
                powerSchemeCategory = PowerPlanCategoryType.All;
            }

            GetAllPowerSchemesResponse response = _processorPowerManager.GetPowerPlanCollectionByCategory(powerSchemeCategory);

            // If the call fails or returns no collection, the combo, the activate link and
            // _selectedPowerScheme are all left as they were.
            if (response.Success && response.PowerSchemes != null)
            {
                // The active scheme is found on the calling thread before marshalling.
                // SingleOrDefault yields null when no scheme is active and throws when more than
                // one is.
                activeScheme = response.PowerSchemes.Where(p => p.IsActive).SingleOrDefault();

                // Invoke runs the block synchronously on the UI thread, so this method can be
                // called from a worker thread once the control's handle exists.
                Invoke(new MethodInvoker(() =>
                {
                    comboActivePowerPlan.Properties.Items.Clear();

                    foreach (PowerScheme scheme in response.PowerSchemes)
                    {
                        comboActivePowerPlan.Properties.Items.Add(scheme);
                    }

                    // When no scheme is marked active, the rebuilt combo has no selection, and the
                    // link and _selectedPowerScheme keep their previous values.
                    if (activeScheme != null)
                    {
                        comboActivePowerPlan.SelectedItem = activeScheme;
                        // The activate link is disabled because the plan now selected is the one
                        // already active.
                        linkActivatePowerPlan.Text = Strings.Get(107396958);
                        linkActivatePowerPlan.Enabled = false;
                        _selectedPowerScheme = activeScheme;
                    }
                }));
            }
        }

        /// <summary>
        /// Initialize power setting controls.
        /// </summary>
        private void InitializePowerState()
        {
            // The toggle is on for plugged-in and off for any other state the helper returns.
            if (this.GetPowerState() == PowerStateType.PluggedIn)
            {
                this.togglePowerState.IsOn = true;
            }
            else
            {
                this.togglePowerState.IsOn = false;
            }

            // The toggle now matches the real power source, so the actual-state label is hidden
            // and cleared. InitializeActualPowerStateControl shows it again if the user switches
            // the toggle to the other state.
            lblActualPowerState.Visible = false;
            lblActualPowerState.Enabled = false;
            lblActualPowerState.Text = string.Empty;
            lblActualPowerState.ToolTip = string.Empty;
        }

        /// <summary>
        /// Initialize actual power state control.
        /// </summary>
        /// <param name="selectedPowerState">Selected power state.</param>
        private void InitializeActualPowerStateControl(PowerStateType selectedPowerState)
        {
            // The real power source is read again on each call and compared with the state the
            // user picked.
            PowerStateType actualPowerState = this.GetPowerState();

            // For example, if the user views battery settings while on AC power, the label becomes
            // visible with the plugged-in text and tooltip. When the two states match, it is
            // hidden and emptied.
            if (selectedPowerState != actualPowerState)
            {
                lblActualPowerState.Enabled = true;
                lblActualPowerState.Visible = true;
                lblActualPowerState.Text = actualPowerState == PowerStateType.PluggedIn ? Strings.Get(107134754) : Strings.Get(107134763);
                lblActualPowerState.ToolTip = actualPowerState == PowerStateType.PluggedIn ? Strings.Get(107134740) : Strings.Get(107134777);
            }
            else
            {
                lblActualPowerState.Enabled = false;
                lblActualPowerState.Visible = false;
                lblActualPowerState.Text = string.Empty;
                lblActualPowerState.ToolTip = string.Empty;
            }
        }

        /// <summary>
        /// Initialize Power Mode controls.
        /// </summary>
        private void InitializePowerModeControls()
        {
            try
            {
                // When the overlay is unavailable, no power modes are queried and the combo is
                // disabled with its placeholder text.
                if (_isPowerModeOverlayAvailable)
                {
                    // The combo is cleared before the query, so a failed query leaves it empty.
                    comboActivePowerMode.Properties.Items.Clear();
                    GetPowerModeCollectionResponse response = _processorPowerManager.GetPowerModes();

                    if (response.Success)
                    {
                        foreach (PowerMode powerMode in response.PowerModeCollection)
                        {
                            comboActivePowerMode.Properties.Items.Add(powerMode);
                        }

                        this.InitializePowerMode();
                    }
                    else
                    {
                        // A failed query also clears _isPowerModeOverlayAvailable. Later calls to
                        // either power mode method then go straight to the disabled state without
                        // querying again.
                        _logger.Error(Strings.Get(107134159), response.Message, response.StackTrace);
                        _isPowerModeOverlayAvailable = false;
                        this.SetPowerModeControlState(false);
                    }
                }
                else
                {
                    this.SetPowerModeControlState(false);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, so the combo may be left partly filled and in its
                // previous enabled state.
                _logger.Error(Strings.Get(107134138), ex);
            }
        }

        /// <summary>
        /// Initialize Power Mode controls.
        /// </summary>
        private void InitializePowerMode()
        {
            try
            {
                if (_isPowerModeOverlayAvailable)
                {
                    // The active plan, the battery saver status and the active overlay ID are read
                    // together, because all three decide whether power modes can be used.
                    Guid activePowerSchemeId = _processorPowerManager.GetActivePowerSchemeId();
                    bool activeBatterySaverState = _processorPowerManager.GetBatterySaverStatus();
                    GetActivePowerModeIdResponse powerModeResponse = _processorPowerManager.GetActivePowerModeId();
                    Guid overlayPlanId = Guid.Empty;

                    // Power mode is offered only when the active plan is compatible with power
                    // modes, battery saver is off, and the active mode ID was read successfully.
                    // If any of these fails, the combo is disabled and blanked.
                    if (ProcessorPowerPlan.IsCompatibleWithPowerMode(activePowerSchemeId) && !activeBatterySaverState && powerModeResponse.Success)
                    {
                        overlayPlanId = powerModeResponse.Id;

                        this.SetPowerModeControlState(true);

                        // The collection is fetched again, so the selected item is an object from
                        // this fresh list rather than one of the items added to the combo earlier.
                        GetPowerModeCollectionResponse powerModeCollectionResponse = _processorPowerManager.GetPowerModes();

                        if (powerModeCollectionResponse.Success)
                        {
                            PowerMode powerMode = powerModeCollectionResponse.PowerModeCollection.Where(m => m.Id == overlayPlanId).SingleOrDefault();

                            // When no mode matches the active overlay ID, the mode whose Id is
                            // Guid.Empty is used instead.
                            if (powerMode == null)
                            {
                                powerMode = powerModeCollectionResponse.PowerModeCollection.Where(m => m.Id == Guid.Empty).SingleOrDefault();
                            }

                            // The chosen mode is applied first, and the combo shows it only if
                            // applying it succeeded. If applying fails, the combo is disabled.
                            if (_processorPowerManager.SetPowerMode(powerMode).Success)
                            {
                                comboActivePowerMode.SelectedItem = powerMode;
                            }
                            else
                            {
                                this.SetPowerModeControlState(false);
                            }
                        }
                        else
                        {
                            this.SetPowerModeControlState(false);
                        }
                    }
                    else
                    {
                        this.SetPowerModeControlState(false);
                    }

                    // This check runs whether or not power mode was enabled. If the plan last
                    // selected in the plan combo is no longer the active scheme, the plan list is
                    // rebuilt through InitializePowerPlanControl.
                    if (_selectedPowerScheme != null)
                    {
                        if (_selectedPowerScheme.SchemeGuid != activePowerSchemeId)
                        {
                            this.InitializePowerPlanControl();
                        }
                    }
                }
                else
                {
                    this.SetPowerModeControlState(false);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107134049), ex);
            }
        }

        /// <summary>
        /// Set the Power Mode control state.
        /// </summary>
        /// <param name="isEnabled">Control state.</param>
        private void SetPowerModeControlState(bool isEnabled)
        {
            // Enabling keeps whatever item is selected. Disabling clears the selection, replaces
            // the text with a placeholder, and then disables the combo.
            if (isEnabled)
            {
                comboActivePowerMode.Enabled = true;
            }
            else
            {
                comboActivePowerMode.SelectedIndex = -1;
                comboActivePowerMode.Text = Strings.Get(107385878);
                comboActivePowerMode.Enabled = false;
            }
        }

        /// <summary>
        /// Initialize CPU static data.
        /// </summary>
        private void InitializeCpuStaticData()
        {
            // The order matters because the platform, microcode and other steps overwrite labels
            // filled by InitializeCpuBasicData and InitializeCPUIDData.
            VerboseLog(Strings.Get(107133996));
            this.InitializeCpuBasicData();
            this.InitializeCPUIDData();
            this.InitializeCpuPlatformInformation();
            this.InitializeCpuCacheData();
            this.InitializeCpuMicrocode();
            this.InitializeCpuTDPData();
            this.InitializeRatioControlsAndData();
            this.InitializeBusAndMultiplierControls();
        }

        /// <summary>
        /// Sets the number of cores parking info labels to initialization state.
        /// This method must be called on the main UI thread.
        /// </summary>
        /// <param name="isInitializing">Indicates whether the label controls is executing the initialization process.</param>
        internal void SetCoreParkingLabelControlsToInitState(bool isInitializing)
        {
            try
            {
                // Invoke needs a window handle, so before the handle exists the update is skipped
                // and only a verbose message is logged.
                if (this.IsHandleCreated)
                {
                    Invoke(new MethodInvoker(() =>
                    {
                        // One placeholder text is shown while core parking data is being gathered,
                        // and another once initialization has ended without values.
                        if (isInitializing)
                        {
                            this.lblEnabledCoreValue.Text = Strings.Get(107206650);
                            this.lblParkedCoresValue.Text = Strings.Get(107206650);
                        }
                        else
                        {
                            this.lblEnabledCoreValue.Text = Strings.Get(107405951);
                            this.lblParkedCoresValue.Text = Strings.Get(107405951);
                        }
                    }));
                }
                else
                {
                    VerboseLog(Strings.Get(107133967));
                }
            }
            catch (ObjectDisposedException)
            {
                // This covers the control being disposed between the handle check and the Invoke
                // call. In that case only a verbose message is logged.
                VerboseLog(Strings.Get(107134450));
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107134365), ex);
            }
        }

        /// <summary>
        /// Updates the number of cores parking info.
        /// </summary>
        /// <param name="numberOfEnabledCores">Value representing the number of enabled cores.</param>
        /// <param name="numberOfParkedCores">Value representing the number of parked cores.</param>
        internal void UpdateCoreParkingStatus(int numberOfEnabledCores, int numberOfParkedCores)
        {
            // There is no Invoke here, so the caller must already be on the UI thread. The same
            // two counts go to both the text labels and the digital gauges.
            this.lblEnabledCoreValue.Text = numberOfEnabledCores.ToString();
            this.lblParkedCoresValue.Text = numberOfParkedCores.ToString();
            gaugeDigEnabledCores.Text = numberOfEnabledCores.ToString();
            gaugeDigParkedCores.Text = numberOfParkedCores.ToString();
        }

        /// <summary>
        /// Initialize CPU basic data.
        /// </summary>
        private void InitializeCpuBasicData()
        {
            VerboseLog(Strings.Get(107134244));
            string name = _cpuBasicInformation.ProcessorName;
            string revision = _cpuBasicInformation.ProcessorRevision;
            string cpuId = _cpuBasicInformation.ProcessorId;
            double baseFrequency = _cpuBasicInformation.BaseFrequency;
            int cores = _cpuBasicInformation.NumberOfCores;
            int logicalCores = _cpuBasicInformation.NumberOfLogicalCores;

            // If the basic information reports zero or negative core counts, the counts are taken
            // from the package and core query. If that query also fails, the values stay at or
            // below zero and the labels below show the unavailable text.
            if (cores <= 0 || logicalCores <= 0)
            {
                GetProcessorCoreInformationResponse response = this._processorInformationProvider.GetProcessorPackageAndCoreInformation();

                if (response.Success)
                {
                    cores = response.NumberOfPhysicalCores;
                    logicalCores = response.NumberOfLogicalCores;
                }
            }

            // The base frequency is passed as a double to a format string, so any rounding depends
            // on that string.
            lblBaseFrequency.Text = string.Format(Strings.Get(107402814), baseFrequency);
            lblProcessorName.Text = name;
            lblRevisionValue.Text = revision;
            lblCpuIdValue.Text = cpuId;

            // The hybrid layout is used only for Intel CPUs that support hybrid cores and report
            // at least one efficiency core and one performance core. For example, 14 cores with 6
            // performance and 8 efficiency cores are passed as the three format arguments 14, 6
            // and 8.
            if (_cpu != null && _cpu.Vendor == CpuVendor.Intel && _cpu.IsHybridCoreArchitectureSupported && _cpu.NumberofEfficiencyCores > 0 && _cpu.NumberOfPerformanceCores > 0)
            {
                lblNumberOfCores.Text = string.Format(Strings.Get(107134239), cores, _cpu.NumberOfPerformanceCores, _cpu.NumberofEfficiencyCores);
                lblNumberOfLogicalProcessors.Text = logicalCores > 0 ? logicalCores.ToString() : Strings.Get(107387214);
            }
            else
            {
                lblNumberOfCores.Text = cores > 0 ? cores.ToString() : Strings.Get(107387214);
                lblNumberOfLogicalProcessors.Text = logicalCores > 0 ? logicalCores.ToString() : Strings.Get(107387214);
            }
        }

        /// <summary>
        /// Initialize CPUID data.
        /// </summary>
        private void InitializeCPUIDData()
        {
            VerboseLog(Strings.Get(107133674));

            // On success the hex family, model, extended model and stepping are shown. The vendor
            // name written here may later be replaced by InitializeCpuMicrocode.
            if (_cpuIdResponse.Success)
            {
                lblFamily.Text = _cpuIdResponse.PlatformData.FamilyHex;
                lblModelBase.Text = _cpuIdResponse.PlatformData.ModelHex;
                lblModel.Text = _cpuIdResponse.PlatformData.ModelExHex;
                lblStepping.Text = _cpuIdResponse.PlatformData.SteppingHex;
                lblVendorAndMcuValue.Text = _cpuIdResponse.PlatformData.Vendor.ToString();
            }
            else
            {
                // On failure the four CPUID labels show the unavailable text, and the vendor label
                // keeps its designer text.
                lblFamily.Text = Strings.Get(107387214);
                lblModelBase.Text = Strings.Get(107387214);
                lblModel.Text = Strings.Get(107387214);
                lblStepping.Text = Strings.Get(107387214);

                if (_cpuIdResponse != null)
                {
                    _logger.Error(Strings.Get(107133641), _cpuIdResponse.Message, _cpuIdResponse.StackTrace);
                }
                else
                {
                    _logger.Error(Strings.Get(107133641));
                }
            }
        }

        /// <summary>
        /// Initialize CPU microcode.
        /// </summary>
        private bool InitializeCpuMicrocode()
        {
            VerboseLog(Strings.Get(107133612));
            try
            {
                // The vendor from the CPUID result selects how the microcode version is read.
                GetBiosPatchResponse response = _processorInformationProvider.GetCpuMicrocodeVersion(this._cpuIdResponse.PlatformData.Vendor);

                // A null or empty version leaves both the vendor caption and the vendor value from
                // InitializeCPUIDData unchanged. The method returns true only when the microcode
                // version was shown, and InitializeCpuStaticData ignores the result.
                if (response.Success && response.MicrocodeVersion != null && response.MicrocodeVersion != string.Empty)
                {
                    lblVendorAndMcuText.Text = Strings.Get(107133579);
                    lblVendorAndMcuValue.Text = response.MicrocodeVersion;

                    return true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only written to the verbose log, and the method then returns
                // false.
                if (ex.Message != null)
                {
                    VerboseLog(string.Format(Strings.Get(107133598), ex.Message));
                }
                else
                {
                    VerboseLog(Strings.Get(107133509));
                }
            }

            return false;
        }

        /// <summary>
        /// Initialize CPU platform information.
        /// </summary>
        private void InitializeCpuPlatformInformation()
        {
            // The Ryzen flag from the CPUID data chooses between the Zen-specific lookup and the
            // generic platform service.
            if (this._cpuIdResponse.PlatformData.IsRyzenCpu)
            {
                InitializeCpuPlatformInfoForAmdRyzenCpu();
            }
            else
            {
                InitializeCpuPlatformInfoForCpu();
            }
        }

        /// <summary>
        /// Initialize CPU platform information.
        /// </summary>
        private void InitializeCpuPlatformInfoForCpu()
        {
            VerboseLog(Strings.Get(107133500));

            try
            {
                GetCpuPlatformInformationResponse response = _cpuPlatformService.GetCpuPlatformInformation();

                if (response.Success)
                {
                    // A non-empty code name replaces the CPU ID caption and value set by
                    // InitializeCpuBasicData. Without one, the value label is moved to the X
                    // position of the processor name label and keeps its own Y position.
                    if (response.CodeName != null && response.CodeName != string.Empty)
                    {
                        lblCpuIdText.Text = Strings.Get(107133951);
                        lblCpuIdValue.Text = response.CodeName;
                    }
                    else
                    {
                        lblCpuIdValue.Location = new System.Drawing.Point(this.lblProcessorName.Location.X, this.lblCpuIdValue.Location.Y);
                        _logger.Error(Strings.Get(107133902));
                    }

                    // A positive manufacturing value replaces the revision caption and value.
                    // Otherwise the revision value label is shifted left in the same way.
                    if (response.Manufacturing > 0)
                    {
                        lblRevisionText.Text = Strings.Get(107133885);
                        lblRevisionValue.Text = string.Format(Strings.Get(107133836), response.Manufacturing.ToString());
                    }
                    else
                    {
                        lblRevisionValue.Location = new System.Drawing.Point(this.lblProcessorName.Location.X, this.lblRevisionValue.Location.Y);
                        _logger.Error(Strings.Get(107133827));
                    }
                }
                else
                {
                    // When the service call fails, both value labels are shifted left and keep the
                    // text from InitializeCpuBasicData.
                    lblRevisionValue.Location = new System.Drawing.Point(this.lblProcessorName.Location.X, this.lblRevisionValue.Location.Y);
                    lblCpuIdValue.Location = new System.Drawing.Point(this.lblProcessorName.Location.X, this.lblCpuIdValue.Location.Y);
                    _logger.Error(Strings.Get(107133774), response.Message, response.StackTrace);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107133774), ex);
            }
        }

        /// <summary>
        /// Initialize CPU platform information for AMD Ryzen CPUs.
        /// </summary>
        private void InitializeCpuPlatformInfoForAmdRyzenCpu()
        {
            VerboseLog(Strings.Get(107133753));

            try
            {
                // The platform service is queried up front because both branches below use it as a
                // fallback.
                GetZenCodeNameResponse zenSettingResponse = new GetZenCodeNameResponse();
                GetProcessorStaticInformationResponse cpuResponse = new GetProcessorStaticInformationResponse();
                GetCpuPlatformInformationResponse cpuPlatformResponse = _cpuPlatformService.GetCpuPlatformInformation();
                string codeName = null;
                int manufacturing = 0;

                // With a valid CPUID result, the code name comes from the Zen service first and
                // falls back to the platform service. The manufacturing value comes from the Zen
                // static data first and falls back to the platform service.
                if (_cpuIdResponse.Success)
                {
                    VerboseLog(Strings.Get(107133156));
                    zenSettingResponse = _zenSettingService.GetZenCodeName(_cpuIdResponse.PlatformData.Family, _cpuIdResponse.PlatformData.ModelEx);
                    cpuResponse = _zenStaticDataService.GetProcessorStaticInformation(_cpuIdResponse.PlatformData.Name, _cpuIdResponse.PlatformData.Family, _cpuIdResponse.PlatformData.ModelEx, _cpuIdResponse.PlatformData.Stepping);

                    if (zenSettingResponse.Success && zenSettingResponse.CodeName != null && zenSettingResponse.CodeName != string.Empty)
                    {
                        VerboseLog(Strings.Get(107133091));
                        codeName = zenSettingResponse.CodeName;
                    }
                    else
                    {
                        VerboseLog(Strings.Get(107133054));

                        if (cpuPlatformResponse.Success && cpuPlatformResponse.CodeName != null && cpuPlatformResponse.CodeName != string.Empty)
                        {
                            codeName = cpuPlatformResponse.CodeName;
                        }
                        else
                        {
                            VerboseLog(Strings.Get(107132965));
                        }
                    }

                    // The static data counts only when the call succeeded, reports information as
                    // available, has a non-null record, and that record's manufacturing value is
                    // positive.
                    if (cpuResponse.Success && cpuResponse.InformationAvailable && cpuResponse.ProcessorInformation != null && cpuResponse.ProcessorInformation.Manufacturing > 0)
                    {
                        VerboseLog(Strings.Get(107133408));
                        manufacturing = cpuResponse.ProcessorInformation.Manufacturing;
                    }
                    else
                    {
                        VerboseLog(Strings.Get(107133363));

                        if (cpuPlatformResponse.Success && cpuPlatformResponse.Manufacturing > 0)
                        {
                            // The platform response's manufacturing value is converted to int so
                            // both sources fill the same local variable.
                            manufacturing = (int)cpuPlatformResponse.Manufacturing;
                        }
                        else
                        {
                            VerboseLog(Strings.Get(107133298));
                        }
                    }
                }
                else
                {
                    // Without a valid CPUID result the Zen services cannot be asked, so only the
                    // platform service supplies the code name and the manufacturing value.
                    VerboseLog(Strings.Get(107133193));

                    if (cpuPlatformResponse.Success && cpuPlatformResponse.CodeName != null && cpuPlatformResponse.CodeName != string.Empty)
                    {
                        codeName = cpuPlatformResponse.CodeName;
                    }
                    else
                    {
                        VerboseLog(Strings.Get(107132616));
                    }

                    if (cpuPlatformResponse.Success && cpuPlatformResponse.Manufacturing > 0)
                    {
                        manufacturing = (int)cpuPlatformResponse.Manufacturing;
                    }
                    else
                    {
                        VerboseLog(Strings.Get(107132575));
                    }
                }

                // The display rules match the non-Ryzen path, except that missing values are
                // written to the verbose log rather than logged as errors.
                if (codeName != null && codeName != string.Empty)
                {
                    lblCpuIdText.Text = Strings.Get(107133951);
                    lblCpuIdValue.Text = codeName;
                }
                else
                {
                    lblCpuIdValue.Location = new System.Drawing.Point(this.lblProcessorName.Location.X, this.lblCpuIdValue.Location.Y);
                    VerboseLog(Strings.Get(107132498));
                }

                if (manufacturing > 0)
                {
                    lblRevisionText.Text = Strings.Get(107133885);
                    lblRevisionValue.Text = string.Format(Strings.Get(107133836), manufacturing.ToString());
                }
                else
                {
                    lblRevisionValue.Location = new System.Drawing.Point(this.lblProcessorName.Location.X, this.lblRevisionValue.Location.Y);
                    VerboseLog(Strings.Get(107132433));
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Strings.Get(107133774), ex);
            }
        }

        /// <summary>
        /// Initialize CPU cache data.
        /// </summary>
        private void InitializeCpuCacheData()
        {
            // The cache sizes are shown exactly as the provider returns them. On failure the four
            // labels keep their existing text and an error is logged.
            GetCpuCacheInfoViewResponse response = _processorInformationProvider.GetCpuCacheInfoView();

            if (response.Success)
            {
                lblL1dataCache.Text = response.CpuCacheL1Data;
                lblL1InstructionCache.Text = response.CpuCacheL1Instaruction;
                lblL2Cache.Text = response.CpuCacheL2;
                lblL3Cache.Text = response.CpuCacheL3;
            }
            else
            {
                _logger.Error(Strings.Get(107132844), response.Message, response.StackTrace);
            }
        }
    }
}
