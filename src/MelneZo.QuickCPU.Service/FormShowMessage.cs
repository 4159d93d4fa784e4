using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// A message with OK and, if asked for, Cancel.
    /// </summary>
    internal class FormShowMessage : XtraForm
    {
        public FormShowMessage(string message, string caption, bool showCancelButton)
        {
            Text = string.IsNullOrEmpty(caption) ? "QuickCPU" : caption;
            ClientSize = new Size(420, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Label messageLabel = new Label { Text = message, Dock = DockStyle.Fill, Padding = new Padding(12), TextAlign = ContentAlignment.MiddleLeft };
            FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            if (showCancelButton)
            {
                Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                buttonPanel.Controls.Add(cancelButton);
                CancelButton = cancelButton;
            }
            buttonPanel.Controls.Add(okButton);
            Controls.Add(messageLabel);
            Controls.Add(buttonPanel);
            AcceptButton = okButton;
        }
    }
}
