using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using MelneZo.QuickCPU.Controls;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Event;
using MelneZo.QuickCPU.Model.Power;
using MelneZo.QuickCPU.Service;
using Processor.Management.Cpu.Service;
using Processor.Management.Model.Sensors;
using Processor.Management.Power.Model;
using Processor.Management.Power.Service;
using Processor.Management.Power.Service.Message;
using Xunit;

namespace QuickCPU.Tests
{
    public class ProcessorPageTests
    {
        [Fact]
        public void RefreshFillsTheTilesFromTheSimulatedProcessor()
        {
            WithPage(page =>
            {
                Tick(page);

                var cpu = new ProcessorInformationProvider().GetProcessorSensorInformation().Processor;
                ISensor package = cpu.Sensors.Where(s => s.SensorType == SensorType.Temperature).OrderBy(s => s.Index).First();
                Assert.Equal(package.ValueFormatted(SensorValueFormattingType.Celsius), page.TileTemperaturePackageValue);
                Assert.Contains("%", page.TileUtilizationPackageValue);
                Assert.Contains("MHz", page.TileClockPackageValue);
                Assert.Contains("W", page.TilePowerPackageValue);
                Assert.Contains("V", page.TileVidValue);
                Assert.Contains(cpu.Name, Field<LabelControl>(page, "lblProcessorName").Text);
            });
        }

        [Fact]
        public void ApplySavesTheFourIndexesToTheSelectedPlanAndActivateSwitchesThePlan()
        {
            WithPage(page =>
            {
                var manager = new ProcessorPowerManager();
                Guid active = manager.GetActivePowerSchemeId();
                var combo = Field<ComboBoxEdit>(page, "comboActivePowerPlan");
                PowerScheme other = combo.Properties.Items.Cast<PowerScheme>().First(s => s.SchemeGuid != manager.GetActivePowerSchemeId());
                combo.SelectedItem = other;
                Assert.True(Field<HyperlinkLabelControl>(page, "linkActivatePowerPlan").Enabled);
                Click(Field<HyperlinkLabelControl>(page, "linkActivatePowerPlan"));
                Assert.Equal(other.SchemeGuid, manager.GetActivePowerSchemeId());

                PowerStateType state = Field<ToggleSwitch>(page, "togglePowerState").IsOn ? PowerStateType.AC : PowerStateType.DC;
                var saved = new SavePowerSettingsRequest
                {
                    CpuCoreParkingIndex = manager.GetCpuCoreParkingIndex(state),
                    CpuFrequencyScalingIndex = manager.GetCpuFrequencyScalingIndex(state),
                    CpuTurboBoostIndex = manager.GetCpuTurboBoostIndex(state),
                    CpuEnergyPerfPref = manager.GetProcessorEnergyPerformancePreference(state),
                    PowerState = state
                };
                Field<TrackBarControl>(page, "trackCpuCoreParking").Value = 40;
                Field<TrackBarControl>(page, "trackFrequencyScaling").Value = 70;
                Field<TrackBarControl>(page, "trackCpuTurboBoost").Value = 2;
                Field<TrackBarControl>(page, "trackPerformancePreference").Value = 80;
                CloseDialogsWhile(() => Field<SimpleButton>(page, "btnApply").PerformClick());

                Assert.Equal(other.SchemeGuid, manager.GetActivePowerSchemeId());
                Assert.Equal(40, manager.GetCpuCoreParkingIndex(state));
                Assert.Equal(70, manager.GetCpuFrequencyScalingIndex(state));
                Assert.Equal(2, manager.GetCpuTurboBoostIndex(state));
                Assert.Equal(100 - 80, manager.GetProcessorEnergyPerformancePreference(state));

                manager.SavePowerSettings(saved);
                manager.SetActivePowerScheme(active);
            });
        }

