using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.FluentDesignSystem;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using MelneZo.QuickCPU.Controls;
using MelneZo.QuickCPU.Controls.Memory;
using MelneZo.QuickCPU.Controls.Power;
using MelneZo.QuickCPU.Model;
using SmartAssembly.StringsEncoding;
using Constants = Processor.Management.Cpu.Intel.Constant.Constants;

namespace MelneZo.QuickCPU
{
    partial class FormMain
    {
        private UcApplicationSettings ucApplicationSettings;
        private PowerSchemeSettings powerSchemeSettings;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            fluentFormDefaultManager1 = new FluentFormDefaultManager(components);
            fluentDesignFormControl1 = new FluentDesignFormControl();
            applicationContainer = new FluentDesignFormContainer();
            accordionControl = new AccordionControl();
            navigationFrame = new NavigationFrame();
            imageCollectionContainer = new SvgImageCollection(components);
            barStatus = new Bar();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            popupMenu = new PopupMenu(components);
            alertControl = new AlertControl(components);
            notifyIcon = new NotifyIcon(components);
            sensorTimer = new Timer(components);
            coreParkingTimer = new Timer(components);
            monitorSettingsTimer = new Timer(components);
            hwpMonitorTimer = new Timer(components);
            backgroundWorker = new BackgroundWorker();
            backgroundWorkerCoreParking = new BackgroundWorker();
            backgroundWorkerSettingMonitor = new BackgroundWorker();
            backgroundWorkerHwpMonitor = new BackgroundWorker();
            ucProcessorMain = new UcProcessorMain();
            ucSystemMemory = new UcSystemMemoryMain();
            ucApplicationSettings = new UcApplicationSettings();
            powerSchemeSettings = new PowerSchemeSettings();
            ((ISupportInitialize)fluentDesignFormControl1).BeginInit();
            ((ISupportInitialize)fluentFormDefaultManager1).BeginInit();
            SuspendLayout();

