/*
 * Exposes Reporter to the add-in host under Reporter.PluginName, building it with a
 * NotificationCenterSender and passing every member call straight through.
 */
using System;
using System.AddIn;
using System.Configuration;
using Gateway.Plugin.Common.AddInViews;
using Gateway.Reporting.AddInViews;

namespace Advise.WFG.Plugin.Reporting
{
    /// <summary>
    /// This is a wrapper around reporter for addin purposes. 
    /// As long as you dont wont to create/inject mocks through it,
    /// it can just call the actual object.
    /// </summary>
    [AddIn(Reporter.PluginName)]
    public class ReporterWrapper : IReporterView, IDisposable
    {
        #region consts

        /// <summary>
        /// AppSettings key naming the notification sender; if the key is absent the indexer returns
        /// null and that null is passed on as the sender name.
        /// </summary>
        public const string NotificationCenterNameKey = "NotificationCenterName";

        #endregion consts

        private readonly IReporterView _reporter;

        public ReporterWrapper()
        {
            // The endpoint configuration name is fixed here, so the client configuration must
            // define an endpoint by that name.
            _reporter = new Reporter(
                new NotificationCenterSender("notificationCenterEndpoint", ConfigurationManager.AppSettings[NotificationCenterNameKey]));
        }

        #region IReporterView Implementation

        public string Description
        {
            get { return _reporter.Description; }
        }

        public bool IsInitialized
        {
            get { return _reporter.IsInitialized; }
        }

        public string Name
        {
            get { return _reporter.Name; }
        }

        public void Initialize(ILoggerFactoryView loggerFactory, IDictionaryView configuration)
        {
            _reporter.Initialize(loggerFactory,configuration);
        }

        public void Report(string agentName, IDictionaryView info)
        {
            _reporter.Report(agentName,info);
        }

        /// <summary>
        /// The cast holds because the field always holds a Reporter, which implements IDisposable;
        /// disposing cancels any Report still waiting.
        /// </summary>
        public void Dispose()
        {
            ((IDisposable)_reporter).Dispose();
        }
        #endregion
    }
}
