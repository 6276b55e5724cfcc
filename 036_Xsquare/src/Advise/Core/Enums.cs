/*
 * Enumerations for jobs, the reasons a job is queued, referencing tools and source and target
 * kinds. Members of EJobReasonForBeingQueued and EResourceReached carry XmlEnum attributes, so
 * XmlSerializer reads and writes the given status-code strings instead of the member names.
 */
using System.Xml.Serialization;

namespace Advise.Core
{
    public enum
        EDomainCode
    {
        JOB_TYPE_LOAD,
        TARGET_TYPE_LOAD,
        TARGET_TRANSCODING_LOAD,
        SOURCE_ELECTION
    }

    public enum
        EJobType
    {
        Normal,
        Grab,
        BackupEdl,
        RenderEdl,
        Delete,
        FileToAvid,
        XtToAvid,
        Cancel,
        Update,
        Hierarchical,
        MoveFile,
        CreateMetadata,
        Retry,
        Reference,
        FileTransfer,
        Unknown
    }

    public enum
        EJobVersion
    {
        V1,
        V2
    }

    public enum
        EJobReasonForBeingQueued
    {
        /// <summary>
        /// XmlSerializer matches the attribute text exactly, and a string that matches no XmlEnum
        /// value makes deserialization fail.
        /// </summary>
        [XmlEnum( "ADVISE_E_JOBPROCESSOR_NOT_ALIVE" )]
        JobProcessorNotAlive,

        [XmlEnum( "TR_E_NOT_FOUND_OBJECT" )]
        JobProcessorNotFound,

        [XmlEnum( "ADVISE_E_TR_NO_ACTIVE_JOB_PROCESSOR_IN_CLUSTER" )]
        NoActiveJobProcessorInCluster,

        [XmlEnum( "XYS_E_NOT_STARTED" )]
        OrchestratorNotStarted,

        [XmlEnum( "ADVISE_E_TARGET_DEST_MAX_DESTINATIONS_REACHED" )]
        TotalMaxDestReached,

        /// <summary>
        /// Explicit value: the members above are 0 to 4, and the ones below continue from 21, so
        /// HierachicalJobProcessing is 21 and NoActiveProcessorInClusterMatchingCriteria is 26. The
        /// integers 5 to 19 name no member.
        /// </summary>
        [XmlEnum( "Unknown" )]
        Unknown = 20,

        [XmlEnum( "ADVISEF_HIERARCHICAL_JOB" )]
        HierachicalJobProcessing,

        [XmlEnum( "XY_E_SERVER_BUSY" )]
        XServerBusy,

        [XmlEnum( "ADVISE_E_TARGET_DEST_MAX_TRANSCODING_TARGETS_REACHED" )]
        TotalMaxTransReached,

        [XmlEnum( "ADVISE_E_SCANFOLDER_NOT_AVAILABLE" )]
        ScanFolderNotAvailable,

        [XmlEnum( "ADVISEF_WAIT_FOR_PREVIOUS_ALLOCATION" )]
        WaitForPreviousJobToBeSent,

        [XmlEnum( "ADVISE_E_NO_ACTIVE_JOBPROCESSOR_CLUSTERINSTANCE_MATCHING_CRITERIA" )]
        NoActiveProcessorInClusterMatchingCriteria        
    }

    public enum
        EReferencer
    {
        Xedio,
        FinalCutPro,
        FinalCutProX,
        AvidWebServices,
        TorbetorEdl,
        Adobe
    }

    public enum
        EReferencingMode
    {
        Unknown,
        Auto,
        After
    }

    public enum
        EReportSourceType
    {
        /// <summary>
        /// There are no XmlEnum attributes here, so XmlSerializer would use these member names,
        /// lowercase as written, as their text.
        /// </summary>
        unknown,
        clip,
        train,
        /// <summary>
        /// The @ prefix is not part of the name, so the member is called file.
        /// </summary>
        @file,
        playlist,
        timeline,
        graphical_sequence,
        audio,
        folder
    }

    public enum
        EResourceReached
    {
        /// <summary>
        /// As the first member it is 0, the default for an unassigned field of this type.
        /// </summary>
        [XmlEnum( "Unknown" )]
        Unknown,

        [XmlEnum( "ADVISE_E_DEVICE_MAX_RUNNING_TARGETS_REACHED" )]
        MaxRunningTargetsReached,

        [XmlEnum( "ADVISE_E_DEVICE_MAX_TRANSCODING_TARGETS_REACHED" )]
        MaxTranscodingTargetsReached,                
    }

    public enum
        ESourceType
    {
        Unknown,
        Clip,
        File,
        PLE,
        PLR,
        GraphicalSequence,
        Audio
    }

    public enum
        ETargetType
    {
        /// <summary>
        /// Value 0, the default for an unassigned field; ToString and serialization use the
        /// spelling as written.
        /// </summary>
        Unkwown,
        Clip,
        File,
        AvidTM,
        Referencing
    }

    public enum
        ETargetTranscoding
    {
        Unkwown,
        Transcoding,
        NonTranscoding
    }
}
