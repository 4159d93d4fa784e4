/*
 * Handles the main window's events: startup and shutdown, the tray icon, ribbon menu toggles,
 * periodic sensor polling and the parts of the UI that depend on the license. FormMain_Load runs
 * its setup steps while _applicationLoading is true, and handlers read that flag to skip side
 * effects that restored settings would trigger. For polling, sensorTimer starts backgroundWorker.
 * The worker refreshes CPU data on its own thread and passes control updates to the UI thread
 * through Invoke; coreParkingTimer drives a second worker the same way. License changes all go
 * through InvalidateApplicationLicenseDependencies, and the license watchdog runs from OnLoad
 * until FormMain_FormClosed.
 */
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraEditors;
using SmartAssembly.StringsEncoding;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Windows.Forms;
using Melnezo.Quickcpu.Infrastructure.Logging;
using Melnezo.Quickcpu.Infrastructure.Service;
using MelneZo.CommonTypes;
using MelneZo.QuickCPU.Contract;
using MelneZo.QuickCPU.Controls;
using MelneZo.QuickCPU.Controls.Chart;
using MelneZo.QuickCPU.Controls.Memory;
using MelneZo.QuickCPU.Controls.Sensor;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Service;


namespace MelneZo.QuickCPU
{
    /// <summary>
    /// Main application window.
    /// </summary>
    public partial class FormMain : DevExpress.XtraBars.FluentDesignSystem.FluentDesignForm, ISettingMonitorDataProvider
    {
        #region Skin Controls 

        /// <summary>
        /// Hides search control inside button item and reset Skin Items visibility.
        /// </summary>
        private void InitializeSkinControl()
        {
            // Any exception from the lookup or the item changes is caught below, and the skin
            // button is then hidden.
            try {

                // finding search control 
                var searchControl =
                    (skinDropDownButtonItem.DropDownControl as SkinPopupControlContainer)?.Controls.OfType<SearchControl>()
                    .FirstOrDefault();

                // Finding the SearchControl inside the drop-down's popup confirms the popup has
                // the expected layout. Only then is the gallery filtered and the button shown.
                if (searchControl != null) {
                    searchControl.Visible = false;

                    // finding skin gallery items 
                    var galleryItems =
                    (skinDropDownButtonItem.DropDownControl as SkinPopupControlContainer)?.Controls.OfType<GalleryControl>()
                    .FirstOrDefault()?.Gallery;
                    // Each gallery item is matched by its Value, as a string, against the skin
                    // names. Bezier is shown, enabled and renamed; Basic is shown but enabled only
                    // with a license; every other skin is hidden and disabled.
                    if (galleryItems != null && galleryItems.GetAllItems().Count > 0) {
                        foreach (var item in galleryItems.GetAllItems()) {
                            if (Convert.ToString(item?.Value) == SkinStyle.Bezier) {
                                item.Visible = true;
                                item.Enabled = true;
                                item.Caption = Strings.Get(107400888);
                            }
                            else if (Convert.ToString(item?.Value) == SkinStyle.Basic) {
                                // At startup the license state is read from
                                // AppLicenseService.IsLicenseAvailable, not from LicenseGuard.
                                if (AppLicenseService.IsLicenseAvailable) {
                                    item.Visible = true;
                                    item.Enabled = true;
                                }
                                else {
                                    // Without a license the Basic skin still appears in the
                                    // gallery but cannot be picked.
                                    item.Visible = true;
                                    item.Enabled = false;
                                }
                            }
                            else {
                                item.Visible = false;
                                item.Enabled = false;
                            }
                        }
                    }

                    // make header visible 
                    if (galleryItems?.Groups != null && galleryItems.Groups.Count > 0) {
                        // Every group whose caption differs from one fixed string is hidden and
                        // has its caption cleared, so only that one group header stays visible.
                        for (int i = 0; i < galleryItems.Groups.Count; i++) {
                            var galleryGroup = galleryItems.Groups[i];
                            if (galleryGroup != null) {
                                if (galleryGroup.Caption != Strings.Get(107400839)) {
                                    galleryGroup.Visible = false;
                                    galleryGroup.Caption = string.Empty;
                                }
                            }
                        }
                    }

                    // show Skin button 
                    skinDropDownButtonItem.Visibility = BarItemVisibility.Always;
                }
                else {
                    // If the popup is not a SkinPopupControlContainer or holds no SearchControl,
                    // the skin button is hidden rather than showing an unadjusted gallery.
                    skinDropDownButtonItem.Visibility = BarItemVisibility.Never;
                }
            }
            catch (Exception ex) {
                // The failure is only logged, not shown to the user; hiding the button matches the
                // not-found case.
                _logger.Error(Strings.Get(107400862), ex);
                skinDropDownButtonItem.Visibility = BarItemVisibility.Never;
            }
        }


