using System;
using System.Configuration;
using Advise.Core.EntityInterfaces.JobProcessors;
using ProjectBase.Tools.Logging;

namespace Advise.Jobs.Wrapping.XmlJobLogging
{
    /// <summary>
    /// Logs the XML of each job before it is sent to a job processor, to the file logger of the
    /// section "LoggingConfiguration/Custom/XmlJobBeforeSendConfiguration" when it is enabled.
    /// </summary>
    public class XmlJobLoggerHelper
    {
        private static readonly object instanciationLock = new object();
        private static XmlJobLoggerHelper instance;
        private readonly FileLogger xmlBeforeSend;
        private readonly FileConfiguration xmlBeforeSendConfig;

        public static XmlJobLoggerHelper Instance
        {
            get
            {
                if (instance == null)
                    lock (instanciationLock)
                        if (instance == null)
                            instance = new XmlJobLoggerHelper();
                return instance;
            }
        }

        private XmlJobLoggerHelper()
        {
            xmlBeforeSendConfig = ConfigurationManager.GetSection("LoggingConfiguration/Custom/XmlJobBeforeSendConfiguration") as FileConfiguration;
            if (xmlBeforeSendConfig != null && xmlBeforeSendConfig.Enabled && !string.IsNullOrEmpty(xmlBeforeSendConfig.GetPath()))
            {
                xmlBeforeSend = new FileLogger(xmlBeforeSendConfig.GetPath(), xmlBeforeSendConfig.MaxSize, xmlBeforeSendConfig.FilesToKeep);
                xmlBeforeSend.SeverityThreshold = xmlBeforeSendConfig.Severity;
                xmlBeforeSend.Formatter.FormatString = xmlBeforeSendConfig.DateFormatString;
            }
        }

        /// <summary>
        /// Logs the XML of a job about to be sent.
        /// </summary>
        /// <param name="xml">The outgoing message.</param>
        /// <param name="jobId">The job's id.</param>
        /// <param name="processor">The processor the job goes to.</param>
        public void LogJobBeforeSend(string xml, long jobId, IJobProcessor processor)
        {
            if (xmlBeforeSend != null)
            {
                xmlBeforeSend.Log(xmlBeforeSendConfig.Severity, string.Format("Job {0} to processor {1}:{2}{3}", jobId, processor.Name, Environment.NewLine, xml));
            }
        }
    }
}
