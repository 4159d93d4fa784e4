using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// The licence activation and maintenance dialogs of the main window.
    /// </summary>
    public partial class ApplicationControlService
    {
        public static DialogResult ShowLicenseActivationDialog(IWin32Window owner)
        {
            return ShowLicenseActivationDialog(true, owner);
        }

        // The key entered goes to the licence service: Yes when it activated, No when refused, Cancel when closed.
        public static DialogResult ShowLicenseActivationDialog(bool showLicensedFeatures, IWin32Window owner)
        {
            using (var form = new XtraForm { Text = "Activate License", ClientSize = new Size(420, 130), FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent })
            {
                string text = "Enter your license key.";
                if (showLicensedFeatures)
                {
                    text += " A license unlocks the charts page, the skins and palettes and the power plan tools.";
                }
                var keyBox = new TextBox { Name = "txtLicenseKey", Dock = DockStyle.Top };
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var activate = new Button { Name = "btnActivate", Text = "Activate", DialogResult = DialogResult.OK };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(activate);
                form.Controls.Add(keyBox);
                form.Controls.Add(new Label { Text = text, Dock = DockStyle.Top, Height = 44, Padding = new Padding(6) });
                form.Controls.Add(buttons);
                form.AcceptButton = activate;
                form.CancelButton = cancel;
                if (form.ShowDialog(owner) != DialogResult.OK)
                {
                    return DialogResult.Cancel;
                }
                return AppLicenseService.Instance.ActivateLicenseFromKey(keyBox.Text.Trim()).Success ? DialogResult.Yes : DialogResult.No;
            }
        }

        // Shows the state of the last licence check and the licence key, if there is one.
        public static void ShowLicenseMaintenanceDialog(IWin32Window owner)
        {
            var result = AppLicenseService.Instance.CachedResult;
            string message = "License check: " + (result.Success ? result.CheckState.ToString() : "not passed");
            if (result.License != null)
            {
                message += "\nLicense key: " + result.License.Key();
            }
            ShowInformationMessage(message, owner);
        }
    }
}
