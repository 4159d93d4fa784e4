using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using MelneZo.QuickCPU.Controls.Sensor;
using MelneZo.QuickCPU.Model;
using Processor.Management.Cpu;
using Processor.Management.Model;
using Processor.Management.Model.Sensors;
using Xunit;

namespace QuickCPU.Tests
{
    public class SensorTreeListTests
    {
        [Fact]
        public void LoadBuildsHardwareSensorTypeAndSensorNodesFromTheProcessor()
        {
            var cpu = new CpuBase();
            var control = new UcSensorTreeList { Dock = DockStyle.Fill };
            control.InitializeCpu(cpu);
            using (var form = new Form { Width = 900, Height = 600 })
            {
                form.Controls.Add(control);
                form.Show();
                Application.DoEvents();

                var tree = (TreeList)typeof(UcSensorTreeList).GetField("treeListSensors", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
                var rows = (BindingList<TreeListNodeSensor>)tree.DataSource;
                TreeListNode root = Assert.Single(tree.Nodes.Cast<TreeListNode>());
                TreeListNode cpuNode = Assert.Single(root.Nodes.Cast<TreeListNode>());
                var cpuRow = (TreeListNodeSensor)tree.GetDataRecordByNode(cpuNode);
                Assert.Equal(HardwareType.CPU, cpuRow.HardwareType);
                Assert.Contains(cpu.Name, cpuRow.Name);

                var sensors = cpu.Sensors.Where(s => s.TypeOfSensorData() == SensorDataType.ValueType).ToList();
                var typeRows = cpuNode.Nodes.Cast<TreeListNode>().Select(n => (TreeListNodeSensor)tree.GetDataRecordByNode(n)).ToList();
                Assert.Equal(sensors.Select(s => s.SensorType).Distinct().OrderBy(t => t), typeRows.Select(r => r.SensorType).OrderBy(t => t));
                foreach (ISensor sensor in sensors)
                {
                    TreeListNodeSensor row = rows.Single(r => Equals(r.Identifier, sensor.Identifier));
                    Assert.Equal(sensor.Name, row.Name);
                    Assert.Contains(typeRows, t => t.SensorType == sensor.SensorType && (row.ParentId == t.ID || rows.Any(p => p.ID == row.ParentId && p.ParentId == t.ID)));
                }

                form.Close();
            }
        }
    }
}
