using System.Diagnostics;

namespace ProjectBase.Tools.Logging
{
    /// <summary>
    /// Writes the entries to the debugger output (<see cref="Debug"/> listeners).
    /// </summary>
    public class DebugLogger : Logger
    {
        protected override void WriteToLog(LogEntry entry)
        {
            Debug.WriteLine(Formatter.Format(entry));
        }
    }
}