            // Menus and items of the title bar, the status bar and the tray menu.
            barMenuEdit = CreateSubItem("barMenuEdit", "Edit");
            btnRefresh = CreateItem<BarButtonItem>("btnRefresh", "Reset Sensor Data", btnRefresh_ItemClick);
            bbiResetUi = CreateItem<BarButtonItem>("bbiResetUi", "Reset User Interface", bbiResetUi_ItemClick);
            barBtnScreenCapture = CreateItem<BarButtonItem>("barBtnScreenCapture", "Screen Capture", barBtnScreenCapture_ItemClick);
            barMenuOptions = CreateSubItem("barMenuOptions", "Options");
            bbiTemperatureUnits = CreateSubItem("bbiTemperatureUnits", "Temperature Units");
            bciTemperatureCelsius = CreateItem<BarCheckItem>("bciTemperatureCelsius", "°Celsius", bbiTemperatureUnits_ItemClick);
            bciTemperatureFahrenheit = CreateItem<BarCheckItem>("bciTemperatureFahrenheit", Strings.Get(107411541), bbiTemperatureUnits_ItemClick);
            bciAlwaysOnTop = CreateCheckItem("bciAlwaysOnTop", "Always on Top", bciAlwaysOnTop_CheckedChanged);
            bciStartAppOnSystemStartup = CreateCheckItem("bciStartAppOnSystemStartup", "Start with the System", bciStartAppOnSystemStartup_CheckedChanged);
            bciStartupOnSystemTray = CreateCheckItem("bciStartupOnSystemTray", "Start in the System Tray", bciStartupOnSystemTray_CheckedChanged);
            bciMinimizeToSystemTray = CreateCheckItem("bciMinimizeToSystemTray", "Minimize to the System Tray", bciMinimizeToSystemTray_CheckedChanged);
            bciMinimizeToSystemTrayWhenClosing = CreateCheckItem("bciMinimizeToSystemTrayWhenClosing", "Minimize to the System Tray when Closing", bciMinimizeToSystemTrayWhenClosing_CheckedChanged);
            bciAllowMultipleAppInstances = CreateCheckItem("bciAllowMultipleAppInstances", "Allow Multiple Instances", bciAllowMultipleAppInstances_CheckedChanged);
            barMenuHelp = CreateSubItem("barMenuHelp", "Help");
            bbiCheckForUpdate = CreateItem<BarButtonItem>("bbiCheckForUpdate", "Check for Update", bbiCheckForUpdate_ItemClick);
            bbiLog = CreateItem<BarButtonItem>("bbiLog", "Application Log", bbiLog_ItemClick);
            bbiApplicationLicense = CreateItem<BarButtonItem>("bbiApplicationLicense", Strings.Get(107394805), bbiApplicationLicense_ItemClick);
            bbiAbout = CreateItem<BarButtonItem>("bbiAbout", "About", bbiAbout_ItemClick);
            bbiLicenseStatus = CreateItem<BarButtonItem>("bbiLicenseStatus", "Unlicensed", bbiLicenseStatus_ItemClick);
            bbiTuningServices = CreateItem<BarButtonItem>("bbiTuningServices", "Intel Tuning Services", bbiTuningServices_ItemClick);
            bbiNewVersion = CreateItem<BarButtonItem>("bbiNewVersion", "New Version Available", bbiNewVersion_ItemClick);
            barButtonItem1 = CreateItem<BarButtonItem>("barButtonItem1", string.Empty, null);
            skinDropDownButtonItem = new SkinDropDownButtonItem { Name = "skinDropDownButtonItem" };
            skinPaletteDropDownButtonItem1 = new SkinPaletteDropDownButtonItem { Name = "skinPaletteDropDownButtonItem1" };
            statusBarVersion = CreateItem<BarStaticItem>("statusBarVersion", "Version:", null);
            statusBarCurrentVersion = CreateItem<BarStaticItem>("statusBarCurrentVersion", string.Empty, null);
            biCopyright = CreateItem<BarStaticItem>("biCopyright", Strings.Get(107396762), null);
            ppmItemApplicationOpen = CreateItem<BarButtonItem>("ppmItemApplicationOpen", "Open QuickCPU", ppmItemApplicationOpen_ItemClick);
            ppmMinimumPerformance = CreateItem<BarButtonItem>("ppmMinimumPerformance", "Minimum Performance", ppmMinimumPerformance_ItemClick);
            ppmBalancedPerformance = CreateItem<BarButtonItem>("ppmBalancedPerformance", "Balanced Performance", ppmBalancedPerformance_ItemClick);
            ppmMaximinPerformance = CreateItem<BarButtonItem>("ppmMaximinPerformance", "Maximum Performance", ppmMaximinPerformance_ItemClick);
            ppmCleanMemory = CreateItem<BarButtonItem>("ppmCleanMemory", "Clean Memory", ppmCleanMemory_ItemClick);
            ppmItemApplicationClose = CreateItem<BarButtonItem>("ppmItemApplicationClose", "Close QuickCPU", ppmItemApplicationClose_ItemClick);
            bbiLicenseStatus.Visibility = BarItemVisibility.Never;
            bbiTuningServices.Visibility = BarItemVisibility.Never;
            bbiNewVersion.Visibility = BarItemVisibility.Never;
            fluentDesignFormControl1.Manager = fluentFormDefaultManager1;
            fluentDesignFormControl1.FluentDesignForm = this;
            fluentDesignFormControl1.Items.AddRange(new BarItem[]
            {
                barMenuEdit, btnRefresh, bbiResetUi, barBtnScreenCapture, barMenuOptions, bbiTemperatureUnits, bciTemperatureCelsius,
                bciTemperatureFahrenheit, bciAlwaysOnTop, bciStartAppOnSystemStartup, bciStartupOnSystemTray, bciMinimizeToSystemTray,
                bciMinimizeToSystemTrayWhenClosing, bciAllowMultipleAppInstances, barMenuHelp, bbiCheckForUpdate, bbiLog, bbiApplicationLicense,
                bbiAbout, bbiLicenseStatus, bbiTuningServices, bbiNewVersion, barButtonItem1, skinDropDownButtonItem, skinPaletteDropDownButtonItem1,
                statusBarVersion, statusBarCurrentVersion, biCopyright, ppmItemApplicationOpen, ppmMinimumPerformance, ppmBalancedPerformance,
                ppmMaximinPerformance, ppmCleanMemory, ppmItemApplicationClose
            });
            barMenuEdit.AddItems(new BarItem[] { btnRefresh, bbiResetUi, barBtnScreenCapture });
            bbiTemperatureUnits.AddItems(new BarItem[] { bciTemperatureCelsius, bciTemperatureFahrenheit });
            barMenuOptions.AddItems(new BarItem[]
            {
                bbiTemperatureUnits, bciAlwaysOnTop, bciStartAppOnSystemStartup, bciStartupOnSystemTray, bciMinimizeToSystemTray,
                bciMinimizeToSystemTrayWhenClosing, bciAllowMultipleAppInstances
            });
            barMenuHelp.AddItems(new BarItem[] { bbiCheckForUpdate, bbiLog, bbiApplicationLicense, bbiAbout });
            fluentDesignFormControl1.TitleItemLinks.Add(barMenuEdit);
            fluentDesignFormControl1.TitleItemLinks.Add(barMenuOptions);
            fluentDesignFormControl1.TitleItemLinks.Add(barMenuHelp);
            fluentDesignFormControl1.TitleItemLinks.Add(skinDropDownButtonItem);
            fluentDesignFormControl1.TitleItemLinks.Add(skinPaletteDropDownButtonItem1);
            fluentDesignFormControl1.TitleItemLinks.Add(bbiTuningServices);
            fluentDesignFormControl1.TitleItemLinks.Add(bbiLicenseStatus);
            popupMenu.Manager = fluentFormDefaultManager1;
            popupMenu.AddItem(ppmItemApplicationOpen);
            popupMenu.ItemLinks.Add(ppmMinimumPerformance, true);
            popupMenu.AddItem(ppmBalancedPerformance);
            popupMenu.AddItem(ppmMaximinPerformance);
            popupMenu.ItemLinks.Add(ppmCleanMemory, true);
            popupMenu.ItemLinks.Add(ppmItemApplicationClose, true);

