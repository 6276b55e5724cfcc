using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Advise.JobNotification;
using Advise.Jobs.Jobs;
using torbetor.services.notification;

namespace Advise.WFG.ListeningModule.Impl
{
    /// <summary>
    /// Builds JobInfo instances from raw values or from a job status, as key/value entries.
    /// </summary>
    internal class JobInfoFactory
    {
        /// <summary>
        /// Status code entry is only added when non-empty, so a null or empty code leaves
        /// StatusCode unset.
        /// </summary>
        public static JobInfo Create(long jobId, int targetNumber, string state, string statusCode)
        {
            var infos = new List<Entry>(new[]
            {
                new Entry {Key = EJobKey.jobid_advise.ToString(), Value = jobId.ToString(CultureInfo.InvariantCulture)},
                new Entry
                {
                    Key = EJobKey.targets_number.ToString(),
                    Value = targetNumber.ToString(CultureInfo.InvariantCulture)
                },
                new Entry {Key = EJobKey.state.ToString(), Value = state},
                new Entry{Key = "notification_type", Value="3"},
            });

            if (!string.IsNullOrEmpty(statusCode))
            {
                infos.Add(new Entry {Key = EJobKey.xstatus_statuscode.ToString(), Value = statusCode});
            }

            return new JobInfo(infos.ToArray(), null);
        }

        /// <summary>
        /// Previous state comes from the "XsqInternalPreviousJobState" property and stays null when
        /// absent.
        /// </summary>
        public static JobInfo Create(Jobs.Jobs.JobStatus status)
        {
            string previousState = null;
            if (status.Properties != null)
            {
                var property = status.Properties.FirstOrDefault(p => p.Name == "XsqInternalPreviousJobState");
                if (property != null && property.Value != null)
                {
                    previousState = property.Value.ToString();
                }
            }

            var infos = new List<Entry>(new[]
            {
                new Entry
                {
                    Key = EJobKey.jobid_advise.ToString(),
                    Value = status.ID.ToString(CultureInfo.InvariantCulture)
                },
                // Target Number has no meaning for a MoveStatus, set it to an arbitrary value
                new Entry {Key = EJobKey.targets_number.ToString(), Value = 0.ToString(CultureInfo.InvariantCulture)},
                new Entry {Key = EJobKey.state.ToString(), Value = status.JobState.Value},
                new Entry {Key = EJobKey.previous_state.ToString(), Value = previousState},
                new Entry{Key = "notification_type", Value="3"},
            });

            // The status code entry is added only when the job carries a status.
            if (status.Status != null)
            {
                infos.Add(new Entry {Key = EJobKey.xstatus_statuscode.ToString(), Value = status.Status.internalCode});
            }

            // For a transfer, the placeholder receiver count of 0 is removed first so only one
            // targets_number entry remains, set to the destination count.
            var transferStatus = status as TransferStatus;
            if (transferStatus != null)
            {
                infos.RemoveAll(e => e.Key == EJobKey.targets_number.ToString());
                infos.Add(new Entry
                {
                    Key = EJobKey.targets_number.ToString(),
                    Value = transferStatus.Dests.Count().ToString(CultureInfo.InvariantCulture)
                });

                int i = 0;
                // Destination keys are numbered by replacing "XNUM" with the index, e.g. the third
                // destination gets index 2; a null path becomes an empty string.
                foreach (var d in transferStatus.Dests)
                {
                    infos.Add(new Entry
                    {
                        Key = EJobTargetKey.targets_targetXNUM_destination.ToString().Replace("XNUM", i.ToString(CultureInfo.InvariantCulture)),
                        Value = d.DestinationPath ?? string.Empty
                    });
                    // A destination without status gets no status entry, so the status indexes can
                    // have gaps.
                    if (d.Status != null)
                    {
                        var key = EJobTargetKey.targets_targetXNUM_xstatus_statuscode.ToString().Replace("XNUM", i.ToString(CultureInfo.InvariantCulture));
                        var value = d.Status.internalCode;

                        infos.Add(new Entry{Key = key, Value = value});
                    }

                    i++;
                }


            }

            return new JobInfo(infos.ToArray(), null);
        }
    }
}
