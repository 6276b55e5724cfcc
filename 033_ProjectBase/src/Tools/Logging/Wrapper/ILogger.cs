/*
 * Declares a five-level logging contract: for each level a plain message method, format overloads
 * taking one, two or any number of arguments, and a flag telling whether that level is written.
 */
namespace ProjectBase.Tools.Logging.Wrapper
{
    /// <summary>
    /// A logger with five levels and format overloads.
    /// </summary>
    public interface ILogger
    {
        void LogDebug(string message);
        /// <summary>
        /// Fixed-argument overloads let callers with one or two values avoid allocating a params
        /// array.
        /// </summary>
        void LogDebugFormat(string format, object arg0);
        void LogDebugFormat(string format, object arg0, object arg1);
        void LogDebugFormat(string format, params object[] args);

        void LogInfo(string message);
        void LogInfoFormat(string format, object arg0);
        void LogInfoFormat(string format, object arg0, object arg1);
        void LogInfoFormat(string format, params object[] args);

        void LogWarn(string message);
        void LogWarnFormat(string format, object arg0);
        void LogWarnFormat(string format, object arg0, object arg1);
        void LogWarnFormat(string format, params object[] args);

        void LogError(string message);
        void LogErrorFormat(string format, object arg0);
        void LogErrorFormat(string format, object arg0, object arg1);
        void LogErrorFormat(string format, params object[] args);

        void LogFatal(string message);
        void LogFatalFormat(string format, object arg0);
        void LogFatalFormat(string format, object arg0, object arg1);
        void LogFatalFormat(string format, params object[] args);

        /// <summary>
        /// Callers can check a flag before building an expensive message, skipping the work when
        /// that level is off.
        /// </summary>
        bool IsDebugEnabled { get; }
        bool IsInfoEnabled { get; }
        bool IsWarnEnabled { get; }
        bool IsErrorEnabled { get; }
        bool IsFatalEnabled { get; }
    }
}
