using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Service;

namespace MelneZo.QuickCPU.Controls
{
    /// <summary>
    /// The Settings page: chart and average time ranges, the temperature range, the tray pop-up, logging and layouts.
    /// Apply saves them and raises ApplicationSettingsChanged so the pages re-read them.
    /// </summary>
    internal class UcApplicationSettings : XtraUserControl
    {
        private readonly AppSettingsManager _appSettingManager = new AppSettingsManager();
        private TemperatureUnitType _temperatureUnitType = TemperatureUnitType.Celsius;
        private TableLayoutPanel tableSettings;
        private NumericUpDown numRealTimeChartRange;
        private NumericUpDown numSensorAverageRange;
        private NumericUpDown numTemperatureRangeLow;
        private NumericUpDown numTemperatureRangeHigh;
        private Label lblTemperatureRangeLow;
        private Label lblTemperatureRangeHigh;
        private CheckBox chkTrayEnabled;
        private CheckBox chkTrayLeftClick;
        private NumericUpDown numTrayHideDelay;
        private CheckBox chkTrayMemoryInfo;
        private CheckBox chkTrayMemoryInPercent;
        private CheckBox chkTrayCleanMemory;
        private CheckBox chkTrayGpuInfo;
        private CheckBox chkTrayPowerSensors;
        private CheckBox chkTrayTjMaxDistance;
        private CheckBox chkVerboseLogging;
        private CheckBox chkSaveLayoutOnExit;
        private Button btnApply;

        public event EventHandler ApplicationSettingsChanged;

        public UcApplicationSettings()
        {
            InitializeComponent();
            LoadSettings();
        }

        private void InitializeComponent()
        {
            tableSettings = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true, Padding = new Padding(12) };
            numRealTimeChartRange = AddNumber("Real-time chart range (minutes)", 1, 60);
            numSensorAverageRange = AddNumber("Sensor average time range (minutes)", 1, 60);
            numTemperatureRangeLow = AddNumber("Moderate temperature from", 0, 250);
            lblTemperatureRangeLow = (Label)tableSettings.GetControlFromPosition(0, tableSettings.RowCount - 1);
            numTemperatureRangeHigh = AddNumber("High temperature from", 0, 250);
            lblTemperatureRangeHigh = (Label)tableSettings.GetControlFromPosition(0, tableSettings.RowCount - 1);
            chkTrayEnabled = AddCheck("Show the tray pop-up");
            chkTrayLeftClick = AddCheck("Show the tray pop-up on left click only");
            numTrayHideDelay = AddNumber("Tray pop-up hides after (seconds)", 1, 30);
            chkTrayMemoryInfo = AddCheck("Tray pop-up: memory information");
            chkTrayMemoryInPercent = AddCheck("Tray pop-up: memory usage in percent");
            chkTrayCleanMemory = AddCheck("Tray pop-up: clean memory link");
            chkTrayGpuInfo = AddCheck("Tray pop-up: graphics information");
            chkTrayPowerSensors = AddCheck("Tray pop-up: power sensors");
            chkTrayTjMaxDistance = AddCheck("Tray pop-up: distance to TjMax");
            chkVerboseLogging = AddCheck("Verbose logging");
            chkSaveLayoutOnExit = AddCheck("Save the page layouts on exit");
            btnApply = new Button { Name = "btnApply", Text = "Apply", AutoSize = true };
            btnApply.Click += btnApply_Click;
            AddRow(btnApply, null);
            Controls.Add(tableSettings);
            Name = "UcApplicationSettings";
        }

        private NumericUpDown AddNumber(string caption, int minimum, int maximum)
        {
            var number = new NumericUpDown { Minimum = minimum, Maximum = maximum, Width = 80 };
            AddRow(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, number);
            return number;
        }

        private CheckBox AddCheck(string caption)
        {
            var check = new CheckBox { Text = caption, AutoSize = true };
            AddRow(check, null);
            return check;
        }

        private void AddRow(Control first, Control second)
        {
            int row = tableSettings.RowCount++;
            tableSettings.Controls.Add(first, 0, row);
            if (second != null)
            {
                tableSettings.Controls.Add(second, 1, row);
            }
        }