            // Status bar
            barStatus.BarName = "barStatus";
            barStatus.DockStyle = BarDockStyle.Bottom;
            barStatus.OptionsBar.UseWholeRow = true;
            barStatus.AddItem(statusBarVersion);
            barStatus.AddItem(statusBarCurrentVersion);
            barStatus.ItemLinks.Add(bbiNewVersion, true);
            barStatus.ItemLinks.Add(biCopyright, true);
            fluentFormDefaultManager1.Bars.Add(barStatus);
            fluentFormDefaultManager1.StatusBar = barStatus;
            fluentFormDefaultManager1.Form = this;
            InitializeDockControl(barDockControlTop, DockStyle.Top);
            InitializeDockControl(barDockControlBottom, DockStyle.Bottom);
            InitializeDockControl(barDockControlLeft, DockStyle.Left);
            InitializeDockControl(barDockControlRight, DockStyle.Right);

            // Navigation: each element's Tag is its page.
            acHome = CreateElement("acHome", "Home", ApplicationPageType.Home);
            acMonitor = CreateElement("acMonitor", "Monitor", ApplicationPageType.Monitor);
            acCharts = CreateElement("acCharts", "Charts", ApplicationPageType.Charts);
            acMemory = CreateElement("acMemory", "Memory", ApplicationPageType.Memory);
            asPowerPlanSettings = CreateElement("asPowerPlanSettings", "Power Plan Settings", ApplicationPageType.PowerPlanSettings);
            acPowerPlanManagement = CreateElement("acPowerPlanManagement", "Manage Power Plans", ApplicationPageType.PowerPlanManage);
            acComparePowerPlans = CreateElement("acComparePowerPlans", "Compare Power Plans", ApplicationPageType.PowerPlanCompare);
            acIntelProcessorSettings = CreateElement("acIntelProcessorSettings", "Intel Processor Settings", ApplicationPageType.IntelCpuSettings);
            acSettings = CreateElement("acSettings", "Settings", ApplicationPageType.Setting);
            accordionControl.Name = "accordionControl";
            accordionControl.Width = 200;
            accordionControl.Elements.AddRange(new[]
            {
                acHome, acMonitor, acCharts, acMemory, asPowerPlanSettings, acPowerPlanManagement, acComparePowerPlans, acIntelProcessorSettings, acSettings
            });

