using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Melnezo.Quickcpu.Infrastructure.Model;
using Melnezo.Quickcpu.Infrastructure.Service;

namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// Shows an error to the user: what failed, the error and its stack trace.
    /// </summary>
    internal class FormErrorReport : XtraForm
    {
        public FormErrorReport(Guid applicationId, Exception exception)
            : this(applicationId, exception?.Message, exception?.ToString(), null, ExceptionType.None)
        {
        }

        public FormErrorReport(Guid applicationId, Exception exception, string customError)
            : this(applicationId, exception?.Message, exception?.ToString(), customError, ExceptionType.None)
        {
        }

        public FormErrorReport(Guid applicationId, string error)
            : this(applicationId, error, null, null, ExceptionType.None)
        {
        }

        public FormErrorReport(Guid applicationId, Exception exception, ExceptionType exceptionType, string customError)
            : this(applicationId, exception?.Message, exception?.ToString(), customError, exceptionType)
        {
        }

        public FormErrorReport(Guid applicationId, string errorMessage, string stackTrace, string customError)
            : this(applicationId, errorMessage, stackTrace, customError, ExceptionType.None)
        {
        }

        public FormErrorReport(Guid applicationId, string errorMessage, string stackTrace, string customError, ExceptionType exceptionType)
        {
            StringBuilder report = new StringBuilder();
            if (!string.IsNullOrEmpty(customError))
            {
                report.AppendLine(customError).AppendLine();
            }
            if (exceptionType != ExceptionType.None)
            {
                report.AppendLine("The processor driver could not be loaded (" + exceptionType + "). Start QuickCPU as administrator.").AppendLine();
            }
            report.AppendLine(errorMessage);
            if (!string.IsNullOrEmpty(stackTrace))
            {
                report.AppendLine().AppendLine(stackTrace);
            }
            report.AppendLine().Append("QuickCPU " + new VersionManager().GetApplicationVersionString() + ", application " + applicationId);

            Text = "QuickCPU - Error";
            ClientSize = new Size(560, 340);
            MinimizeBox = false;
            ShowInTaskbar = false;
            TextBox reportBox = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Text = report.ToString() };
            Button closeButton = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Right, Width = 90 };
            Panel buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 34, Padding = new Padding(6) };
            buttonPanel.Controls.Add(closeButton);
            Controls.Add(reportBox);
            Controls.Add(buttonPanel);
            AcceptButton = closeButton;
            CancelButton = closeButton;
        }
    }
}
