namespace ProjectBase.Tools.Logging
{
    /// <summary>
    /// Turns a <see cref="LogEntry"/> into the text a logger writes.
    /// </summary>
    public abstract class LogEntryFormatter
    {
        /// <summary>
        /// The format of the entry's date.
        /// </summary>
        public string FormatString { get; set; }

        /// <summary>
        /// The text of the entry.
        /// </summary>
        public string Format(LogEntry entry)
        {
            return AsString(entry);
        }

        protected abstract string AsString(LogEntry entry);
    }
}
