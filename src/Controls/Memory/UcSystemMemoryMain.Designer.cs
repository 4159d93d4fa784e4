using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU.Controls.Memory
{
    partial class UcSystemMemoryMain
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.dockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.layoutMain = new DevExpress.XtraLayout.LayoutControl();
            this.layoutHeader = new DevExpress.XtraLayout.LayoutControl();
            this.layoutPhysicalMemory = new DevExpress.XtraLayout.LayoutControl();
            this.layoutVirtualMemory = new DevExpress.XtraLayout.LayoutControl();
            this.layoutMemoryLists = new DevExpress.XtraLayout.LayoutControl();
            this.layoutStandbyPriorityList = new DevExpress.XtraLayout.LayoutControl();
            this.layoutMemoryType = new DevExpress.XtraLayout.LayoutControl();
            this.layoutMemoryType2 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutMemoryTypeSelection = new DevExpress.XtraLayout.LayoutControl();
            this.layoutMemoryModule = new DevExpress.XtraLayout.LayoutControl();
            this.layoutMemoryInformation = new DevExpress.XtraLayout.LayoutControl();
            this.layoutMemoryClean = new DevExpress.XtraLayout.LayoutControl();
            this.chartSensorValue = new DevExpress.XtraCharts.ChartControl();
            this.chartMemoryCategoryDistribution = new DevExpress.XtraCharts.ChartControl();
            this.chartStandByPriorityDistribution = new DevExpress.XtraCharts.ChartControl();
            this.tileMemoryData = new DevExpress.XtraEditors.TileControl();
            this.comboMemorySelection = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ucMemoryView = new MelneZo.QuickCPU.Controls.Memory.UcMemoryDataDistribution();
            this.checkWorkingSet = new DevExpress.XtraEditors.CheckEdit();
            this.checkSystemCache = new DevExpress.XtraEditors.CheckEdit();
            this.checkStandbyList = new DevExpress.XtraEditors.CheckEdit();
            this.btnConfigureMemoryClean = new DevExpress.XtraEditors.SimpleButton();
            this.btnCleanMemory = new DevExpress.XtraEditors.SimpleButton();
            this.progressCleaning = new DevExpress.XtraWaitForm.ProgressPanel();
            this.separatorMemoryModuleLeft = new DevExpress.XtraEditors.SeparatorControl();
            this.separatorMemoryModuleHeader = new DevExpress.XtraEditors.SeparatorControl();
            this.separatorMemoryInformation1 = new DevExpress.XtraEditors.SeparatorControl();
            this.separatorMemoryInformation2 = new DevExpress.XtraEditors.SeparatorControl();
            this.separatorMemoryInformation3 = new DevExpress.XtraEditors.SeparatorControl();
            this.separatorCleanMemory = new DevExpress.XtraEditors.SeparatorControl();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartSensorValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tileMemoryData)).BeginInit();
            this.SuspendLayout();
            InitializeLabels();
            InitializeMemoryInformationLayout();
            InitializeMemoryModuleLayout();
            InitializeMemoryCleanLayout();
            InitializeTiles();
            InitializeCharts();
            InitializeMainLayout();
            // 
            // UcSystemMemoryMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutMain);
            InitializeDockPanels();
            InitializeBarManager();
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "UcSystemMemoryMain";
            this.Size = new System.Drawing.Size(1100, 760);
            this.Load += new System.EventHandler(this.UcSystemMemoryMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tileMemoryData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartSensorValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void InitializeLabels()
        {
            this.lblHeader = NewLabel("lblHeader", "System Memory");
            this.lblHeader.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblInstalledMemoryHeader = NewLabel("lblInstalledMemoryHeader", "Installed Memory");
            this.labelControl4 = NewHeaderLabel("labelControl4", "Physical Memory");
            this.lblPhysTotal = NewLabel("lblPhysTotal", "-");
            this.lblPhysAvailable = NewLabel("lblPhysAvailable", "-");
            this.lblPhysUsed = NewLabel("lblPhysUsed", "-");
            this.lblPhysCache = NewLabel("lblPhysCache", "-");
            this.lblPhysReserved = NewLabel("lblPhysReserved", "-");
            this.lblPhysKernel = NewLabel("lblPhysKernel", "-");
            this.lblPhysDriver = NewLabel("lblPhysDriver", "-");
            this.labelControl1 = NewHeaderLabel("labelControl1", "Virtual Memory");
            this.lblCommitedAll = NewLabel("lblCommitedAll", "-");
            this.lblCommitedLimit = NewLabel("lblCommitedLimit", "-");
            this.lblCommitedPeak = NewLabel("lblCommitedPeak", "-");
            this.lblCommitedShared = NewLabel("lblCommitedShared", "-");
            this.lblPagedPool = NewLabel("lblPagedPool", "-");
            this.lblNonPagedPool = NewLabel("lblNonPagedPool", "-");
            this.labelControl10 = NewHeaderLabel("labelControl10", "Memory Lists");
            this.lblMemListFree = NewLabel("lblMemListFree", "-");
            this.lblMemListZeroed = NewLabel("lblMemListZeroed", "-");
            this.lblMemListStandby = NewLabel("lblMemListStandby", "-");
            this.lblMemListModified = NewLabel("lblMemListModified", "-");
            this.lblMemListModifiedNW = NewLabel("lblMemListModifiedNW", "-");
            this.lblMemListModifiedPF = NewLabel("lblMemListModifiedPF", "-");
            this.labelControl18 = NewHeaderLabel("labelControl18", "Standby Priority");
            this.lblStandbyPriority0 = NewLabel("lblStandbyPriority0", "-");
            this.lblStandbyPriority1 = NewLabel("lblStandbyPriority1", "-");
            this.lblStandbyPriority2 = NewLabel("lblStandbyPriority2", "-");
            this.lblStandbyPriority3 = NewLabel("lblStandbyPriority3", "-");
            this.lblStandbyPriority4 = NewLabel("lblStandbyPriority4", "-");
            this.lblStandbyPriority5 = NewLabel("lblStandbyPriority5", "-");
            this.lblStandbyPriority6 = NewLabel("lblStandbyPriority6", "-");
            this.lblStandbyPriority7 = NewLabel("lblStandbyPriority7", "-");
            this.lblMemoryTypeVal = NewLabel("lblMemoryTypeVal", "-");
            this.lblFormFactorVal = NewLabel("lblFormFactorVal", "-");
            this.lblSizeVal = NewLabel("lblSizeVal", "-");
            this.lblRankVal = NewLabel("lblRankVal", "-");
            this.lblSerialNumberVal = NewLabel("lblSerialNumberVal", "-");
            this.lblPartNumberVal = NewLabel("lblPartNumberVal", "-");
        }

        private void InitializeMemoryInformationLayout()
        {
            // Physical memory
            this.Root = NewRoot(this.layoutPhysicalMemory, "layoutPhysicalMemory", 190, 176);
            this.layoutControlItem1 = AddItem(this.layoutPhysicalMemory, this.labelControl4, null, 0, 0, 190);
            this.layoutControlItem2 = AddItem(this.layoutPhysicalMemory, this.lblPhysTotal, "Total", 0, 19, 190);
            this.layoutControlItem5 = AddItem(this.layoutPhysicalMemory, this.lblPhysAvailable, "Available", 0, 38, 190);
            this.layoutControlItem6 = AddItem(this.layoutPhysicalMemory, this.lblPhysUsed, "In use", 0, 57, 190);
            this.layoutControlItem7 = AddItem(this.layoutPhysicalMemory, this.lblPhysCache, "System cache", 0, 76, 190);
            this.layoutControlItem9 = AddItem(this.layoutPhysicalMemory, this.lblPhysReserved, "Reserved", 0, 95, 190);
            this.layoutControlItem10 = AddItem(this.layoutPhysicalMemory, this.lblPhysKernel, "Kernel code", 0, 114, 190);
            this.layoutControlItem11 = AddItem(this.layoutPhysicalMemory, this.lblPhysDriver, "Driver code", 0, 133, 190);
            this.emptySpaceItem1 = AddSpace(this.layoutPhysicalMemory, "emptySpaceItem1", 0, 152, 190, 24);
            // Virtual memory
            this.layoutControlGroup1 = NewRoot(this.layoutVirtualMemory, "layoutVirtualMemory", 190, 176);
            this.layoutControlItem12 = AddItem(this.layoutVirtualMemory, this.labelControl1, null, 0, 0, 190);
            this.layoutControlItem13 = AddItem(this.layoutVirtualMemory, this.lblCommitedAll, "Committed", 0, 19, 190);
            this.layoutControlItem15 = AddItem(this.layoutVirtualMemory, this.lblCommitedLimit, "Limit", 0, 38, 190);
            this.layoutControlItem16 = AddItem(this.layoutVirtualMemory, this.lblCommitedPeak, "Peak", 0, 57, 190);
            this.layoutControlItem17 = AddItem(this.layoutVirtualMemory, this.lblCommitedShared, "Shared", 0, 76, 190);
            this.layoutControlItem19 = AddItem(this.layoutVirtualMemory, this.lblPagedPool, "Paged pool", 0, 95, 190);
            this.layoutControlItem20 = AddItem(this.layoutVirtualMemory, this.lblNonPagedPool, "Non-paged pool", 0, 114, 190);
            this.emptySpaceItem2 = AddSpace(this.layoutVirtualMemory, "emptySpaceItem2", 0, 133, 190, 43);
            // Memory lists
            this.layoutControlGroup2 = NewRoot(this.layoutMemoryLists, "layoutMemoryLists", 190, 176);
            this.layoutControlItem21 = AddItem(this.layoutMemoryLists, this.labelControl10, null, 0, 0, 190);
            this.layoutControlItem22 = AddItem(this.layoutMemoryLists, this.lblMemListFree, "Free", 0, 19, 190);
            this.layoutControlItem23 = AddItem(this.layoutMemoryLists, this.lblMemListZeroed, "Zeroed", 0, 38, 190);
            this.layoutControlItem24 = AddItem(this.layoutMemoryLists, this.lblMemListStandby, "Standby", 0, 57, 190);
            this.layoutControlItem25 = AddItem(this.layoutMemoryLists, this.lblMemListModified, "Modified", 0, 76, 190);
            this.layoutControlItem26 = AddItem(this.layoutMemoryLists, this.lblMemListModifiedNW, "Modified no-write", 0, 95, 190);
            this.layoutControlItem27 = AddItem(this.layoutMemoryLists, this.lblMemListModifiedPF, "Modified page file", 0, 114, 190);
            this.emptySpaceItem3 = AddSpace(this.layoutMemoryLists, "emptySpaceItem3", 0, 133, 190, 43);
            // Standby priorities
            this.layoutControlGroup4 = NewRoot(this.layoutStandbyPriorityList, "layoutStandbyPriorityList", 190, 176);
            this.layoutControlItem29 = AddItem(this.layoutStandbyPriorityList, this.labelControl18, null, 0, 0, 190);
            this.layoutControlItem30 = AddItem(this.layoutStandbyPriorityList, this.lblStandbyPriority0, "Priority 0", 0, 19, 190);
            this.layoutControlItem31 = AddItem(this.layoutStandbyPriorityList, this.lblStandbyPriority1, "Priority 1", 0, 38, 190);
            this.layoutControlItem32 = AddItem(this.layoutStandbyPriorityList, this.lblStandbyPriority2, "Priority 2", 0, 57, 190);
            this.layoutControlItem33 = AddItem(this.layoutStandbyPriorityList, this.lblStandbyPriority3, "Priority 3", 0, 76, 190);
            this.layoutControlItem34 = AddItem(this.layoutStandbyPriorityList, this.lblStandbyPriority4, "Priority 4", 0, 95, 190);
            this.layoutControlItem35 = AddItem(this.layoutStandbyPriorityList, this.lblStandbyPriority5, "Priority 5", 0, 114, 190);
            this.layoutControlItem36 = AddItem(this.layoutStandbyPriorityList, this.lblStandbyPriority6, "Priority 6", 0, 133, 190);
            this.layoutControlItem18 = AddItem(this.layoutStandbyPriorityList, this.lblStandbyPriority7, "Priority 7", 0, 152, 190);
            this.emptySpaceItem4 = AddSpace(this.layoutStandbyPriorityList, "emptySpaceItem4", 0, 171, 190, 5);
            // The four lists side by side
            this.layoutControlGroup10 = NewRoot(this.layoutMemoryInformation, "layoutMemoryInformation", 784, 176);
            this.separatorMemoryInformation1.LineOrientation = System.Windows.Forms.Orientation.Vertical;
            this.separatorMemoryInformation2.LineOrientation = System.Windows.Forms.Orientation.Vertical;
            this.separatorMemoryInformation3.LineOrientation = System.Windows.Forms.Orientation.Vertical;
            this.layoutControlItem49 = AddItem(this.layoutMemoryInformation, this.layoutPhysicalMemory, null, 0, 0, 190, 176);
            this.layoutControlItem50 = AddItem(this.layoutMemoryInformation, this.separatorMemoryInformation1, null, 190, 0, 8, 176);
            this.layoutControlItem51 = AddItem(this.layoutMemoryInformation, this.layoutVirtualMemory, null, 198, 0, 190, 176);
            this.layoutControlItem52 = AddItem(this.layoutMemoryInformation, this.separatorMemoryInformation2, null, 388, 0, 8, 176);
            this.layoutControlItem53 = AddItem(this.layoutMemoryInformation, this.layoutMemoryLists, null, 396, 0, 190, 176);
            this.layoutControlItem54 = AddItem(this.layoutMemoryInformation, this.separatorMemoryInformation3, null, 586, 0, 8, 176);
            this.layoutControlItem55 = AddItem(this.layoutMemoryInformation, this.layoutStandbyPriorityList, null, 594, 0, 190, 176);
        }

        private void InitializeMemoryModuleLayout()
        {
            this.comboMemorySelection.Name = "comboMemorySelection";
            this.comboMemorySelection.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboMemorySelection.SelectedIndexChanged += new System.EventHandler(this.comboMemorySelection_SelectedIndexChanged);
            this.layoutControlGroup8 = NewRoot(this.layoutMemoryTypeSelection, "layoutMemoryTypeSelection", 470, 26);
            this.layoutControlItem43 = AddItem(this.layoutMemoryTypeSelection, this.comboMemorySelection, "Memory module", 0, 0, 300, 26);
            this.emptySpaceItem7 = AddSpace(this.layoutMemoryTypeSelection, "emptySpaceItem7", 300, 0, 170, 26);
            this.layoutControlGroup6 = NewRoot(this.layoutMemoryType, "layoutMemoryType", 230, 57);
            this.layoutControlItem28 = AddItem(this.layoutMemoryType, this.lblMemoryTypeVal, "Type", 0, 0, 230);
            this.layoutControlItem37 = AddItem(this.layoutMemoryType, this.lblFormFactorVal, "Form factor", 0, 19, 230);
            this.layoutControlItem39 = AddItem(this.layoutMemoryType, this.lblSizeVal, "Size", 0, 38, 230);
            this.emptySpaceItem5 = AddSpace(this.layoutMemoryType, "emptySpaceItem5", 0, 57, 230, 0);
            this.layoutControlGroup7 = NewRoot(this.layoutMemoryType2, "layoutMemoryType2", 232, 57);
            this.layoutControlItem40 = AddItem(this.layoutMemoryType2, this.lblRankVal, "Rank", 0, 0, 232);
            this.layoutControlItem41 = AddItem(this.layoutMemoryType2, this.lblSerialNumberVal, "Serial number", 0, 19, 232);
            this.layoutControlItem42 = AddItem(this.layoutMemoryType2, this.lblPartNumberVal, "Part number", 0, 38, 232);
            this.emptySpaceItem6 = AddSpace(this.layoutMemoryType2, "emptySpaceItem6", 0, 57, 232, 0);
            this.separatorMemoryModuleLeft.LineOrientation = System.Windows.Forms.Orientation.Vertical;
            this.layoutControlGroup9 = NewRoot(this.layoutMemoryModule, "layoutMemoryModule", 470, 88);
            this.layoutControlItem44 = AddItem(this.layoutMemoryModule, this.separatorMemoryModuleHeader, null, 0, 0, 470, 5);
            this.layoutControlItem45 = AddItem(this.layoutMemoryModule, this.layoutMemoryTypeSelection, null, 0, 5, 470, 26);
            this.layoutControlItem46 = AddItem(this.layoutMemoryModule, this.layoutMemoryType, null, 0, 31, 230, 57);
            this.layoutControlItem47 = AddItem(this.layoutMemoryModule, this.separatorMemoryModuleLeft, null, 230, 31, 8, 57);
            this.layoutControlItem48 = AddItem(this.layoutMemoryModule, this.layoutMemoryType2, null, 238, 31, 232, 57);
        }

        private void InitializeMemoryCleanLayout()
        {
            this.checkWorkingSet.Name = "checkWorkingSet";
            this.checkWorkingSet.Text = "Working sets";
            this.checkWorkingSet.Checked = true;
            this.checkSystemCache.Name = "checkSystemCache";
            this.checkSystemCache.Text = "System cache";
            this.checkSystemCache.Checked = true;
            this.checkStandbyList.Name = "checkStandbyList";
            this.checkStandbyList.Text = "Standby list";
            this.checkStandbyList.Checked = true;
            this.btnConfigureMemoryClean.Name = "btnConfigureMemoryClean";
            this.btnConfigureMemoryClean.Text = "Auto cleanup...";
            this.btnConfigureMemoryClean.Click += new System.EventHandler(this.btnConfigureMemoryClean_Click);
            this.btnCleanMemory.Name = "btnCleanMemory";
            this.btnCleanMemory.Text = "Clean memory";
            this.btnCleanMemory.Click += new System.EventHandler(this.btnCleanMemory_Click);
            this.progressCleaning.Name = "progressCleaning";
            this.progressCleaning.Caption = "Cleaning";
            this.progressCleaning.Description = "Please wait...";
            this.layoutControlGroup11 = NewRoot(this.layoutMemoryClean, "layoutMemoryClean", 308, 88);
            this.layoutControlItem56 = AddItem(this.layoutMemoryClean, this.separatorCleanMemory, null, 0, 0, 308, 3);
            this.layoutControlItem57 = AddItem(this.layoutMemoryClean, this.checkWorkingSet, null, 0, 3, 150, 19);
            this.layoutControlItem58 = AddItem(this.layoutMemoryClean, this.checkSystemCache, null, 0, 22, 150, 19);
            this.layoutControlItem59 = AddItem(this.layoutMemoryClean, this.checkStandbyList, null, 0, 41, 150, 19);
            this.layoutControlItem64 = AddItem(this.layoutMemoryClean, this.progressCleaning, null, 156, 3, 152, 57);
            this.emptySpaceItem8 = AddSpace(this.layoutMemoryClean, "emptySpaceItem8", 0, 60, 308, 0);
            this.layoutControlItem62 = AddItem(this.layoutMemoryClean, this.btnConfigureMemoryClean, null, 0, 60, 146, 28);
            this.emptySpaceItem9 = AddSpace(this.layoutMemoryClean, "emptySpaceItem9", 146, 60, 16, 28);
            this.layoutControlItem63 = AddItem(this.layoutMemoryClean, this.btnCleanMemory, null, 162, 60, 146, 28);
            this.emptySpaceItem10 = AddSpace(this.layoutMemoryClean, "emptySpaceItem10", 0, 88, 308, 0);
        }

        private void InitializeTiles()
        {
            this.tileGroupPhysicalMemory = new DevExpress.XtraEditors.TileGroup();
            this.tileGroupPhysicalMemory.Name = "tileGroupPhysicalMemory";
            this.tileItemMemoryAvailable = NewTile("tileItemMemoryAvailable", Strings.Get(107303836), "Available");
            this.tileItemMemoryInUse = NewTile("tileItemMemoryInUse", Strings.Get(107186929), "In Use");
            this.tileItemMemoryCommitted = NewTile("tileItemMemoryCommitted", Strings.Get(107303791), "Committed");
            this.tileItemMemoryUncommitted = NewTile("tileItemMemoryUncommitted", Strings.Get(107303821), "Uncommitted");
            this.tileItemMemoryCached = NewTile("tileItemMemoryCached", Strings.Get(107303801), "Cached");
            this.tileGroupPhysicalMemory.Items.AddRange(new DevExpress.XtraEditors.TileItem[] {
            this.tileItemMemoryAvailable,
            this.tileItemMemoryInUse,
            this.tileItemMemoryCommitted,
            this.tileItemMemoryUncommitted,
            this.tileItemMemoryCached});
            this.tileMemoryData.Groups.Add(this.tileGroupPhysicalMemory);
            this.tileMemoryData.Name = "tileMemoryData";
            this.tileMemoryData.AllowDrag = true;
            this.tileMemoryData.ItemSize = 70;
            this.tileMemoryData.ItemClick += new DevExpress.XtraEditors.TileItemClickEventHandler(this.tileItem_ItemClick);
            this.tileMemoryData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tileMemoryData_MouseDown);
        }

        private void InitializeCharts()
        {
            // Real-time chart of the selected tile's figure
            DevExpress.XtraCharts.SwiftPlotDiagram diagram = new DevExpress.XtraCharts.SwiftPlotDiagram();
            diagram.AxisY.Label.TextPattern = "{V:0.##} GB";
            this.chartSensorValue.Diagram = diagram;
            this.chartSensorValue.Name = "chartSensorValue";
            this.chartSensorValue.Legend.Visibility = DevExpress.Utils.DefaultBoolean.True;
            DevExpress.XtraCharts.Series sensorValueSeries = NewSeries("SENSOR_VALUE_SERIES", "TimeStamp", "Value", new DevExpress.XtraCharts.SwiftPlotSeriesView());
            sensorValueSeries.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            this.chartSensorValue.SeriesSerializable = new DevExpress.XtraCharts.Series[] { sensorValueSeries };
            this.chartSensorValue.Scroll += new DevExpress.XtraCharts.ChartScrollEventHandler(this.chartSensorValue_Scroll);
            this.chartSensorValue.Zoom += new DevExpress.XtraCharts.ChartZoomEventHandler(this.chartSensorValue_Zoom);
            // Physical and virtual memory by category, in GB
            this.chartMemoryCategoryDistribution.Name = "chartMemoryCategoryDistribution";
            this.chartMemoryCategoryDistribution.Diagram = new DevExpress.XtraCharts.XYDiagram();
            this.chartMemoryCategoryDistribution.Legend.Visibility = DevExpress.Utils.DefaultBoolean.True;
            this.chartMemoryCategoryDistribution.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            NewSeries("Total", "MemoryCategoryName", "Total", new DevExpress.XtraCharts.SideBySideBarSeriesView()),
            NewSeries("Available", "MemoryCategoryName", "Available", new DevExpress.XtraCharts.SideBySideBarSeriesView()),
            NewSeries("Used", "MemoryCategoryName", "Used", new DevExpress.XtraCharts.SideBySideBarSeriesView()),
            NewSeries("Cached", "MemoryCategoryName", "Cached", new DevExpress.XtraCharts.SideBySideBarSeriesView())};
            this.chartMemoryCategoryDistribution.Titles.Add(new DevExpress.XtraCharts.ChartTitle { Text = "Memory Distribution (GB)" });
            // Share of each standby priority in the standby list, in percent
            this.chartStandByPriorityDistribution.Name = "chartStandByPriorityDistribution";
            this.chartStandByPriorityDistribution.Diagram = new DevExpress.XtraCharts.XYDiagram();
            this.chartStandByPriorityDistribution.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartStandByPriorityDistribution.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            NewSeries("Standby priority", "StandbyPriority", "StandbyPriorityPercent", new DevExpress.XtraCharts.SideBySideBarSeriesView())};
            this.chartStandByPriorityDistribution.Titles.Add(new DevExpress.XtraCharts.ChartTitle { Text = "Standby Priority Distribution (%)" });
        }

        private void InitializeMainLayout()
        {
            this.layoutControlGroup3 = NewRoot(this.layoutHeader, "layoutHeader", 784, 26);
            this.layoutControlItem65 = AddItem(this.layoutHeader, this.lblHeader, null, 0, 0, 392, 26);
            this.layoutControlItem4 = AddItem(this.layoutHeader, this.lblInstalledMemoryHeader, null, 392, 0, 392, 26);
            this.layoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControlGroup5 = NewRoot(this.layoutMain, "layoutMain", 784, 530);
            this.layoutControlItem8 = AddItem(this.layoutMain, this.layoutHeader, null, 0, 0, 784, 26);
            this.layoutControlItem14 = AddItem(this.layoutMain, this.tileMemoryData, null, 0, 26, 784, 90);
            this.layoutControlItem3 = AddItem(this.layoutMain, this.chartSensorValue, null, 0, 116, 784, 150);
            this.layoutControlItem38 = AddItem(this.layoutMain, this.layoutMemoryInformation, null, 0, 266, 784, 176);
            this.layoutControlItem60 = AddItem(this.layoutMain, this.layoutMemoryModule, null, 0, 442, 470, 88);
            this.emptySpaceItem11 = AddSpace(this.layoutMain, "emptySpaceItem11", 470, 442, 6, 88);
            this.layoutControlItem61 = AddItem(this.layoutMain, this.layoutMemoryClean, null, 476, 442, 308, 88);
            this.emptySpaceItem12 = AddSpace(this.layoutMain, "emptySpaceItem12", 0, 530, 784, 0);
        }

        private void InitializeDockPanels()
        {
            this.dockManager.Form = this;
            this.dockManager.TopZIndexControls.AddRange(new string[] { "DevExpress.XtraBars.BarDockControl", "DevExpress.XtraBars.StandaloneBarDockControl" });
            this.dockPanelMemoryView = this.dockManager.AddPanel(DevExpress.XtraBars.Docking.DockingStyle.Right);
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            InitializeDockPanel(this.dockPanelMemoryView, "dockPanelMemoryView", "Memory View", this.dockPanel1_Container, "dockPanel1_Container", this.ucMemoryView, new System.Drawing.Size(316, 400));
            this.panelContainer1 = this.dockManager.AddPanel(DevExpress.XtraBars.Docking.DockingStyle.Bottom);
            this.panelContainer1.Name = "panelContainer1";
            this.panelContainer1.Text = "Memory Distribution";
            this.panelContainer1.Size = new System.Drawing.Size(784, 230);
            this.dockPanelMemoryDistribution = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            InitializeDockPanel(this.dockPanelMemoryDistribution, "dockPanelMemoryDistribution", "Memory Distribution", this.controlContainer1, "controlContainer1", this.chartMemoryCategoryDistribution, new System.Drawing.Size(392, 230));
            this.dockPanelStandbyDistribution = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer2 = new DevExpress.XtraBars.Docking.ControlContainer();
            InitializeDockPanel(this.dockPanelStandbyDistribution, "dockPanelStandbyDistribution", "Standby Distribution", this.controlContainer2, "controlContainer2", this.chartStandByPriorityDistribution, new System.Drawing.Size(392, 230));
            this.panelContainer1.Controls.Add(this.dockPanelMemoryDistribution);
            this.panelContainer1.Controls.Add(this.dockPanelStandbyDistribution);
            this.dockPanelMemoryDistribution.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelStandbyDistribution.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockManager.ClosedPanel += new DevExpress.XtraBars.Docking.DockPanelEventHandler(this.dockManager_ClosedPanel);
            this.dockManager.Load += new System.EventHandler(this.dockManager_Load);
            this.dockManager.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockManager_VisibilityChanged);
            this.dockManager.RegisterDockPanel += new DevExpress.XtraBars.Docking.DockPanelEventHandler(this.dockManager_RegisterDockPanel);
        }

        private void InitializeBarManager()
        {
            this.toolBar = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] { this.toolBar });
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.DockManager = this.dockManager;
            this.barManager.Form = this;
            this.barMenuPanelView = NewSubItem("barMenuPanelView", "View");
            this.barSubPanelVisibility = NewSubItem("barSubPanelVisibility", "Panels");
            this.barSubMemoryDistribution = NewPanelMenu("barSubMemoryDistribution", "Memory distribution", this.barCheckItemMemoryDistribution_ItemClick,
                out this.barCheckMemoryDistributionAutoHide, out this.barCheckMemoryDistributionHidden, out this.barCheckMemoryDistributionVisible);
            this.barSubMemoryStandbyDistribution = NewPanelMenu("barSubMemoryStandbyDistribution", "Standby distribution", this.barCheckItemStandbyMemory_ItemClick,
                out this.barCheckStandbyMemoryAutoHide, out this.barCheckStandbyMemoryHidden, out this.barCheckStandbyMemoryVisible);
            this.barSubMemoryEssentialView = NewPanelMenu("barSubMemoryEssentialView", "Memory view", this.barCheckItemMemoryEssentialView_ItemClick,
                out this.barCheckMemoryEssentialAutoHide, out this.barCheckMemoryEssentialHidden, out this.barCheckMemoryEssentialVisible);
            this.barBtnDefaultLayout = NewButton("barBtnDefaultLayout", "Default layout", this.barBtnDefaultLayout_ItemClick);
            this.barBtnSimpleLayout = NewButton("barBtnSimpleLayout", "Simple layout", this.barBtnSimpleLayout_ItemClick);
            this.barBtnMultiRowLayout = NewButton("barBtnMultiRowLayout", "Multi-row layout", this.barBtnMultiRowLayout_ItemClick);
            this.barBtnAutoHidePanelLayout = NewButton("barBtnAutoHidePanelLayout", "Auto-hide panels layout", this.barBtnAutoHidePanelLayout_ItemClick);
            this.barBtnLastSavedLayout = NewButton("barBtnLastSavedLayout", "Last saved layout", this.barBtnLastSavedLayout_ItemClick);
            this.barMenuReset = NewSubItem("barMenuReset", "Reset");
            this.barBtnResetDockPanels = NewButton("barBtnResetDockPanels", "Reset panels", this.barBtnResetDockPanels_ItemClick);
            this.barBtnResetTiles = NewButton("barButtonItem1", "Reset tiles", this.barBtnResetTiles_ItemClick);
            this.barBtnResetToolBarLayout = NewButton("barBtnResetToolBarLayout", "Reset toolbar", this.barBtnResetToolBarLayout_ItemClick);
            this.barSubPanelVisibility.AddItems(new DevExpress.XtraBars.BarItem[] { this.barSubMemoryDistribution, this.barSubMemoryStandbyDistribution, this.barSubMemoryEssentialView });
            this.barMenuPanelView.AddItems(new DevExpress.XtraBars.BarItem[] { this.barSubPanelVisibility, this.barBtnDefaultLayout, this.barBtnSimpleLayout, this.barBtnMultiRowLayout, this.barBtnAutoHidePanelLayout, this.barBtnLastSavedLayout });
            this.barMenuReset.AddItems(new DevExpress.XtraBars.BarItem[] { this.barBtnResetDockPanels, this.barBtnResetTiles, this.barBtnResetToolBarLayout });
            this.toolBar.BarName = "MemoryTools";
            this.toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuPanelView),
            new DevExpress.XtraBars.LinkPersistInfo(this.barMenuReset)});
            this.toolBar.Text = "Memory tools";
            InitializeDockControl(this.barDockControlTop, System.Windows.Forms.DockStyle.Top);
            InitializeDockControl(this.barDockControlBottom, System.Windows.Forms.DockStyle.Bottom);
            InitializeDockControl(this.barDockControlLeft, System.Windows.Forms.DockStyle.Left);
            InitializeDockControl(this.barDockControlRight, System.Windows.Forms.DockStyle.Right);
        }

        private void InitializeDockControl(DevExpress.XtraBars.BarDockControl dockControl, System.Windows.Forms.DockStyle dock)
        {
            dockControl.CausesValidation = false;
            dockControl.Dock = dock;
            dockControl.Size = System.Drawing.Size.Empty;
            dockControl.Manager = this.barManager;
        }

        private void InitializeDockPanel(DevExpress.XtraBars.Docking.DockPanel panel, string name, string text,
            DevExpress.XtraBars.Docking.ControlContainer container, string containerName, System.Windows.Forms.Control content, System.Drawing.Size size)
        {
            panel.Name = name;
            panel.Text = text;
            panel.Size = size;
            container.Name = containerName;
            container.Dock = System.Windows.Forms.DockStyle.Fill;
            content.Dock = System.Windows.Forms.DockStyle.Fill;
            container.Controls.Add(content);
            panel.Controls.Add(container);
        }

        private DevExpress.XtraEditors.LabelControl NewLabel(string name, string text)
        {
            return new DevExpress.XtraEditors.LabelControl { Name = name, Text = text };
        }

        private DevExpress.XtraEditors.LabelControl NewHeaderLabel(string name, string text)
        {
            DevExpress.XtraEditors.LabelControl label = NewLabel(name, text);
            label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            return label;
        }

        private DevExpress.XtraLayout.LayoutControlGroup NewRoot(DevExpress.XtraLayout.LayoutControl layout, string name, int width, int height)
        {
            DevExpress.XtraLayout.LayoutControlGroup group = new DevExpress.XtraLayout.LayoutControlGroup();
            group.GroupBordersVisible = false;
            group.Name = name + "Group";
            group.Size = new System.Drawing.Size(width, height);
            layout.Name = name;
            layout.Size = new System.Drawing.Size(width, height);
            layout.Root = group;
            return group;
        }

        // Adds a control to a layout control as an item at the given place (19 high unless given); a caption shows before it.
        private DevExpress.XtraLayout.LayoutControlItem AddItem(DevExpress.XtraLayout.LayoutControl layout, System.Windows.Forms.Control control, string caption, int x, int y, int width, int height = 19)
        {
            DevExpress.XtraLayout.LayoutControlItem item = new DevExpress.XtraLayout.LayoutControlItem();
            item.Control = control;
            item.Name = "layoutItem" + control.Name;
            item.Text = caption ?? string.Empty;
            item.TextVisible = caption != null;
            item.TextSize = new System.Drawing.Size(caption != null ? 100 : 0, 13);
            item.Location = new System.Drawing.Point(x, y);
            item.Size = new System.Drawing.Size(width, height);
            item.Padding = new DevExpress.XtraLayout.Utils.Padding(1);
            layout.Controls.Add(control);
            layout.Root.Items.Add(item);
            return item;
        }

        private DevExpress.XtraLayout.EmptySpaceItem AddSpace(DevExpress.XtraLayout.LayoutControl layout, string name, int x, int y, int width, int height)
        {
            DevExpress.XtraLayout.EmptySpaceItem item = new DevExpress.XtraLayout.EmptySpaceItem();
            item.Name = name;
            item.Location = new System.Drawing.Point(x, y);
            item.Size = new System.Drawing.Size(width, height);
            layout.Root.Items.Add(item);
            return item;
        }

        // Elements[0] is the tile's title, Elements[1] the percentage and Elements[2] the amount (the Tile* properties use 1 and 2).
        private DevExpress.XtraEditors.TileItem NewTile(string name, string tag, string title)
        {
            DevExpress.XtraEditors.TileItem tile = new DevExpress.XtraEditors.TileItem();
            tile.Name = name;
            tile.Tag = tag;
            tile.ItemSize = DevExpress.XtraEditors.TileItemSize.Wide;
            tile.Elements.Add(new DevExpress.XtraEditors.TileItemElement { Text = title });
            tile.Elements.Add(new DevExpress.XtraEditors.TileItemElement { Text = string.Empty });
            tile.Elements.Add(new DevExpress.XtraEditors.TileItemElement { Text = string.Empty });
            return tile;
        }

        private DevExpress.XtraCharts.Series NewSeries(string name, string argumentMember, string valueMember, DevExpress.XtraCharts.SeriesViewBase view)
        {
            DevExpress.XtraCharts.Series series = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.DataSourceAdapter adapter = new DevExpress.XtraCharts.DataSourceAdapter();
            DevExpress.XtraCharts.DataMember argument = new DevExpress.XtraCharts.DataMember();
            DevExpress.XtraCharts.DataMember value = new DevExpress.XtraCharts.DataMember();
            argument.ColumnName = argumentMember;
            argument.DataMemberType = DevExpress.XtraCharts.ChartDataMemberType.Argument;
            value.ColumnName = valueMember;
            value.DataMemberType = DevExpress.XtraCharts.ChartDataMemberType.Value;
            adapter.DataMembers.AddRange(new DevExpress.XtraCharts.DataMember[] { argument, value });
            series.DataAdapter = adapter;
            series.Name = name;
            series.LegendTextPattern = "{S}";
            series.View = view;
            return series;
        }

        private DevExpress.XtraBars.BarButtonItem NewButton(string name, string caption, DevExpress.XtraBars.ItemClickEventHandler handler)
        {
            DevExpress.XtraBars.BarButtonItem item = new DevExpress.XtraBars.BarButtonItem();
            item.Name = name;
            item.Caption = caption;
            item.ItemClick += handler;
            this.barManager.Items.Add(item);
            return item;
        }

        private DevExpress.XtraBars.BarSubItem NewSubItem(string name, string caption)
        {
            DevExpress.XtraBars.BarSubItem item = new DevExpress.XtraBars.BarSubItem();
            item.Name = name;
            item.Caption = caption;
            this.barManager.Items.Add(item);
            return item;
        }

        // One panel's sub menu: the handlers compare the captions with the auto-hide, hidden and visible texts.
        private DevExpress.XtraBars.BarSubItem NewPanelMenu(string name, string caption, DevExpress.XtraBars.ItemClickEventHandler handler,
            out DevExpress.XtraBars.BarCheckItem autoHide, out DevExpress.XtraBars.BarCheckItem hidden, out DevExpress.XtraBars.BarCheckItem visible)
        {
            DevExpress.XtraBars.BarSubItem subItem = NewSubItem(name, caption);
            autoHide = new DevExpress.XtraBars.BarCheckItem { Name = name + "AutoHide", Caption = Strings.Get(107131027) };
            hidden = new DevExpress.XtraBars.BarCheckItem { Name = name + "Hidden", Caption = Strings.Get(107130986) };
            visible = new DevExpress.XtraBars.BarCheckItem { Name = name + "Visible", Caption = Strings.Get(107131008) };
            foreach (DevExpress.XtraBars.BarCheckItem item in new[] { autoHide, hidden, visible })
            {
                item.ItemClick += handler;
                this.barManager.Items.Add(item);
            }
            subItem.AddItems(new DevExpress.XtraBars.BarItem[] { autoHide, hidden, visible });
            return subItem;
        }

        #endregion
    }
}
