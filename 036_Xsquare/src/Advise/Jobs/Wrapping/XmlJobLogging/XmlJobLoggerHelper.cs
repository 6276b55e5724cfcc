/*
 * Logs the XML of each job sent to a processor into a rolling file, using one process-wide
 * instance created on first use. The configuration section is read once, in the constructor. If
 * the section is missing, disabled or has no path, no logger is created and every call does
 * nothing, so configuration changes take effect only in a new process.
 */
using System;
using System.Configuration;
using Advise.Core.EntityInterfaces.JobProcessors;
using ProjectBase.Tools.Logging;

namespace Advise.Jobs.Wrapping.XmlJobLogging
{
    /// <summary>
    /// Logs the XML of each job sent to a job processor into the file of the section
    /// "LoggingConfiguration/Custom/XmlJobBeforeSendConfiguration"; without an enabled section
    /// nothing is logged.
    /// </summary>
    public class XmlJobLoggerHelper
    {
        /// <summary>
        /// The default Lazy mode builds the instance only once, even when several threads ask for
        /// it at the same time.
        /// </summary>
        private static readonly Lazy<XmlJobLoggerHelper> instance = new Lazy<XmlJobLoggerHelper>(() => new XmlJobLoggerHelper());

        private readonly FileConfiguration configuration;

        private readonly Logger logger;

        public static XmlJobLoggerHelper Instance
        {
            get { return instance.Value; }
        }

        private XmlJobLoggerHelper()
        {
            configuration = ConfigurationManager.GetSection("LoggingConfiguration/Custom/XmlJobBeforeSendConfiguration") as FileConfiguration;
            // All three conditions must hold; otherwise logger stays null, which is what
            // LogJobBeforeSend checks.
            if (configuration != null && configuration.Enabled && !string.IsNullOrEmpty(configuration.GetPath()))
            {
                logger = new FileLogger(configuration.GetPath(), configuration.MaxSize, configuration.FilesToKeep);
                logger.SeverityThreshold = configuration.Severity;
                logger.Formatter.FormatString = configuration.DateFormatString;
            }
        }

        public void LogJobBeforeSend(string xml, long jobId, IJobProcessor processor)
        {
            if (logger != null)
            {
                // Logged at the configured severity, for example Job 42 to P1: followed by a new
                // line and then the XML.
                logger.Log(configuration.Severity, string.Format("Job {0} to {1}:{2}{3}", jobId, processor.Name, Environment.NewLine, xml));
            }
        }
    }
}