        /// <summary>
        /// Hides search control inside button item and reset Skin Items visibility.
        /// </summary>
        private void InvalidateSkinControl()
        {
            // Runs the same steps as InitializeSkinControl but after a license change. It differs
            // in where the Basic skin's license state comes from and in the text it logs on error.
            try {
                // finding search control 
                var searchControl =
                    (skinDropDownButtonItem.DropDownControl as SkinPopupControlContainer)?.Controls.OfType<SearchControl>()
                    .FirstOrDefault();

                if (searchControl != null) {
                    searchControl.Visible = false;

                    // finding skin gallery items 
                    var galleryItems =
                    (skinDropDownButtonItem.DropDownControl as SkinPopupControlContainer)?.Controls.OfType<GalleryControl>()
                    .FirstOrDefault()?.Gallery;
                    if (galleryItems != null && galleryItems.GetAllItems().Count > 0) {
                        foreach (var item in galleryItems.GetAllItems()) {
                            if (Convert.ToString(item?.Value) == SkinStyle.Bezier) {
                                item.Visible = true;
                                item.Enabled = true;
                                item.Caption = Strings.Get(107400888);
                            }
                            else if (Convert.ToString(item?.Value) == SkinStyle.Basic) {
                                // LicenseGuard.IsLicenseValid() is called for the Basic item at
                                // the moment of invalidation, rather than read from the service
                                // property used at startup.
                                if (LicenseGuard.IsLicenseValid()) {
                                    item.Visible = true;
                                    item.Enabled = true;
                                }
                                else {
                                    // Set to true visibility so that it becomes visible on invalidation.
                                    item.Visible = true;
                                    item.Enabled = false;
                                }
                            }
                            else {
                                item.Visible = false;
                                item.Enabled = false;
                            }
                        }
                    }

                    // make header visible 
                    if (galleryItems?.Groups != null && galleryItems.Groups.Count > 0) {
                        for (int i = 0; i < galleryItems.Groups.Count; i++) {
                            var galleryGroup = galleryItems.Groups[i];
                            if (galleryGroup != null) {
                                if (galleryGroup.Caption != Strings.Get(107400839)) {
                                    galleryGroup.Visible = false;
                                    galleryGroup.Caption = string.Empty;
                                }
                            }
                        }
                    }

                    // show Skin button 
                    skinDropDownButtonItem.Visibility = BarItemVisibility.Always;
                }
                else {
                    skinDropDownButtonItem.Visibility = BarItemVisibility.Never;
                }
            }
            catch (Exception ex) {
                _logger.Error(Strings.Get(107400785), ex);
                skinDropDownButtonItem.Visibility = BarItemVisibility.Never;
            }
        }


        /// <summary>
        /// Enable application available palette on BarSkinPaletteGalleryItem control. 
        /// </summary>
        private void InitializeAvailablePalettes()
        {
            // Trace: while loading with a license, nothing happens. While loading without a
            // license, palettes are disabled. After loading, palettes follow the license state
            // either way.
            try {
                if (!_applicationLoading ||
                    !AppLicenseService.IsLicenseAvailable) {
                    EnableApplicationSkins(skinPaletteDropDownButtonItem1, AppLicenseService.IsLicenseAvailable);
                }
            }
            catch (Exception ex) {
                _logger.Error(Strings.Get(107401188), ex);
            }
        }


