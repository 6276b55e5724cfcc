/*
 * Holds one log record; the constructor stamps it with the time of creation, and every field stays
 * settable afterwards.
 */
using System;

namespace ProjectBase.Tools.Logging
{
    /// <summary>
    /// One entry written by a <see cref="Logger"/>.
    /// </summary>
    public class LogEntry
    {
        public LogEntry(LogSeverity severity, string application, object category, string message)
        {
            // Local time, not UTC, so formatted dates follow the machine's time zone.
            Date = DateTime.Now;
            Severity = severity;
            Application = application;
            Category = category;
            Message = message;
        }

        public DateTime Date { get; set; }

        public LogSeverity Severity { get; set; }

        public string Application { get; set; }

        public object Category { get; set; }

        public string Message { get; set; }
    }
}
