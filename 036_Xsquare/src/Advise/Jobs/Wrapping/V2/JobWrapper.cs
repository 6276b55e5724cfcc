/*
 * Wraps V2 job objects so that routing and XML code can treat them through common interfaces. Each
 * wrapper keeps the inner object and converts back to it implicitly, so the same instance is
 * returned and no copy is made. JobWrapper derives the job type from the runtime class of the
 * inner job. The typed subclasses expose the fields of their job through read/write properties, so
 * writes go straight into the wrapped job.
 */
using System;
using System.Collections.Generic;
using Advise.Core;
using Advise.Core.EntityInterfaces;
using Advise.Core.XmlInterfaces;
using Advise.Jobs.Jobs;
using Advise.Jobs.Transfer;

namespace Advise.Jobs.Wrapping.V2
{
    /// <summary>
    /// A V2 job; converts to the wrapped <see cref="Job"/>, which is the same object.
    /// </summary>
    [Serializable]
    public class JobWrapper : IXmlJob, IRoutableJob
    {
        /// <summary>
        /// Keyed by exact runtime type: a subclass of a listed job that is not itself listed gets
        /// EJobType.Unknown.
        /// </summary>
        private static readonly Dictionary<Type, EJobType> JobTypes = new Dictionary<Type, EJobType>
        {
            { typeof(TransferJob), EJobType.Normal }, { typeof(GrabJob), EJobType.Grab },
            { typeof(DeleteMediaJob), EJobType.Delete }, { typeof(CancelJob), EJobType.Cancel },
            { typeof(UpdateJob), EJobType.Update }, { typeof(MoveFileJob), EJobType.MoveFile },
            { typeof(CreateMetadataJob), EJobType.CreateMetadata }, { typeof(RetryJob), EJobType.Retry },
            { typeof(ReferenceJob), EJobType.Reference }, { typeof(TransferFileJob), EJobType.FileTransfer }
        };

        /// <summary>
        /// Set once from the constructor; subclasses cast it to their own job type in their Inner
        /// property.
        /// </summary>
        protected readonly Job job;

        /// <summary>
        /// Excluded from binary serialization, so a deserialized wrapper has a null JobEntity until
        /// it is assigned again.
        /// </summary>
        [NonSerialized]
        private IJob jobEntity;

        public JobWrapper(Job job)
        {
            this.job = job;
        }

        public static implicit operator Job(JobWrapper wrapper)
        {
            // A null wrapper converts to null instead of throwing.
            return wrapper == null ? null : wrapper.job;
        }

        public string XmlId
        {
            get { return job.id; }
        }

        public EJobType JobType
        {
            get
            {
                EJobType type;
                // For example, a CancelJob gives EJobType.Cancel, and a job type missing from the
                // table gives EJobType.Unknown.
                return JobTypes.TryGetValue(job.GetType(), out type) ? type : EJobType.Unknown;
            }
        }

        public IJob JobEntity
        {
            get { return jobEntity; }
            set { jobEntity = value; }
        }

        /// <summary>
        /// The V2 jobs of this model carry no configuration.
        /// </summary>
        public IXmlConfiguration[] Configurations
        {
            // Returns null, not an empty array, so callers must check for null before iterating.
            get { return null; }
        }
    }

    /// <summary>
    /// A V2 cancel job.
    /// </summary>
    [Serializable]
    public class CancelWrapper : JobWrapper, IXmlCancelJob, IXmlRelatedJob
    {
        public CancelWrapper(CancelJob job)
            : base(job)
        {
        }

        public CancelJob Inner
        {
            // Public, unlike the Inner of UpdateWrapper.
            get { return (CancelJob)job; }
        }

        public long RelatedJobId
        {
            get { return Inner.RelatedJobId; }
            // Writes into the wrapped CancelJob, so the change shows up in the Job obtained
            // through the conversion operator.
            set { Inner.RelatedJobId = value; }
        }
    }

    /// <summary>
    /// An update job, whose train-out timecode can be read and written.
    /// </summary>
    public interface IXmlUpdateJobWrapper
    {
        DTC JobTrainOutDTC { get; set; }

        string JobTrainOutTC { get; set; }
    }

    /// <summary>
    /// A V2 update job.
    /// </summary>
    [Serializable]
    public class UpdateWrapper : JobWrapper, IXmlUpdateJob, IXmlRelatedJob, IXmlUpdateJobWrapper
    {
        public UpdateWrapper(UpdateJob job)
            : base(job)
        {
        }

        private UpdateJob Inner
        {
            get { return (UpdateJob)job; }
        }

        public long RelatedJobId
        {
            get { return Inner.RelatedJobId; }
            set { Inner.RelatedJobId = value; }
        }

        public DTC JobTrainOutDTC
        {
            get { return Inner.TrainOutDTC; }
            // The DTC and the timecode string are separate fields of UpdateJob, and setting one
            // does not update the other.
            set { Inner.TrainOutDTC = value; }
        }

        public string JobTrainOutTC
        {
            get { return Inner.TrainOutTC; }
            set { Inner.TrainOutTC = value; }
        }
    }

    /// <summary>
    /// The source of a V2 job; converts to the wrapped <see cref="SourceAbstract"/>.
    /// </summary>
    public class SourceWrapper : IXmlSource
    {
        private readonly SourceAbstract source;

        public SourceWrapper(SourceAbstract source)
        {
            this.source = source;
        }

        public static implicit operator SourceAbstract(SourceWrapper wrapper)
        {
            // As with the job conversion, a null wrapper yields null.
            return wrapper == null ? null : wrapper.source;
        }
    }

    /// <summary>
    /// A V2 job profile; converts to the wrapped <see cref="JobProfile"/>.
    /// </summary>
    public class JobProfileWrapper : IXmlJobProfile
    {
        private readonly JobProfile profile;

        public JobProfileWrapper(JobProfile profile)
        {
            this.profile = profile;
        }

        public static implicit operator JobProfile(JobProfileWrapper wrapper)
        {
            return wrapper == null ? null : wrapper.profile;
        }
    }
}
