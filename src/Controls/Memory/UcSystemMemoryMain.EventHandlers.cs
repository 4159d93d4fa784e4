/*
 * Drives the system memory view's user interaction: it keeps the toolbar's per-panel visibility
 * check items in step with the dock panels, switches the chart between memory data streams when a
 * tile is clicked, and runs memory cleanup off the UI thread. The Load handler fixes the start-up
 * order: the dock and bar managers are initialised first, then settings, data, chart sources and
 * layout, and the default tile last. The dock manager's Load, ClosedPanel and VisibilityChanged
 * events all re-run the same sync routine, so the menus follow panel changes made from any source.
 * Most handlers log failures instead of letting them escape.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Melnezo.Quickcpu.Infrastructure.Logging;
using MelneZo.CommonTypes;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Chart;
using MelneZo.QuickCPU.Service;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraWaitForm;
using Processor.Management.Memory.Service;
using Processor.Management.Memory.Service.Message;
using Processor.Management.Model.Sensors;
using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU.Controls.Memory {
    public partial class UcSystemMemoryMain : XtraUserControl {

        /// <summary>
        /// Each dock panel owns three mutually exclusive check items (auto-hide, hidden, visible).
        /// All three are cleared before the one matching the panel's current Visibility is set, so
        /// at most one stays checked. If the Visibility matches none of the three values, all three
        /// stay unchecked. A null dock manager or panel leaves the items as they were.
        /// </summary>
        private void InitializePanelVisibilityStatusForToolBarMenuItems() {
            try { 
                //Uncheck all items first
                if (dockManager != null) {
                    //Memory
                    if (dockPanelMemoryDistribution != null) {
                        // Chained assignment: all three items are set to false in one statement
                        // before the state is read.
                        barCheckMemoryDistributionAutoHide.Checked =
                                            barCheckMemoryDistributionHidden.Checked =
                                                barCheckMemoryDistributionVisible.Checked = false;
                        if (dockPanelMemoryDistribution.Visibility == DockVisibility.AutoHide) {
                            barCheckMemoryDistributionAutoHide.Checked = true;
                        } else if (dockPanelMemoryDistribution.Visibility == DockVisibility.Hidden) {
                            barCheckMemoryDistributionHidden.Checked = true;
                        } else if (dockPanelMemoryDistribution.Visibility == DockVisibility.Visible) {
                            barCheckMemoryDistributionVisible.Checked = true;
                        }
                    }
                    //Cache
                    if (dockPanelStandbyDistribution != null) {
                        // Same reset-then-select pattern as above, applied to the standby panel's
                        // items.
                        barCheckStandbyMemoryAutoHide.Checked =
                                            barCheckStandbyMemoryHidden.Checked =
                                                barCheckStandbyMemoryVisible.Checked = false;
                        if (dockPanelStandbyDistribution.Visibility == DockVisibility.AutoHide) {
                            barCheckStandbyMemoryAutoHide.Checked = true;
                        } else if (dockPanelStandbyDistribution.Visibility == DockVisibility.Hidden) {
                            barCheckStandbyMemoryHidden.Checked = true;
                        } else if (dockPanelStandbyDistribution.Visibility == DockVisibility.Visible) {
                            barCheckStandbyMemoryVisible.Checked = true;
                        }
                    }
                    //Essential Items
                    if (dockPanelMemoryView != null) {
                        // Same reset-then-select pattern, applied to the memory view panel's
                        // items.
                        barCheckMemoryEssentialAutoHide.Checked =
                                            barCheckMemoryEssentialHidden.Checked =
                                                barCheckMemoryEssentialVisible.Checked = false;
                        if (dockPanelMemoryView.Visibility == DockVisibility.AutoHide) {
                            barCheckMemoryEssentialAutoHide.Checked = true;
                        } else if (dockPanelMemoryView.Visibility == DockVisibility.Hidden) {
                            barCheckMemoryEssentialHidden.Checked = true;
                        } else if (dockPanelMemoryView.Visibility == DockVisibility.Visible) {
                            barCheckMemoryEssentialVisible.Checked = true;
                        }
                    }
                } 
            } catch (Exception ex) {
                // Failures are only logged; the menu can stay partly updated.
                _logger.Error(Strings.Get(107187616), ex);
            }
        }

        /// <summary>
        /// Returns as soon as the task is queued; the cleanup runs on a thread-pool thread.
        /// </summary>
        private void CleanMemory() {
            try {
                // Any exception from the cleanup steps is caught inside the lambda. The outer
                // catch below only sees failures that happen while the task is being started.
                Task.Run(() => {
                    try {
                        // Invoke runs on the UI thread and blocks until done, so the progress
                        // indicator is shown and the button is disabled before any cleanup step
                        // starts. While the button is disabled, it cannot start a second
                        // concurrent run.
                        Invoke(new MethodInvoker(() => {
                            ApplicationControlService.SetLayoutControlItemContentVisibilityState(layoutMemoryClean, progressCleaning, true);
                            btnCleanMemory.Enabled = false;
                        }));

                        // The three steps run in a fixed order: working sets, system cache,
                        // standby pages. Each runs only if its check box is ticked. A response
                        // with Success false is only logged and does not stop later steps, but a
                        // thrown exception skips every step after it.
                        if (checkWorkingSet.Checked) {
                            EmptyProcessesWorkingSetResponse response = _systemMemoryService.EmptyProcessesWorkingSet();
                            if (!response.Success) {
                                VerboseLog(response.Message);
                            }
                        }
                        if (checkSystemCache.Checked) {
                            ClearSystemCacheResponse response = _systemMemoryService.ClearSystemCache();
                            if (!response.Success) {
                                VerboseLog(response.Message);
                            }
                        }
                        if (checkStandbyList.Checked) {
                            ClearSystemStandbyPagesResponse response = _systemMemoryService.ClearSystemStandbyPages();
                            if (!response.Success) {
                                VerboseLog(response.Message);
                            }
                        }
                    } catch (Exception ex) {
                        _logger.Error(Strings.Get(107214217), ex);
                    } finally {
                        Invoke(new MethodInvoker(() => {
                            ApplicationControlService.SetLayoutControlItemContentVisibilityState(layoutMemoryClean, progressCleaning, false);
                            btnCleanMemory.Enabled = true;
                        }));
                    }
                });
            } catch (Exception ex) {
                // Runs on the calling thread, so the UI is restored directly without Invoke.
                _logger.Error(Strings.Get(107187535), ex);
                ApplicationControlService.SetLayoutControlItemContentVisibilityState(layoutMemoryClean, progressCleaning, false);
                btnCleanMemory.Enabled = true;
            }
        }

        /// <summary>
        /// The dialog is modal and centred on this control. It is disposed when the using block
        /// ends, which also drops the Apply subscription added here.
        /// </summary>
        private void ShowMemoryCleanupSettingsDialog() {
            try {
                using (FormCleanMemorySettings form = new FormCleanMemorySettings {
                    StartPosition = FormStartPosition.CenterParent
                }) {
                    // The dialog's Apply event is forwarded, so subscribers of this control are
                    // told when auto-cleanup settings are applied while the dialog is still open.
                    form.ApplyAutoCleanupMemorySettingsEvent += autocleanupSettings_Apply;
                    form.ShowDialog(this);
                }
            } catch (Exception ex) {
                _logger.Error(Strings.Get(107187506), ex);
                // The same looked-up message is used for the log entry and for the user-facing
                // exception display.
                ApplicationExceptionService.ShowException(ex, Strings.Get(107187506), this);
            }
        }

        /// <summary>
        /// Maps a tile's Tag to one of the five chart types and rebinds the chart to the matching
        /// collection. The matching tile is also marked selected. If the requested chart is already
        /// shown, the method returns early, so clicking the current tile does not rebind the chart.
        /// </summary>
        private void ProcessTileItemClick(object itemTag) {
            try {
                // A null tag does nothing at all. A non-string tag gives a null identifier, which
                // fails every comparison and falls through to the final branch.
                if (itemTag != null) {
                    // Uses "as", so a Tag of another type gives null instead of throwing.
                    string currentDataStreamIdentifier = itemTag as string;
                    if (currentDataStreamIdentifier != null && currentDataStreamIdentifier == Strings.Get(107303836)) {
                        if (_selectedChart != SystemMemoryChartType.Available) {
                            tileMemoryData.SelectedItem = tileItemMemoryAvailable;
                            SetChartDataSource(_collectionMemoryAvailable, SystemMemoryChartType.Available);
                        } else {
                            return;
                        }                      
                    }
                    else if (currentDataStreamIdentifier != null && currentDataStreamIdentifier == Strings.Get(107186929)) {
                        if (_selectedChart != SystemMemoryChartType.InUse) {
                            tileMemoryData.SelectedItem = tileItemMemoryInUse;
                            SetChartDataSource(_collectionMemoryInUse, SystemMemoryChartType.InUse);
                        } else {
                            return;
                        }                       
                    }
                    else if (currentDataStreamIdentifier != null && currentDataStreamIdentifier == Strings.Get(107303791)) {
                        if (_selectedChart != SystemMemoryChartType.Committed) {
                            tileMemoryData.SelectedItem = tileItemMemoryCommitted;
                            SetChartDataSource(_collectionMemoryCommitted, SystemMemoryChartType.Committed);
                        } else {
                            return;
                        }                       
                    }
                    else if (currentDataStreamIdentifier != null && currentDataStreamIdentifier == Strings.Get(107303821)) {
                        if (_selectedChart != SystemMemoryChartType.Uncommitted) {
                            tileMemoryData.SelectedItem = tileItemMemoryUncommitted;
                            SetChartDataSource(_collectionMemoryUncommitted, SystemMemoryChartType.Uncommitted);
                        } else {
                            return;
                        }                       
                    }
                    else if (currentDataStreamIdentifier != null && currentDataStreamIdentifier == Strings.Get(107303801)) {
                        if (_selectedChart != SystemMemoryChartType.Cached) {
                            tileMemoryData.SelectedItem = tileItemMemoryCached;
                            SetChartDataSource(_collectionMemoryCached, SystemMemoryChartType.Cached);
                        } else {
                            return;
                        }                       
                    }
                    else {
                        // Fallback: any tag that is not recognised selects the Available chart,
                        // unless that chart is already active.
                        if (_selectedChart == SystemMemoryChartType.Available) {
                            return;
                        }
                        tileMemoryData.SelectedItem = tileItemMemoryAvailable;
                        SetChartDataSource(_collectionMemoryAvailable, SystemMemoryChartType.Available);
                    }
                }
            } catch (Exception ex) {
                _logger.Error(Strings.Get(107186888), ex);
                ShowException(ex, Strings.Get(107186888));
            }
        }

        #region Event Handlers

        /// <summary>
        /// Re-raises the event with the dialog as sender. The null-conditional call makes this a
        /// no-op when nothing is subscribed.
        /// </summary>
        private void autocleanupSettings_Apply( object sender, EventArgs e ) {
            ApplyAutoCleanupMemorySettingsEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Clicks on tiles without a Tag are ignored here, before ProcessTileItemClick is reached.
        /// </summary>
        private void tileItem_ItemClick(object sender, TileItemEventArgs e) {
            if (e.Item != null && e.Item.Tag != null) {
                ProcessTileItemClick(e.Item.Tag);
            }
        }

        /// <summary>
        /// The dock and bar managers are forced to initialise before anything touches panels or bar
        /// items. The saved layout is restored after the default layout is built, so whatever it
        /// applies takes precedence. The default tile is chosen last, once the chart data sources
        /// exist. An exception stops the remaining steps and is both logged and shown to the user.
        /// </summary>
        private void UcSystemMemoryMain_Load(object sender, EventArgs e) {
            try {
                dockManager.ForceInitialize();
                barManager.ForceInitialize();
                InitializeConfigurableAppSettings();
                InitializeControlVisibility();
                InitializeInstalledMemory();
                InitializeMemoryDimmData();
                InitializeDataSourceForCharts();
                InitializeDefaultControlLayout();
                RestoreControlLayoutFromFile();
                InitializeDefaultTileItem(); 
            } catch (Exception ex) {
                _logger.Error(Strings.Get(107186823), ex);
                ShowException(ex, Strings.Get(107186823));
            }
        }

        
        /// <summary>
        /// Passes the new selected index through unchanged. For a combo with no selection, that
        /// index is -1.
        /// </summary>
        private void comboMemorySelection_SelectedIndexChanged(object sender, EventArgs e) {
            if (sender != null) {
                // The cast assumes this handler is only attached to a ComboBoxEdit; any other
                // sender throws InvalidCastException.
                PopulateDimmData(((ComboBoxEdit)sender).SelectedIndex);
            }
        }

        /// <summary>
        /// Marks right-button presses as handled, so the tile control does not process them
        /// further. Left and middle clicks pass through untouched. The flag can only be set when
        /// the args are DevExpress mouse args.
        /// </summary>
        private void tileMemoryData_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Right) {
                DXMouseEventArgs dxMouseEventArgs = e as DXMouseEventArgs;
                if (dxMouseEventArgs != null) {
                    dxMouseEventArgs.Handled = true;
                }
            }
        }

        #endregion

        private void btnConfigureMemoryClean_Click(object sender, EventArgs e) {
            ShowMemoryCleanupSettingsDialog();
        }

        /// <summary>
        /// Closing a panel changes its state, so the menu check items are re-synced.
        /// </summary>
        private void dockManager_ClosedPanel(object sender, DockPanelEventArgs e) {
            InitializePanelVisibilityStatusForToolBarMenuItems();
        }

        private void dockManager_Load(object sender, EventArgs e) {
            InitializePanelVisibilityStatusForToolBarMenuItems();
        }

        private void dockManager_VisibilityChanged(object sender, VisibilityChangedEventArgs e) {
            InitializePanelVisibilityStatusForToolBarMenuItems();
        }

        /// <summary>
        /// Applies only to a floating panel that contains child panels (Count is not zero). Such a
        /// panel loses its close button and gets a fixed caption from the string table. Every other
        /// panel is left as registered.
        /// </summary>
        private void dockManager_RegisterDockPanel(object sender, DockPanelEventArgs e) {
            if (e != null) {
                if (e.Panel != null) {
                    if (e.Panel.Count != 0) {
                        if (e.Panel.FloatForm != null) {
                            e.Panel.Options.ShowCloseButton = false;
                            e.Panel.Text = Strings.Get(107129987);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives radio-button behaviour to the menu under the clicked item. Every sibling link
        /// under the owning BarSubItem is walked: the one whose caption equals the clicked caption
        /// is checked and the rest are unchecked. The checked caption is then matched against three
        /// looked-up captions to pick auto-hide, hidden or visible for the panel. The casts assume
        /// a BarSubItem owner and check-item links only; anything else throws and is logged.
        /// </summary>
        private void barCheckItemMemoryDistribution_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                if (e != null) {
                    if (e.Link != null) {
                        if (e.Link.OwnerItem != null) {
                            foreach (BarCheckItemLink item in ((BarSubItem)e.Link.OwnerItem).ItemLinks) {
                                BarCheckItem itemCheck = item.Item;
                                if (itemCheck != null) {
                                    // Items are matched by caption, not by reference, so two
                                    // siblings with the same caption would both end up checked.
                                    if (itemCheck.Caption == e.Item.Caption) {
                                        itemCheck.Checked = true;
                                        if (dockPanelMemoryDistribution != null) {
                                            if (itemCheck.Caption == Strings.Get(107131027)) {
                                            
                                                // A Hidden panel is first made Visible and only then
                                                // set to AutoHide. Panels in other states are set to
                                                // AutoHide directly.
                                                if (dockPanelMemoryDistribution.Visibility == DockVisibility.Hidden) {
                                                    dockPanelMemoryDistribution.Visibility = DockVisibility.Visible;
                                                }
                                                dockPanelMemoryDistribution.Visibility = DockVisibility.AutoHide;
                                            } else if (itemCheck.Caption == Strings.Get(107130986)) {
                                                dockPanelMemoryDistribution.Visibility = DockVisibility.Hidden;                                            
                                            } else if (itemCheck.Caption == Strings.Get(107131008)) {
                                                dockPanelMemoryDistribution.Visibility = DockVisibility.Visible;
                                            }
                                        }
                                    }
                                    else {
                                        itemCheck.Checked = false;
                                    }
                                }                           
                            }                            
                        }
                    }
                } 
            } catch (Exception ex) {
                _logger.Error(Strings.Get(107186758), ex);
            }                     
        }

        /// <summary>
        /// Same radio-style menu handling as the memory distribution handler, applied to the
        /// standby panel. It uses the same three caption lookups, so every panel menu must use
        /// identical captions.
        /// </summary>
        private void barCheckItemStandbyMemory_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                if (e != null) {
                    if (e.Link != null) {
                        if (e.Link.OwnerItem != null) {
                            foreach (BarCheckItemLink item in ((BarSubItem)e.Link.OwnerItem).ItemLinks) {
                                BarCheckItem itemCheck = item.Item;
                                if (itemCheck != null) {
                                    if (itemCheck.Caption == e.Item.Caption) {
                                        itemCheck.Checked = true;
                                        if (dockPanelStandbyDistribution != null) {
                                            if (itemCheck.Caption == Strings.Get(107131027)) {
                                                // The same two-step path as above: a Hidden panel is
                                                // made Visible before it is auto-hidden.
                                                if (dockPanelStandbyDistribution.Visibility == DockVisibility.Hidden) {
                                                    dockPanelStandbyDistribution.Visibility = DockVisibility.Visible;
                                                }
                                                dockPanelStandbyDistribution.Visibility = DockVisibility.AutoHide;
                                            } else if (itemCheck.Caption == Strings.Get(107130986)) {
                                                dockPanelStandbyDistribution.Visibility = DockVisibility.Hidden;
                                            } else if (itemCheck.Caption == Strings.Get(107131008)) {
                                                dockPanelStandbyDistribution.Visibility = DockVisibility.Visible;
                                            }
                                        }
                                    }
                                    else {
                                        itemCheck.Checked = false;
                                    }
                                }
                            }
                        }
                    }
                } 
            } catch (Exception ex) {
                _logger.Error(Strings.Get(107187189), ex);
            }                     
        }

        /// <summary>
        /// Same radio-style handling again, targeting the memory view panel. Only the panel field
        /// and the logged message differ from the two handlers above.
        /// </summary>
        private void barCheckItemMemoryEssentialView_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                if (e != null) {
                    if (e.Link != null) {
                        if (e.Link.OwnerItem != null) {
                            foreach (BarCheckItemLink item in ((BarSubItem)e.Link.OwnerItem).ItemLinks) {
                                BarCheckItem itemCheck = item.Item;
                                if (itemCheck != null) {
                                    if (itemCheck.Caption == e.Item.Caption) {
                                        itemCheck.Checked = true;
                                        if (dockPanelMemoryView != null) {
                                            if (itemCheck.Caption == Strings.Get(107131027)) {
                                            
                                                // Hidden panels pass through Visible on their way to
                                                // AutoHide, as in the other two handlers.
                                                if (dockPanelMemoryView.Visibility == DockVisibility.Hidden) {
                                                    dockPanelMemoryView.Visibility = DockVisibility.Visible;
                                                }
                                                dockPanelMemoryView.Visibility = DockVisibility.AutoHide;
                                            } else if (itemCheck.Caption == Strings.Get(107130986)) {
                                                dockPanelMemoryView.Visibility = DockVisibility.Hidden;                                            
                                            } else if (itemCheck.Caption == Strings.Get(107131008)) {
                                                dockPanelMemoryView.Visibility = DockVisibility.Visible;
                                            }
                                        }
                                    }
                                    else {
                                        itemCheck.Checked = false;
                                    }
                                }                           
                            }                            
                        }
                    }
                } 
            } catch (Exception ex) {
                _logger.Error(Strings.Get(107187068), ex);
            }                     
        }

        /// <summary>
        /// Does the same as barBtnDefaultLayout_ItemClick: both call RestoreDefaultPanelLayout.
        /// </summary>
        private void barBtnResetDockPanels_ItemClick(object sender, ItemClickEventArgs e) {
            RestoreDefaultPanelLayout();
        }

        private void barBtnResetTiles_ItemClick(object sender, ItemClickEventArgs e) {
            RestoreDefaultTileLayout();
        }

        private void barBtnResetToolBarLayout_ItemClick(object sender, ItemClickEventArgs e) {
            RestoreDefaultBarLayout();
        }

        /// <summary>
        /// Shares its action with the reset-dock-panels button above.
        /// </summary>
        private void barBtnDefaultLayout_ItemClick(object sender, ItemClickEventArgs e) {
            RestoreDefaultPanelLayout();
        }

        private void barBtnSimpleLayout_ItemClick(object sender, ItemClickEventArgs e) {
            SetCustomDockPanelLayout(DockPanelLayoutConfigurationType.Simple);
        }

        private void barBtnMultiRowLayout_ItemClick(object sender, ItemClickEventArgs e) {
            SetCustomDockPanelLayout(DockPanelLayoutConfigurationType.MultiRow);
        }

        private void barBtnAutoHidePanelLayout_ItemClick(object sender, ItemClickEventArgs e) {
            SetCustomDockPanelLayout(DockPanelLayoutConfigurationType.Hidden);
        }

        /// <summary>
        /// Reapplies the panel layout saved as XML, not a built-in preset.
        /// </summary>
        private void barBtnLastSavedLayout_ItemClick(object sender, ItemClickEventArgs e) {
            RestorePanelLayoutFromXml();
        }

        /// <summary>
        /// Returns at once; CleanMemory itself disables the button while the background work runs.
        /// </summary>
        private void btnCleanMemory_Click(object sender, EventArgs e) {
            CleanMemory();
        }

        /// <summary>
        /// Standard designer disposal: the components container is disposed only on an explicit
        /// dispose, and the base class is always called, including during finalisation.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
