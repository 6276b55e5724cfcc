using System.Collections.Generic;
using Advise.Core.EntityInterfaces;

namespace Advise.Core.XmlInterfaces
{
    /// <summary>
    /// A job read from job XML, in either format.
    /// </summary>
    public interface IXmlJob
    {
        string XmlId { get; }

        EJobType JobType { get; }

        /// <summary>
        /// Null when the job carries no configuration.
        /// </summary>
        IXmlConfiguration[] Configurations { get; }
    }

    /// <summary>
    /// A job that can be sent to a job processor, with the stored job it belongs to.
    /// </summary>
    public interface IRoutableJob
    {
        IJob JobEntity { get; set; }
    }

    /// <summary>
    /// A job that reads one source and writes to targets.
    /// </summary>
    public interface IXmlJobWithSourceAndTargets : IXmlJob
    {
        IEnumerable<IXmlTarget> XmlTargets { get; }

        IXmlSource XmlSource { get; }
    }

    public interface IXmlDeleteMedia : IXmlJobWithSourceAndTargets
    {
    }

    public interface IXmlCancelJob : IXmlJob
    {
    }

    public interface IXmlUpdateJob : IXmlJob
    {
    }

    /// <summary>
    /// A job that acts on another job, such as a cancel or an update.
    /// </summary>
    public interface IXmlRelatedJob
    {
        long RelatedJobId { get; set; }
    }

    public interface IXmlJobList
    {
        IXmlJob[] JobDtos { get; }
    }

    /// <summary>
    /// A job profile: the values a job takes where it gives none.
    /// </summary>
    public interface IXmlJobProfile
    {
    }

    public interface IXmlAgent
    {
    }

    public interface IXmlConfiguration
    {
    }

    public interface IXmlProcessingStep
    {
    }

    public interface IXmlDictionary
    {
    }
}

namespace Advise.Core.XmlInterfaces
{
    using Advise.Core.XServerInterfaces;

    /// <summary>
    /// An encoder as job XML gives it.
    /// </summary>
    public interface IXmlEncoder
    {
        /// <summary>
        /// A copy with the server's live encoding settings.
        /// </summary>
        IXmlEncoder CloneWith(IEssenceVideoInfo info, EVideoResolution videoResolution, bool? interlaced);
    }
}

namespace Advise.Core.LogInterfaces
{
}
