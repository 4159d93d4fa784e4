using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using Melnezo.Quickcpu.Infrastructure.Logging;
using MelneZo.QuickCPU.Infrastructure;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Chart;
using MelneZo.QuickCPU.Service;
using Processor.Management.Model.Sensors;
using Processor.Management.Cpu;

namespace MelneZo.QuickCPU.Controls.Chart
{
    /// <summary>
    /// The Charts page: the processor's temperature, utilization, clock and power over time, in a dock panel
    /// whose layout is saved with the application's layouts.
    /// </summary>
    internal class UcDataCharts : XtraUserControl
    {
        private readonly ILogger _logger = new Logger();
        private readonly AppSettingsManager _appSettingManager = new AppSettingsManager();
        private readonly MemoryStream _defaultLayoutStream = new MemoryStream();
        private CpuBase _cpu;
        private TemperatureUnitType _temperatureUnitType = TemperatureUnitType.Celsius;
        private DockManager dockManager;
        private DockPanel dockPanelCpuSensors;
        private UcCpuSensors ucCpuSensors;

        public UcDataCharts()
        {
            InitializeComponent();
            InitializeConfigurableSettings();
        }

        private void InitializeComponent()
        {
            dockManager = new DockManager();
            ucCpuSensors = new UcCpuSensors();
            dockManager.Form = this;
            dockPanelCpuSensors = dockManager.AddPanel(DockingStyle.Fill);
            dockPanelCpuSensors.Name = "dockPanelCpuSensors";
            dockPanelCpuSensors.Text = "CPU Sensors";
            ucCpuSensors.Name = "ucCpuSensors";
            ucCpuSensors.Dock = DockStyle.Fill;
            ucCpuSensors.Title = "CPU Sensors";
            var container = new ControlContainer();
            dockPanelCpuSensors.Controls.Add(container);
            container.Controls.Add(ucCpuSensors);
            Name = "UcDataCharts";
            Load += UcDataCharts_Load;
        }

        internal void InitializeCpu(CpuBase cpu)
        {
            _cpu = cpu;
            ucCpuSensors.ShowHybridCoreSeries(cpu != null && cpu.IsHybridCoreArchitectureSupported);
        }

        // Adds the processor's current values to the chart; called on each sensor tick while the page shows.
        internal void InvalidateChartsData()
        {
            if (_cpu == null)
            {
                return;
            }
            double temperature = _cpu.GetTemperaturePackageValue() ?? 0;
            ISensor distanceSensor = _cpu.Sensors.FirstOrDefault(s => s.SensorType == SensorType.TemperatureDistanceToTjMax);
            double distanceToTjMax = distanceSensor?.Value ?? 0;
            if (_temperatureUnitType == TemperatureUnitType.Fahrenheit)
            {
                temperature = temperature * 9 / 5 + 32;
                distanceToTjMax = distanceToTjMax * 9 / 5;
            }
            ucCpuSensors.SetData(new ChartGeneralData(DateTime.Now, temperature,
                _cpu.GetLoadValue(SensorAttributeType.Load_Total) ?? 0,
                _cpu.GetClockValue(SensorAttributeType.Clock_Effective),
                distanceToTjMax,
                _cpu.GetPowerPackageValue() ?? 0,
                _cpu.GetClockValue(SensorAttributeType.Clock_PCore),
                _cpu.GetClockValue(SensorAttributeType.Clock_ECoreCpuModule),
                _cpu.GetLoadValue(SensorAttributeType.Load_PCore) ?? 0,
                _cpu.GetLoadValue(SensorAttributeType.Load_ECoreCpuModule) ?? 0));
        }

        internal void ResetApplicationChartData()
        {
            ucCpuSensors.ClearDataSource();
        }

        internal void SetTemperatureUnits(TemperatureUnitType temperatureUnitType)
        {
            _temperatureUnitType = temperatureUnitType;
            ucCpuSensors.SetTemperatureUnitsForSeries(temperatureUnitType);
        }

        // The chart's time range comes from the real-time chart setting.
        internal void InitializeConfigurableSettings()
        {
            int? range = _appSettingManager.RealTimeChartRangeInMinutes;
            if (range.HasValue && range.Value > 0 && range.Value <= 60)
            {
                ucCpuSensors.SelectedTimeRange = range.Value;
            }
        }

        internal void SaveControlLayoutToFile()
        {
            try
            {
                Directory.CreateDirectory(ApplicationPath.PathToApplicationLayoutFolder);
                dockManager.SaveLayoutToXml(ApplicationPath.PathToApplicationChartsLayoutFile);
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to save the charts layout.", ex);
            }
        }

        internal void RestoreDefaultControlLayout()
        {
            try
            {
                _defaultLayoutStream.Seek(0, SeekOrigin.Begin);
                dockManager.RestoreLayoutFromStream(_defaultLayoutStream);
                if (File.Exists(ApplicationPath.PathToApplicationChartsLayoutFile))
                {
                    File.Delete(ApplicationPath.PathToApplicationChartsLayoutFile);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to restore the default charts layout.", ex);
            }
        }

        // Keeps the designed layout for a reset, then applies the saved one.
        private void UcDataCharts_Load(object sender, EventArgs e)
        {
            try
            {
                dockManager.SaveLayoutToStream(_defaultLayoutStream);
                if (File.Exists(ApplicationPath.PathToApplicationChartsLayoutFile))
                {
                    dockManager.RestoreLayoutFromXml(ApplicationPath.PathToApplicationChartsLayoutFile);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to restore the charts layout.", ex);
            }
        }
    }
}
