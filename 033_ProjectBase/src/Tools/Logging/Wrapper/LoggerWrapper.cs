/*
 * Adapts a Logger to the ILogger interface and tags every entry with a fixed category. Each
 * level's format overloads run string.Format and hand the text to the plain method, which builds a
 * LogEntry from the Logger's Application and the category and passes it to Logger.Log. The enabled
 * flags read the Logger's SeverityThreshold at call time, so a change to the threshold takes
 * effect at once.
 */
namespace ProjectBase.Tools.Logging.Wrapper
{
    /// <summary>
    /// An <see cref="ILogger"/> that writes through a <see cref="Logger"/>, with a category.
    /// </summary>
    public class LoggerWrapper : ILogger
    {
        private readonly Logger _logger;
        /// <summary>
        /// Any object; the standard formatter prints it through its ToString text and omits it when
        /// null.
        /// </summary>
        private readonly object _category;

        public LoggerWrapper(Logger logger, object category)
        {
            _logger = logger;
            _category = category;
        }

        private void Log(LogSeverity severity, string message)
        {
            // Application is read on each call rather than stored, so entries follow any later
            // change to it.
            _logger.Log(new LogEntry(severity, _logger.Application, _category, message));
        }

        public void LogDebug(string message) { Log(LogSeverity.DEBUG, message); }
        /// <summary>
        /// Formatting happens here even when the level is off, since nothing in this class checks
        /// the threshold; a null format throws ArgumentNullException and a placeholder index past
        /// the arguments throws FormatException.
        /// </summary>
        public void LogDebugFormat(string format, object arg0) { LogDebug(string.Format(format, arg0)); }
        public void LogDebugFormat(string format, object arg0, object arg1) { LogDebug(string.Format(format, arg0, arg1)); }
        public void LogDebugFormat(string format, params object[] args) { LogDebug(string.Format(format, args)); }

        public void LogInfo(string message) { Log(LogSeverity.Info, message); }
        public void LogInfoFormat(string format, object arg0) { LogInfo(string.Format(format, arg0)); }
        public void LogInfoFormat(string format, object arg0, object arg1) { LogInfo(string.Format(format, arg0, arg1)); }
        public void LogInfoFormat(string format, params object[] args) { LogInfo(string.Format(format, args)); }

        public void LogWarn(string message) { Log(LogSeverity.Warning, message); }
        public void LogWarnFormat(string format, object arg0) { LogWarn(string.Format(format, arg0)); }
        public void LogWarnFormat(string format, object arg0, object arg1) { LogWarn(string.Format(format, arg0, arg1)); }
        public void LogWarnFormat(string format, params object[] args) { LogWarn(string.Format(format, args)); }

        public void LogError(string message) { Log(LogSeverity.Error, message); }
        public void LogErrorFormat(string format, object arg0) { LogError(string.Format(format, arg0)); }
        public void LogErrorFormat(string format, object arg0, object arg1) { LogError(string.Format(format, arg0, arg1)); }
        public void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

        public void LogFatal(string message) { Log(LogSeverity.Fatal, message); }
        public void LogFatalFormat(string format, object arg0) { LogFatal(string.Format(format, arg0)); }
        public void LogFatalFormat(string format, object arg0, object arg1) { LogFatal(string.Format(format, arg0, arg1)); }
        public void LogFatalFormat(string format, params object[] args) { LogFatal(string.Format(format, args)); }

        /// <summary>
        /// A level is enabled when the threshold is at or below it: with the threshold at Warning,
        /// IsInfoEnabled is false and IsErrorEnabled is true, given LogSeverity values that rise
        /// from DEBUG to Fatal.
        /// </summary>
        public bool IsDebugEnabled { get { return _logger.SeverityThreshold <= LogSeverity.DEBUG; } }
        public bool IsInfoEnabled { get { return _logger.SeverityThreshold <= LogSeverity.Info; } }
        public bool IsWarnEnabled { get { return _logger.SeverityThreshold <= LogSeverity.Warning; } }
        public bool IsErrorEnabled { get { return _logger.SeverityThreshold <= LogSeverity.Error; } }
        public bool IsFatalEnabled { get { return _logger.SeverityThreshold <= LogSeverity.Fatal; } }
    }
}