            // Pages, each holding its control under the name the code looks it up by.
            navPageHome = CreatePage("navPageHome", ucProcessorMain, "ucProcessorMain");
            navPageMonitor = CreatePage("navPageMonitor", null, null);
            navPageCharts = CreatePage("navPageCharts", null, null);
            navPageMemory = CreatePage("navPageMemory", ucSystemMemory, "ucSystemMemory");
            navPageSettings = CreatePage("navPageSettings", ucApplicationSettings, Constants.NavigationFramePageAppSettingControlName);
            navPagePowerPlanSettings = CreatePage("navPagePowerPlanSettings", powerSchemeSettings, "powerSchemeSettings");
            navigationPagePowerPlanManagement = CreatePage("navigationPagePowerPlanManagement", null, null);
            navigationPageComparePowerPlan = CreatePage("navigationPageComparePowerPlan", null, null);
            navPageIntelSettings = CreatePage("navPageIntelSettings", null, null);
            navigationFrame.Name = "navigationFrame";
            navigationFrame.Dock = DockStyle.Fill;
            navigationFrame.Pages.AddRange(new NavigationPageBase[]
            {
                navPageHome, navPageMonitor, navPageCharts, navPageMemory, navPageSettings, navPagePowerPlanSettings,
                navigationPagePowerPlanManagement, navigationPageComparePowerPlan, navPageIntelSettings
            });
            navigationFrame.SelectedPage = navPageHome;
            applicationContainer.Name = "applicationContainer";
            applicationContainer.Controls.Add(navigationFrame);
            ucApplicationSettings.ApplicationSettingsChanged += applicationSettings_Changed;

