using System.Collections.Generic;

namespace ProjectBase.Tools.Logging
{
    /// <summary>
    /// Hands every entry to the named loggers it holds; each applies its own threshold and format.
    /// </summary>
    public class CompositeLogger : Logger
    {
        private readonly Dictionary<string, Logger> _loggers = new Dictionary<string, Logger>();

        /// <summary>
        /// The loggers by name.
        /// </summary>
        public IDictionary<string, Logger> Loggers
        {
            get { return _loggers; }
        }

        /// <summary>
        /// The logger of that name, or null.
        /// </summary>
        public Logger this[string name]
        {
            get
            {
                Logger logger;
                return _loggers.TryGetValue(name, out logger) ? logger : null;
            }
        }

        /// <summary>
        /// Adds a logger, or replaces the one of the same name.
        /// </summary>
        public void AddLogger(string name, Logger logger)
        {
            lock (_loggers)
            {
                _loggers[name] = logger;
            }
        }

        protected override void WriteToLog(LogEntry entry)
        {
            lock (_loggers)
            {
                foreach (Logger logger in _loggers.Values)
                {
                    logger.Log(entry);
                }
            }
        }
    }
}