        [Fact]
        public void ThePresetButtonsRaiseTheirPerformanceType()
        {
            WithPage(page =>
            {
                var raised = new List<PerformanceSettingType>();
                page.OnSetPerformanceProfileType += (s, e) => raised.Add(((PerformanceTypeEventArgs)e).PerformanceType);

                Field<BarButtonItem>(page, "barBtnPerformanceMinimum").PerformClick();
                Field<BarButtonItem>(page, "barBtnBalancedPerformance").PerformClick();
                Field<BarButtonItem>(page, "barBtnMaximumPerformance").PerformClick();

                Assert.Equal(new[] { PerformanceSettingType.Minimum, PerformanceSettingType.Auto, PerformanceSettingType.Maximum }, raised.ToArray());
            });
        }

        [Fact]
        public void ADockLayoutIsSavedAndRestored()
        {
            WithPage(page =>
            {
                var charts = Field<DockPanel>(page, "dockPanelCpuCharts");
                Assert.Equal(DockVisibility.Visible, charts.Visibility);
                Field<BarCheckItem>(page, "barCheckItemCpuChartsHidden").PerformClick();
                Assert.Equal(DockVisibility.Hidden, charts.Visibility);
                page.SaveControlLayoutToFile();

                page.RestoreDefaultControlLayout();
                Assert.Equal(DockVisibility.Visible, charts.Visibility);

                page.RestorePanelLayoutFromXml();
                Assert.Equal(DockVisibility.Hidden, charts.Visibility);
                Assert.True(Field<BarCheckItem>(page, "barCheckItemCpuChartsHidden").Checked);

                page.RestoreDefaultControlLayout();
                page.SaveControlLayoutToFile();
            });
        }

        [Fact]
        public void SwitchingTemperatureUnitsChangesTheTemperatureTile()
        {
            WithPage(page =>
            {
                page.SetTemperatureUnits(TemperatureUnitType.Fahrenheit);
                Tick(page);
                Assert.Contains("°F", page.TileTemperaturePackageValue);

                page.SetTemperatureUnits(TemperatureUnitType.Celsius);
                Tick(page);
                Assert.Contains("°C", page.TileTemperaturePackageValue);
            });
        }

        [Fact]
        public void TheTemperatureRangeIsKeptBelowTjMaxAndFallsBackWhenItReachesIt()
        {
            var settings = new AppSettingsManager();
            int? low = settings.ProcessorTemperatureRangeLow, high = settings.ProcessorTemperatureRangeHigh;
            try
            {
                WithPage(page =>
                {
                    settings.ProcessorTemperatureRangeLow = 61;
                    settings.ProcessorTemperatureRangeHigh = 90;
                    page.SetCpuThermalStateRange();
                    Assert.Equal(90, settings.ProcessorTemperatureRangeHigh);

                    // The simulated processor's TjMax is 100 °C.
                    settings.ProcessorTemperatureRangeHigh = 105;
                    page.SetCpuThermalStateRange();
                    Assert.Equal(90, settings.ProcessorTemperatureRangeHigh);
                });
            }
            finally
            {
                settings.ProcessorTemperatureRangeLow = low;
                settings.ProcessorTemperatureRangeHigh = high;
            }
        }

        // What the main window's sensor timer does each tick.
        private static void Tick(UcProcessorMain page)
        {
            new ProcessorInformationProvider().GetProcessorSensorInformation().Processor.Invalidate();
            page.ProcessChartData();
            page.InvalidateRealTimeData();
            Application.DoEvents();
        }

        private static void WithPage(Action<UcProcessorMain> test)
        {
            using (var form = new Form { Width = 1400, Height = 900 })
            {
                var page = new UcProcessorMain { Dock = DockStyle.Fill };
                form.Controls.Add(page);
                form.Show();
                Application.DoEvents();
                test(page);
                form.Close();
            }
        }

        // Closes the message boxes an action opens, as a user clicking OK would.
        private static void CloseDialogsWhile(Action action)
        {
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        open.Close();
                    }
                };
                timer.Start();
                action();
            }
        }

        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
