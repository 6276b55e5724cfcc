using System.Collections.Generic;

namespace Advise.Core.XmlInterfaces
{
    /// <summary>
    /// The source-election configuration of a job or the default one.
    /// </summary>
    public interface IXmlSourceElection : IXmlConfiguration
    {
        /// <summary>
        /// An <see cref="IXmlSequenceOfRules"/>, or another kind of rule set the election skips.
        /// </summary>
        object Rules { get; }
    }

    /// <summary>
    /// Rules applied in order: earlier rules rank the sources first.
    /// </summary>
    public interface IXmlSequenceOfRules
    {
        IEnumerable<IXmlRule> Rules { get; }
    }

    public interface IXmlRule
    {
        bool Enabled { get; }
    }

    /// <summary>
    /// One item of a rule: sources with this value are rejected, or ranked by the item's position.
    /// </summary>
    public interface IXmlRuleItem<T>
    {
        EIXmlUsage Usage { get; }

        T Value { get; }
    }

    public interface IXmlStorageTypeRule : IXmlRule
    {
        IEnumerable<IXmlRuleItem<EIXmlStorageTypeItem>> Items { get; }
    }

    public interface IXmlResolutionRule : IXmlRule
    {
        IEnumerable<IXmlRuleItem<EIXmlResolutionItem>> Items { get; }
    }

    public interface IXmlEssenceRule : IXmlRule
    {
        IEnumerable<IXmlRuleItem<EIXmlEssenceItem>> Items { get; }
    }

    public enum EIXmlUsage
    {
        Accept,
        Reject
    }

    /// <summary>
    /// Where a source is stored. Clips on video servers (Lsms) are the archive the election checks
    /// against the server; files on volumes (Vols) are active storage taken as they are; a media
    /// of unknown kind gets Automatic.
    /// </summary>
    public enum EIXmlStorageTypeItem
    {
        Automatic,
        Active,
        Archive,
        Vols = Active,
        Lsms = Archive
    }

    /// <summary>
    /// Essence of a source variant: the video-only essence is the I-frame one and the audio-only
    /// essence the long-GOP one, under either name.
    /// </summary>
    public enum EIXmlEssenceItem
    {
        Videoonly,
        Audioonly,
        Iframe = Videoonly,
        LongGop = Audioonly
    }

    /// <summary>
    /// Resolution of a source variant: high is HD, low is SD, and the proxy of a clip with both
    /// essences is UHD, under either name.
    /// </summary>
    public enum EIXmlResolutionItem
    {
        High,
        Low,
        Proxy,
        Hd = High,
        Sd = Low,
        Uhd = Proxy
    }
}
