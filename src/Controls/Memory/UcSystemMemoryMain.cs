/*
 * Backs a memory monitoring user control. It keeps five sensor value collections, one per memory
 * category, plus two collections for the category and standby-priority distribution charts, and it
 * empties the five category collections together under one lock. Default layouts for the tiles,
 * toolbars and dock panels are copied into in-memory streams and can be restored from them later.
 * User layouts for the toolbars and dock panels are saved to and read back from XML files, and
 * saving only happens once the constructor has finished all its steps. The Tile* properties read
 * and write the text elements of the tile items.
 */
using MelneZo.QuickCPU.Infrastructure;
using Melnezo.Quickcpu.Infrastructure.Logging;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Chart;
using MelneZo.QuickCPU.Model.Chart.Collection;
using MelneZo.QuickCPU.Service;
using MelneZo.QuickCPU.Service.Message;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Microsoft.Win32;
using Processor.Management.Memory;
using Processor.Management.Memory.Service;
using Processor.Management.Model.Sensors;
using Processor.Management.SystemResources;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;

namespace MelneZo.QuickCPU.Controls.Memory
{
    public partial class UcSystemMemoryMain : XtraUserControl
    {
        //Data
        const String _memoryItemNameAvailable = "Available";
        const String _memoryItemNameInUse = "InUse";
        const String _memoryItemNameCommitted = "Committed";
        const String _memoryItemNameUncommitted = "Uncommitted";
        const String _memoryItemNameCached = "Cached";
        //Charts
        private SensorValueCollection _collectionMemoryAvailable = new SensorValueCollection();
        /// <summary>
        /// Together with the available-memory collection above, these hold one series of sensor
        /// values per memory category. ClearDataSourceForAllCharts empties all five under
        /// _syncChartDataSourceCollection, and the fields are never reassigned in this code, so the
        /// instances bound to charts stay the same.
        /// </summary>
        private SensorValueCollection _collectionMemoryInUse = new SensorValueCollection();
        private SensorValueCollection _collectionMemoryCommitted = new SensorValueCollection();
        private SensorValueCollection _collectionMemoryUncommitted = new SensorValueCollection();
        private SensorValueCollection _collectionMemoryCached = new SensorValueCollection();

        /// <summary>
        /// The two distribution collections are bound straight to their charts in
        /// InitializeDataSourceForCharts, and ClearDataSourceForAllCharts does not clear them.
        /// </summary>
        private ChartMemoryStandbyPriorityCollection _chartMemoryStandbyCollection = new ChartMemoryStandbyPriorityCollection();
        private ChartMemoryCategoryDistributionCollection _chartMemoryCategoryDistributionCollection = new ChartMemoryCategoryDistributionCollection();
        private int _memoryDistributionRefreshCounter = 0;
        private int _memoryDistributionRefreshRate = 2;

        //Services
        private ApplicationControlService _appControlService;
        /// <summary>
        /// These service fields, with _appControlService above, are all assigned in
        /// InitializeServices during construction. VerboseLog still checks _logger and
        /// _appSettingManager for null before using them.
        /// </summary>
        private AppSettingsManager _appSettingManager;
        private SystemMemoryService _systemMemoryService;
        private ResourceManagementService _resourceManagementService;
        private ApplicationPanelLayoutService _appPanelLayoutService;
        private ILogger _logger;

        private bool _memoryQueryException = false;
        private SystemMemoryChartType _selectedChart;

        //Time range for each of the main charts
        private TimeSpan _mainChartTimeRange = TimeSpan.MinValue;
        /// <summary>
        /// _mainChartTimeRange above starts at TimeSpan.MinValue, a negative span, and manual zoom
        /// starts off.
        /// </summary>
        private Boolean _mainChartManualZoom = false;
        /// <summary>
        /// The selected range starts equal to the read-only default of 20, and 60 is kept as the
        /// maximum.
        /// </summary>
        private int _chartSelectedTimeRange = 20;
        private int _realTimeChartTimeRangeMax = 60;
        private readonly int _realTimeChartTimeRangeDefault = 20;
        //Object lock
        private object _syncChartDataSourceCollection = new object();

        private UInt64 _installedMemoryBytes = 0;
        private UInt64 _commitLimitMemoryBytes = 0;

        //external event handler
        internal EventHandler ApplyAutoCleanupMemorySettingsEvent;

