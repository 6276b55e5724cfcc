/*
 * Gives, as a string, the id of the job a V1 cancel or update job refers to.
 */
using Advise.Core.XmlInterfaces;

namespace Advise.Jobs.Internal.Wrapping.Wrappers
{
    public interface IV1RelatedJob
    {
        string RelatedJobId { get; }
    }
}
