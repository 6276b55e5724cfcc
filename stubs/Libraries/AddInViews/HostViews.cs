// Stand-in for the gateway host's side of the add-in views (the gateway is not in the tree): the
// settings, loggers and workflow events that the host hands to its add-ins.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Gateway.Listening.AddInViews;
using Gateway.Plugin.Common.AddInViews;

namespace Gateway.Host
{
    /// <summary>
    /// Settings given to an add-in, over a copy of the pairs.
    /// </summary>
    public class DictionaryView : IDictionaryView
    {
        private readonly Dictionary<string, string> _values;

        public DictionaryView(IDictionary<string, string> values)
        {
            _values = new Dictionary<string, string>(values);
        }

        public IEnumerable<string> Keys
        {
            get { return _values.Keys; }
        }

        public bool TryGetValue(string key, out string value)
        {
            return _values.TryGetValue(key, out value);
        }
    }

    /// <summary>
    /// Loggers writing "[Level] name: message" lines to one writer; every level is enabled.
    /// </summary>
    public class LoggerFactoryView : ILoggerFactoryView
    {
        private readonly TextWriter _writer;

        public LoggerFactoryView(TextWriter writer)
        {
            _writer = writer;
        }

        public ILoggerView GetLogger(string name)
        {
            return new LoggerView(_writer, name);
        }

        private sealed class LoggerView : ILoggerView
        {
            private readonly TextWriter _writer;
            private readonly string _name;

            public LoggerView(TextWriter writer, string name)
            {
                _writer = writer;
                _name = name;
            }

            public bool IsDebugEnabled { get { return true; } }
            public bool IsInfoEnabled { get { return true; } }
            public bool IsWarnEnabled { get { return true; } }
            public bool IsErrorEnabled { get { return true; } }
            public bool IsFatalEnabled { get { return true; } }

            public void LogDebug(string message) { Write("Debug", message); }
            public void LogDebugFormat(string format, object arg0) { Write("Debug", Format(format, arg0)); }
            public void LogDebugFormat(string format, object arg0, object arg1) { Write("Debug", Format(format, arg0, arg1)); }
            public void LogDebugFormat(string format, params object[] args) { Write("Debug", Format(format, args)); }

            public void LogInfo(string message) { Write("Info", message); }
            public void LogInfoFormat(string format, object arg0) { Write("Info", Format(format, arg0)); }
            public void LogInfoFormat(string format, object arg0, object arg1) { Write("Info", Format(format, arg0, arg1)); }
            public void LogInfoFormat(string format, params object[] args) { Write("Info", Format(format, args)); }

            public void LogWarn(string message) { Write("Warn", message); }
            public void LogWarnFormat(string format, object arg0) { Write("Warn", Format(format, arg0)); }
            public void LogWarnFormat(string format, object arg0, object arg1) { Write("Warn", Format(format, arg0, arg1)); }
            public void LogWarnFormat(string format, params object[] args) { Write("Warn", Format(format, args)); }

            public void LogError(string message) { Write("Error", message); }
            public void LogErrorFormat(string format, object arg0) { Write("Error", Format(format, arg0)); }
            public void LogErrorFormat(string format, object arg0, object arg1) { Write("Error", Format(format, arg0, arg1)); }
            public void LogErrorFormat(string format, params object[] args) { Write("Error", Format(format, args)); }

            public void LogFatal(string message) { Write("Fatal", message); }
            public void LogFatalFormat(string format, object arg0) { Write("Fatal", Format(format, arg0)); }
            public void LogFatalFormat(string format, object arg0, object arg1) { Write("Fatal", Format(format, arg0, arg1)); }
            public void LogFatalFormat(string format, params object[] args) { Write("Fatal", Format(format, args)); }

            private static string Format(string format, params object[] args)
            {
                return string.Format(CultureInfo.InvariantCulture, format, args);
            }

            private void Write(string level, string message)
            {
                lock (_writer)
                {
                    _writer.WriteLine("[{0}] {1}: {2}", level, _name, message);
                }
            }
        }
    }

    /// <summary>
    /// A workflow's event: its criteria and the callback that resumes the workflow.
    /// </summary>
    public class EventView : IEventView
    {
        private readonly Func<IDictionaryView, bool> _callback;

        public EventView(IDictionaryView criteria, Func<IDictionaryView, bool> callback)
        {
            Criteria = criteria;
            _callback = callback;
        }

        public IDictionaryView Criteria { get; private set; }

        public bool Invoke(IDictionaryView result, int timeout)
        {
            return _callback(result);
        }
    }
}
