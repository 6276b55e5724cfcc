// Stand-in for the gateway host's add-in view assembly Gateway.Plugin.Common.AddInViews (the
// gateway and its System.AddIn pipeline are not in the tree): the views every add-in receives.
using System.Collections.Generic;

namespace Gateway.Plugin.Common.AddInViews
{
    /// <summary>
    /// Read-only string settings handed to an add-in by the host.
    /// </summary>
    public interface IDictionaryView
    {
        IEnumerable<string> Keys { get; }

        bool TryGetValue(string key, out string value);
    }

    /// <summary>
    /// The host's logger, one per name.
    /// </summary>
    public interface ILoggerView
    {
        bool IsDebugEnabled { get; }
        bool IsInfoEnabled { get; }
        bool IsWarnEnabled { get; }
        bool IsErrorEnabled { get; }
        bool IsFatalEnabled { get; }

        void LogDebug(string message);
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
    }

    /// <summary>
    /// Gives the host's logger of a name.
    /// </summary>
    public interface ILoggerFactoryView
    {
        ILoggerView GetLogger(string name);
    }
}
