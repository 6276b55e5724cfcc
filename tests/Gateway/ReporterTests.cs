/*
 * Checks the gateway's ReporterWrapper. A report given as key=value pairs must reach a
 * notification center server as one job notification whose entries flatten the job fields and the
 * per-target fields. A send failure must reach the caller without stopping later reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Advise.WFG.Plugin.Reporting;
using Gateway.Host;
using Stubs.Servers.NotificationCenter;
using Xunit;

namespace Security.Tests.Gateway
{
    public class ReporterTests
    {
        /// <summary>
        /// Each string is split at '=' into key and value; View() with no arguments gives an empty
        /// view.
        /// </summary>
        private static DictionaryView View(params string[] pairs)
        {
            return new DictionaryView(pairs.ToDictionary(p => p.Split('=')[0], p => p.Split('=')[1]));
        }

        /// <summary>
        /// The add-in posts to the "notificationCenterEndpoint" of App.config (port 19001).
        /// </summary>
        [Fact]
        public void ReportReachesTheNotificationCenterAsJobEntries()
        {
            using (var center = new NotificationCenterServer(new Uri("http://127.0.0.1:19001/NotificationCenter")))
            {
                var reporter = new ReporterWrapper();
                reporter.Initialize(new LoggerFactoryView(TextWriter.Null), View());
                reporter.Report("agent", View("Id=77", "State=Processing", "Completion=40", "TargetsCount=2",
                    "Destination0=/a.mxf", "State1=Finished", "Destination1=/b.mp4", "Status1=0"));

                var notification = center.Notifications.Single();
                // The job id becomes the notification key; the name and the sender are fixed.
                Assert.Equal(new[] { "XTA_Jobs_Monitoring", "77", "Gateway" }, new[] { notification.Name, notification.Key, notification.Sender });
                // Entries keep the input's order, with per-target keys prefixed by index: State1
                // becomes targets_target1_state and Status1 becomes
                // targets_target1_xstatus_statuscode.
                Assert.Equal(new[]
                {
                    "notification_type=3", "jobid_advise=77", "state=Processing", "status_percentcompleted=40", "targets_number=2",
                    "targets_target0_destination=/a.mxf", "targets_target1_state=Finished", "targets_target1_xstatus_statuscode=0",
                    "targets_target1_destination=/b.mp4"
                }, notification.Entries.Select(e => e.Key + "=" + e.Value));

                // A second Initialize is refused, and after Dispose any Report throws
                // ObjectDisposedException.
                Assert.Throws<InvalidOperationException>(() => reporter.Initialize(new LoggerFactoryView(TextWriter.Null), View()));
                reporter.Dispose();
                Assert.Throws<ObjectDisposedException>(() => reporter.Report("agent", View("Id=78")));
            }
        }

        [Fact]
        public void ASendFailureReachesTheCallerAndLaterReportsStillGo()
        {
            var reporter = new ReporterWrapper();
            reporter.Initialize(new LoggerFactoryView(TextWriter.Null), View());
            // No center is listening yet, so the send fails and the CommunicationException reaches
            // the caller wrapped in an AggregateException.
            var failure = Assert.Throws<AggregateException>(() => reporter.Report("agent", View("Id=79")));
            Assert.IsAssignableFrom<System.ServiceModel.CommunicationException>(failure.InnerException);

            using (var center = new NotificationCenterServer(new Uri("http://127.0.0.1:19001/NotificationCenter")))
            {
                // The same reporter delivers once the center is up, despite the earlier failure.
                reporter.Report("agent", View("Id=80"));
                Assert.Equal("80", center.Notifications.Single().Key);
            }
        }
    }
}
