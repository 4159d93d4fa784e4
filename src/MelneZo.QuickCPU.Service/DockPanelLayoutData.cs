using System.Text;

namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// The memory page's predefined dock layouts, in the dock manager's layout format, as comma-separated bytes.
    /// </summary>
    internal static class DockPanelLayoutData
    {
        // One row at the bottom: memory view and both distributions side by side.
        public static readonly string MemoryCtrlSimpleLayout = ToByteList(
            "<DockLayout Version=\"\">" +
            Panel("panelContainer1", "", 0, "Bottom", "Visible", 784, 230) +
            Panel("dockPanelMemoryView", "panelContainer1", 2, "Fill", "Visible", 261, 230) +
            Panel("dockPanelMemoryDistribution", "panelContainer1", 1, "Fill", "Visible", 261, 230) +
            Panel("dockPanelStandbyDistribution", "panelContainer1", 0, "Fill", "Visible", 262, 230) +
            "</DockLayout>");

        // Two rows at the bottom: the memory view above both distributions.
        public static readonly string MemoryCtrlMultiRowLayout = ToByteList(
            "<DockLayout Version=\"\">" +
            Panel("panelContainer1", "", 0, "Bottom", "Visible", 784, 230) +
            Panel("dockPanelMemoryView", "", 1, "Bottom", "Visible", 784, 200) +
            Panel("dockPanelMemoryDistribution", "panelContainer1", 1, "Fill", "Visible", 392, 230) +
            Panel("dockPanelStandbyDistribution", "panelContainer1", 0, "Fill", "Visible", 392, 230) +
            "</DockLayout>");

        // Every panel collapsed to its caption at the side it docks to.
        public static readonly string MemoryCtrlHiddenPanelLayout = ToByteList(
            "<DockLayout Version=\"\">" +
            Panel("panelContainer1", "", 3, "Bottom", "Hidden", 784, 230) +
            Panel("dockPanelMemoryView", "", 0, "Right", "AutoHide", 316, 400) +
            Panel("dockPanelMemoryDistribution", "", 1, "Bottom", "AutoHide", 784, 230) +
            Panel("dockPanelStandbyDistribution", "", 2, "Bottom", "AutoHide", 784, 230) +
            "</DockLayout>");

        private static string Panel(string name, string parent, int index, string dock, string visibility, int width, int height)
        {
            return string.Format("<Panel Name=\"{0}\" Parent=\"{1}\" Index=\"{2}\" Dock=\"{3}\" Visibility=\"{4}\" Width=\"{5}\" Height=\"{6}\" FloatX=\"0\" FloatY=\"0\" />",
                name, parent, index, dock, visibility, width, height);
        }

        private static string ToByteList(string layout)
        {
            return string.Join(",", Encoding.UTF8.GetBytes(layout));
        }
    }
}