            // Tray pop-up: its labels are added to the alert window before it shows.
            lblAlertCpuHeaderText = CreateAlertLabel("lblAlertCpuHeaderText", string.Empty, 8, 0);
            lblAlertCpuUtilizationText = CreateAlertLabel("lblAlertCpuUtilizationText", "Utilization", 8, 1);
            lblAlertCpuUtilizationCoresPText = CreateAlertLabel("lblAlertCpuUtilizationCoresPText", "Utilization P-cores", 8, 2);
            lblAlertCpuUtilizationCoresEText = CreateAlertLabel("lblAlertCpuUtilizationCoresEText", "Utilization E-cores", 8, 3);
            lblAlertCpuClockText = CreateAlertLabel("lblAlertCpuClockText", "Clock", 8, 4);
            lblAlertCpuClockCoresPText = CreateAlertLabel("lblAlertCpuClockCoresPText", "Clock P-cores", 8, 5);
            lblAlertCpuClockCoresEText = CreateAlertLabel("lblAlertCpuClockCoresEText", "Clock E-cores", 8, 6);
            lblAlertCpuTemperatureText = CreateAlertLabel("lblAlertCpuTemperatureText", "Temperature", 8, 7);
            lblAlertCpuTjMaxDistTemperatureText = CreateAlertLabel("lblAlertCpuTjMaxDistTemperatureText", "Distance to TjMax", 8, 8);
            lblAlertCpuPowerPackageText = CreateAlertLabel("lblAlertCpuPowerPackageText", "Power Package", 8, 9);
            lblAlertCpuPowerCoresText = CreateAlertLabel("lblAlertCpuPowerCoresText", "Power Cores", 8, 10);
            lblAlertmemoryHeaderText = CreateAlertLabel("lblAlertmemoryHeaderText", "Memory", 8, 11);
            lblAlertMemoryInstalledText = CreateAlertLabel("lblAlertMemoryInstalledText", "Installed", 8, 12);
            lblAlertMemoryTotalText = CreateAlertLabel("lblAlertMemoryTotalText", "Total", 8, 13);
            lblAlertMemoryLimitText = CreateAlertLabel("lblAlertMemoryLimitText", "Commit Limit", 8, 14);
            lblAlertMemoryAvailableText = CreateAlertLabel("lblAlertMemoryAvailableText", "Available", 8, 15);
            lblAlertMemoryUsedText = CreateAlertLabel("lblAlertMemoryUsedText", "In Use", 8, 16);
            lblAlertMemoryCommitedText = CreateAlertLabel("lblAlertMemoryCommitedText", "Committed", 8, 17);
            lblAlertGpuHeaderText = CreateAlertLabel("lblAlertGpuHeaderText", "Graphics", 8, 19);
            lblAlertGpuCoreTemperatureText = CreateAlertLabel("lblAlertGpuCoreTemperatureText", "Temperature", 8, 20);
            lblAlertGpuHotSpotText = CreateAlertLabel("lblAlertGpuHotSpotText", "Hot Spot", 8, 21);
            lblAlertGpuPowerText = CreateAlertLabel("lblAlertGpuPowerText", "Power", 8, 22);
            lblAlertGpuCoreClockText = CreateAlertLabel("lblAlertGpuCoreClockText", "Core Clock", 8, 23);
            lblAlertGpuMemoryClockText = CreateAlertLabel("lblAlertGpuMemoryClockText", "Memory Clock", 8, 24);
            lblAlertGpuCoreVoltageText = CreateAlertLabel("lblAlertGpuCoreVoltageText", "Core Voltage", 8, 25);
            lblAlertGpuCoreUtilizationText = CreateAlertLabel("lblAlertGpuCoreUtilizationText", "Core Utilization", 8, 26);
            lblAlertGpuFrameUtilizationText = CreateAlertLabel("lblAlertGpuFrameUtilizationText", "Frame Utilization", 8, 27);
            lblAlertGpuMemoryUtilizationText = CreateAlertLabel("lblAlertGpuMemoryUtilizationText", "Memory Utilization", 8, 28);
            lblAlertCpuUtilization = CreateAlertLabel("lblAlertCpuUtilization", string.Empty, 150, 1);
            lblAlertCpuUtilizationCoresP = CreateAlertLabel("lblAlertCpuUtilizationCoresP", string.Empty, 150, 2);
            lblAlertCpuUtilizationCoresE = CreateAlertLabel("lblAlertCpuUtilizationCoresE", string.Empty, 150, 3);
            lblAlertCpuClock = CreateAlertLabel("lblAlertCpuClock", string.Empty, 150, 4);
            lblAlertCpuClockCoresP = CreateAlertLabel("lblAlertCpuClockCoresP", string.Empty, 150, 5);
            lblAlertCpuClockCoresE = CreateAlertLabel("lblAlertCpuClockCoresE", string.Empty, 150, 6);
            lblAlertCpuTemperature = CreateAlertLabel("lblAlertCpuTemperature", string.Empty, 150, 7);
            lblAlertCpuTjMaxDistTemperature = CreateAlertLabel("lblAlertCpuTjMaxDistTemperature", string.Empty, 150, 8);
            lblAlertCpuPowerPackage = CreateAlertLabel("lblAlertCpuPowerPackage", string.Empty, 150, 9);
            lblAlertCpuPowerCores = CreateAlertLabel("lblAlertCpuPowerCores", string.Empty, 150, 10);
            lblAlertCpuPowerDram = CreateAlertLabel("lblAlertCpuPowerDram", string.Empty, 150, 10);
            lblAlertMemoryInstalled = CreateAlertLabel("lblAlertMemoryInstalled", string.Empty, 150, 12);
            lblAlertMemoryTotal = CreateAlertLabel("lblAlertMemoryTotal", string.Empty, 150, 13);
            lblAlertMemoryLimit = CreateAlertLabel("lblAlertMemoryLimit", string.Empty, 150, 14);
            lblAlertMemoryAvailable = CreateAlertLabel("lblAlertMemoryAvailable", string.Empty, 150, 15);
            lblAlertMemoryUsed = CreateAlertLabel("lblAlertMemoryUsed", string.Empty, 150, 16);
            lblAlertMemoryCommited = CreateAlertLabel("lblAlertMemoryCommited", string.Empty, 150, 17);
            lblAlertGpuCoreTemperature = CreateAlertLabel("lblAlertGpuCoreTemperature", string.Empty, 150, 20);
            lblAlertGpuHotSpot = CreateAlertLabel("lblAlertGpuHotSpot", string.Empty, 150, 21);
            lblAlertGpuPower = CreateAlertLabel("lblAlertGpuPower", string.Empty, 150, 22);
            lblAlertGpuCoreClock = CreateAlertLabel("lblAlertGpuCoreClock", string.Empty, 150, 23);
            lblAlertGpuMemoryClock = CreateAlertLabel("lblAlertGpuMemoryClock", string.Empty, 150, 24);
            lblAlertGpuCoreVoltage = CreateAlertLabel("lblAlertGpuCoreVoltage", string.Empty, 150, 25);
            lblAlertGpuCoreUtilization = CreateAlertLabel("lblAlertGpuCoreUtilization", string.Empty, 150, 26);
            lblAlertGpuFrameUtilization = CreateAlertLabel("lblAlertGpuFrameUtilization", string.Empty, 150, 27);
            lblAlertGpuMemoryUtilization = CreateAlertLabel("lblAlertGpuMemoryUtilization", string.Empty, 150, 28);
            lblAlertCpuHeaderText.Font = new Font(Font, FontStyle.Bold);
            lblAlertmemoryHeaderText.Font = new Font(Font, FontStyle.Bold);
            lblAlertGpuHeaderText.Font = new Font(Font, FontStyle.Bold);
            linkCleanMemory = new HyperlinkLabelControl { Name = "linkCleanMemory", Text = "Clean Memory", Location = new Point(150, 8 + 18 * 18) };
            linkCleanMemory.Click += linkCleanMemory_Click;
            alertControl.AutoFormDelay = 7000;
            alertControl.BeforeFormShow += alertControl_BeforeFormShow;
            alertControl.FormClosing += alertControl_FormClosing;

