using System.Collections.Generic;

namespace Advise.Core.XmlInterfaces.Edl
{
    /// <summary>
    /// A source given as an edit list.
    /// </summary>
    public interface IXmlSourceEdl : IXmlSource
    {
        IEnumerable<IXmlEdlEdit> Edits { get; }
    }

    public interface IXmlEdlEdit
    {
        IEnumerable<IXmlEdlTrack> Tracks { get; }

        IXmlEdlAuxiliaryTrack AuxiliaryTrack { get; }
    }

    public interface IXmlEdlTrack
    {
        IEnumerable<IXmlEdlGroupElement> GroupElements { get; }
    }

    public interface IXmlEdlAuxiliaryTrack
    {
        /// <summary>
        /// Null when the track has no group.
        /// </summary>
        IXmlEdlGroupElement Group { get; }
    }

    public interface IXmlEdlGroupElement
    {
        string SelectedCamera { get; }

        IXmlEdlMedia Media { get; }
    }

    /// <summary>
    /// The alternative medias of one group element.
    /// </summary>
    public interface IXmlEdlMedia : IXmlMediaSources
    {
        IEnumerable<IXmlEdlMediaItem> MediaItems { get; }
    }

    public interface IXmlEdlMediaItem
    {
        string Id { get; }
    }
}
