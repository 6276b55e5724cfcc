/*
 * Checks that entry arrays built from key=value strings are classified by notification type and
 * parsed into job, job-processor and plain dictionary models, including arrays that start with a
 * null entry.
 */
using System;
using System.Linq;
using Advise.JobNotification;
using ProjectBase.Tools.Logging;
using torbetor.services.notification;
using Xunit;

namespace Security.Tests.JobModel
{
    public class JobNotificationTests
    {
        /// <summary>
        /// Splits each pair at '=' and keeps only the first two parts, so every pair must contain
        /// '=' and any text after a second '=' is dropped.
        /// </summary>
        private static Entry[] Entries(params string[] pairs)
        {
            return pairs.Select(p => new Entry { Key = p.Split('=')[0], Value = p.Split('=')[1] }).ToArray();
        }

        [Fact]
        public void ClassifiesAndParsesJobProcessorAndRawNotifications()
        {
            var logger = new DebugLogger();
            // Target keys carry an index after 'target'. target0 has only a destination and
            // target1 only a state and a percentage, so each target reads null for keys it lacks.
            var job = Entries("notification_type=3", "jobid_advise=1042", "state=Processing", "targets_number=2",
                "targets_target0_destination=/out/a.mxf", "targets_target1_state=Finished", "targets_target1_status_percentcompleted=12.5");
            Assert.Equal(ENotificationType.JobNotification, Info.GetNotificationType(job));
            Assert.True(Info.IsType(job, typeof(EJobKey)));
            Assert.False(Info.IsType(job, typeof(EJobProcessorKey)));

            var info = new JobInfo(job, logger);
            Assert.Equal(1042, info.AdviseJobId.Value);
            Assert.Equal(EState.Processing, info.State.Value);
            Assert.Equal(new[] { "/out/a.mxf", null }, info.Targets.Select(t => t.Destination.Value));
            Assert.Equal(EState.Finished, info.Targets[1].State.Value);
            Assert.Equal(12.5, info.Targets[1].PercentCompleted.Value);
            // Setting the typed value to null is expected to clear the underlying entry value as
            // well.
            info.AdviseJobId.Value = null;
            Assert.Null(info.AdviseJobId.EntryValue);

            Assert.Equal(EProcessorNotification.Stop, new JobProcessorInfo(Entries("notification_type=2", "processor_name=FTA-01"), logger).Notification);
            // A job notification passed to the processor model is expected to be rejected with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => new JobProcessorInfo(job, logger));

            var raw = Entries("origin=scanner");
            Assert.Null(Info.GetNotificationType(raw));
            Assert.Equal("scanner", new DictionaryInfo(raw, logger).Infos["origin"]);
            // A leading null entry is expected to be skipped both when building the dictionary
            // and, on the next line, when classifying.
            Assert.Equal("scanner", new DictionaryInfo(new Entry[] { null }.Concat(raw).ToArray(), logger).Infos["origin"]);
            Assert.Equal(ENotificationType.JobNotification, Info.GetNotificationType(new Entry[] { null }.Concat(job).ToArray()));
        }
    }
}
