using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU.Controls
{
    public partial class UcProcessorMain
    {
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar toolBar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarSubItem barSubItemPerformance;
        private DevExpress.XtraBars.BarButtonItem barBtnPerformanceMinimum;
        private DevExpress.XtraBars.BarButtonItem barBtnBalancedPerformance;
        private DevExpress.XtraBars.BarButtonItem barBtnMaximumPerformance;
        private DevExpress.XtraBars.BarButtonItem barBtnRefresh;
        private DevExpress.XtraBars.BarSubItem barSubItemPanels;
        private DevExpress.XtraBars.BarSubItem barSubItemReset;
        private DevExpress.XtraBars.BarButtonItem barBtnResetDockPanels;
        private DevExpress.XtraBars.BarButtonItem barBtnResetTiles;
        private DevExpress.XtraBars.BarButtonItem barBtnResetToolBarLayout;
        private DevExpress.XtraBars.BarButtonItem barBtnResetPowerSettings;
        private DevExpress.XtraBars.BarSubItem barSubItemCpuTemperature;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuTemperatureVisible;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuTemperatureAutoHide;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuTemperatureHidden;
        private DevExpress.XtraBars.BarSubItem barSubItemCpuUtilization;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuUtilizationVisible;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuUtilizationAutoHide;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuUtilizationHidden;
        private DevExpress.XtraBars.BarSubItem barSubItemCpuClock;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuClockVisible;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuClockAutoHide;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuClockHidden;
        private DevExpress.XtraBars.BarSubItem barSubItemCpuPower;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuPowerVisible;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuPowerAutoHide;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuPowerHidden;
        private DevExpress.XtraBars.BarSubItem barSubItemCpuCoreParking;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuCoreParkingVisible;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuCoreParkingAutoHide;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuCoreParkingHidden;
        private DevExpress.XtraBars.BarSubItem barSubItemCpuCharts;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuChartsVisible;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuChartsAutoHide;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuChartsHidden;
        private DevExpress.XtraBars.BarSubItem barSubItemCpuWorkload;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuWorkloadVisible;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuWorkloadAutoHide;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuWorkloadHidden;
        private DevExpress.XtraBars.BarSubItem barSubItemCpuClockDistribution;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuClockDistributionVisible;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuClockDistributionAutoHide;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuClockDistributionHidden;
        private DevExpress.XtraBars.BarSubItem barSubItemCpuTemperatureDistribution;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuTemperatureDistributionVisible;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuTemperatureDistributionAutoHide;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuTemperatureDistributionHidden;
        private DevExpress.XtraBars.BarSubItem barSubItemCpuHybridWorkload;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuHybridWorkloadVisible;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuHybridWorkloadAutoHide;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCpuHybridWorkloadHidden;

        private DevExpress.XtraBars.Docking.DockManager dockManager;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelTemperature;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelCpuUtilization;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelClock;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelPower;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelCoreParking;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelCpuCharts;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelCpuWorkload;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelCpuClockDistribution;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelCpuTemperatureDistribution;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelCpuHybridWorkload;

        private MelneZo.QuickCPU.Controls.Sensor.UcSensorView ucSensorTemperature;
        private MelneZo.QuickCPU.Controls.Sensor.UcSensorView ucSensorUtilization;
        private MelneZo.QuickCPU.Controls.Sensor.UcSensorView ucSensorClock;
        private MelneZo.QuickCPU.Controls.Sensor.UcSensorView ucSensorPower;
        private MelneZo.QuickCPU.Controls.Sensor.UcCoreParkingData ucCoreParking;
        private MelneZo.QuickCPU.Controls.Chart.UcCpuSensors ucCpuLineCharts;
        private MelneZo.QuickCPU.Controls.Chart.UcBarChartUtilAndWorkload chartCpuLoadDistributionUc;
        private MelneZo.QuickCPU.Controls.Chart.UcBarChartUtilAndWorkload chartCpuClockDistributionUc;
        private MelneZo.QuickCPU.Controls.Chart.UcBarChartTemperatureDistribution chartCpuTemperatureDistributionUc;
        private MelneZo.QuickCPU.Controls.Chart.UcPieChartWorkloadDelegation chartCpuHybridWorkloadDelegationUc;

        private DevExpress.XtraLayout.LayoutControl layoutMain;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupMain;
        private DevExpress.XtraLayout.LayoutControl layoutCpuData;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupCpuData;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemHybridCorePolicyCtrl;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemPerformanceCtrl;

        private DevExpress.XtraEditors.LabelControl lblProcessorName;
        private DevExpress.XtraEditors.LabelControl lblCpuIdText;
        private DevExpress.XtraEditors.LabelControl lblCpuIdValue;
        private DevExpress.XtraEditors.LabelControl lblRevisionText;
        private DevExpress.XtraEditors.LabelControl lblRevisionValue;
        private DevExpress.XtraEditors.LabelControl lblBaseFrequency;
        private DevExpress.XtraEditors.LabelControl lblVendorAndMcuText;
        private DevExpress.XtraEditors.LabelControl lblVendorAndMcuValue;
        private DevExpress.XtraEditors.LabelControl lblNumberOfCores;
        private DevExpress.XtraEditors.LabelControl lblNumberOfLogicalProcessors;
        private DevExpress.XtraEditors.LabelControl lblFamily;
        private DevExpress.XtraEditors.LabelControl lblModelBase;
        private DevExpress.XtraEditors.LabelControl lblModel;
        private DevExpress.XtraEditors.LabelControl lblStepping;
        private DevExpress.XtraEditors.LabelControl lblL1dataCache;
        private DevExpress.XtraEditors.LabelControl lblL1InstructionCache;
        private DevExpress.XtraEditors.LabelControl lblL2Cache;
        private DevExpress.XtraEditors.LabelControl lblL3Cache;
        private DevExpress.XtraEditors.LabelControl lblRatioText;
        private DevExpress.XtraEditors.LabelControl lblRatioValue;
        private DevExpress.XtraEditors.LabelControl lblBusMultiplierText;
        private DevExpress.XtraEditors.LabelControl lblBusMultiplierValue;
        private DevExpress.XtraEditors.LabelControl lblTdpText;
        private DevExpress.XtraEditors.LabelControl lblTdpValue;
        private DevExpress.XtraEditors.LabelControl lblCTdpText;
        private DevExpress.XtraEditors.LabelControl lblCTdpValue;
        private DevExpress.XtraEditors.LabelControl lblEnabledCoreValue;
        private DevExpress.XtraEditors.LabelControl lblParkedCoresValue;
        private DevExpress.XtraEditors.LabelControl lblActualPowerState;
        private DevExpress.XtraEditors.LabelControl lblCoreParkingIndex;
        private DevExpress.XtraEditors.LabelControl lblFrequencyScalingIndex;
        private DevExpress.XtraEditors.LabelControl lblTurboBoostIndex;
        private DevExpress.XtraEditors.LabelControl lblPerformancePreference;

        private DevExpress.XtraEditors.TileControl tileCpuData;
        private DevExpress.XtraEditors.TileGroup tileGroupCpuData;
        private DevExpress.XtraEditors.TileItem tileItemTemperature;
        private DevExpress.XtraEditors.TileItem tileItemUtilization;
        private DevExpress.XtraEditors.TileItem tileItemClock;
        private DevExpress.XtraEditors.TileItem tileItemPower;
        private DevExpress.XtraEditors.TileItem tileItemVid;

        private DevExpress.XtraCharts.ChartControl chartSensorValue;

        private DevExpress.XtraGauges.Win.GaugeControl gaugeControlThermalState;
        private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorGauge gaugeThermalState;
        private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent gaugeTemperatureStateIndicator;
        private DevExpress.XtraGauges.Win.GaugeControl gaugeControlCoreParking;
        private DevExpress.XtraGauges.Win.Gauges.Digital.DigitalGauge gaugeDigEnabledCores;
        private DevExpress.XtraGauges.Win.Gauges.Digital.DigitalGauge gaugeDigParkedCores;

        private DevExpress.XtraEditors.ComboBoxEdit comboActivePowerPlan;
        private DevExpress.XtraEditors.ComboBoxEdit comboActivePowerMode;
        private DevExpress.XtraEditors.HyperlinkLabelControl linkActivatePowerPlan;
        private DevExpress.XtraEditors.HyperlinkLabelControl linkIddleConfig;
        private DevExpress.XtraEditors.ToggleSwitch togglePowerState;
        private DevExpress.XtraEditors.TrackBarControl trackCpuCoreParking;
        private DevExpress.XtraEditors.TrackBarControl trackFrequencyScaling;
        private DevExpress.XtraEditors.TrackBarControl trackCpuTurboBoost;
        private DevExpress.XtraEditors.TrackBarControl trackPerformancePreference;
        private DevExpress.XtraEditors.GroupControl popupPowerPolicy;
        private UcPowerSettingsEx ctrlPowerSettingsEx;
        private DevExpress.XtraEditors.SimpleButton btnApply;
        private DevExpress.XtraEditors.SimpleButton btnRefresh;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.dockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.layoutMain = new DevExpress.XtraLayout.LayoutControl();
            this.layoutCpuData = new DevExpress.XtraLayout.LayoutControl();
            this.tileCpuData = new DevExpress.XtraEditors.TileControl();
            this.chartSensorValue = new DevExpress.XtraCharts.ChartControl();
            this.gaugeControlThermalState = new DevExpress.XtraGauges.Win.GaugeControl();
            this.gaugeControlCoreParking = new DevExpress.XtraGauges.Win.GaugeControl();
            this.comboActivePowerPlan = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboActivePowerMode = new DevExpress.XtraEditors.ComboBoxEdit();
            this.linkActivatePowerPlan = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.linkIddleConfig = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.togglePowerState = new DevExpress.XtraEditors.ToggleSwitch();
            this.trackCpuCoreParking = new DevExpress.XtraEditors.TrackBarControl();
            this.trackFrequencyScaling = new DevExpress.XtraEditors.TrackBarControl();
            this.trackCpuTurboBoost = new DevExpress.XtraEditors.TrackBarControl();
            this.trackPerformancePreference = new DevExpress.XtraEditors.TrackBarControl();
            this.popupPowerPolicy = new DevExpress.XtraEditors.GroupControl();
            this.ctrlPowerSettingsEx = new UcPowerSettingsEx();
            this.btnApply = new DevExpress.XtraEditors.SimpleButton();
            this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutCpuData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartSensorValue)).BeginInit();
            this.SuspendLayout();
            InitializeBarManager();
            InitializeCpuDataLayout();
            InitializeTiles();
            InitializeRealTimeChart();
            InitializeGauges();
            InitializePowerControls();
            InitializeMainLayout();
            InitializeDockPanels();
            // 
            // UcProcessorMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutMain);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "UcProcessorMain";
            this.Size = new System.Drawing.Size(1400, 860);
            this.Load += this.UcProcessorMain_Load;
            ((System.ComponentModel.ISupportInitialize)(this.chartSensorValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutCpuData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
        }

        private void InitializeBarManager()
        {
            this.toolBar = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barSubItemPerformance = NewSubItem("Performance");
            this.barBtnPerformanceMinimum = NewButton("Minimum performance", this.barBtnPerformanceMinimum_ItemClick);
            this.barBtnBalancedPerformance = NewButton("Balanced performance", this.barBtnBalancedPerformance_ItemClick);
            this.barBtnMaximumPerformance = NewButton("Maximum performance", this.barBtnMaximumPerformance_ItemClick);
            this.barBtnRefresh = NewButton("Refresh", this.barBtnRefresh_ItemClick);
            this.barSubItemPanels = NewSubItem("Panels");
            this.barSubItemReset = NewSubItem("Reset");
            this.barBtnResetDockPanels = NewButton("Reset panels", this.barBtnResetDockPanels_ItemClick);
            this.barBtnResetTiles = NewButton("Reset tiles", this.barBtnResetTiles_ItemClick);
            this.barBtnResetToolBarLayout = NewButton("Reset toolbar", this.barBtnResetToolBarLayout_ItemClick);
            this.barBtnResetPowerSettings = NewButton("Restore default power plans", this.barBtnResetPowerSettings_ItemClick);
            this.barSubItemCpuTemperature = NewPanelMenu("Temperature", this.barCheckItemCpuTemperature_ItemClick, out this.barCheckItemCpuTemperatureVisible, out this.barCheckItemCpuTemperatureAutoHide, out this.barCheckItemCpuTemperatureHidden);
            this.barSubItemCpuUtilization = NewPanelMenu("Utilization", this.barCheckItemCpuUtilization_ItemClick, out this.barCheckItemCpuUtilizationVisible, out this.barCheckItemCpuUtilizationAutoHide, out this.barCheckItemCpuUtilizationHidden);
            this.barSubItemCpuClock = NewPanelMenu("Clock", this.barCheckItemCpuClock_ItemClick, out this.barCheckItemCpuClockVisible, out this.barCheckItemCpuClockAutoHide, out this.barCheckItemCpuClockHidden);
            this.barSubItemCpuPower = NewPanelMenu("Power", this.barCheckItemCpuPower_ItemClick, out this.barCheckItemCpuPowerVisible, out this.barCheckItemCpuPowerAutoHide, out this.barCheckItemCpuPowerHidden);
            this.barSubItemCpuCoreParking = NewPanelMenu("Core parking", this.barCheckItemCpuCoreParking_ItemClick, out this.barCheckItemCpuCoreParkingVisible, out this.barCheckItemCpuCoreParkingAutoHide, out this.barCheckItemCpuCoreParkingHidden);
            this.barSubItemCpuCharts = NewPanelMenu("Charts", this.barCheckItemCpuCharts_ItemClick, out this.barCheckItemCpuChartsVisible, out this.barCheckItemCpuChartsAutoHide, out this.barCheckItemCpuChartsHidden);
            this.barSubItemCpuWorkload = NewPanelMenu("Utilization distribution", this.barCheckItemCpuWorkload_ItemClick, out this.barCheckItemCpuWorkloadVisible, out this.barCheckItemCpuWorkloadAutoHide, out this.barCheckItemCpuWorkloadHidden);
            this.barSubItemCpuClockDistribution = NewPanelMenu("Clock distribution", this.barCheckItemCpuClockDistribution_ItemClick, out this.barCheckItemCpuClockDistributionVisible, out this.barCheckItemCpuClockDistributionAutoHide, out this.barCheckItemCpuClockDistributionHidden);
            this.barSubItemCpuTemperatureDistribution = NewPanelMenu("Temperature distribution", this.barCheckItemCpuTemperatureDistribution_ItemClick, out this.barCheckItemCpuTemperatureDistributionVisible, out this.barCheckItemCpuTemperatureDistributionAutoHide, out this.barCheckItemCpuTemperatureDistributionHidden);
            this.barSubItemCpuHybridWorkload = NewPanelMenu("Hybrid workload", this.barCheckItemCpuHybridWorkload_ItemClick, out this.barCheckItemCpuHybridWorkloadVisible, out this.barCheckItemCpuHybridWorkloadAutoHide, out this.barCheckItemCpuHybridWorkloadHidden);
            this.barSubItemPerformance.AddItems(new DevExpress.XtraBars.BarItem[] { this.barBtnPerformanceMinimum, this.barBtnBalancedPerformance, this.barBtnMaximumPerformance });
            this.barSubItemPanels.AddItems(new DevExpress.XtraBars.BarItem[] { this.barSubItemCpuTemperature, this.barSubItemCpuUtilization, this.barSubItemCpuClock, this.barSubItemCpuPower, this.barSubItemCpuCoreParking, this.barSubItemCpuCharts, this.barSubItemCpuWorkload, this.barSubItemCpuClockDistribution, this.barSubItemCpuTemperatureDistribution, this.barSubItemCpuHybridWorkload });
            this.barSubItemReset.AddItems(new DevExpress.XtraBars.BarItem[] { this.barBtnResetDockPanels, this.barBtnResetTiles, this.barBtnResetToolBarLayout, this.barBtnResetPowerSettings });
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] { this.toolBar });
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.DockManager = this.dockManager;
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] { this.barSubItemPerformance, this.barBtnRefresh, this.barSubItemPanels, this.barSubItemReset });
            // 
            // toolBar
            // 
            this.toolBar.BarName = "ProcessorTools";
            this.toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemPerformance),
                new DevExpress.XtraBars.LinkPersistInfo(this.barBtnRefresh),
                new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemPanels),
                new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemReset) });
            this.toolBar.Text = "Processor tools";
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlRight.Manager = this.barManager;
        }

        private DevExpress.XtraBars.BarButtonItem NewButton(string caption, DevExpress.XtraBars.ItemClickEventHandler handler)
        {
            var item = new DevExpress.XtraBars.BarButtonItem { Caption = caption };
            item.ItemClick += handler;
            this.barManager.Items.Add(item);
            return item;
        }

        private DevExpress.XtraBars.BarSubItem NewSubItem(string caption)
        {
            var item = new DevExpress.XtraBars.BarSubItem { Caption = caption };
            this.barManager.Items.Add(item);
            return item;
        }

        // One panel's sub menu: Show, Auto hide, Hide; the panel handlers compare these captions.
        private DevExpress.XtraBars.BarSubItem NewPanelMenu(string caption, DevExpress.XtraBars.ItemClickEventHandler handler, out DevExpress.XtraBars.BarCheckItem visible, out DevExpress.XtraBars.BarCheckItem autoHide, out DevExpress.XtraBars.BarCheckItem hidden)
        {
            DevExpress.XtraBars.BarSubItem subItem = NewSubItem(caption);
            visible = new DevExpress.XtraBars.BarCheckItem { Caption = Strings.Get(107131008) };
            autoHide = new DevExpress.XtraBars.BarCheckItem { Caption = Strings.Get(107131027) };
            hidden = new DevExpress.XtraBars.BarCheckItem { Caption = Strings.Get(107130986) };
            foreach (DevExpress.XtraBars.BarCheckItem item in new[] { visible, autoHide, hidden })
            {
                item.ItemClick += handler;
                this.barManager.Items.Add(item);
            }
            subItem.AddItems(new DevExpress.XtraBars.BarItem[] { visible, autoHide, hidden });
            return subItem;
        }

        private void InitializeCpuDataLayout()
        {
            this.lblProcessorName = NewLabel("lblProcessorName", "-");
            this.lblCpuIdText = NewLabel("lblCpuIdText", "CPUID");
            this.lblCpuIdValue = NewLabel("lblCpuIdValue", "-");
            this.lblRevisionText = NewLabel("lblRevisionText", "Revision");
            this.lblRevisionValue = NewLabel("lblRevisionValue", "-");
            this.lblBaseFrequency = NewLabel("lblBaseFrequency", "-");
            this.lblVendorAndMcuText = NewLabel("lblVendorAndMcuText", "Vendor");
            this.lblVendorAndMcuValue = NewLabel("lblVendorAndMcuValue", "-");
            this.lblNumberOfCores = NewLabel("lblNumberOfCores", "-");
            this.lblNumberOfLogicalProcessors = NewLabel("lblNumberOfLogicalProcessors", "-");
            this.lblFamily = NewLabel("lblFamily", "-");
            this.lblModelBase = NewLabel("lblModelBase", "-");
            this.lblModel = NewLabel("lblModel", "-");
            this.lblStepping = NewLabel("lblStepping", "-");
            this.lblL1dataCache = NewLabel("lblL1dataCache", "-");
            this.lblL1InstructionCache = NewLabel("lblL1InstructionCache", "-");
            this.lblL2Cache = NewLabel("lblL2Cache", "-");
            this.lblL3Cache = NewLabel("lblL3Cache", "-");
            this.lblRatioText = NewLabel("lblRatioText", "Ratio");
            this.lblRatioValue = NewLabel("lblRatioValue", "-");
            this.lblBusMultiplierText = NewLabel("lblBusMultiplierText", "Bus x multiplier");
            this.lblBusMultiplierValue = NewLabel("lblBusMultiplierValue", "-");
            this.layoutGroupCpuData = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutGroupCpuData.GroupBordersVisible = false;
            this.layoutGroupCpuData.Name = "layoutGroupCpuData";
            this.layoutGroupCpuData.Size = new System.Drawing.Size(600, 176);
            this.layoutCpuData.Name = "layoutCpuData";
            this.layoutCpuData.Root = this.layoutGroupCpuData;
            AddItem(this.layoutCpuData, this.lblProcessorName, "Processor", 0, 0, 600);
            AddItem(this.layoutCpuData, this.lblCpuIdText, null, 0, 22, 100);
            AddItem(this.layoutCpuData, this.lblCpuIdValue, null, 100, 22, 200);
            AddItem(this.layoutCpuData, this.lblRevisionText, null, 300, 22, 100);
            AddItem(this.layoutCpuData, this.lblRevisionValue, null, 400, 22, 200);
            AddItem(this.layoutCpuData, this.lblBaseFrequency, "Base clock", 0, 44, 300);
            AddItem(this.layoutCpuData, this.lblVendorAndMcuText, null, 300, 44, 100);
            AddItem(this.layoutCpuData, this.lblVendorAndMcuValue, null, 400, 44, 200);
            AddItem(this.layoutCpuData, this.lblNumberOfCores, "Cores", 0, 66, 300);
            AddItem(this.layoutCpuData, this.lblNumberOfLogicalProcessors, "Threads", 300, 66, 300);
            AddItem(this.layoutCpuData, this.lblFamily, "Family", 0, 88, 150);
            AddItem(this.layoutCpuData, this.lblModelBase, "Model", 150, 88, 150);
            AddItem(this.layoutCpuData, this.lblModel, "Ext. model", 300, 88, 150);
            AddItem(this.layoutCpuData, this.lblStepping, "Stepping", 450, 88, 150);
            AddItem(this.layoutCpuData, this.lblL1dataCache, "L1 data", 0, 110, 300);
            AddItem(this.layoutCpuData, this.lblL1InstructionCache, "L1 instr.", 300, 110, 300);
            AddItem(this.layoutCpuData, this.lblL2Cache, "L2", 0, 132, 300);
            AddItem(this.layoutCpuData, this.lblL3Cache, "L3", 300, 132, 300);
            AddItem(this.layoutCpuData, this.lblRatioText, null, 0, 154, 100);
            AddItem(this.layoutCpuData, this.lblRatioValue, null, 100, 154, 200);
            AddItem(this.layoutCpuData, this.lblBusMultiplierText, null, 300, 154, 100);
            AddItem(this.layoutCpuData, this.lblBusMultiplierValue, null, 400, 154, 200);
        }

        private DevExpress.XtraEditors.LabelControl NewLabel(string name, string text)
        {
            return new DevExpress.XtraEditors.LabelControl { Name = name, Text = text };
        }

        // Adds a control to a layout control as an item at the given place (22 high unless given); a caption shows before it.
        private DevExpress.XtraLayout.LayoutControlItem AddItem(DevExpress.XtraLayout.LayoutControl layout, System.Windows.Forms.Control control, string caption, int x, int y, int width, int height = 22)
        {
            var item = new DevExpress.XtraLayout.LayoutControlItem();
            item.Control = control;
            item.Name = "layoutItem" + control.Name;
            item.Text = caption ?? string.Empty;
            item.TextVisible = caption != null;
            item.TextSize = new System.Drawing.Size(caption != null ? 80 : 0, 13);
            item.Location = new System.Drawing.Point(x, y);
            item.Size = new System.Drawing.Size(width, height);
            layout.Controls.Add(control);
            layout.Root.Items.Add(item);
            return item;
        }

        private void InitializeTiles()
        {
            this.tileGroupCpuData = new DevExpress.XtraEditors.TileGroup { Name = "tileGroupCpuData" };
            this.tileItemTemperature = NewTile("tileItemTemperature", Strings.Get(107299452), "Temperature", string.Empty, "TjMax", string.Empty, "Distance to TjMax", string.Empty);
            this.tileItemUtilization = NewTile("tileItemUtilization", Strings.Get(107131396), "Utilization", string.Empty, "Max", string.Empty, "Min", string.Empty);
            this.tileItemClock = NewTile("tileItemClock", Strings.Get(107131419), "Clock", string.Empty, "Max", string.Empty, "Min", string.Empty);
            this.tileItemPower = NewTile("tileItemPower", Strings.Get(107131410), "Power", "Cores", string.Empty, "Package", string.Empty);
            this.tileItemVid = NewTile("tileItemVid", Strings.Get(107131881), "VID", string.Empty, "Max", string.Empty, "Min", string.Empty);
            this.tileGroupCpuData.Items.AddRange(new DevExpress.XtraEditors.TileItem[] { this.tileItemTemperature, this.tileItemUtilization, this.tileItemClock, this.tileItemPower, this.tileItemVid });
            this.tileCpuData.Groups.Add(this.tileGroupCpuData);
            this.tileCpuData.Name = "tileCpuData";
            this.tileCpuData.AllowDrag = true;
            this.tileCpuData.ItemSize = 100;
            this.tileCpuData.MouseDown += this.tileCpuData_MouseDown;
        }

        // Elements[0] is the tile's title; the Tile* properties read and write Elements[1..5].
        private DevExpress.XtraEditors.TileItem NewTile(string name, string tag, params string[] elements)
        {
            var tile = new DevExpress.XtraEditors.TileItem { Name = name, Tag = tag, ItemSize = DevExpress.XtraEditors.TileItemSize.Medium };
            foreach (string text in elements)
            {
                tile.Elements.Add(new DevExpress.XtraEditors.TileItemElement { Text = text });
            }
            tile.ItemClick += this.tileItem_ItemClick;
            return tile;
        }

        private void InitializeRealTimeChart()
        {
            var diagram = new DevExpress.XtraCharts.SwiftPlotDiagram();
            var series = new DevExpress.XtraCharts.Series();
            var adapter = new DevExpress.XtraCharts.DataSourceAdapter();
            var argumentMember = new DevExpress.XtraCharts.DataMember();
            var valueMember = new DevExpress.XtraCharts.DataMember();
            var view = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            var currentValueLabel = new DevExpress.XtraCharts.CustomAxisLabel();
            diagram.AxisX.DateTimeScaleOptions.MeasureUnit = DevExpress.XtraCharts.DateTimeMeasureUnit.Second;
            diagram.AxisY.Label.TextPattern = "{V}";
            currentValueLabel.Name = string.Empty;
            currentValueLabel.AxisValue = 0D;
            diagram.AxisY.CustomLabels.AddRange(new DevExpress.XtraCharts.CustomAxisLabel[] { currentValueLabel });
            this.chartSensorValue.Diagram = diagram;
            this.chartSensorValue.Name = "chartSensorValue";
            argumentMember.ColumnName = "TimeStamp";
            argumentMember.DataMemberType = DevExpress.XtraCharts.ChartDataMemberType.Argument;
            valueMember.ColumnName = "Value";
            valueMember.DataMemberType = DevExpress.XtraCharts.ChartDataMemberType.Value;
            adapter.DataMembers.AddRange(new DevExpress.XtraCharts.DataMember[] { argumentMember, valueMember });
            series.DataAdapter = adapter;
            series.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series.Name = Strings.Get(107132251);
            series.View = view;
            this.chartSensorValue.SeriesSerializable = new DevExpress.XtraCharts.Series[] { series };
            this.chartSensorValue.BoundDataChanged += this.chartSensorValue_BoundDataChanged;
            this.chartSensorValue.Scroll += this.chartSensorValue_Scroll;
            this.chartSensorValue.Zoom += this.chartSensorValue_Zoom;
        }

        private void InitializeGauges()
        {
            this.gaugeThermalState = new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorGauge();
            this.gaugeTemperatureStateIndicator = new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent();
            this.gaugeTemperatureStateIndicator.Name = "gaugeTemperatureStateIndicator";
            this.gaugeTemperatureStateIndicator.States.AddRange(new DevExpress.XtraGauges.Core.Model.IIndicatorState[] {
                new DevExpress.XtraGauges.Core.Model.IndicatorState("Low", System.Drawing.Color.SeaGreen),
                new DevExpress.XtraGauges.Core.Model.IndicatorState("Moderate", System.Drawing.Color.Orange),
                new DevExpress.XtraGauges.Core.Model.IndicatorState("High", System.Drawing.Color.Firebrick) });
            this.gaugeThermalState.Indicators.AddRange(new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent[] { this.gaugeTemperatureStateIndicator });
            this.gaugeControlThermalState.Gauges.AddRange(new DevExpress.XtraGauges.Base.IGauge[] { this.gaugeThermalState });
            this.gaugeControlThermalState.Name = "gaugeControlThermalState";
            this.gaugeDigEnabledCores = new DevExpress.XtraGauges.Win.Gauges.Digital.DigitalGauge { Name = "gaugeDigEnabledCores", Text = "0" };
            this.gaugeDigParkedCores = new DevExpress.XtraGauges.Win.Gauges.Digital.DigitalGauge { Name = "gaugeDigParkedCores", Text = "0" };
            this.gaugeControlCoreParking.Gauges.AddRange(new DevExpress.XtraGauges.Base.IGauge[] { this.gaugeDigEnabledCores, this.gaugeDigParkedCores });
            this.gaugeControlCoreParking.Name = "gaugeControlCoreParking";
            this.lblEnabledCoreValue = NewLabel("lblEnabledCoreValue", "-");
            this.lblParkedCoresValue = NewLabel("lblParkedCoresValue", "-");
            this.lblTdpText = NewLabel("lblTdpText", "TDP");
            this.lblTdpValue = NewLabel("lblTdpValue", "-");
            this.lblCTdpText = NewLabel("lblCTdpText", "cTDP");
            this.lblCTdpValue = NewLabel("lblCTdpValue", "-");
        }

        private void InitializePowerControls()
        {
            this.comboActivePowerPlan.Name = "comboActivePowerPlan";
            this.comboActivePowerPlan.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboActivePowerPlan.SelectedIndexChanged += this.comboActivePowerPlan_SelectedIndexChanged;
            this.comboActivePowerMode.Name = "comboActivePowerMode";
            this.comboActivePowerMode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboActivePowerMode.SelectedIndexChanged += this.comboActivePowerMode_SelectedIndexChanged;
            this.comboActivePowerMode.EditValueChanging += this.comboActivePowerMode_EditValueChanging;
            this.linkActivatePowerPlan.Name = "linkActivatePowerPlan";
            this.linkActivatePowerPlan.Text = "Activate";
            this.linkActivatePowerPlan.HyperlinkClick += this.linkActivatePowerPlan_HyperlinkClick;
            this.linkIddleConfig.Name = "linkIddleConfig";
            this.linkIddleConfig.Text = "Idle-state power plan...";
            this.linkIddleConfig.HyperlinkClick += this.linkIddleConfig_HyperlinkClick;
            this.togglePowerState.Name = "togglePowerState";
            this.togglePowerState.Properties.OnText = "AC";
            this.togglePowerState.Properties.OffText = "DC";
            this.togglePowerState.Toggled += this.togglePowerState_Toggled;
            this.lblActualPowerState = NewLabel("lblActualPowerState", string.Empty);
            InitializeTrack(this.trackCpuCoreParking, "trackCpuCoreParking", this.trackCpuCoreParking_ValueChanged);
            InitializeTrack(this.trackFrequencyScaling, "trackFrequencyScaling", this.trackFrequencyScaling_ValueChanged);
            InitializeTrack(this.trackCpuTurboBoost, "trackCpuTurboBoost", this.trackCpuTurboBoost_ValueChanged);
            InitializeTrack(this.trackPerformancePreference, "trackPerformancePreference", this.trackPerformancePreference_ValueChanged);
            this.lblCoreParkingIndex = NewLabel("lblCoreParkingIndex", "-");
            this.lblFrequencyScalingIndex = NewLabel("lblFrequencyScalingIndex", "-");
            this.lblTurboBoostIndex = NewLabel("lblTurboBoostIndex", "-");
            this.lblPerformancePreference = NewLabel("lblPerformancePreference", "-");
            this.ctrlPowerSettingsEx.Name = "ctrlPowerSettingsEx";
            this.ctrlPowerSettingsEx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.popupPowerPolicy.Name = "popupPowerPolicy";
            this.popupPowerPolicy.Text = "Hybrid core policy";
            this.popupPowerPolicy.Controls.Add(this.ctrlPowerSettingsEx);
            this.btnApply.Name = "btnApply";
            this.btnApply.Text = "Apply";
            this.btnApply.Click += this.btnApply_Click;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += this.btnRefresh_Click;
        }

        private void InitializeTrack(DevExpress.XtraEditors.TrackBarControl track, string name, System.EventHandler handler)
        {
            track.Name = name;
            track.Properties.Minimum = 0;
            track.Properties.Maximum = 100;
            track.Properties.TickFrequency = 10;
            track.ValueChanged += handler;
        }

        private void InitializeMainLayout()
        {
            this.layoutGroupMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutGroupMain.GroupBordersVisible = false;
            this.layoutGroupMain.Name = "layoutGroupMain";
            this.layoutGroupMain.Size = new System.Drawing.Size(1000, 720);
            this.layoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutMain.Name = "layoutMain";
            this.layoutMain.Root = this.layoutGroupMain;
            AddItem(this.layoutMain, this.layoutCpuData, null, 0, 0, 620, 180);
            AddItem(this.layoutMain, this.tileCpuData, null, 0, 180, 620, 250);
            AddItem(this.layoutMain, this.chartSensorValue, null, 0, 430, 620, 290);
            AddItem(this.layoutMain, this.lblTdpText, null, 630, 0, 100);
            AddItem(this.layoutMain, this.lblTdpValue, null, 730, 0, 270);
            AddItem(this.layoutMain, this.lblCTdpText, null, 630, 22, 100);
            AddItem(this.layoutMain, this.lblCTdpValue, null, 730, 22, 270);
            AddItem(this.layoutMain, this.gaugeControlThermalState, "Thermal state", 630, 44, 370, 40);
            AddItem(this.layoutMain, this.lblEnabledCoreValue, "Enabled cores", 630, 84, 185);
            AddItem(this.layoutMain, this.lblParkedCoresValue, "Parked cores", 815, 84, 185);
            AddItem(this.layoutMain, this.gaugeControlCoreParking, null, 630, 106, 370, 44);
            AddItem(this.layoutMain, this.comboActivePowerPlan, "Power plan", 630, 154, 270, 24);
            AddItem(this.layoutMain, this.linkActivatePowerPlan, null, 910, 154, 90, 24);
            AddItem(this.layoutMain, this.comboActivePowerMode, "Power mode", 630, 180, 370, 24);
            AddItem(this.layoutMain, this.togglePowerState, "Power source", 630, 206, 200, 24);
            AddItem(this.layoutMain, this.lblActualPowerState, null, 830, 206, 170, 24);
            AddItem(this.layoutMain, this.trackCpuCoreParking, "Core parking", 630, 232, 300, 44);
            AddItem(this.layoutMain, this.lblCoreParkingIndex, null, 930, 232, 70, 44);
            AddItem(this.layoutMain, this.trackFrequencyScaling, "Frequency scaling", 630, 278, 300, 44);
            AddItem(this.layoutMain, this.lblFrequencyScalingIndex, null, 930, 278, 70, 44);
            AddItem(this.layoutMain, this.trackCpuTurboBoost, "Turbo boost", 630, 324, 300, 44);
            AddItem(this.layoutMain, this.lblTurboBoostIndex, null, 930, 324, 70, 44);
            this.layoutControlItemPerformanceCtrl = AddItem(this.layoutMain, this.trackPerformancePreference, "Performance preference", 630, 370, 300, 44);
            AddItem(this.layoutMain, this.lblPerformancePreference, null, 930, 370, 70, 44);
            this.layoutControlItemHybridCorePolicyCtrl = AddItem(this.layoutMain, this.popupPowerPolicy, null, 630, 416, 370, 200);
            AddItem(this.layoutMain, this.linkIddleConfig, null, 630, 620, 370, 24);
            AddItem(this.layoutMain, this.btnApply, null, 630, 650, 180, 30);
            AddItem(this.layoutMain, this.btnRefresh, null, 820, 650, 180, 30);
        }

        private void InitializeDockPanels()
        {
            this.ucSensorTemperature = new MelneZo.QuickCPU.Controls.Sensor.UcSensorView();
            this.ucSensorUtilization = new MelneZo.QuickCPU.Controls.Sensor.UcSensorView();
            this.ucSensorClock = new MelneZo.QuickCPU.Controls.Sensor.UcSensorView();
            this.ucSensorPower = new MelneZo.QuickCPU.Controls.Sensor.UcSensorView();
            this.ucCoreParking = new MelneZo.QuickCPU.Controls.Sensor.UcCoreParkingData();
            this.ucCpuLineCharts = new MelneZo.QuickCPU.Controls.Chart.UcCpuSensors();
            this.chartCpuLoadDistributionUc = new MelneZo.QuickCPU.Controls.Chart.UcBarChartUtilAndWorkload();
            this.chartCpuClockDistributionUc = new MelneZo.QuickCPU.Controls.Chart.UcBarChartUtilAndWorkload();
            this.chartCpuClockDistributionUc.ShowClockDistribution();
            this.chartCpuTemperatureDistributionUc = new MelneZo.QuickCPU.Controls.Chart.UcBarChartTemperatureDistribution();
            this.chartCpuHybridWorkloadDelegationUc = new MelneZo.QuickCPU.Controls.Chart.UcPieChartWorkloadDelegation();
            this.dockManager.Form = this;
            this.dockManager.TopZIndexControls.AddRange(new string[] { "DevExpress.XtraBars.BarDockControl", "DevExpress.XtraBars.StandaloneBarDockControl" });
            this.dockManager.LayoutVersion = DockLayoutVersion;
            this.dockPanelCpuCharts = NewDockPanel("dockPanelCpuCharts", "Charts", "CpuCharts", this.ucCpuLineCharts, DevExpress.XtraBars.Docking.DockingStyle.Bottom, DevExpress.XtraBars.Docking.DockVisibility.Visible);
            this.dockPanelCpuWorkload = NewDockPanel("dockPanelCpuWorkload", "Utilization distribution", "CpuWorkload", this.chartCpuLoadDistributionUc, DevExpress.XtraBars.Docking.DockingStyle.Right, DevExpress.XtraBars.Docking.DockVisibility.Visible);
            this.dockPanelCpuClockDistribution = NewDockPanel("dockPanelCpuClockDistribution", "Clock distribution", "CpuClockDistribution", this.chartCpuClockDistributionUc, DevExpress.XtraBars.Docking.DockingStyle.Right, DevExpress.XtraBars.Docking.DockVisibility.AutoHide);
            this.dockPanelCpuTemperatureDistribution = NewDockPanel("dockPanelCpuTemperatureDistribution", "Temperature distribution", "CpuTemperatureDistribution", this.chartCpuTemperatureDistributionUc, DevExpress.XtraBars.Docking.DockingStyle.Right, DevExpress.XtraBars.Docking.DockVisibility.AutoHide);
            this.dockPanelCpuHybridWorkload = NewDockPanel("dockPanelCpuHybridWorkload", "Hybrid workload", "CpuHybridWorkload", this.chartCpuHybridWorkloadDelegationUc, DevExpress.XtraBars.Docking.DockingStyle.Right, DevExpress.XtraBars.Docking.DockVisibility.AutoHide);
            this.dockPanelTemperature = NewDockPanel("dockPanelTemperature", "Temperature", Strings.Get(107299452), this.ucSensorTemperature, DevExpress.XtraBars.Docking.DockingStyle.Left, DevExpress.XtraBars.Docking.DockVisibility.AutoHide);
            this.dockPanelCpuUtilization = NewDockPanel("dockPanelCpuUtilization", "Utilization", Strings.Get(107131396), this.ucSensorUtilization, DevExpress.XtraBars.Docking.DockingStyle.Left, DevExpress.XtraBars.Docking.DockVisibility.AutoHide);
            this.dockPanelClock = NewDockPanel("dockPanelClock", "Clock", Strings.Get(107131419), this.ucSensorClock, DevExpress.XtraBars.Docking.DockingStyle.Left, DevExpress.XtraBars.Docking.DockVisibility.AutoHide);
            this.dockPanelPower = NewDockPanel("dockPanelPower", "Power", Strings.Get(107131410), this.ucSensorPower, DevExpress.XtraBars.Docking.DockingStyle.Left, DevExpress.XtraBars.Docking.DockVisibility.AutoHide);
            this.dockPanelCoreParking = NewDockPanel("dockPanelCoreParking", "Core parking", Strings.Get(107131021), this.ucCoreParking, DevExpress.XtraBars.Docking.DockingStyle.Left, DevExpress.XtraBars.Docking.DockVisibility.AutoHide);
            this.dockManager.Load += this.dockManager_Load;
            this.dockManager.VisibilityChanged += this.dockManager_VisibilityChanged;
            this.dockManager.ClosedPanel += this.dockManager_ClosedPanel;
            this.dockManager.ActivePanelChanged += this.dockManager_ActivePanelChanged;
            this.dockManager.RegisterDockPanel += this.dockManager_RegisterDockPanel;
            this.dockManager.LayoutUpgrade += this.dockManager_LayoutUpgrade;
        }

        private DevExpress.XtraBars.Docking.DockPanel NewDockPanel(string name, string text, string tag, System.Windows.Forms.Control content, DevExpress.XtraBars.Docking.DockingStyle dock, DevExpress.XtraBars.Docking.DockVisibility visibility)
        {
            DevExpress.XtraBars.Docking.DockPanel panel = this.dockManager.AddPanel(dock);
            panel.Name = name;
            panel.Text = text;
            panel.Tag = tag;
            panel.Size = dock == DevExpress.XtraBars.Docking.DockingStyle.Bottom ? new System.Drawing.Size(1000, 240) : new System.Drawing.Size(330, 300);
            content.Dock = System.Windows.Forms.DockStyle.Fill;
            panel.Controls.Add(content);
            panel.Visibility = visibility;
            return panel;
        }
    }
}
