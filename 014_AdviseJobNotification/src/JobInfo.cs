using System;
using System.Collections.Generic;
using System.Linq;
using torbetor.services.notification;
using Advise.JobNotification;
using ProjectBase.Tools.Logging;
using ProjectBase.Utils;

namespace Advise.JobNotification
{
    /// <summary>
    /// A job notification with its target list; any failure is logged and then rethrown, so a
    /// half-built instance is never returned.
    /// </summary>
    public class JobInfo : Info
    {
        public JobInfo(Entry[] info, Logger logger)
                : base(info, logger)
        {
            try
            {
                // Must come first, because a notification that is not a job would otherwise be
                // parsed with the wrong key set.
                if (!IsType(info, typeof(EJobKey)))
                {
                    throw new ArgumentException("Entry[] info is not a Job.", "info");
                }

                this.TargetNumber = this.GetValue<long?>(EJobKey.targets_number);
                // A missing or unparsable count is set to 0, which leaves Targets empty instead of
                // failing in the loop below.
                if (!this.TargetNumber.Value.HasValue || !this.TargetNumber.Value.HasValue)
                {
                    logger.LogInfo("target_number not provided => no target will be parsed.");
                    // This Value setter also writes "0" into the underlying entry, which changes
                    // the shared info array.
                    this.TargetNumber.Value = 0;
                }

                XmlFullFilename = this.GetValue<string>(EJobKey.xml_fullfilename);
                JobTypeInternal = this.GetValue<string>(EJobKey.jobtype_internal);
                JobTypeFromXml = this.GetValue<long?>(EJobKey.jobtype_original);

                SourceTypeCode = this.GetValue<string>(EJobKey.source_type);
                SourcePath = this.GetValue<string>(EJobKey.source_path);
                SourceClipName = this.GetValue<string>(EJobKey.source_clipname);
                SourceFormat = this.GetValue<string>(EJobKey.source_format);
                SourceName = this.GetValue<string>(EJobKey.source_name);
                SourceType = this.GetValue<string>(EJobKey.source_type);

                InitiatorName = this.GetValue<string>(EJobKey.initiator_name);
                InitiatorXmlUnitName = this.GetValue<string>(EJobKey.initiator_xmlunitname);
                InitiatorXmlUnitPath = this.GetValue<string>(EJobKey.initiator_xmlunitpath);
                InitiatorMachineName = this.GetValue<string>(EJobKey.initiator_machinename);
                InitiatorUserName = this.GetValue<string>(EJobKey.initiator_username);
                // CreationTime is a non-nullable DateTime, so a missing key gives
                // DateTime.MinValue.
                CreationTime = this.GetValue<DateTime>(EJobKey.status_creation_datetime);
                JobIdInternal = this.GetValue<long?>(EJobKey.jobid_internal);
                StartTime = this.GetValue<DateTime?>(EJobKey.status_start_datetime);
                EndTime = this.GetValue<DateTime?>(EJobKey.status_end_datetime);
                PercentCompleted = this.GetValue<double?>(EJobKey.status_percentcompleted);
                CurrentStep = this.GetValue<double?>(EJobKey.status_currentstep);
                TotalStep = this.GetValue<double?>(EJobKey.status_totalstep);

                //Temporary Retro-Compatibilite
                if (this.PercentCompleted.EntryValue == null)
                {
                    this.PercentCompleted = this.GetValue<double?>(EJobKey.status_percentCompleted);
                }

                MeanFrameRate = this.GetValue<double?>(EJobKey.status_meanframerate);

                //Temporary Retro-Compatibilite
                if (this.MeanFrameRate.EntryValue == null)
                {
                    this.MeanFrameRate = this.GetValue<double?>(EJobKey.status_meanrate);
                }

                InstantFrameRate = this.GetValue<double?>(EJobKey.status_instantframerate);

                //Temporary Retro-Compatibilite
                if (this.InstantFrameRate.EntryValue == null)
                {
                    this.InstantFrameRate = this.GetValue<double?>(EJobKey.status_instantrate);
                }

                MeanByteRate = this.GetValue<double?>(EJobKey.status_meanbyterate);
                InstantByteRate = this.GetValue<double?>(EJobKey.status_instantbyterate);
                InitiatorType = this.GetValue<string>(EJobKey.initiator_type);
                JobIdFromXml = this.GetValue<string>(EJobKey.jobid_fromxml);
                LinkedJobIdInternal = this.GetValue<long?>(EJobKey.linkedjobid_internal);
                // A missing state gives default(EState); use EntryValue == null to tell a missing
                // key from a real value.
                State = this.GetValue<EState>(EJobKey.state);
                PreviousState = this.GetValue<EState?>(EJobKey.previous_state);
                StatusCode = this.GetValue<int?>(EJobKey.xstatus_statuscode);

                //Temporary Retro-Compatibilite
                if (this.StatusCode.EntryValue == null)
                {
                    this.StatusCode = this.GetValue<int?>(EJobKey.xstatus_statusCode);
                }

                StatusExtraInfo = this.GetValue<string>(EJobKey.xstatus_extrainfo);

                //Temporary Retro-Compatibilite
                if (this.StatusExtraInfo.EntryValue == null)
                {
                    this.StatusExtraInfo = this.GetValue<string>(EJobKey.xstatus_extraInfo);
                }

                AdviseJobId = this.GetValue<long?>(EJobKey.jobid_advise);
                ProcessorSerialNumber = this.GetValue<string>(EJobKey.processor_serialnumber);

                SourceCodec = this.GetValue<string>(EJobKey.source_codec);
                SourceVideoBitrate = this.GetValue<long?>(EJobKey.source_video_bitrate);
                SourceCurrentDate = this.GetValue<DateTime?>(EJobKey.source_current_date);
                SourceStartDate = this.GetValue<DateTime?>(EJobKey.source_start_date);
                SourceStopDate = this.GetValue<DateTime?>(EJobKey.source_stop_date);

                SourceCurrentTc = this.GetValue<string>(EJobKey.source_current_tc);
                SourceStartTc = this.GetValue<string>(EJobKey.source_start_tc);
                SourceStopTc = this.GetValue<string>(EJobKey.source_stop_tc);

                // SourceMetadatas
                SourceMetadatasUmid = this.GetValue<string>(EJobKey.source_metadatas_umid);
                SourceMetadatasVarid = this.GetValue<string>(EJobKey.source_metadatas_varid);
                SourceMetadatasNumClip = this.GetValue<string>(EJobKey.source_metadatas_numclip);
                SourceMetadatasCamera = this.GetValue<string>(EJobKey.source_metadatas_camera);
                SourceMetadatasUserNumber = this.GetValue<string>(EJobKey.source_metadatas_user_number);
                SourceMetadatasClipName = this.GetValue<string>(EJobKey.source_metadatas_clipname);

                // SourceMetadatas SourceTcType
                SourceTCType = this.GetValue<ETCType>(EJobKey.source_tc_type);

                // Jobx Processor Uuid
                Uuid = this.GetValue<string>(EJobKey.processor_uuid);
                ParentAdviseJobId = this.GetValue<long?>(EJobKey.parent_jobid_advise);
                ChildJobCount = this.GetValue<long?>(EJobKey.child_job_count);

                this.Targets = new List<JobTargetInfo>();
                // Target indexes start at 0; every target reads its own keys from the same entry
                // array.
                for (int i = 0; i < this.TargetNumber.Value.Value; i++)
                {
                    JobTargetInfo targetInfo = new JobTargetInfo(info, i, logger);

                    this.Targets.Add(targetInfo);
                }

                // Runs last, after all fields are set; only JobNotification is accepted, and any
                // other type throws.
                this.notification = this.GetNotification();
            }
            catch (Exception ex)
            {
                logger.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// The raw array, including any values written back by the setters.
        /// </summary>
        public Entry[] Entries { get { return info; } }

        EJobNotification? notification;

        /// <summary>
        /// Gets the notification.
        /// </summary>
        /// <returns></returns>
        private EJobNotification GetNotification()
        {
            ENotificationType type = this.GetNotificationType();
            if (type == ENotificationType.JobNotification)
                return EJobNotification.Job;

            // The notification type is read a second time only to build this error message.
            throw new InvalidOperationException("Notification : " + this.GetNotificationType() + " not recognize");
        }

        #region Properties

        public List<JobTargetInfo> Targets { get; private set; }

        /// <summary>
        /// Number of Target
        /// </summary>
        public NotificationValue<long?> TargetNumber { get; private set; }

        public NotificationValue<long?> JobIdInternal { get; private set; }

        /// <summary>
        /// Full xml filename
        /// </summary>
        public NotificationValue<string> XmlFullFilename { get; private set; }

        /// <summary>
        /// Source like in :source_name element of xml
        /// </summary>
        public NotificationValue<string> SourceName { get; private set; }

        /// <summary>
        /// Source type
        /// </summary>
        public NotificationValue<string> SourceType { get; private set; }

        public NotificationValue<string> SourceFormat { get; private set; }

        /// <summary>
        /// Source Type
        /// </summary>
        public NotificationValue<string> SourceTypeCode { get; private set; }

        /// <summary>
        /// Source path
        /// </summary>
        public NotificationValue<string> SourcePath { get; private set; }

        /// <summary>
        /// Source Clip Name
        /// </summary>
        public NotificationValue<string> SourceClipName { get; private set; }

        /// <summary>
        /// Source codec (H264, MPEG2, XAVC,...)
        /// </summary>
        public NotificationValue<string> SourceCodec { get; private set; }

        /// <summary>
        /// Source bit rate (bitrate)
        /// </summary>
        public NotificationValue<long?> SourceVideoBitrate { get; private set; }

        /// <summary>
        /// Source current date (ex :2017-04-25T10:27:45Z)
        /// </summary>
        public NotificationValue<DateTime?> SourceCurrentDate { get; private set; }

        /// <summary>
        /// Source current time code (ex :14:56:13:00)
        /// </summary>
        public NotificationValue<string> SourceCurrentTc { get; private set; }

        /// <summary>
        /// Source start date (ex :2017-04-25T10:27:45Z)
        /// </summary>
        public NotificationValue<DateTime?> SourceStartDate { get; private set; }

        /// <summary>
        /// Source start time code (ex :14:56:13:00)
        /// </summary>
        public NotificationValue<string> SourceStartTc { get; private set; }

        /// <summary>
        /// Source stop date (ex :2017-04-25T10:27:45Z)
        /// </summary>
        public NotificationValue<DateTime?> SourceStopDate { get; private set; }

        /// <summary>
        /// Source stop time code (ex :14:56:13:00)
        /// </summary>
        public NotificationValue<string> SourceStopTc { get; private set; }

        /// <summary>
        /// Source RealTime
        /// </summary>
        [Obsolete]
        public NotificationValue<double?> SourceRealTime { get; private set; }

        /// <summary>
        /// Clip UMID
        /// </summary>
        public NotificationValue<string> SourceMetadatasUmid { get; private set; }

        /// <summary>
        /// VarID (Metadata UID)
        /// </summary>
        public NotificationValue<string> SourceMetadatasVarid { get; private set; }

        /// <summary>
        /// Numclip
        /// </summary>
        public NotificationValue<string> SourceMetadatasNumClip { get; private set; }

        /// <summary>
        /// Camera Number (GlobalSetting)
        /// </summary>
        public NotificationValue<string> SourceMetadatasCamera { get; private set; }

        /// <summary>
        /// UserNumber
        /// </summary>
        public NotificationValue<string> SourceMetadatasUserNumber { get; private set; }

        /// <summary>
        /// ClipName
        /// </summary>
        [Obsolete]
        public NotificationValue<string> SourceMetadatasClipName { get; private set; }

        /// <summary>
        /// Job Type read from xml (like L2D)
        /// </summary>
        public NotificationValue<long?> JobTypeFromXml { get; private set; }

        /// <summary>
        /// Start time
        /// </summary>
        public NotificationValue<DateTime?> StartTime { get; private set; }

        /// <summary>
        /// End time
        /// </summary>
        public NotificationValue<DateTime?> EndTime { get; private set; }

        /// <summary>
        /// Job progress
        /// </summary>
        public NotificationValue<double?> PercentCompleted { get; private set; }

        public NotificationValue<double?> CurrentStep { get; private set; }

        /// <summary>
        /// Total steps
        /// </summary>
        public NotificationValue<double?> TotalStep { get; private set; }

        /// <summary>
        /// Job type expressed internally. Must match with EJobTypeInternal
        /// </summary>
        public NotificationValue<string> JobTypeInternal { get; private set; }

        /// <summary>
        /// MeanFrameRate
        /// </summary>
        public NotificationValue<double?> MeanFrameRate { get; private set; }

        /// <summary>
        /// InstantFrameRate
        /// </summary>
        public NotificationValue<double?> InstantFrameRate { get; private set; }

        /// <summary>
        /// MeanByteRate
        /// </summary>
        public NotificationValue<double?> MeanByteRate { get; private set; }

        /// <summary>
        /// InstantByteRate
        /// </summary>
        public NotificationValue<double?> InstantByteRate { get; private set; }

        /// <summary>
        /// Name of the initiator
        /// </summary>
        public NotificationValue<string> InitiatorName { get; private set; }

        /// <summary>
        /// Xmlunit name of the initiator
        /// </summary>
        public NotificationValue<string> InitiatorXmlUnitName { get; private set; }

        /// <summary>
        /// Xmlunit path of the initiator
        /// </summary>
        public NotificationValue<string> InitiatorXmlUnitPath { get; private set; }

        /// <summary>
        /// Name of the machine's initiator
        /// </summary>
        [Obsolete]
        public NotificationValue<string> InitiatorMachineName { get; private set; }

        /// <summary>
        /// Name of the user's initiator
        /// </summary>
        [Obsolete]
        public NotificationValue<string> InitiatorUserName { get; private set; }

        /// <summary>
        /// Type of the initiator
        /// </summary>
        [Obsolete]
        public NotificationValue<string> InitiatorType { get; private set; }

        /// <summary>
        /// Job id (from the xml)
        /// </summary>
        [Obsolete]
        public NotificationValue<string> JobIdFromXml { get; private set; }

        /// <summary>
        /// Linked internal job id
        /// </summary>
        public NotificationValue<long?> LinkedJobIdInternal { get; private set; }

        /// <summary>
        /// State of the job
        /// </summary>
        public NotificationValue<EState> State { get; private set; }

        /// <summary>
        /// Previous state
        /// </summary>
        public NotificationValue<EState?> PreviousState { get; private set; }
        public NotificationValue<int?> StatusCode { get; private set; }

        /// <summary>
        /// Info about the status
        /// </summary>
        public NotificationValue<string> StatusExtraInfo { get; private set; }

        /// <summary>
        /// Job creation time
        /// </summary>
        public NotificationValue<DateTime> CreationTime { get; private set; }

        /// <summary>
        /// Job id Advise
        /// </summary>
        public NotificationValue<long?> AdviseJobId { get; private set; }

        /// <summary>
        /// JobProcessor Serial Number
        /// </summary>
        public NotificationValue<string> ProcessorSerialNumber { get; private set; }

        /// <summary>
        /// JobProcessor Uuid
        /// </summary>
        public NotificationValue<string> Uuid { get; private set; }

        /// <summary>
        /// Source TimeCode type
        /// </summary>
        public NotificationValue<ETCType> SourceTCType { get; private set; }

        /// <summary>
        /// The notification
        /// </summary>
        public EJobNotification? Notification
        {
            get { return notification; }
        }

        /// <summary>
        /// The parent job ids Advise
        /// </summary>
        public NotificationValue<long?> ParentAdviseJobId { get; private set; }

        /// <summary>
        /// The number of child job
        /// </summary>
        public NotificationValue<long?> ChildJobCount { get; private set; }

        #endregion
    }
}
