/*
 * Implements ILogger on top of an ILoggerView by passing each log call and each level check
 * straight to the wrapped view with the same arguments. The adapter keeps no state beyond that one
 * view reference, so message formatting, level filtering and output all happen in the view. The
 * only order required is that the view be supplied through the constructor before any member is
 * used.
 */
using Gateway.Plugin.Common.AddInViews;
using ProjectBase.Tools.Logging.Wrapper;

namespace Advise.WFG.Plugin.Common
{
    public class LoggerAdapter : ILogger
    {
        /// <summary>
        /// Assigned once in the constructor and read by every member; because it is readonly, one
        /// adapter forwards to the same view for its whole lifetime.
        /// </summary>
        private readonly ILoggerView _view;

        /// <summary>
        /// The view is stored without a null check, so a null argument only shows up when a logging
        /// member or level property is first used.
        /// </summary>
        public LoggerAdapter(ILoggerView view)
        {
            _view = view;
        }

        #region ILogger Members

        public void LogDebug(string message)
        {
            _view.LogDebug(message);
        }

        public void LogDebugFormat(string format, object arg0)
        {
            _view.LogDebugFormat(format, arg0);
        }

        public void LogDebugFormat(string format, object arg0, object arg1)
        {
            _view.LogDebugFormat(format, arg0, arg1);
        }

        /// <summary>
        /// Overloads with one or two arguments forward to the matching view overload; any other
        /// count reaches the view through this params array.
        /// </summary>
        public void LogDebugFormat(string format, params object[] args)
        {
            _view.LogDebugFormat(format, args);
        }

        public void LogError(string message)
        {
            _view.LogError(message);
        }

        public void LogErrorFormat(string format, object arg0)
        {
            _view.LogErrorFormat(format, arg0);
        }

        public void LogErrorFormat(string format, object arg0, object arg1)
        {
            _view.LogErrorFormat(format, arg0, arg1);
        }

        public void LogErrorFormat(string format, params object[] args)
        {
            _view.LogErrorFormat(format, args);
        }

        public void LogFatal(string message)
        {
            _view.LogFatal(message);
        }

        public void LogFatalFormat(string format, object arg0)
        {
            _view.LogFatalFormat(format, arg0);
        }

        public void LogFatalFormat(string format, object arg0, object arg1)
        {
            _view.LogFatalFormat(format, arg0, arg1);
        }

        public void LogFatalFormat(string format, params object[] args)
        {
            _view.LogFatalFormat(format, args);
        }

        public void LogInfo(string message)
        {
            _view.LogInfo(message);
        }

        public void LogInfoFormat(string format, object arg0)
        {
            _view.LogInfoFormat(format, arg0);
        }

        public void LogInfoFormat(string format, object arg0, object arg1)
        {
            _view.LogInfoFormat(format, arg0, arg1);
        }

        public void LogInfoFormat(string format, params object[] args)
        {
            _view.LogInfoFormat(format, args);
        }

        public void LogWarn(string message)
        {
            _view.LogWarn(message);
        }

        public void LogWarnFormat(string format, object arg0)
        {
            _view.LogWarnFormat(format, arg0);
        }

        public void LogWarnFormat(string format, object arg0, object arg1)
        {
            _view.LogWarnFormat(format, arg0, arg1);
        }

        public void LogWarnFormat(string format, params object[] args)
        {
            _view.LogWarnFormat(format, args);
        }

        /// <summary>
        /// Each level flag is read from the view on every access rather than cached, so the adapter
        /// reports whatever the view reports at that moment.
        /// </summary>
        public bool IsDebugEnabled
        {
            get { return _view.IsDebugEnabled; }
        }

        public bool IsInfoEnabled
        {
            get { return _view.IsInfoEnabled; }
        }

        public bool IsWarnEnabled
        {
            get { return _view.IsWarnEnabled; }
        }

        public bool IsErrorEnabled
        {
            get { return _view.IsErrorEnabled; }
        }

        public bool IsFatalEnabled
        {
            get { return _view.IsFatalEnabled; }
        }

        #endregion
    }
}