        /// <summary>
        /// Write-only: there is no getter, so the subtitle of ucMemoryView can be set through this
        /// control but not read back from it.
        /// </summary>
        public string SetMemoryPieChartViewSubTitle { set { ucMemoryView.SubTitle = value; } }

        /// <summary>
        /// Set true only as the constructor's last statement. SaveBarLayoutToXml and
        /// SavePanelLayoutToXml check it, so they write nothing unless InitializeComponent,
        /// InitializeServices and InitializeData all completed.
        /// </summary>
        private Boolean _ctrlConstructorExecSuccess = false;
        /// <summary>
        /// These layout snapshots are created empty in InitializeData and filled by the
        /// InitializeDefault*Layout methods. Each restore method seeks them back to the start
        /// before reading, because a previous save or restore leaves the position at the end.
        /// </summary>
        private Stream _defaultTileLayoutStream;
        private Stream _defaultPanelLayoutStream;
        private Stream _defaultBarLayoutStream;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutMain;
        private DevExpress.XtraCharts.ChartControl chartSensorValue;
        private DevExpress.XtraLayout.LayoutControl layoutHeader;
        private DevExpress.XtraEditors.LabelControl lblHeader;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.LabelControl lblInstalledMemoryHeader;
        /// <summary>
        /// Each tile item in this control shows a percentage in element 1 and a value in element 2,
        /// which is how the Tile* properties below read and write them.
        /// </summary>
        private DevExpress.XtraEditors.TileControl tileMemoryData;
        private DevExpress.XtraEditors.TileGroup tileGroupPhysicalMemory;
        private DevExpress.XtraEditors.TileItem tileItemMemoryAvailable;
        private DevExpress.XtraEditors.TileItem tileItemMemoryInUse;
        private DevExpress.XtraEditors.TileItem tileItemMemoryCommitted;
        private DevExpress.XtraEditors.TileItem tileItemMemoryUncommitted;
        private DevExpress.XtraEditors.TileItem tileItemMemoryCached;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraLayout.LayoutControl layoutPhysicalMemory;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.LabelControl lblPhysUsed;
        private DevExpress.XtraEditors.LabelControl lblPhysAvailable;
        private DevExpress.XtraEditors.LabelControl lblPhysTotal;
        private DevExpress.XtraEditors.LabelControl lblPhysCache;
        private DevExpress.XtraEditors.LabelControl lblPhysReserved;
        private DevExpress.XtraEditors.LabelControl lblPhysDriver;
        private DevExpress.XtraEditors.LabelControl lblPhysKernel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControl layoutVirtualMemory;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl lblCommitedAll;
        private DevExpress.XtraEditors.LabelControl lblCommitedPeak;
        private DevExpress.XtraEditors.LabelControl lblCommitedLimit;
        private DevExpress.XtraEditors.LabelControl lblCommitedShared;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraLayout.LayoutControl layoutMemoryLists;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl lblMemListStandby;
        private DevExpress.XtraEditors.LabelControl lblMemListModified;
        private DevExpress.XtraEditors.LabelControl lblMemListModifiedNW;
        private DevExpress.XtraEditors.LabelControl lblMemListFree;
        private DevExpress.XtraEditors.LabelControl lblMemListZeroed;
        private DevExpress.XtraEditors.LabelControl lblMemListModifiedPF;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
        private DevExpress.XtraLayout.LayoutControl layoutStandbyPriorityList;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.LabelControl lblStandbyPriority0;
        private DevExpress.XtraEditors.LabelControl lblStandbyPriority1;
        private DevExpress.XtraEditors.LabelControl lblStandbyPriority2;
        private DevExpress.XtraEditors.LabelControl lblStandbyPriority6;
        private DevExpress.XtraEditors.LabelControl lblStandbyPriority4;
        private DevExpress.XtraEditors.LabelControl lblStandbyPriority5;
        private DevExpress.XtraEditors.LabelControl lblStandbyPriority3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem29;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem30;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem31;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem32;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem33;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem34;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem35;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem36;
        private DevExpress.XtraEditors.LabelControl lblStandbyPriority7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraEditors.LabelControl lblNonPagedPool;
        private DevExpress.XtraEditors.LabelControl lblPagedPool;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraLayout.LayoutControl layoutMemoryType;
        private DevExpress.XtraEditors.LabelControl lblFormFactorVal;
        private DevExpress.XtraEditors.LabelControl lblSizeVal;
        private DevExpress.XtraEditors.LabelControl lblMemoryTypeVal;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem37;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem39;
        private DevExpress.XtraLayout.LayoutControl layoutMemoryType2;
        private DevExpress.XtraEditors.LabelControl lblRankVal;
        private DevExpress.XtraEditors.LabelControl lblSerialNumberVal;
        private DevExpress.XtraEditors.LabelControl lblPartNumberVal;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem40;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem41;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem42;
        private DevExpress.XtraLayout.LayoutControl layoutMemoryTypeSelection;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup8;
        private DevExpress.XtraEditors.ComboBoxEdit comboMemorySelection;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem43;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.LayoutControl layoutMemoryModule;
        private DevExpress.XtraEditors.SeparatorControl separatorMemoryModuleLeft;
        private DevExpress.XtraEditors.SeparatorControl separatorMemoryModuleHeader;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem44;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem45;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem46;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem47;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem48;
        private DevExpress.XtraLayout.LayoutControl layoutMemoryInformation;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup10;
        private DevExpress.XtraEditors.SeparatorControl separatorMemoryInformation3;
        private DevExpress.XtraEditors.SeparatorControl separatorMemoryInformation2;
        private DevExpress.XtraEditors.SeparatorControl separatorMemoryInformation1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem49;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem50;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem51;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem52;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem53;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem54;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem55;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem38;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem60;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem61;
        /// <summary>
        /// The dock panel layout is copied to _defaultPanelLayoutStream, saved to and read from the
        /// memory layout XML file, and replaced by custom layouts in SetCustomDockPanelLayout.
        /// </summary>
        private DevExpress.XtraBars.Docking.DockManager dockManager;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelMemoryView;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.Docking.DockPanel panelContainer1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelMemoryDistribution;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelStandbyDistribution;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer2;
        private DevExpress.XtraCharts.ChartControl chartMemoryCategoryDistribution;
        private DevExpress.XtraCharts.ChartControl chartStandByPriorityDistribution;
        private UcMemoryDataDistribution ucMemoryView;
        private DevExpress.XtraEditors.CheckEdit checkWorkingSet;
        private DevExpress.XtraEditors.CheckEdit checkStandbyList;
        private DevExpress.XtraEditors.CheckEdit checkSystemCache;
        private DevExpress.XtraLayout.LayoutControl layoutMemoryClean;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup11;
        private DevExpress.XtraEditors.SeparatorControl separatorCleanMemory;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem57;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem58;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem59;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem56;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraEditors.SimpleButton btnConfigureMemoryClean;
        private DevExpress.XtraEditors.SimpleButton btnCleanMemory;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem62;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem63;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem64;
        /// <summary>
        /// InitializeControlVisibility hides this progress panel inside layoutMemoryClean.
        /// </summary>
        private DevExpress.XtraWaitForm.ProgressPanel progressCleaning;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem65;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        /// <summary>
        /// The bar layout is copied to _defaultBarLayoutStream and saved to or restored from its
        /// own XML file, separate from the dock panel file.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager;
        /// <summary>
        /// RestoreDefaultBarLayout and BarLayoutUpgrade reset this toolbar after restoring the bar
        /// layout.
        /// </summary>
        private DevExpress.XtraBars.Bar toolBar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarSubItem barMenuPanelView;
        private DevExpress.XtraBars.BarSubItem barSubPanelVisibility;
        private DevExpress.XtraBars.BarSubItem barSubMemoryDistribution;
        private DevExpress.XtraBars.BarSubItem barSubMemoryStandbyDistribution;
        private DevExpress.XtraBars.BarSubItem barSubMemoryEssentialView;
        private DevExpress.XtraBars.BarCheckItem barCheckMemoryDistributionAutoHide;
        private DevExpress.XtraBars.BarCheckItem barCheckMemoryDistributionHidden;
        private DevExpress.XtraBars.BarCheckItem barCheckMemoryDistributionVisible;
        private DevExpress.XtraBars.BarCheckItem barCheckStandbyMemoryAutoHide;
        private DevExpress.XtraBars.BarCheckItem barCheckStandbyMemoryHidden;
        private DevExpress.XtraBars.BarCheckItem barCheckStandbyMemoryVisible;
        private DevExpress.XtraBars.BarCheckItem barCheckMemoryEssentialAutoHide;
        private DevExpress.XtraBars.BarCheckItem barCheckMemoryEssentialHidden;
        private DevExpress.XtraBars.BarCheckItem barCheckMemoryEssentialVisible;
        private DevExpress.XtraBars.BarSubItem barMenuReset;
        private DevExpress.XtraBars.BarButtonItem barBtnResetDockPanels;
        private DevExpress.XtraBars.BarButtonItem barBtnResetTiles;
        private DevExpress.XtraBars.BarButtonItem barBtnResetToolBarLayout;
        private DevExpress.XtraBars.BarButtonItem barBtnDefaultLayout;
        private DevExpress.XtraBars.BarButtonItem barBtnSimpleLayout;
        private DevExpress.XtraBars.BarButtonItem barBtnMultiRowLayout;
        private DevExpress.XtraBars.BarButtonItem barBtnAutoHidePanelLayout;
        private DevExpress.XtraBars.BarButtonItem barBtnLastSavedLayout;

