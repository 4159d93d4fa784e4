using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Melnezo.Quickcpu.Infrastructure.Logging;

namespace MelneZo.QuickCPU
{
    /// <summary>
    /// Shows the application's log file.
    /// </summary>
    internal class FormApplicationLogs : XtraForm
    {
        public FormApplicationLogs()
        {
            Text = "Application Log - " + Logger.LogFilePath;
            ClientSize = new Size(800, 500);
            ShowInTaskbar = false;
            TextBox logText = new TextBox
            {
                Name = "txtLog",
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = false,
                Dock = DockStyle.Fill,
                Font = new Font(FontFamily.GenericMonospace, 9f),
                Text = ReadLog()
            };
            Button closeButton = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(logText);
            Controls.Add(closeButton);
            CancelButton = closeButton;
            Shown += (s, e) =>
            {
                logText.Select(logText.TextLength, 0);
                logText.ScrollToCaret();
            };
        }

        // The logger keeps the file open for appending, so it is read with shared access.
        private static string ReadLog()
        {
            if (!File.Exists(Logger.LogFilePath))
            {
                return "The log is empty.";
            }
            using (var stream = new FileStream(Logger.LogFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd().Replace("\r\n", "\n").Replace("\n", "\r\n");
            }
        }
    }
}