        /// <summary>
        /// Disable and enable application skins.
        /// </summary>
        private void InvalidateAvailablePalettes()
        {
            try {
                // Skipped during startup. Initialize() is called both before and after
                // EnableApplicationSkins.
                if (!_applicationLoading) {
                    skinPaletteDropDownButtonItem1.Initialize();
                    // Like the other Invalidate methods, this asks LicenseGuard rather than
                    // AppLicenseService.IsLicenseAvailable.
                    EnableApplicationSkins(skinPaletteDropDownButtonItem1, LicenseGuard.IsLicenseValid());
                    skinPaletteDropDownButtonItem1.Initialize();
                }
            }
            catch (Exception ex) {
                _logger.Error(Strings.Get(107401151), ex);
            }
        }

        #endregion


        #region Application License 

        /// <summary>
        /// Invalidates and verify application license validation status. 
        /// </summary>
        private void VerifyApplicationLicense()
        {
            // Only asks the service singleton to re-check the license. The form's
            // license-dependent controls are refreshed separately by
            // InvalidateApplicationLicenseDependencies.
            AppLicenseService.Instance.InvalidateApplicationLicense();
        }


        /// <summary>
        /// Initializes application ribbon bar on startup.
        /// </summary>
        private void InitializeApplicationLicenseControls()
        {
            // With a license, the status item is hidden and the license button gets one caption;
            // without one, the status item is shown with the other caption. This runs at load and
            // on every license invalidation.
            if (AppLicenseService.IsLicenseAvailable) {
                bbiLicenseStatus.Visibility = BarItemVisibility.Never;
                bbiApplicationLicense.Caption = Strings.Get(107380745);
            }
            else {
                bbiLicenseStatus.Visibility = BarItemVisibility.Always;
                bbiApplicationLicense.Caption = Strings.Get(107394805);
            }
        }


        /// <summary>
        /// Single point of invalidate for license dependencies.
        /// </summary>
        private void InvalidateApplicationLicenseDependencies()
        {
            // Refreshes in a fixed order: skin gallery, current skin, palettes, ribbon license
            // items and edition. If LicenseGuard then reports no valid license, the palette is
            // reset to the default last, so it is not left on a palette that has just been
            // disabled.
            InvalidateSkinControl();
            InvalidateApplicationSkin();
            InvalidateAvailablePalettes();
            InitializeApplicationLicenseControls();

            InitializeApplicationEdition();

            if (!LicenseGuard.IsLicenseValid()) {
                SetDefaultPalette();
            }
        }

        /// <summary>
        /// Opens form for license activation 
        /// </summary>
        private void ProceedWithLicenseActivation()
        {
            try {
                // This starting value is always replaced by whichever dialog overload runs.
                var licenseDialogResult = DialogResult.OK;

                // On the Charts page the activation dialog is opened through an overload that
                // takes an extra false argument; other pages use the plain overload.
                if (_selectedPage == ApplicationPageType.Charts) {
                    licenseDialogResult = ApplicationControlService.ShowLicenseActivationDialog(false, this);
                }
                else {
                    licenseDialogResult = ApplicationControlService.ShowLicenseActivationDialog(this);
                }

                // The dependencies are refreshed whenever a license is available after the dialog
                // closes, whatever result the dialog returned.
                if (AppLicenseService.IsLicenseAvailable) {
                    InvalidateApplicationLicenseDependencies();
                }

                // show result after activation process 
                if (licenseDialogResult == DialogResult.Yes) {
                    XtraMessageBox.Show(Strings.Get(107401082), Strings.Get(107391534), MessageBoxButtons.OK, MessageBoxIcon.Information, DefaultBoolean.True);
                }
                else if (licenseDialogResult == DialogResult.No) {
                    XtraMessageBox.Show(Strings.Get(107400981), Strings.Get(107392173), MessageBoxButtons.OK, MessageBoxIcon.Error, DefaultBoolean.True);
                }
            }
            catch (Exception ex) {
                // The error is both logged and shown. Handlers on the UI thread pass false to
                // ShowException, while the background workers pass true.
                _logger.Error(Strings.Get(107400239), ex);
                ShowException(ex, Strings.Get(107400239), false);
            }
        }

