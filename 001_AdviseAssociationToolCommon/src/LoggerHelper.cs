/*
 * Builds one shared composite logger on first use from sections of the application configuration.
 * The Logger getter holds a lock and calls InitLogger while the field is null. InitLogger adds up
 * to two file loggers and a debug logger to it. Every later read returns the same instance.
 */
using System.Configuration;

namespace Advise.AssociationTool.Common
{
    public class LoggerHelper
    {
        #region CONSTANT
        public const string LINE_SEPARATION = "------------------------------------";
        #endregion

        /// <summary>
        /// Null until the first read of Logger, and set only inside InitLogger while loggerLock is
        /// held.
        /// </summary>
        private static ProjectBase.Tools.Logging.CompositeLogger logger;

        private static readonly object loggerLock = new object();

        public static ProjectBase.Tools.Logging.CompositeLogger Logger
        {
            get
            {
                // Lazy creation under a lock: another thread reading Logger waits until the logger
                // has all its loggers.
                lock (loggerLock)
                {
                    if (logger == null)
                    {
                        InitLogger();
                    }
                }

                return logger;
            }
        }

        private static void InitLogger()
        {
            // Assigned before any AddLogger call because those calls go back through the Logger
            // getter. The lock is re-entrant on the same thread and the field is no longer null,
            // so InitLogger does not run a second time.
            logger = new ProjectBase.Tools.Logging.CompositeLogger();

            ProjectBase.Tools.Logging.FileConfiguration config;
            ProjectBase.Tools.Logging.FileConfiguration errorConfig;
            ProjectBase.Tools.Logging.Logger newLogger;

            config = ConfigurationManager.GetSection("LoggingConfiguration/Custom/DebugFileConfiguration") as ProjectBase.Tools.Logging.FileConfiguration;
            errorConfig = ConfigurationManager.GetSection("LoggingConfiguration/Custom/ErrorFileConfiguration") as ProjectBase.Tools.Logging.FileConfiguration;
            // Only the debug file settings fall back to the default section. The error settings
            // have no fallback, so without the custom error section no error file logger is added.
            if (config == null)
            {
                config = ConfigurationManager.GetSection("LoggingConfiguration/Default/FileConfiguration") as ProjectBase.Tools.Logging.FileConfiguration;
            }

            ProjectBase.Tools.Logging.EmailConfiguration mailConfig = ConfigurationManager.GetSection("LoggingConfiguration/Default/EmailConfiguration") as ProjectBase.Tools.Logging.EmailConfiguration;
            ProjectBase.Tools.Logging.SocketConfiguration socketConfig = ConfigurationManager.GetSection("LoggingConfiguration/Default/SocketConfiguration") as ProjectBase.Tools.Logging.SocketConfiguration;
            ProjectBase.Tools.Logging.EventConfiguration eventConfig = ConfigurationManager.GetSection("LoggingConfiguration/Default/EventConfiguration") as ProjectBase.Tools.Logging.EventConfiguration;

            // A file logger is added only when its section exists, is enabled and gives a
            // non-empty path. Otherwise that output is left out and initialization goes on.
            if(config != null && config.Enabled && !string.IsNullOrEmpty(config.GetPath()))
            {
                newLogger = new ProjectBase.Tools.Logging.FileLogger(config.GetPath(), config.MaxSize);
                newLogger.SeverityThreshold = config.Severity;
                newLogger.Formatter.FormatString = config.DateFormatString;
                Logger.AddLogger(config.Name, newLogger);
            }

            if(errorConfig != null && errorConfig.Enabled && !string.IsNullOrEmpty(errorConfig.GetPath()))
            {
                newLogger = new ProjectBase.Tools.Logging.FileLogger(errorConfig.GetPath(), errorConfig.MaxSize);
                newLogger.SeverityThreshold = errorConfig.Severity;
                newLogger.Formatter.FormatString = errorConfig.DateFormatString;
                Logger.AddLogger(errorConfig.Name, newLogger);
            }

            // The debug logger is added on every initialization at the DEBUG threshold, whatever
            // the configuration holds, so the composite never ends up empty.
            newLogger = new ProjectBase.Tools.Logging.DebugLogger();
            newLogger.SeverityThreshold = ProjectBase.Tools.Logging.LogSeverity.DEBUG;
            Logger.AddLogger("DebugLogger", newLogger);
        }
    }
}
