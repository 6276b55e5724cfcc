/*
 * Writes XML configuration messages to rolling log files. XmlConfigLogEntry carries a typed
 * object, and its formatter serializes that object to XML in place of the message text;
 * XmlConfigLogger only creates such entries for objects of its type argument.
 * XmlConfigLoggerHelper is a lazily created singleton that reads one configuration section and,
 * when it is enabled, registers a plain file logger in a composite logger. LogConfigBeforeSend
 * then writes the raw outgoing XML string through that logger.
 */
using ProjectBase.Tools.Logging;
using ProjectBase.Utils;
using System;
using System.Configuration;
using System.Runtime.Serialization;
using Advise.Core.EntityInterfaces.JobProcessors;
using Advise.Common.Tools.Logging;

namespace JobProcessors.Services.Common
{
    /// <summary>
    /// A <see cref="LogEntry"/> typed to a configuration object.
    /// </summary>
    /// <typeparam name="T">The configuration type.</typeparam>
    internal class XmlConfigLogEntry<T> : LogEntry
    {
        /// <summary>
        /// The typed configuration.
        /// </summary>
        public T Config
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlConfigLogEntry{T}"/> class.
        /// </summary>
        /// <param name="severity">The log severity.</param>
        /// <param name="anApplicaiton">The application name.</param>
        /// <param name="category">The category.</param>
        /// <param name="config">The configuration.</param>
        public XmlConfigLogEntry(LogSeverity severity, string anApplicaiton, object category, T config)
            : base(severity, anApplicaiton, category, string.Empty)
        {
            Config = config;
        }
    }

    /// <summary>
    /// Formatter for <see cref="XmlConfigLogEntry{T}"/>.
    /// </summary>
    public class XmlConfigLogEntryrFormatter<T> : LogEntryStandardFormatter
    {
        private XmlHelper<T> rtSer;
        public XmlConfigLogEntryrFormatter() 
        {
            rtSer = new XmlHelper<T>();
        }

        /// <summary>
        /// The cast makes entries of any other type throw InvalidCastException. The serialized
        /// config, prefixed with a newline, replaces the entry's Message before the standard
        /// formatter lays out the line.
        /// </summary>
        protected override string AsString(LogEntry aLogEntry)
        {
            XmlConfigLogEntry<T> logEntry = (XmlConfigLogEntry<T>)aLogEntry;
            string configAsString = rtSer.Serialize(logEntry.Config, true);
            aLogEntry.Message = Environment.NewLine + configAsString;
            return base.AsString(aLogEntry);
        }

    }

    /// <summary>
    /// Logger for configuration objects.
    /// </summary>
    public class XmlConfigLogger<T> : FileLogger
    {
        public XmlConfigLogger(string fileName, int maxSize, int filesToKeep)
            : base(fileName, maxSize, filesToKeep)
        {
            Formatter = new XmlConfigLogEntryrFormatter<T>();
        }
       
        /// <summary>
        /// Objects that are not of type T are rejected, so entries created by this logger are of
        /// the type the formatter casts to.
        /// </summary>
        protected override LogEntry CreateLogEntry(LogSeverity aSeverity, object aCategory, object anObject)
        {
            if (!(anObject is T))
            {
                throw new InvalidOperationException("Cannot log config of type : " + anObject.GetType());
            }
            return new XmlConfigLogEntry<T>(aSeverity, Application, aCategory, (T)anObject);
        }

    }
    /// <summary>
    /// Helper to init the configuration logger
    /// </summary>
    public class XmlConfigLoggerHelper
    {
        private CompositeLogger logger;
        private FileConfiguration xmlBeforeSendConfig;
        private static XmlConfigLoggerHelper instance;
        private static object instanciationLock = new object();
 
        // Part of singleton implementation pattern.
        public static XmlConfigLoggerHelper Instance
        {
            // Double-checked lock: the lock is taken only while instance is still null, and the
            // second check keeps two threads from both constructing it.
            get
            {
                if (instance == null)
                    lock (instanciationLock)
                        if (instance == null)
                            instance = new XmlConfigLoggerHelper();
                return instance;
            }
        }
        
        private XmlConfigLoggerHelper() 
        {
            InitLogger();
        }

        /// <summary>
        /// Logs nothing unless InitLogger registered a file logger under the section's name; the
        /// XML starts on its own line and is logged at the severity given in the section.
        /// </summary>
        public void LogConfigBeforeSend(string xml, IJobProcessor processor)
        {
            if (logger.Loggers.Count > 0)
            {
                if (logger[xmlBeforeSendConfig.Name] != null)
                {
                    xml = Environment.NewLine + xml;
                    var xmlLoger = logger[xmlBeforeSendConfig.Name] as FileLogger;
                    xmlLoger.Log(xmlBeforeSendConfig.Severity, xml);
                }
            }
        }

        private void InitLogger()
        {
            logger = new CompositeLogger();

            xmlBeforeSendConfig = ConfigurationManager.GetSection("LoggingConfiguration/Custom/XmlConfigBeforeSendConfiguration") as FileConfiguration;
            // The file logger is created only when the section exists, is enabled and names a
            // path; otherwise no logger is added and LogConfigBeforeSend writes nothing.
            if (xmlBeforeSendConfig != null && xmlBeforeSendConfig.Enabled && !string.IsNullOrEmpty(xmlBeforeSendConfig.GetPath()))
            {
                Logger xmlBeforeSend = new FileLogger(xmlBeforeSendConfig.GetPath(), xmlBeforeSendConfig.MaxSize, xmlBeforeSendConfig.FilesToKeep);
                xmlBeforeSend.SeverityThreshold = xmlBeforeSendConfig.Severity;
                xmlBeforeSend.Formatter.FormatString = xmlBeforeSendConfig.DateFormatString;
                logger.AddLogger(xmlBeforeSendConfig.Name, xmlBeforeSend);
            }
        }
    }
}