        /// <summary>
        /// Opens form for license maintenance 
        /// </summary>
        private void ProceedWithLicenseMaintenance()
        {
            try {
                ApplicationControlService.ShowLicenseMaintenanceDialog(this);

                // The UI is refreshed only when maintenance leaves no license available. If a
                // license is still present, the controls stay as they are.
                if (AppLicenseService.IsLicenseAvailable == false) {
                    InvalidateApplicationLicenseDependencies();
                }
            }
            catch (Exception ex) {
                _logger.Error(Strings.Get(107400678), ex);
                ShowException(ex, Strings.Get(107400678), false);
            }
        }

        #endregion


        #region Form Events 

        /// <summary>
        /// Event-driven form of the activation refresh; it does anything only when a license is now
        /// available.
        /// </summary>
        private void OnProceedWithLicenseActivation(object sender, EventArgs e)
        {
            if (AppLicenseService.IsLicenseAvailable) {
                InvalidateApplicationLicenseDependencies();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The license watchdog starts after the base load, with a five-minute interval.
            // FormMain_FormClosed stops it.
            AppLicenseService.Instance.StartWatchdog(TimeSpan.FromMinutes(5));
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            try {
                // Stays true for the whole load, so checked-changed handlers and palette setup
                // fired while settings are restored skip their side effects. The finally block
                // clears it even if loading fails.
                _applicationLoading = true;

                // The GPU and sensor availability query starts first. Its task is handed to
                // InitializeGpuAvailibilityAndSensors later, so the query can run while the other
                // setup steps proceed.
                var gpuDataAndSensorAvailabilityAsync = _applicationGpuService.GetGpuAndBasicSensorAvailibilityAsync();

                InitializeApplicationStyles();
                // The license ribbon items are set up before the settings and edition steps,
                // because those read the same license state.
                InitializeApplicationLicenseControls();

                ApplySystemTrayNotificationSettings();
                InitializeSensorSupportFlags();
                InitializeApplicationFormUIStartupSettings();
                InitializeApplicationFormFunctionalityStartupSettings();
                InitializeMemoryAutoCleanupSettings();
                InitializeIddleStateMonitorSettings();

                InitializeApplicationVersion();
                InitializeApplicationEdition();

                InitializeTimerInterval();

                InitializeSettingDataForIntelCpu();
                InitializeIntelTuningServiceToolBarItem();
                ConfigurePerformanceCounterControls();
                InitializeGpuAvailibilityAndSensors(gpuDataAndSensorAvailabilityAsync);

                // Saved window and control sizes are applied after all controls have been
                // configured.
                RestoreFormDimensions();
                RestoreControlsDimensions();

                IsAutoStartingMinimized();

                // The update check is not awaited, so loading carries on while it runs.
                CheckForUpdateAsync();

                // Reset cpu sensor data
                ResetAllCpuSensorData();

                // Polling starts only after the CPU sensor data has been reset, so the first tick
                // works on fresh collections.
                sensorTimer.Start();

            }
            catch (Exception ex) {
                // Any setup failure is shown to the user and then the main window is closed.
                ShowException(ex, Strings.Get(107400621), false);
                Close();
            }
            finally {
                _applicationLoading = false;
            }
        }

        private void FormMain_ResizeEnd(object sender, EventArgs e)
        {
            var senderForm = sender as DevExpress.XtraEditors.XtraForm;

            // After the user finishes resizing, the new size is stored so it can be restored next
            // time.
            if (sender != null) {
                SetFormSizeData(senderForm.Size);
            }
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close with minimize-on-close enabled is cancelled, and the window is
            // minimized and hidden instead. The tray Close item sets _closeApplicationTriggered to
            // skip this, and other close reasons, such as Windows shutdown, always close.
            if (_minimizeToTrayWhenClosing && !_closeApplicationTriggered && e.CloseReason == CloseReason.UserClosing) {
                e.Cancel = true;
                WindowState = FormWindowState.Minimized;
                Hide();
            }
            else {
                // On a real close, the processor settings, distribution values, the selected
                // page's dock layout and the window dimensions are saved before the form goes
                // away.
                ucProcessorMain?.SaveApplicationSettings();
                ucProcessorMain?.SaveDistributionSettingValues();

                SaveDockPanelLayoutForSelectedPage();
                SaveFormDimensionsOnExit();
            }
        }

        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            try {
                // Resources are released after the window has closed, so failures here are only
                // logged, never shown.
                ApplicationCloseResources();

                if (CtrlSensorMonitor != null) CtrlSensorMonitor?.CloseResources();

                AppLicenseService.Instance.StopWatchdog();
            }
            catch (Exception ex) {
                _logger.Error(Strings.Get(107400544), ex);
            }
        }

