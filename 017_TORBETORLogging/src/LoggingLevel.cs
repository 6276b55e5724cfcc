/*
 * Log levels in declared order, from None at 0 up to Critical at 6.
 */
using System;

namespace TORBETOR.Logging
{
    public enum LoggingLevel
    {
        None=0,
        Debug,
        Info,
        Warning,
        Error,
        Exception,
        Critical
    }
}
