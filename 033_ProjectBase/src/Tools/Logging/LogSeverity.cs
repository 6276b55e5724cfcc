namespace ProjectBase.Tools.Logging
{
    /// <summary>
    /// Severity of a log entry, lowest first. A logger writes the entries at or above its
    /// threshold.
    /// </summary>
    public enum LogSeverity
    {
        DEBUG,
        Info,
        Warning,
        Error,
        Fatal
    }
}
