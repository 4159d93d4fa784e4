using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Melnezo.Quickcpu.Infrastructure.Logging;
using Melnezo.Quickcpu.Infrastructure.Model;

namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// Service that is responsible for handling exceptions and error messages and show to the end user
    /// </summary>
    class ApplicationExceptionService
    {
       private static Melnezo.Quickcpu.Infrastructure.Logging.ILogger _logger = new Melnezo.Quickcpu.Infrastructure.Logging.Logger();

        internal ApplicationExceptionService()
        {
            InitializeServices();
        }

        private  void InitializeServices()
        {
            _logger = new Melnezo.Quickcpu.Infrastructure.Logging.Logger();
        }

        /// <summary>
        /// Show custom error/exception message to the user
        /// </summary>
        /// <param name="exception"></param>
        /// <param name="customError"></param>
        /// <param name="window"></param>
        internal static void ShowException(Exception exception, string customError, IWin32Window window)
        {
            try
            {
                using (var errorReport = new FormErrorReport(ApplicationGlobals.ApplicationID, exception, customError) { StartPosition = FormStartPosition.CenterParent })
                {
                    errorReport.ShowDialog(window);
                }
            }
            catch(Exception ex)
            {
                _logger.Error(DiagnosticMessage.ERROR_REPORT_FORM_MESSAGE, ex);
            }
        }
        /// <summary>
        /// Show exception message to the user
        /// </summary>
        /// <param name="exception"></param>
        /// <param name="window"></param>
        internal static void ShowException(Exception exception, System.Windows.Forms.IWin32Window window)
        {
            try
            {
                using (var errorReport = new FormErrorReport(ApplicationGlobals.ApplicationID, exception){ StartPosition = FormStartPosition.CenterParent })
                {
                    errorReport.ShowDialog(window);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(DiagnosticMessage.ERROR_REPORT_FORM_MESSAGE, ex);
            }
        }

        /// <summary>
        /// Show custom error to the user
        /// </summary>
        /// <param name="error"></param>
        /// <param name="window"></param>
        internal static void ShowException(string error, IWin32Window window)
        {
            try
            {
                using (var errorReport = new FormErrorReport(ApplicationGlobals.ApplicationID, error) { StartPosition = FormStartPosition.CenterParent })
                {
                    errorReport.ShowDialog(window);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(DiagnosticMessage.ERROR_REPORT_FORM_MESSAGE, ex);
            }
        }

        /// <summary>
        /// Show custom exception to the user
        /// </summary>
        /// <param name="exception"></param>
        /// <param name="exType"></param>
        /// <param name="customError"></param>
        /// <param name="window"></param>
        internal static void ShowException(Exception exception, ExceptionType exType,  string customError, IWin32Window window)
        {
            try
            {
                using (var errorReport = new FormErrorReport(ApplicationGlobals.ApplicationID, exception, exType, customError) { StartPosition = FormStartPosition.CenterParent })
                {
                    errorReport.ShowDialog(window);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(DiagnosticMessage.ERROR_REPORT_FORM_MESSAGE, ex);
            }
        }

        /// <summary>
        /// Show error message custom exception message to the user
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <param name="stackTrace"></param>
        /// <param name="customError"></param>
        /// <param name="window"></param>
        internal static void ShowException(string errorMessage, string stackTrace, string customError, IWin32Window window)
        {
            try
            {
                using (var errorReport = new FormErrorReport(ApplicationGlobals.ApplicationID, errorMessage, stackTrace , customError) { StartPosition = FormStartPosition.CenterParent })
                {
                    errorReport.ShowDialog(window);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(DiagnosticMessage.ERROR_REPORT_FORM_MESSAGE, ex);
            }
        }

        /// <summary>
        /// Show error message to the user
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <param name="stackTrace"></param>
        /// <param name="window"></param>
        internal static void ShowException(string errorMessage, string stackTrace, IWin32Window window)
        {
            try
            {
                using (var errorReport = new FormErrorReport(ApplicationGlobals.ApplicationID, errorMessage, stackTrace, null) { StartPosition = FormStartPosition.CenterParent })
                {
                    errorReport.ShowDialog(window);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(DiagnosticMessage.ERROR_REPORT_FORM_MESSAGE, ex);
            }
        }

        /// <summary>
        /// Show error message custom exception message to the user
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <param name="stackTrace"></param>
        /// <param name="customError"></param>
        /// <param name="exType"></param>
        /// <param name="window"></param>
        internal static void ShowException(string errorMessage, string stackTrace, string customError, ExceptionType exType, IWin32Window window)
        {
            try
            {
                using (var errorReport = new FormErrorReport(ApplicationGlobals.ApplicationID, errorMessage, stackTrace, customError, exType) { StartPosition = FormStartPosition.CenterParent })
                {
                    errorReport.ShowDialog(window);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(DiagnosticMessage.ERROR_REPORT_FORM_MESSAGE, ex);
            }
        }
    }
}
