using System;

namespace ProjectBase.Tools.Logging
{
    /// <summary>
    /// Base of the loggers: builds a <see cref="LogEntry"/> for each call and writes the entries
    /// at or above <see cref="SeverityThreshold"/>.
    /// </summary>
    public abstract class Logger
    {
        protected Logger()
        {
            SeverityThreshold = LogSeverity.DEBUG;
            Formatter = new LogEntryStandardFormatter();
        }

        /// <summary>
        /// Entries below this severity are not written.
        /// </summary>
        public LogSeverity SeverityThreshold { get; set; }

        /// <summary>
        /// Turns the entries into text.
        /// </summary>
        public LogEntryFormatter Formatter { get; set; }

        /// <summary>
        /// The application name written in the entries.
        /// </summary>
        public string Application { get; set; }

        public void Log(LogSeverity severity, object anObject)
        {
            Log(CreateLogEntry(severity, null, anObject));
        }

        public void LogDebug(string message)
        {
            Log(LogSeverity.DEBUG, message);
        }

        public void LogInfo(string message)
        {
            Log(LogSeverity.Info, message);
        }

        public void LogWarning(string message)
        {
            Log(LogSeverity.Warning, message);
        }

        public void LogError(string message)
        {
            Log(LogSeverity.Error, message);
        }

        public void LogError(Exception exception)
        {
            Log(LogSeverity.Error, exception);
        }

        /// <summary>
        /// Writes the entry when its severity reaches the threshold.
        /// </summary>
        public void Log(LogEntry entry)
        {
            if (entry.Severity >= SeverityThreshold)
            {
                WriteToLog(entry);
            }
        }

        protected virtual LogEntry CreateLogEntry(LogSeverity aSeverity, object aCategory, object anObject)
        {
            return new LogEntry(aSeverity, Application, aCategory, Convert.ToString(anObject));
        }

        /// <summary>
        /// Writes an entry that passed the threshold.
        /// </summary>
        protected abstract void WriteToLog(LogEntry entry);
    }
}