            // Tray icon
            notifyIcon.Icon = SystemIcons.Application;
            notifyIcon.Text = "QuickCPU";
            notifyIcon.Visible = true;
            notifyIcon.MouseClick += notifyIcon_MouseClick;
            notifyIcon.MouseMove += notifyIcon_MouseMove;
            notifyIcon.MouseDoubleClick += notifyIcon_MouseDoubleClick;

            // Timers and their background workers
            sensorTimer.Interval = 1000;
            sensorTimer.Tick += sensorTimer_Tick;
            coreParkingTimer.Interval = 1000;
            coreParkingTimer.Tick += coreParkingTimer_Tick;
            monitorSettingsTimer.Interval = 1000;
            monitorSettingsTimer.Tick += monitorSettingsTimer_Tick;
            hwpMonitorTimer.Interval = 2000;
            hwpMonitorTimer.Tick += hwpMonitorTimer_Tick;
            backgroundWorker.DoWork += BackgroundWorker_DoWork;
            backgroundWorkerCoreParking.DoWork += BackgroundWorkerCoreParking_DoWork;
            backgroundWorkerSettingMonitor.DoWork += BackgroundWorkerSettingMonitor_DoWork;
            backgroundWorkerHwpMonitor.DoWork += BackgroundWorkerHwpMonitor_DoWork;

            // Form
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1500, 920);
            MinimumSize = new Size(800, 500);
            StartPosition = FormStartPosition.CenterScreen;
            Name = "FormMain";
            Text = "QuickCPU";
            Icon = SystemIcons.Application;
            ControlContainer = applicationContainer;
            FluentDesignFormControl = fluentDesignFormControl1;
            NavigationControl = accordionControl;
            Controls.Add(applicationContainer);
            Controls.Add(accordionControl);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Controls.Add(fluentDesignFormControl1);
            Load += FormMain_Load;
            Shown += FormMain_Shown;
            FormClosing += FormMain_FormClosing;
            FormClosed += FormMain_FormClosed;
            Resize += FormMain_Resize;
            ResizeEnd += FormMain_ResizeEnd;
            Move += FormMain_Move;
            ((ISupportInitialize)fluentFormDefaultManager1).EndInit();
            ((ISupportInitialize)fluentDesignFormControl1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private static BarSubItem CreateSubItem(string name, string caption)
        {
            return new BarSubItem { Name = name, Caption = caption };
        }

        private static T CreateItem<T>(string name, string caption, ItemClickEventHandler itemClick) where T : BarItem, new()
        {
            var item = new T { Name = name, Caption = caption };
            if (itemClick != null)
            {
                item.ItemClick += itemClick;
            }
            return item;
        }

        private static BarCheckItem CreateCheckItem(string name, string caption, ItemClickEventHandler checkedChanged)
        {
            var item = new BarCheckItem { Name = name, Caption = caption };
            item.CheckedChanged += checkedChanged;
            return item;
        }

        private void InitializeDockControl(BarDockControl dockControl, DockStyle dock)
        {
            dockControl.CausesValidation = false;
            dockControl.Dock = dock;
            dockControl.Size = Size.Empty;
            dockControl.Manager = fluentFormDefaultManager1;
            dockControl.Name = "barDockControl" + dock;
            fluentFormDefaultManager1.DockControls.Add(dockControl);
        }

        private AccordionControlElement CreateElement(string name, string text, ApplicationPageType page)
        {
            var element = new AccordionControlElement(ElementStyle.Item) { Name = name, Text = text, Tag = page };
            element.Click += acNavigateControl_Click;
            return element;
        }

        private static NavigationPage CreatePage(string name, Control content, string contentName)
        {
            var page = new NavigationPage { Name = name, Caption = name };
            if (content != null)
            {
                content.Name = contentName;
                content.Dock = DockStyle.Fill;
                page.Controls.Add(content);
            }
            return page;
        }

        private static LabelControl CreateAlertLabel(string name, string text, int x, int row)
        {
            return new LabelControl { Name = name, Text = text, Location = new Point(x, 8 + 18 * row) };
        }
    }
}
