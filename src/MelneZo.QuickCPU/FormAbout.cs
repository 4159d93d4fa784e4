using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using MelneZo.QuickCPU.Service;
using Melnezo.Quickcpu.Infrastructure.Service;
using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU
{
    /// <summary>
    /// About QuickCPU: product, version, licence state and copyright.
    /// </summary>
    internal class FormAbout : XtraForm
    {
        public FormAbout()
        {
            Text = "About QuickCPU";
            ClientSize = new Size(400, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            string about = "QuickCPU " + new VersionManager().GetApplicationVersionString()
                + "\n\nProcessor, power plan and memory monitoring and tuning."
                + "\n\nLicense: " + (LicenseGuard.IsLicenseValid() ? "licensed" : "not licensed")
                + "\n\n" + Strings.Get(107396762);
            Label aboutLabel = new Label { Name = "lblAbout", Text = about, Dock = DockStyle.Fill, Padding = new Padding(12) };
            Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(aboutLabel);
            Controls.Add(okButton);
            AcceptButton = okButton;
        }
    }
}
