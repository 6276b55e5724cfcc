using System;
using System.Xml.Serialization;

namespace Advise.Jobs.Jobs
{
    /// <summary>
    /// Copies a source to destinations.
    /// </summary>
    [Serializable]
    public class TransferJob : Job
    {
        [XmlElement("MediaSources", typeof(MediaSources))]
        [XmlElement("SourceAudio", typeof(SourceAudio))]
        [XmlElement("SourceGraphicalSequence", typeof(SourceGraphicalSequence))]
        [XmlElement("SourcePicture", typeof(SourcePicture))]
        public SourceAbstract Source;

        public Dests Dests;
    }

    [Serializable]
    public class GrabJob : Job
    {
    }

    [Serializable]
    public class DeleteMediaJob : Job
    {
    }

    [Serializable]
    public class ReferenceJob : Job
    {
    }

    [Serializable]
    public class MoveFileJob : Job
    {
    }

    [Serializable]
    public class CreateMetadataJob : Job
    {
    }

    [Serializable]
    public class RetryJob : Job
    {
    }

    /// <summary>
    /// Cancels the job with id RelatedJobId.
    /// </summary>
    [Serializable]
    public class CancelJob : Job
    {
        public long RelatedJobId;
    }

    /// <summary>
    /// Moves the train-out (end) timecode of the job with id RelatedJobId.
    /// </summary>
    [Serializable]
    public class UpdateJob : Job
    {
        public long RelatedJobId;

        public string TrainOutTC;

        public DTC TrainOutDTC;
    }
}
