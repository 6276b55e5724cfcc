/*
 * Declares a builder that turns a job's media sources into an ordered list of candidate sources,
 * and the shape of a candidate: a media index plus a storage type, an essence and a resolution,
 * each with its own sort rank.
 */
using System.Collections.Generic;
using Advise.Core.XmlInterfaces;

namespace Advise.Jobs.SourceElection
{
    public interface ISourceMatrixBuilder
    {
        IXmlMediaSources JobSource { get; }
        IEnumerable<ISource> CreateAndSortSourceMatrix();
    }

    public interface ISource
    {
        int Index { get; set; }
        EIXmlStorageTypeItem StorageType { get; set; }
        int StorageTypeSort { get; set; }
        EIXmlEssenceItem? Essence { get; set; }
        int EssenceSort { get; set; }
        EIXmlResolutionItem? Resolution { get; set; }
        int ResolutionSort { get; set; }
    }
}
