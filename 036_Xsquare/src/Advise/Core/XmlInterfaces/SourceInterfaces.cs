using System.Collections.Generic;

namespace Advise.Core.XmlInterfaces
{
    public interface IXmlSource
    {
    }

    /// <summary>
    /// A source given as a list of alternative medias, of which one is elected.
    /// </summary>
    public interface IXmlMediaSources : IXmlSource
    {
        IEnumerable<IXmlSourceMedia> Medias { get; }

        void RemoveAllSourcesExceptIndex(int index);
    }

    public interface IXmlSourceMedia
    {
    }

    /// <summary>
    /// A clip on a video server.
    /// </summary>
    public interface IXmlSourceClip : IXmlSourceMedia
    {
        Id Id { get; }

        /// <summary>
        /// Null when the job leaves the essence to the source election.
        /// </summary>
        EIXmlEssence? Essence { get; set; }

        IXmlXServer Server { get; }
    }

    public interface IXmlSourceFile : IXmlSourceMedia
    {
    }

    /// <summary>
    /// The addresses of a video server as a job gives them.
    /// </summary>
    public interface IXmlXServer
    {
        string MTPCAddress { get; }

        string GigaAddress1 { get; set; }

        string GigaAddress2 { get; set; }
    }

    public interface IXmlTarget
    {
    }

    public interface IXmlTargetClip : IXmlTarget
    {
        IXmlXServer Server { get; }
    }

    /// <summary>
    /// Essence of a source clip. The names the source election writes (Iframe, LongGop) are the
    /// same values as the names it reads (Videoonly, Audioonly).
    /// </summary>
    public enum EIXmlEssence
    {
        Videoonly,
        Audioonly,
        Both,
        ProRes,
        Iframe = Videoonly,
        LongGop = Audioonly
    }
}