        public UcSystemMemoryMain()
        {
            // InitializeComponent runs first, as usual for a WinForms control. InitializeData then
            // creates the empty streams that the InitializeDefault*Layout methods write into.
            // Default layouts are not captured here; InitializeDefaultControlLayout does that when
            // it is called.
            InitializeComponent();
            InitializeServices();
            InitializeData();
            _ctrlConstructorExecSuccess = true;
        }

        /// <summary>
        /// Creates each collaborator with its parameterless constructor, so every instance of this
        /// control gets its own service objects and logger.
        /// </summary>
        private void InitializeServices()
        {
            _appSettingManager = new AppSettingsManager();
            _appControlService = new ApplicationControlService();
            _systemMemoryService = new SystemMemoryService();
            _resourceManagementService = new ResourceManagementService();
            _appPanelLayoutService = new ApplicationPanelLayoutService();
            _logger = new Logger();
        }

        /// <summary>
        /// The streams start empty. A restore that runs before the matching
        /// InitializeDefault*Layout call behaves differently by type: RestoreDefaultTileLayout
        /// skips when the length is 0, RestoreDefaultPanelLayout skips unless the length is above
        /// 1, and RestoreDefaultBarLayout only checks for null.
        /// </summary>
        private void InitializeData()
        {
            _defaultTileLayoutStream = new MemoryStream();
            _defaultPanelLayoutStream = new MemoryStream();
            _defaultBarLayoutStream = new MemoryStream();
        }

