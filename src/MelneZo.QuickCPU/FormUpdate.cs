using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using MelneZo.QuickCPU.Service;

namespace MelneZo.QuickCPU
{
    /// <summary>
    /// Asks the update server whether a newer version exists and shows the answer.
    /// </summary>
    internal class FormUpdate : XtraForm
    {
        private readonly Guid _applicationId;
        private readonly Label _answerLabel;
        private readonly LinkLabel _downloadLink;

        public FormUpdate(Guid applicationId)
        {
            _applicationId = applicationId;
            Text = "Check for Update";
            ClientSize = new Size(420, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            _answerLabel = new Label { Name = "lblAnswer", Text = "Checking for an update...", Dock = DockStyle.Fill, Padding = new Padding(12) };
            _downloadLink = new LinkLabel { Name = "lnkDownload", Text = "Download the new version", Dock = DockStyle.Bottom, Visible = false, Padding = new Padding(12, 0, 0, 0) };
            _downloadLink.LinkClicked += (s, e) => Process.Start(new AppSettingsManager().UpdateServerAddress);
            Button closeButton = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(_answerLabel);
            Controls.Add(_downloadLink);
            Controls.Add(closeButton);
            CancelButton = closeButton;
            Shown += FormUpdate_Shown;
        }

        private async void FormUpdate_Shown(object sender, EventArgs e)
        {
            var response = await Task.Run(() => new ApplicationUpdateService(_applicationId).CheckForUpdate());
            if (IsDisposed)
            {
                return;
            }
            if (!response.IsSuccess)
            {
                _answerLabel.Text = "The update check failed: " + response.Message;
            }
            else if (response.UpdateAvailable)
            {
                _answerLabel.Text = string.Format("QuickCPU {0} is available.", response.LatestVersion);
                _downloadLink.Visible = true;
            }
            else
            {
                _answerLabel.Text = "QuickCPU is up to date.";
            }
        }
    }
}