        private void LoadSettings()
        {
            numRealTimeChartRange.Value = Clamp(numRealTimeChartRange, _appSettingManager.RealTimeChartRangeInMinutes ?? 20);
            numSensorAverageRange.Value = Clamp(numSensorAverageRange, _appSettingManager.SensorAverageValueTimeRangeInMinutes ?? 5);
            numTemperatureRangeLow.Value = Clamp(numTemperatureRangeLow, ToShownUnit(_appSettingManager.ProcessorTemperatureRangeLow ?? 61));
            numTemperatureRangeHigh.Value = Clamp(numTemperatureRangeHigh, ToShownUnit(_appSettingManager.ProcessorTemperatureRangeHigh ?? 86));
            chkTrayEnabled.Checked = _appSettingManager.SysTrayNotificationEnabled;
            chkTrayLeftClick.Checked = _appSettingManager.SysTrayNotificationAppearanceReasonLeftClick;
            numTrayHideDelay.Value = Clamp(numTrayHideDelay, _appSettingManager.SysTrayNotificationWindowHideDelay ?? 7);
            chkTrayMemoryInfo.Checked = _appSettingManager.SysTrayNotificationShowMemoryInformation;
            chkTrayMemoryInPercent.Checked = _appSettingManager.SysTrayNotificationMemoryUsageInPercent;
            chkTrayCleanMemory.Checked = _appSettingManager.SysTrayNotificationShowCleanMemoryButton;
            chkTrayGpuInfo.Checked = _appSettingManager.SysTrayNotificationShowGpuInformation;
            chkTrayPowerSensors.Checked = _appSettingManager.SysTrayNotificationShowPowerSensors;
            chkTrayTjMaxDistance.Checked = _appSettingManager.SysTrayNotificationShowTjMaxDistanceSensors;
            chkVerboseLogging.Checked = _appSettingManager.VerboseLoggingEnabled;
            chkSaveLayoutOnExit.Checked = _appSettingManager.PanelSaveLayoutOnApplicationExit;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            _appSettingManager.RealTimeChartRangeInMinutes = (int)numRealTimeChartRange.Value;
            _appSettingManager.SensorAverageValueTimeRangeInMinutes = (int)numSensorAverageRange.Value;
            _appSettingManager.ProcessorTemperatureRangeLow = ToCelsius((int)numTemperatureRangeLow.Value);
            _appSettingManager.ProcessorTemperatureRangeHigh = ToCelsius((int)numTemperatureRangeHigh.Value);
            _appSettingManager.SysTrayNotificationEnabled = chkTrayEnabled.Checked;
            _appSettingManager.SysTrayNotificationAppearanceReasonLeftClick = chkTrayLeftClick.Checked;
            _appSettingManager.SysTrayNotificationWindowHideDelay = (int)numTrayHideDelay.Value;
            _appSettingManager.SysTrayNotificationShowMemoryInformation = chkTrayMemoryInfo.Checked;
            _appSettingManager.SysTrayNotificationMemoryUsageInPercent = chkTrayMemoryInPercent.Checked;
            _appSettingManager.SysTrayNotificationShowCleanMemoryButton = chkTrayCleanMemory.Checked;
            _appSettingManager.SysTrayNotificationShowGpuInformation = chkTrayGpuInfo.Checked;
            _appSettingManager.SysTrayNotificationShowPowerSensors = chkTrayPowerSensors.Checked;
            _appSettingManager.SysTrayNotificationShowTjMaxDistanceSensors = chkTrayTjMaxDistance.Checked;
            _appSettingManager.VerboseLoggingEnabled = chkVerboseLogging.Checked;
            _appSettingManager.PanelSaveLayoutOnApplicationExit = chkSaveLayoutOnExit.Checked;
            ApplicationSettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        // The temperature range is kept in °C and shown in the chosen unit.
        internal void SetTemperatureUnits(TemperatureUnitType temperatureUnitType)
        {
            _temperatureUnitType = temperatureUnitType;
            string unit = temperatureUnitType == TemperatureUnitType.Fahrenheit ? "°F" : "°C";
            lblTemperatureRangeLow.Text = "Moderate temperature from (" + unit + ")";
            lblTemperatureRangeHigh.Text = "High temperature from (" + unit + ")";
            numTemperatureRangeLow.Value = Clamp(numTemperatureRangeLow, ToShownUnit(_appSettingManager.ProcessorTemperatureRangeLow ?? 61));
            numTemperatureRangeHigh.Value = Clamp(numTemperatureRangeHigh, ToShownUnit(_appSettingManager.ProcessorTemperatureRangeHigh ?? 86));
        }

        private int ToShownUnit(int celsius)
        {
            return _temperatureUnitType == TemperatureUnitType.Fahrenheit ? celsius * 9 / 5 + 32 : celsius;
        }

        private int ToCelsius(int shown)
        {
            return _temperatureUnitType == TemperatureUnitType.Fahrenheit ? (shown - 32) * 5 / 9 : shown;
        }

        private static decimal Clamp(NumericUpDown number, int value)
        {
            return Math.Max(number.Minimum, Math.Min(number.Maximum, value));
        }
    }
}
