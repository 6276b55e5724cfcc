using System;
using System.Xml;
using System.Xml.Serialization;

namespace Advise.Jobs
{
    /// <summary>
    /// A job of the V2 job XML (root element "Job"); the kind of job is its derived type.
    /// </summary>
    [Serializable]
    [XmlRoot("Job")]
    [XmlInclude(typeof(Jobs.TransferJob))]
    [XmlInclude(typeof(Jobs.GrabJob))]
    [XmlInclude(typeof(Jobs.DeleteMediaJob))]
    [XmlInclude(typeof(Jobs.ReferenceJob))]
    [XmlInclude(typeof(Jobs.UpdateJob))]
    [XmlInclude(typeof(Jobs.RetryJob))]
    [XmlInclude(typeof(Jobs.CancelJob))]
    public class Job
    {
        [XmlAttribute]
        public string id;
    }

    /// <summary>
    /// The values a job takes where it gives none (see <see cref="Internal.JobMerger"/>).
    /// </summary>
    [Serializable]
    public class JobProfile
    {
        public Dests Dests;
    }

    /// <summary>
    /// Type of an old-format (V1) job. Any type other than cancel, update and delete is a
    /// transfer.
    /// </summary>
    public enum JobType
    {
        TRANSFER,
        CANCEL_XSTREAM,
        UPDATE,
        DELETE
    }

    /// <summary>
    /// Counting mode of a train-out timecode: non-drop or drop frame.
    /// </summary>
    public enum DTC
    {
        NDF,
        DF
    }

    [Serializable]
    public class DictionaryItem
    {
        [XmlAttribute]
        public string Key;

        [XmlAttribute]
        public string Value;
    }

    /// <summary>
    /// A named value stored for an entity (FK is the entity's key).
    /// </summary>
    [Serializable]
    public class Property
    {
        public object FK;

        public string Name;

        public object Value;
    }

    public enum EntityType
    {
        eEntityXmlValueType
    }

    /// <summary>
    /// Status of a job or a request: numeric code, text and internal code. Faults of the job
    /// services carry it as "Status".
    /// </summary>
    [Serializable]
    [XmlType(Namespace = StatusNamespace)]
    [XmlRoot("Status", Namespace = StatusNamespace)]
    public class StatusType
    {
        public const string StatusNamespace = "http://www.vendor.example/XMLSchema/Status/";

        public int code;

        public string Brief;

        public string ExtraInfo;

        public string internalCode;
    }

    /// <summary>
    /// Metadata of a destination, read from a metadata service: whatever elements and attributes
    /// the service gives.
    /// </summary>
    [Serializable]
    [XmlRoot("DestMetadata", Namespace = "")]
    public class DestMetadata
    {
        [XmlAnyElement]
        public XmlElement[] Any;

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr;
    }

    /// <summary>
    /// An enumeration served by the configuration and job services.
    /// </summary>
    [Serializable]
    public class Enum
    {
    }

    /// <summary>
    /// State of a video server (XServerDto.State), as the XServer entity's state.
    /// </summary>
    public enum TorbetorEnum
    {
        Avail,
        Dead,
        NotAvailable,
        NotWorking,
        Ok
    }
}
