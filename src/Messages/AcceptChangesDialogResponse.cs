/*
 * Bundles a Windows Forms DialogResult with four independent per-domain monitor flags in one
 * mutable object; the parameterless constructor leaves every flag false and the result None.
 */
using System.Windows.Forms;

namespace MelneZo.QuickCPU.Messages
{
    internal class AcceptChangesDialogResponse
    {
        internal DialogResult DlgResult { get; set; }
        internal bool MonitorGeneralSettings { get; set; }
        internal bool MonitorTplrSettings { get; set; }
        internal bool MonitorHwpSettings { get; set; }
        internal bool MonitorFivrSettings { get; set; }

        internal AcceptChangesDialogResponse() { }
    }
}
