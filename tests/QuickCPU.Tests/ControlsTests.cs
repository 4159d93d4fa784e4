using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using MelneZo.QuickCPU;
using MelneZo.QuickCPU.Controls.Memory;
using MelneZo.QuickCPU.Controls.Power;
using MelneZo.QuickCPU.Controls.Sensor;
using MelneZo.QuickCPU.Infrastructure;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Chart;
using MelneZo.QuickCPU.Service;
using Melnezo.Quickcpu.Infrastructure.Logging;
using Processor.Management.Cpu;
using Processor.Management.Memory.Model;
using Processor.Management.Memory.Service;
using Processor.Management.Model;
using Processor.Management.Model.Sensors;
using Processor.Management.Power.Model;
using Processor.Management.Power.Service;
using Xunit;

namespace QuickCPU.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void SensorTreeHoldsHardwareSensorTypeAndSensorNodesAndRefreshesThem()
        {
            var cpu = new CpuBase();
            WithControl(new UcSensorTreeAll(cpu), tree =>
            {
                var rows = (BindingList<TreeListNodeSensor>)Field<TreeList>(tree, "treeListSensors").DataSource;
                TreeListNodeSensor root = rows.Single(r => r.ParentId == -1);
                TreeListNodeSensor cpuNode = rows.Single(r => r.ParentId == root.ID && r.HardwareType == HardwareType.Cpu);
                Assert.Contains(rows, r => r.ParentId == root.ID && r.HardwareType == HardwareType.Memory);
                TreeListNodeSensor loadGroup = rows.Single(r => r.ParentId == cpuNode.ID && r.SensorType == SensorType.Load);
                List<ISensor> loadSensors = cpu.Sensors.Where(s => s.SensorType == SensorType.Load && s.TypeOfSensorData() == SensorDataType.ValueType).ToList();
                Assert.Equal(loadSensors.Count, rows.Count(r => r.SensorType == SensorType.Load && r.HardwareType == HardwareType.Cpu && r.ID != loadGroup.ID));
                Assert.Equal(1, Field<TreeList>(tree, "treeListSensors").Nodes.Count);

                Thread.Sleep(300);
                cpu.Invalidate();
                tree.InvalidateSensors();
                var format = Field<SensorValueFormattingType>(tree, "_sensorFormattingType");
                foreach (ISensor sensor in loadSensors)
                {
                    TreeListNodeSensor node = rows.Single(r => Equals(r.Identifier, sensor.Identifier));
                    Assert.Equal(sensor.ValueFormatted(format), node.ValueFormatted);
                    Assert.Equal(sensor.AverageFormatted(format), node.AverageFormatted);
                }
            });
        }

        [Fact]
        public void SensorTreeCsvExportHoldsItsRows()
        {
            WithControl(new UcSensorTreeAll(new CpuBase()), tree =>
            {
                string file = Path.Combine(Path.GetTempPath(), "quickcpu-sensors-" + Guid.NewGuid() + ".csv");
                var rows = (BindingList<TreeListNodeSensor>)Field<TreeList>(tree, "treeListSensors").DataSource;

                // The toolbar export is licence-gated; without a licence it writes nothing.
                tree.ExportTo(DocumentType.csv, file);
                Assert.Equal(LicenseGuard.IsLicenseValid(), File.Exists(file));

                Field<TreeList>(tree, "treeListSensors").ExportToCsv(file);
                string text = File.ReadAllText(file);
                File.Delete(file);
                Assert.True(text.Split('\n').Count(l => l.Trim().Length > 0) > rows.Count);
                foreach (TreeListNodeSensor row in rows.Where(r => r.ValueFormatted != null).Take(10))
                {
                    Assert.Contains(row.Name, text);
                    Assert.Contains(row.ValueFormatted, text);
                }
            });
        }

        [Fact]
        public void MemoryPageShowsTheFiguresAndPercentagesOfTheMemoryService()
        {
            WithControl(new UcSystemMemoryMain(), page =>
            {
                page.QuerySystemMemory();
                SystemMemory memory = new SystemMemoryService().GetSystemMemory().Memory;
                Assert.Equal(MemSize(memory.TotalMemory), Field<LabelControl>(page, "lblPhysTotal").Text);
                Assert.Equal(MemSize(memory.CommitedLimit), Field<LabelControl>(page, "lblCommitedLimit").Text);
                Assert.Contains(MemSize(new SystemMemoryService().GetPhysicallyInstalledSystemMemory()), Field<LabelControl>(page, "lblInstalledMemoryHeader").Text);

                double available = double.Parse(page.TileAvailableMemoryPercentage.TrimEnd('%'));
                double inUse = double.Parse(page.TileInUseMemoryPercentage.TrimEnd('%'));
                Assert.InRange(available, 100.0 * memory.AvailableMemory / memory.TotalMemory - 5, 100.0 * memory.AvailableMemory / memory.TotalMemory + 5);
                Assert.InRange(available + inUse, 99, 101);
                Assert.Equal(1, ((SensorValueCollection)Field<ChartControl>(page, "chartSensorValue").DataSource).Count);
                Assert.Equal(2, ((System.Collections.ICollection)Field<ChartControl>(page, "chartMemoryCategoryDistribution").DataSource).Count);
            });
        }

        [Fact]
        public void CleanMemoryRunsTheCleanersItsCheckBoxesChoose()
        {
            var settings = new AppSettingsManager();
            bool verbose = settings.VerboseLoggingEnabled;
            settings.VerboseLoggingEnabled = true;
            try
            {
                WithControl(new UcSystemMemoryMain(), page =>
                {
                    long start = File.Exists(Logger.LogFilePath) ? new FileInfo(Logger.LogFilePath).Length : 0;
                    Field<CheckEdit>(page, "checkWorkingSet").Checked = false;
                    Field<CheckEdit>(page, "checkSystemCache").Checked = false;
                    Field<CheckEdit>(page, "checkStandbyList").Checked = true;
                    var button = Field<SimpleButton>(page, "btnCleanMemory");
                    button.PerformClick();
                    DateTime until = DateTime.Now.AddSeconds(20);
                    do
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                    while (!button.Enabled && DateTime.Now < until);
                    Assert.True(button.Enabled);

                    string log = ReadFrom(Logger.LogFilePath, start);
                    Assert.DoesNotContain("kernel slab cache", log);
                    // A cleaner that fails is logged; where the page cache can be dropped, its report is silent.
                    if (!new SystemMemoryService().ClearSystemStandbyPages().Success)
                    {
                        Assert.Contains("page cache", log);
                    }
                });
            }
            finally
            {
                settings.VerboseLoggingEnabled = verbose;
            }
        }

        [Fact]
        public void CoreParkingPercentagesComeFromParkedAndEnabledCounts()
        {
            var cpu = new CpuBase();
            var sensors = new List<ISensor>();
            for (int i = 0; i < 8; i++)
            {
                var sensor = new Sensor(cpu, SensorType.CoreParking, SensorAttributeType.Core, i, "Core #" + i);
                sensor.Update(i < 3 ? 1 : 0);
                sensors.Add(sensor);
            }

            WithControl(new UcCoreParkingData(), view =>
            {
                view.CoreParkingDistributionDataSource = sensors;
                var points = (System.Collections.IList)Field<ChartControl>(view, "chartCpuCoreParking").DataSource;
                var point = (ChartCoreParkingData)points[points.Count - 1];
                Assert.Equal(37.5, point.PercentageOfParkedCores);
                Assert.Equal(62.5, point.PercentageOfEnabledCores);
                Assert.Equal(3, point.NumberOfParkedCores);
                Assert.Equal(5, point.NumberOfEnabledCores);
                Assert.Contains("62.5", Field<ChartControl>(view, "chartCpuCoreParking").Titles[0].Text.Replace(',', '.'));

                var rows = (BindingList<CoreParkingData>)Field<object>(view, "_sensorDataSource");
                Assert.Equal(8, rows.Count);
                Assert.Equal(100f, rows[0].PercentOfTimeParked);
                Assert.Equal(0f, rows[7].PercentOfTimeParked);
            });
        }

        [Fact]
        public void PowerSchemePageListsTheActivePlanSettingsAndSavesAnEditedValue()
        {
            var manager = new ProcessorPowerManager();
            WithControl(new PowerSchemeSettings(), page =>
            {
                Guid active = manager.GetActivePowerSchemeId();
                var listed = (List<PowerSetting>)Field<GridControl>(page, "gridPowerSettings").DataSource;
                Assert.Equal(active, ((PowerScheme)Field<ComboBoxEdit>(page, "comboPowerScheme").SelectedItem).SchemeGuid);
                Assert.Equal(manager.GetListOfSettingsForPowerScheme(active).ListOfSettings.Select(s => s.PowerSettingId), listed.Select(s => s.PowerSettingId));

                PowerSetting setting = listed.First(s => s.MaxValue > s.MinValue + 1);
                uint newAc = setting.CurrentValueAc == setting.MinValue ? setting.MinValue + 1 : setting.MinValue;
                WithDialog<FormEditPowerSetting>(form =>
                {
                    Field<NumericUpDown>(form, "spinValueAc").Value = newAc;
                    Field<SimpleButton>(form, "btnSave").PerformClick();
                }, () => Invoke(page, "ProcessEditPowerSetting", setting));
                Invoke(page, "UpdateGridViewSettingRow", setting);

                Assert.Equal(newAc, setting.CurrentValueAc);
                Assert.Equal(newAc, manager.GetSettingDataForPowerSchemeSubGroup(active, setting.SubGroupId, setting.PowerSettingId).SettingData.CurrentValueAc);
            });
        }

        [Fact]
        public void DockLayoutSavedAndRestoredKeepsAHiddenPanelHidden()
        {
            WithControl(new UcSystemMemoryMain(), page =>
            {
                var panel = Field<DockPanel>(page, "dockPanelStandbyDistribution");
                panel.Visibility = DockVisibility.Hidden;
                page.SavePanelLayoutToXml();
                try
                {
                    panel.Visibility = DockVisibility.Visible;
                    page.RestorePanelLayoutFromXml();
                    Assert.Equal(DockVisibility.Hidden, panel.Visibility);
                    Assert.True(Field<BarCheckItem>(page, "barCheckStandbyMemoryHidden").Checked);
                    Assert.Equal(DockVisibility.Visible, Field<DockPanel>(page, "dockPanelMemoryDistribution").Visibility);
                }
                finally
                {
                    File.Delete(ApplicationPath.PathToApplicationMemoryLayoutFile);
                }
            });
        }

        private static string MemSize(ulong bytes)
        {
            return (string)typeof(UcSystemMemoryMain).GetMethod("MemSizeSuffix", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { bytes, 2 });
        }

        private static string ReadFrom(string path, long offset)
        {
            if (!File.Exists(path))
            {
                return string.Empty;
            }
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Seek(Math.Min(offset, stream.Length), SeekOrigin.Begin);
                return new StreamReader(stream).ReadToEnd();
            }
        }

        private static void WithControl<T>(T control, Action<T> test) where T : Control
        {
            using (var form = new Form { Width = 1400, Height = 900 })
            {
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                form.Show();
                Application.DoEvents();
                test(control);
                form.Close();
            }
        }

        // Runs an action that opens a modal dialog of type TForm, and lets the user part act on that dialog.
        private static void WithDialog<TForm>(Action<TForm> user, Action action) where TForm : Form
        {
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    TForm dialog = Application.OpenForms.OfType<TForm>().FirstOrDefault();
                    if (dialog != null)
                    {
                        timer.Stop();
                        user(dialog);
                    }
                };
                timer.Start();
                action();
            }
        }

        private static object Invoke(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
