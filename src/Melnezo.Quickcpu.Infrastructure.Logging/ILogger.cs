using System;

namespace Melnezo.Quickcpu.Infrastructure.Logging
{
    /// <summary>
    /// Writes the application's error and information messages to its log.
    /// </summary>
    public interface ILogger
    {
        void Error(string message);

        void Error(string message, Exception exception);

        void Error(string message, string stackTrace);

        void Error(string message, string errorMessage, string stackTrace);

        void Information(string message);
    }
}
