/*
 * Bridges the Logger hierarchy to an ILogger: each entry the Logger writes is passed on, as its
 * message only, to the ILogger method of the same level.
 */
using ProjectBase.Tools.Logging.Wrapper;

namespace ProjectBase.Tools.Logging.BitFactory
{
    /// <summary>
    /// A <see cref="Logger"/> that forwards its entries to an <see cref="ILogger"/>, at the
    /// matching level.
    /// </summary>
    public class BitFactoryLoggerAdapter : Logger
    {
        private readonly ILogger _logger;

        public BitFactoryLoggerAdapter(ILogger logger)
        {
            _logger = logger;
        }

        protected override void WriteToLog(LogEntry entry)
        {
            switch (entry.Severity)
            {
                case LogSeverity.DEBUG:
                    _logger.LogDebug(entry.Message);
                    break;
                case LogSeverity.Info:
                    _logger.LogInfo(entry.Message);
                    break;
                case LogSeverity.Warning:
                    _logger.LogWarn(entry.Message);
                    break;
                case LogSeverity.Error:
                    _logger.LogError(entry.Message);
                    break;
                // Any severity not matched above, including Fatal, goes to LogFatal; the entry's
                // date, application and category are dropped.
                default:
                    _logger.LogFatal(entry.Message);
                    break;
            }
        }
    }
}
