/*
 * Renders an entry as one line of text, leaving out the application and category brackets when
 * they are empty.
 */
namespace ProjectBase.Tools.Logging
{
    /// <summary>
    /// Formats an entry as "[date] [severity] [application] [category] message".
    /// </summary>
    public class LogEntryStandardFormatter : LogEntryFormatter
    {
        public LogEntryStandardFormatter()
        {
            FormatString = "yyyy-MM-dd HH:mm:ss.fff";
        }

        protected override string AsString(LogEntry entry)
        {
            // Severity prints by its enum name; with no application and a null category the line
            // holds only the date, the severity and the message.
            return "[" + entry.Date.ToString(FormatString) + "] [" + entry.Severity + "]"
                + (string.IsNullOrEmpty(entry.Application) ? "" : " [" + entry.Application + "]")
                + (entry.Category == null ? "" : " [" + entry.Category + "]")
                + " " + entry.Message;
        }
    }
}
