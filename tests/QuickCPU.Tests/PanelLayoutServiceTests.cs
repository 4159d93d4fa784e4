using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Service;
using Xunit;

namespace QuickCPU.Tests
{
    public class PanelLayoutServiceTests
    {
        [Fact]
        public void GetDockPanelLayoutGivesEachMemoryLayoutAndRefusesOtherPages()
        {
            var service = new ApplicationPanelLayoutService();
            using (var form = new Form())
            {
                var manager = new DockManager { Form = form };
                DockPanel memoryView = manager.AddPanel(DockingStyle.Right);
                memoryView.Name = "dockPanelMemoryView";
                DockPanel container = manager.AddPanel(DockingStyle.Bottom);
                container.Name = "panelContainer1";
                DockPanel distribution = new DockPanel { Name = "dockPanelMemoryDistribution" };
                DockPanel standby = new DockPanel { Name = "dockPanelStandbyDistribution" };
                container.Controls.Add(distribution);
                container.Controls.Add(standby);

                manager.RestoreLayoutFromStream(service.GetDockPanelLayout(DockPanelLayoutConfigurationType.Hidden, ApplicationPageType.Memory).LayoutData);
                Assert.Equal(DockVisibility.AutoHide, memoryView.Visibility);
                Assert.Equal(DockVisibility.AutoHide, standby.Visibility);
                Assert.Null(standby.ParentPanel);

                manager.RestoreLayoutFromStream(service.GetDockPanelLayout(DockPanelLayoutConfigurationType.MultiRow, ApplicationPageType.Memory).LayoutData);
                Assert.Equal(DockingStyle.Bottom, memoryView.Dock);
                Assert.Equal(container, standby.ParentPanel);
                Assert.Equal(DockVisibility.Visible, standby.Visibility);

                manager.RestoreLayoutFromStream(service.GetDockPanelLayout(DockPanelLayoutConfigurationType.Simple, ApplicationPageType.Memory).LayoutData);
                Assert.Equal(container, memoryView.ParentPanel);
                Assert.Equal(3, container.Count);
            }

            var refused = service.GetDockPanelLayout(DockPanelLayoutConfigurationType.Simple, ApplicationPageType.Monitor);
            Assert.False(refused.Success);
            Assert.Null(refused.LayoutData);
        }
    }
}
