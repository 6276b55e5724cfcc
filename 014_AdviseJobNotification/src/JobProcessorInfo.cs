/*
 * Reads processor start, stop and alive notifications into typed fields. The constructor that
 * takes entries first uses IsType to check that notification_type is one of those three processor
 * types. It then fills every field through Init and maps the type to EProcessorNotification. The
 * logger-only constructor passes an array of nulls sized to the number of EJobProcessorKey names.
 * Init therefore finds no keys, so each field is a detached wrapper with default values and
 * ValueUpdated false, and Notification stays null.
 */
using System;
using System.Linq;
using torbetor.services.notification;
using ProjectBase.Tools.Logging;

namespace Advise.JobNotification
{
    public class JobProcessorInfo : Advise.JobNotification.Info
    {
        public NotificationValue<DateTime?> StartTime { get; set; }
        public NotificationValue<DateTime?> StopTime { get; set; }
        public NotificationValue<string> SerialNumber { get; set; }
        public NotificationValue<string> Name { get; set; }
        public NotificationValue<string> Nickname { get; set; }
        public NotificationValue<string> GroupName { get; set; }
        public NotificationValue<string> MachineName { get; set; }
        public NotificationValue<string> JobEndpoint { get; set; }
        public NotificationValue<string> ConfigEndpoint { get; set; }
        public NotificationValue<int?> MaxNbJobs { get; set; }
        public EProcessorNotification? Notification { get; set; }
        public NotificationValue<DateTime?> XSecureValidityTime { get; set; }
        public NotificationValue<string> Version { get; set; }
        public NotificationValue<string> Uuid { get; set; }
        public NotificationValue<string> SessionId { get; set; }
        public NotificationValue<string> Type { get; set; }

        /// <summary>
        /// Every element of this array is null, and values assigned later through the fields never
        /// reach it, so ToString prints nothing for such an instance.
        /// </summary>
        public JobProcessorInfo(Logger logger) : base(new Entry[Enum.GetNames(typeof(EJobProcessorKey)).Count()], logger)
        {
            this.Init();
        }

        public JobProcessorInfo(Entry[] info, Logger logger)
            : base(info, logger)
        {
            // Must stay before GetNotification: this check limits the type to Start, Alive or
            // Stop, so the default branch there is not reached from this constructor.
            if (!Info.IsType(info, typeof(EJobProcessorKey)))
            {
                throw new ArgumentException("Entry[] info is not a JobProcessor", "info");
            }

            this.Init();
            this.Notification = this.GetNotification();
        }

        private void Init()
        {
            this.StartTime = this.GetValue<DateTime?>(EJobProcessorKey.status_start_datetime);
            this.StopTime = this.GetValue<DateTime?>(EJobProcessorKey.status_end_datetime);

            this.SerialNumber = this.GetValue<string>(EJobProcessorKey.processor_serialnumber);
            this.Nickname = this.GetValue<string>(EJobProcessorKey.processor_nickname);
            this.GroupName = this.GetValue<string>(EJobProcessorKey.processor_group);
            this.MaxNbJobs = this.GetValue<int?>(EJobProcessorKey.max_nb_jobs);
            this.Name = this.GetValue<string>(EJobProcessorKey.processor_name);
            this.MachineName = this.GetValue<string>(EJobProcessorKey.processor_hostname);
            this.JobEndpoint = this.GetValue<string>(EJobProcessorKey.jobs_soap_endpoint);
            this.ConfigEndpoint = this.GetValue<string>(EJobProcessorKey.config_soap_endpoint);
            this.XSecureValidityTime = this.GetValue<DateTime?>(EJobProcessorKey.xsecure_license_validity);
            this.Version = this.GetValue<string>(EJobProcessorKey.processor_version);
            this.Uuid = this.GetValue<string>(EJobProcessorKey.processor_uuid);
            this.SessionId = this.GetValue<string>(EJobProcessorKey.processor_session_uuid);
            // Type is never read from the entries; it always starts as a detached empty wrapper
            // that callers can set.
            this.Type = new NotificationValue<string>();
        }

        private EProcessorNotification GetNotification()
        {
            // Reads notification_type again on each call; a missing or non-integer value makes
            // GetNotificationType throw.
            switch (this.GetNotificationType())
            {
                case ENotificationType.StartJobProcessor:
                    return EProcessorNotification.Start;
                case ENotificationType.StopJobProcessor:
                    return EProcessorNotification.Stop;
                case ENotificationType.AliveJobProcessor:
                    return EProcessorNotification.Alive;
                default:
                    throw new InvalidOperationException("Notification : " + this.GetNotificationType() + " not recognize");
            }
        }

    }
}