        private void FormMain_Shown(object sender, EventArgs e)
        {
            try {
                // The dimensions are recorded once the form is first displayed. The finally block
                // closes the splash screen even if this step or the grid reset throws.
                SaveFormDimensionsOnStart();

                ucProcessorMain?.ResetGridRowFocusForControls();

            }
            catch (Exception ex) {
                ShowException(ex, Strings.Get(107400483), false);
            }
            finally {
                ShowSplashScreen(false);
            }
        }

        private void FormMain_Move(object sender, EventArgs e)
        {
            var senderForm = sender as DevExpress.XtraEditors.XtraForm;

            // Only locations in the Normal state are stored, so positions taken while minimized or
            // maximized are never saved.
            if (sender != null && senderForm.WindowState == FormWindowState.Normal) {
                SetFormLocationData(senderForm.Location);
            }
        }

        private void FormMain_Resize(object sender, EventArgs e)
        {
            // Minimizing hides the window to the tray when either tray setting is on. While a tray
            // double-click is restoring the window, _beginShowFromSystemTray stops it from being
            // hidden again.
            if (WindowState == FormWindowState.Minimized) {
                if (_appSettingManager.MinimizeToSystemTray || _minimizeToTrayWhenClosing) {
                    if (!_beginShowFromSystemTray) Hide();
                }
            }
        }

        #endregion


        #region Menu Items 

        /// <summary>
        /// Opens application updater
        /// </summary>
        private void bbiCheckForUpdate_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The updater opens as a modal dialog centered on this form and is disposed when it
            // closes.
            using (var frmUpdate = new FormUpdate(ApplicationGlobals.ApplicationID) {
                StartPosition = FormStartPosition.CenterParent
            }) {
                frmUpdate.ShowDialog(this);
            }
        }


