namespace Melnezo.Quickcpu.Infrastructure.Logging
{
    /// <summary>
    /// Log texts shared by the services.
    /// </summary>
    public static class DiagnosticMessage
    {
        public const string GENERAL_ERROR_MESSAGE = "Unexpected error.";
        public const string ENCODING_ERROR_MESSAGE = "Error encoding data for the update request.";
        public const string ERROR_REPORT_FORM_MESSAGE = "Error showing the error report window.";
    }
}