        /// <summary>
        /// Makes the Available tile the selected one. RestoreDefaultTileLayout calls this after a
        /// tile restore so the selection matches the tile passed to ProcessTileItemClick.
        /// </summary>
        private void InitializeDefaultTileItem()
        {
            tileMemoryData.SelectedItem = tileItemMemoryAvailable;
        }

        internal void InitializeConfigurableAppSettings()
        {
            InitializeRealTimeChartTimeRange();
        }

        private void InitializeControlVisibility()
        {
            ApplicationControlService.SetLayoutControlItemContentVisibilityState(layoutMemoryClean, progressCleaning, false, false);
        }

        #region Layout
        /// <summary>
        /// Saves the panels first, then the bars. Tiles are not written to any file, which matches
        /// RestoreControlLayoutFromFile reading only bars and panels.
        /// </summary>
        internal void SaveControlLayoutToFile()
        {
            SavePanelLayoutToXml();
            SaveBarLayoutToXml();
        }

        /// <summary>
        /// Copies whatever layout the controls have when it is called, so running it after
        /// RestoreControlLayoutFromFile would make the user's saved layout the default. Each step
        /// catches and logs its own errors, so a failure in one does not stop the others.
        /// </summary>
        private void InitializeDefaultControlLayout()
        {
            InitializeDefaultTileLayout();
            InitializeDefaultBarLayout();
            InitializeDefaultPanelLayout();
        }

        /// <summary>
        /// Bars are restored before panels; a missing file for either one leaves that part as it
        /// is.
        /// </summary>
        private void RestoreControlLayoutFromFile()
        {
            RestoreBarLayoutFromXml();
            RestorePanelLayoutFromXml();
        }

        /// <summary>
        /// Restores bars, then panels, then tiles from the in-memory snapshots. The tile step also
        /// re-runs the Available tile click and re-selects that tile.
        /// </summary>
        internal void RestoreDefaultControlLayout()
        {
            RestoreDefaultBarLayout();
            RestoreDefaultPanelLayout();
            RestoreDefaultTileLayout();
        }

