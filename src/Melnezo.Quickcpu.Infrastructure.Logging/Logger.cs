using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using MelneZo.QuickCPU.Infrastructure;

namespace Melnezo.Quickcpu.Infrastructure.Logging
{
    /// <summary>
    /// log4net logger writing to the log file in the application's data folder.
    /// </summary>
    public class Logger : ILogger
    {
        private static readonly ILog _log = Configure();

        public static string LogFilePath
        {
            get { return Path.Combine(ApplicationPath.PathToApplicationLogFolder, "QuickCPU.log"); }
        }

        private static ILog Configure()
        {
            PatternLayout layout = new PatternLayout("%date %-5level %message%newline%exception");
            layout.ActivateOptions();
            FileAppender appender = new FileAppender
            {
                File = LogFilePath,
                AppendToFile = true,
                Layout = layout,
                LockingModel = new FileAppender.MinimalLock()
            };
            appender.ActivateOptions();
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(Logger).Assembly), appender);
            return LogManager.GetLogger(typeof(Logger).Assembly, "QuickCPU");
        }

        public void Error(string message)
        {
            _log.Error(message);
        }

        public void Error(string message, Exception exception)
        {
            _log.Error(message, exception);
        }

        public void Error(string message, string stackTrace)
        {
            _log.Error(message + Environment.NewLine + stackTrace);
        }

        public void Error(string message, string errorMessage, string stackTrace)
        {
            _log.Error(message + ": " + errorMessage + Environment.NewLine + stackTrace);
        }

        public void Information(string message)
        {
            _log.Info(message);
        }
    }
}