        /// <summary>
        /// Switches the sensors to the clicked temperature unit.
        /// </summary>
        private void bbiTemperatureUnits_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The click arguments identify which unit item was clicked;
            // BarItemTemperatureUnitsClicked applies that unit.
            BarItemTemperatureUnitsClicked(e);
        }

        /// <summary>
        /// Changes on-top position of application. 
        /// </summary>
        private void bciAlwaysOnTop_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // The setting is saved and TopMost is applied from the same check state, so the two
            // stay in step.
            _appSettingManager.AlwaysOnTop = ((BarCheckItem)e.Item).Checked;
            TopMost = ((BarCheckItem)e.Item).Checked;
        }

        /// <summary>
        /// Registers application to start on system startup with Windows Scheduled Tasks.
        /// </summary>
        private void bciStartAppOnSystemStartup_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            try {

                // Skipped during load, so restoring the check state neither registers nor removes
                // the scheduled task.
                if (!_applicationLoading) {
                    _appSettingManager.StartAppOnSystemStartup = ((BarCheckItem)e.Item).Checked;
                    // The legacy scheduled task is removed on every toggle, in either direction,
                    // before the current task is handled.
                    RemoveLegacyScheduledTask();

                    if (((BarCheckItem)e.Item).Checked) {
                        // When enabling, an existing task with this name is kept and only logged.
                        // Otherwise a task is created for the executable path with _appParameter,
                        // and a failed creation is shown with the service's message and stack
                        // trace.
                        var scheduledtaskResponse = _systemService.GetScheduledTaskByName(_scheduledTaskName);
                        if (scheduledtaskResponse.Success && scheduledtaskResponse.IsPresent) {
                            _logger.Information(Strings.Get(107399914) + _scheduledTaskName + Strings.Get(107399873));
                        }
                        else {
                            var taskResponse =
                                _systemService.StartApplicationTaskOnSystemStartup(Application.ExecutablePath,
                                                 _appParameter, _scheduledTaskName, _applicationName);

                            if (!taskResponse.Success) {
                                ShowException(taskResponse.Message, taskResponse.StackTrace, Strings.Get(107399828));
                            }
                        }
                    }
                    else {
                        // When disabling, removal is skipped only when the lookup succeeded and
                        // found no task. A failed lookup still tries to remove the task.
                        var scheduledtaskResponse = _systemService.GetScheduledTaskByName(_scheduledTaskName);

                        if (scheduledtaskResponse.Success && !scheduledtaskResponse.IsPresent) { // Task not found, so you can skip.
                            _logger.Information(Strings.Get(107399715) + _scheduledTaskName + Strings.Get(107399702));
                        }
                        else {
                            var startupRemoveResponse = _systemService.StartApplicationTaskOnSystemStartupRemove(_scheduledTaskName);

                            if (!startupRemoveResponse.Success) {
                                ShowException(startupRemoveResponse.Message, startupRemoveResponse.StackTrace, Strings.Get(107400137));
                            }
                        }
                    }

                    // Start-in-tray depends on start-with-system. It is enabled only when that
                    // setting is on; otherwise it is unchecked and then disabled.
                    if (_appSettingManager.StartAppOnSystemStartup) {
                        bciStartupOnSystemTray.Enabled = true;
                    }
                    else {
                        if (bciStartupOnSystemTray.Checked) { bciStartupOnSystemTray.Checked = false; }
                        bciStartupOnSystemTray.Enabled = false;
                    }
                }
            }
            catch (Exception ex) {
                // Errors from the scheduled-task handling are logged only, with no message to the
                // user.
                _logger.Error(Strings.Get(107400088), ex);
            }
        }

        /// <summary>
        /// Opens application in system tray instead of user interface.
        /// </summary>
        private void bciStartupOnSystemTray_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // Only saves the setting; it is read when the application next starts.
            _appSettingManager.StartupOnSystemTray = ((BarCheckItem)e.Item).Checked;
        }

        /// <summary>
        /// Minimizes application to system tray instead of taskbar. 
        /// </summary>
        private void bciMinimizeToSystemTray_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // FormMain_Resize reads this setting each time the window is minimized.
            _appSettingManager.MinimizeToSystemTray = ((BarCheckItem)e.Item).Checked;
        }

        /// <summary>
        /// Shows about window for application.
        /// </summary>
        private void bbiAbout_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (var frmAbout = new FormAbout() {
                StartPosition = FormStartPosition.CenterParent
            }) {
                frmAbout.ShowDialog(this);
            }
        }

        #endregion 


        #region Sensor Monitoring


        /// <summary>
        /// Measures processor sensors actual data.
        /// </summary>
        private void sensorTimer_Tick(object sender, EventArgs e)
        {
            try {
                // A tick is skipped while the previous worker run is still busy, so sensor reads
                // never overlap. An exception here stops the timer so the error is not repeated on
                // every tick.
                if (!backgroundWorker.IsBusy) {
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex) {
                sensorTimer.Stop();
                _logger.Error(Strings.Get(107399971), ex);
                ShowException(ex, Strings.Get(107399971), false);
            }
        }

        /// <summary>
        /// Measures core parking sensors actual data.
        /// </summary>
        private void coreParkingTimer_Tick(object sender, EventArgs e)
        {
            try {
                // Same busy check and stop-on-error rule as sensorTimer_Tick, applied to the core
                // parking worker.
                if (!backgroundWorkerCoreParking.IsBusy) {
                    backgroundWorkerCoreParking.RunWorkerAsync();
                }
            }
            catch (Exception ex) {
                coreParkingTimer.Stop();
                _logger.Error(Strings.Get(107399362), ex);
                ShowException(ex, Strings.Get(107399362), false);
            }
        }

        /// <summary>
        /// Work on main background worker process, to fetch all sensor data and supporting controls.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try {
                // CPU data is refreshed on the worker thread while holding _lockQuerySensors, so
                // other code that takes the same lock never sees a half-finished update.
                lock (_lockQuerySensors) {
                    _cpu.Invalidate();
                }

                // Monitor page sensors are refreshed only while that page is selected.
                if (_selectedPage == ApplicationPageType.Monitor && CtrlSensorMonitor != null) {
                    CtrlSensorMonitor?.InvalidateSensors();
                }

                // Invoke blocks the worker until every control update below has run on the UI
                // thread.
                Invoke(new MethodInvoker(() =>
                {
                    // invalidate process and memory data     
                    ucProcessorMain.ProcessChartData();
                    ucProcessorMain.InvalidateRealTimeData();

                    // Chart data is refreshed only when the Charts page is selected and a license
                    // is available.
                    if (_selectedPage == ApplicationPageType.Charts && AppLicenseService.IsLicenseAvailable) {
                        CtrlDataCharts?.InvalidateChartsData();
                    }

                    ucSystemMemory.QuerySystemMemory();
                    ucSystemMemory.ProcessChartData();
                    InvalidateMemoryMonitorStatusReport();

                    // when alert form is active
                    if (IsAlertFormActive && !_invalidateAlertControlDataError) {
                        QueryHardwareSensorsForSystemTrayAlert();
                    }

                    // update core parking 
                    lock (_syncCoreParkingSensors) {
                        // Both core parking counts are read inside the same lock, so the status
                        // shows a matching pair.
                        ucProcessorMain.UpdateCoreParkingStatus(_numberOfEnabledCores, _numberOfParkedCores);
                    }
                }));

                // Core parking sensors are queried back on the worker thread, after the UI updates
                // have finished.
                QueryCoreParkingSensors();
            }
            catch (ObjectDisposedException) {
                // Object has been disposed, nothing to be done.
            }
            catch (Exception ex) {

                // For any other error, the timer is stopped on the UI thread first, then the error
                // is logged and shown with true.
                Invoke(new MethodInvoker(() =>
                {
                    sensorTimer.Stop();
                }));

                _logger.Error(Strings.Get(107399245), ex);
                ShowException(ex, Strings.Get(107399245), true);
            }
        }


        /// <summary>
        /// Work on core parking background worker process, to fetch all core parking sensor data and supporting controls.
        /// </summary>
        private void BackgroundWorkerCoreParking_DoWork(object sender, DoWorkEventArgs e)
        {
            try {
                // Runs on the core parking worker thread, apart from the main sensor worker.
                ReadCpuPerformanceCounterData();
            }
            catch (ObjectDisposedException) {
                // Object has been disposed, nothing to be done.
            }
            catch (Exception ex) {

                // Stops coreParkingTimer on the UI thread so no further runs start after a
                // failure.
                Invoke(new MethodInvoker(() =>
                {
                    coreParkingTimer.Stop();
                }));

                _logger.Error(Strings.Get(107399192), ex);
                ShowException(ex, Strings.Get(107399192), true);
            }
        }

        #endregion 


        #region Left Navigation Items


        /// <summary>
        /// Sets main panel content according to navigation item in the left panel.
        /// </summary>
        private void acNavigateControl_Click(object sender, EventArgs e)
        {
            // The element's Tag chooses the page passed to NavigateControl; senders that are not
            // accordion elements are ignored.
            if (sender != null && sender is AccordionControlElement) {
                NavigateControl(((AccordionControlElement)sender).Tag);
            }
        }

        /// <summary>
        /// Opens the application log window. It can be useful on error.
        /// </summary>
        private void bbiLog_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opening the logs gives a way to inspect errors that were logged without being shown.
            OpenApplicationLogs();
        }

        /// <summary>
        /// Resets all data and all ui elements like charts and datagrid as though application just started. 
        /// </summary>
        private void btnRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            // reset sensor data collections and refresh controls 
            ResetAllCpuSensorData();

            // reset Charts data 
            ResetApplicationChartData();
        }

        /// <summary>
        /// Returns application user interface to default.
        /// </summary>
        private void bbiResetUi_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The reset is done by RestoreApplicationUiToDefault.
            RestoreApplicationUiToDefault();
        }

        #endregion 


        #region Admin / Run as adminstrator tasks

        /// <summary>
        /// Apply settings changed on configurational page controls for current session.
        /// </summary>
        private void applicationSettings_Changed(object sender, EventArgs e)
        {
            // The processor control reloads its settings before its averaging range and data
            // refresh. The memory control, charts and tray notifications follow, and min/max
            // sensor data is reset last so it reflects the new settings. Controls not yet created
            // are skipped through ?.
            try {
                // apply changes 
                ucProcessorMain?.InitializeConfigurableAppSettings();
                ucProcessorMain?.InitializeAverageTimeRangeForSensors();
                ucProcessorMain?.RefreshData();

                ucSystemMemory?.InitializeConfigurableAppSettings();

                CtrlDataCharts?.InitializeConfigurableSettings();

                ApplySystemTrayNotificationSettings();

                ResetSensorMinMaxData();
            }
            catch (Exception ex) {
                _logger.Error(Strings.Get(107399550), ex);
            }
        }

        /// <summary>
        /// Allows user to start the application at the same time and multiple instances are running at the same time.
        /// </summary>
        private void bciAllowMultipleAppInstances_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // Only the setting is saved here; it is checked when another instance starts.
            _appSettingManager.AllowMultipleApplicationInstances = ((BarCheckItem)e.Item).Checked;
        }

        #endregion


        #region SystemTray Alert 

        private void notifyIcon_MouseMove(object sender, MouseEventArgs e)
        {
            // Hovering over the tray icon shows the alert, unless the alert was opened by a left
            // click.
            if (!_systemTrayNotificationAppearanceReasonLeftClick) {
                ShowAlertNotification(true);
            }
        }

        /// <summary>
        /// Open application from system tray allow multiple option.
        /// </summary>
        private void ppmItemApplicationOpen_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Brings the window back from the tray through the same path as a double-click on the
            // icon.
            OpenApplicationFromSystemTray();
        }

        /// <summary>
        /// Close application from system tray allow multiple option.
        /// </summary>
        private void ppmItemApplicationClose_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The flag is set before Close so FormMain_FormClosing closes for real instead of
            // minimizing to the tray.
            _closeApplicationTriggered = true;
            Close();
        }

        #endregion 


        #region Update Notifier 

        /// <summary>
        /// Visit update version website.
        /// </summary>
        private void bbiNewVersion_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The update page is opened through the shell only when an update URL has been set.
            if (_appUpdateUrl != null) Process.Start(_appUpdateUrl);
        }

        #endregion


        #region MouseClick hack for nested xtra controls

        /// <summary>
        /// Toggle form visibility state with double mouse click event.
        /// </summary>
        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try {
                // The click is marked as not single, and _beginShowFromSystemTray is set while the
                // window opens so FormMain_Resize does not hide it again. The finally block clears
                // the flag even if opening throws.
                _mouseClickEventSingle = false;
                _beginShowFromSystemTray = true;

                OpenApplicationFromSystemTray();
            }
            finally {
                _beginShowFromSystemTray = false;
            }
        }

        #endregion
    }
}