        internal void InitializeDefaultBarLayout()
        {
            try
            {
                // The save leaves the stream position at the end of the written data, so the seek
                // rewinds it to make the snapshot readable from the start.
                barManager.SaveLayoutToStream(_defaultBarLayoutStream);
                _defaultBarLayoutStream.Seek(0, SeekOrigin.Begin);
            }
            catch (Exception ex)
            {
                _logger.Error("InitializeDefaultBarLayout error.", ex);
            }
        }

        internal void RestoreDefaultBarLayout()
        {
            try
            {
                if (_defaultBarLayoutStream != null)
                {
                    // The seek comes first because an earlier restore leaves the position at the
                    // end, and reading from there would give the bar manager no data.
                    _defaultBarLayoutStream.Seek(0, SeekOrigin.Begin);
                    barManager.RestoreLayoutFromStream(_defaultBarLayoutStream);
                }
                // The toolbar reset and ResetUsageData run even when there is no snapshot stream.
                toolBar?.Reset();
                barManager.ResetUsageData();
            }
            catch (Exception ex)
            {
                _logger.Error("RestoreDefaultBarLayout error.", ex);
            }
        }

        internal void BarLayoutUpgrade(string oldLayoutVersion)
        {
            try
            {
                // If barManager is null, the null-conditional operator makes the condition false
                // and nothing happens. Otherwise the bar layout returns to the default snapshot
                // and the toolbar is reset a second time.
                if (barManager?.OptionsLayout != null)
                {
                    RestoreDefaultBarLayout();
                    toolBar?.Reset();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("BarLayoutUpgrade error.", ex);
            }
        }

        internal void SaveBarLayoutToXml()
        {
            try
            {
                // Writes only after a completed constructor and when the service reports the bar
                // layout folder exists. Failures here are logged at information level with the
                // message only, while the default-layout methods log the whole exception as an
                // error.
                if (_ctrlConstructorExecSuccess && _resourceManagementService.DirectoryExists(ApplicationPath.PathToBarLayoutFolderForMemoryCtrl, true))
                {
                    barManager.SaveLayoutToXml(ApplicationPath.PathToBarLayoutFileForMemoryCtrl);
                }
            }
            catch (Exception ex)
            {
                _logger.Information($"SaveBarLayoutToXml in UcSystemMemoryMain error: {ex.Message}.");
            }
        }

        internal void RestoreBarLayoutFromXml()
        {
            try
            {
                var pathToFile = ApplicationPath.PathToBarLayoutFileForMemoryCtrl;
                // If the file does not exist, the bar layout is left as it is, so the default
                // layout set up by the designer stays in place.
                if (File.Exists(pathToFile))
                {
                    barManager.RestoreLayoutFromXml(pathToFile);
                }
            }
            catch (Exception ex)
            {
                _logger.Information($"RestoreBarLayoutFromXml in UcSystemMemoryMain error: {ex.Message}.");
            }
        }

        internal void RestoreDefaultTileLayout()
        {
            try
            {
                // An empty snapshot (length 0) skips the whole block, including the tile click and
                // selection. A snapshot is only taken by InitializeDefaultTileLayout.
                if (tileMemoryData != null && _defaultTileLayoutStream != null && _defaultTileLayoutStream.Length > 0)
                {
                    _defaultTileLayoutStream.Seek(0, SeekOrigin.Begin);
                    tileMemoryData.RestoreLayoutFromStream(_defaultTileLayoutStream);
                    // Passes the Available tile's Tag text to ProcessTileItemClick. A null Tag
                    // throws at ToString; the catch then logs the error, and
                    // InitializeDefaultTileItem is not reached, so the selection is not updated.
                    ProcessTileItemClick(tileItemMemoryAvailable.Tag.ToString());
                    InitializeDefaultTileItem();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("RestoreDefaultTileLayout error.", ex);
            }
        }

        private void InitializeDefaultTileLayout()
        {
            try
            {
                // Unlike InitializeDefaultPanelLayout, this method does not create a new stream
                // when the field is null; it skips the save instead.
                if (tileMemoryData != null && _defaultTileLayoutStream != null)
                {
                    tileMemoryData.SaveLayoutToStream(_defaultTileLayoutStream);
                    _defaultTileLayoutStream.Seek(0, SeekOrigin.Begin);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("InitializeDefaultTileLayout error.", ex);
            }
        }

        private void InitializeDefaultPanelLayout()
        {
            try
            {
                // This recreates the snapshot stream if the field is null, so the panel default
                // can still be captured even if InitializeData did not run.
                if (_defaultPanelLayoutStream == null)
                {
                    _defaultPanelLayoutStream = new MemoryStream();
                }
                dockManager.SaveLayoutToStream(_defaultPanelLayoutStream);
                _defaultPanelLayoutStream.Seek(0, SeekOrigin.Begin);
            }
            catch (Exception ex)
            {
                _logger.Error("InitializeDefaultPanelLayout error.", ex);
            }
        }

        internal void RestoreDefaultPanelLayout()
        {
            try
            {
                // A stream of length 0 or 1 is skipped; anything longer is rewound and handed to
                // the dock manager. For example, a freshly created stream of length 0 leaves the
                // panels unchanged.
                if (_defaultPanelLayoutStream != null && _defaultPanelLayoutStream.Length > 1)
                {
                    _defaultPanelLayoutStream.Seek(0, SeekOrigin.Begin);
                    dockManager.RestoreLayoutFromStream(_defaultPanelLayoutStream);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("RestoreDefaultPanelLayout error.", ex);
            }
        }

        internal void SavePanelLayoutToXml()
        {
            try
            {
                // Uses the same guard as SaveBarLayoutToXml. The folder checked is the shared
                // application layout folder, while the file written is the memory-specific layout
                // file inside it.
                if (_ctrlConstructorExecSuccess && _resourceManagementService.DirectoryExists(ApplicationPath.PathToApplicationLayoutFolder, true))
                {
                    dockManager.SaveLayoutToXml(ApplicationPath.PathToApplicationMemoryLayoutFile);
                }
            }
            catch (Exception ex)
            {
                _logger.Information($"SavePanelLayoutToXml in UcSystemMemoryMain error: {ex.Message}.");
            }
        }

        public void RestorePanelLayoutFromXml()
        {
            try
            {
                if (File.Exists(ApplicationPath.PathToApplicationMemoryLayoutFile))
                {
                    // ForceInitialize runs before the XML is read so that the dock manager has
                    // finished its initialization when the saved layout is applied to its panels.
                    dockManager.ForceInitialize();
                    dockManager.RestoreLayoutFromXml(ApplicationPath.PathToApplicationMemoryLayoutFile);
                }
            }
            catch (Exception ex)
            {
                _logger.Information($"RestorePanelLayoutFromXml in UcSystemMemoryMain error: {ex.Message}.");
            }
        }

        private void SetCustomDockPanelLayout(DockPanelLayoutConfigurationType customLayoutType)
        {
            try
            {
                // Asks the layout service for the chosen preset on the Memory page. Only a
                // successful response is applied; otherwise the response's message and stack trace
                // are logged and the current panels stay as they are.
                GetDockPanelLayoutDataResponse layoutResponse = _appPanelLayoutService.GetDockPanelLayout(customLayoutType, ApplicationPageType.Memory);
                if (layoutResponse.Success)
                {
                    // The returned LayoutData stream is passed as it is, without a seek, so the
                    // dock manager reads it from its current position.
                    dockManager.RestoreLayoutFromStream(layoutResponse.LayoutData);
                }
                else
                {
                    _logger.Error("Set Custom Dock Panel Layout error.", layoutResponse.Message, layoutResponse.StackTrace);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("SetCustomDockPanelLayout error.", ex);
            }
        }
        #endregion

        private void ShowException(Exception exception, String customError)
        {
            try
            {
                // The report dialog is modal, centered on this control, and disposed by the using
                // block when it closes. An error while showing it is logged and not rethrown to
                // the caller.
                using (var ExceptionReport = new FormErrorReport(ApplicationGlobals.ApplicationID, exception, customError)
                {
                    StartPosition = FormStartPosition.CenterParent
                })
                {
                    ExceptionReport.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error Exception report", ex);
            }
        }

        /// <summary>
        /// Logs only when verbose logging is enabled in the app settings. The message gets a class
        /// prefix, so VerboseLog("Loaded") writes "*UcSystemMemoryMain* Loaded". Every exception is
        /// swallowed, so a logging failure never reaches the caller.
        /// </summary>
        private void VerboseLog(string message)
        {
            try
            {
                if (_logger != null && _appSettingManager != null && _appSettingManager.VerboseLoggingEnabled)
                {
                    _logger.Information($"*UcSystemMemoryMain* {message}");
                }
            }
            catch (Exception)
            {
            }
        }

        #region Tile item value Funtionality
        /// <summary>
        /// Value and percentage properties come in pairs per tile: element 2 holds the value text
        /// and element 1 the percentage text, and element 0 is never touched here. Each tile item
        /// therefore needs at least three elements.
        /// </summary>
        internal String TileAvailableMemoryValue
        {
            get
            {
                return tileItemMemoryAvailable.Elements[2].Text;
            }
            set
            {
                tileItemMemoryAvailable.Elements[2].Text = value;
            }
        }

        /// <summary>
        /// Reads and writes plain text, so a caller must format the percentage itself; the getter
        /// returns the text exactly as shown.
        /// </summary>
        internal String TileAvailableMemoryPercentage
        {
            get
            {
                return tileItemMemoryAvailable.Elements[1].Text;
            }
            set
            {
                tileItemMemoryAvailable.Elements[1].Text = value;
            }
        }

        /// <summary>
        /// The in-use tile follows the same element layout as the available tile: the value in
        /// element 2 and the percentage in element 1.
        /// </summary>
        internal String TileInUseMemoryValue
        {
            get
            {
                return tileItemMemoryInUse.Elements[2].Text;
            }
            set
            {
                tileItemMemoryInUse.Elements[2].Text = value;
            }
        }

        internal String TileInUseMemoryPercentage
        {
            get
            {
                return tileItemMemoryInUse.Elements[1].Text;
            }
            set
            {
                tileItemMemoryInUse.Elements[1].Text = value;
            }
        }

        /// <summary>
        /// The committed and uncommitted tiles below use the same two element indexes, so changing
        /// the tile templates means changing every pair of properties.
        /// </summary>
        internal String TileCommittedMemoryValue
        {
            get
            {
                return tileItemMemoryCommitted.Elements[2].Text;
            }
            set
            {
                tileItemMemoryCommitted.Elements[2].Text = value;
            }
        }

        internal String TileCommittedMemoryPercentage
        {
            get
            {
                return tileItemMemoryCommitted.Elements[1].Text;
            }
            set
            {
                tileItemMemoryCommitted.Elements[1].Text = value;
            }
        }

        internal String TileUncommittedMemoryValue
        {
            get
            {
                return tileItemMemoryUncommitted.Elements[2].Text;
            }
            set
            {
                tileItemMemoryUncommitted.Elements[2].Text = value;
            }
        }

        internal String TileUncommittedMemoryPercentage
        {
            get
            {
                return tileItemMemoryUncommitted.Elements[1].Text;
            }
            set
            {
                tileItemMemoryUncommitted.Elements[1].Text = value;
            }
        }

        /// <summary>
        /// The cached tile is the last pair and uses the same element 2 value and element 1
        /// percentage layout.
        /// </summary>
        internal String TileCachedMemoryValue
        {
            get
            {
                return tileItemMemoryCached.Elements[2].Text;
            }
            set
            {
                tileItemMemoryCached.Elements[2].Text = value;
            }
        }

        internal String TileCachedMemoryPercentage
        {
            get
            {
                return tileItemMemoryCached.Elements[1].Text;
            }
            set
            {
                tileItemMemoryCached.Elements[1].Text = value;
            }
        }
        #endregion

        #region Data source and threshold

        internal void ClearDataSourceForAllCharts()
        {
            // The shared lock object keeps other code that uses _syncChartDataSourceCollection
            // from seeing a half-cleared set. All five category collections are emptied together,
            // and the two distribution collections are left as they are.
            lock (_syncChartDataSourceCollection)
            {
                _collectionMemoryAvailable.Clear();
                _collectionMemoryInUse.Clear();
                _collectionMemoryCommitted.Clear();
                _collectionMemoryUncommitted.Clear();
                _collectionMemoryCached.Clear();
            }
        }

        private void InitializeDataSourceForCharts()
        {
            // Binds the available-memory series to the main chart through SetChartDataSource,
            // matching the Available tile that InitializeDefaultTileItem selects.
            SetChartDataSource(_collectionMemoryAvailable, SystemMemoryChartType.Available);

            // Binds the distribution charts to the field instances themselves; because those
            // fields are never reassigned in this code, the charts keep reading the same
            // collection objects.
            chartMemoryCategoryDistribution.DataSource = _chartMemoryCategoryDistributionCollection;
            chartStandByPriorityDistribution.DataSource = _chartMemoryStandbyCollection;
        }
        #endregion
    }
}
