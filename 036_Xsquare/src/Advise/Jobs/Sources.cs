/*
 * Defines the source shapes of a job: audio, picture and graphical-sequence sources hold one
 * location, and MediaSources holds alternative media, each of which may carry custom key/value
 * metadata. The XmlInclude and KnownType pairs on each abstract base let XmlSerializer and
 * DataContractSerializer write and read the concrete subclasses through the base type, so a new
 * subclass needs both attributes on its base.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Advise.Jobs
{
    /// <summary>
    /// The source of a job.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(MediaSources))]
    [XmlInclude(typeof(SourceAudio))]
    [XmlInclude(typeof(SourceGraphicalSequence))]
    [XmlInclude(typeof(SourcePicture))]
    [KnownType(typeof(MediaSources))]
    [KnownType(typeof(SourceAudio))]
    [KnownType(typeof(SourceGraphicalSequence))]
    [KnownType(typeof(SourcePicture))]
    public abstract class SourceAbstract
    {
    }

    /// <summary>
    /// Alternative medias of one source.
    /// </summary>
    [Serializable]
    public class MediaSources : SourceAbstract
    {
        /// <summary>
        /// Each medium is written as a repeated Media element directly under the source, with no
        /// wrapping array element.
        /// </summary>
        [XmlElement("Media")]
        public SourceMediaAbstract[] Media;
    }

    [Serializable]
    public class SourceAudio : SourceAbstract
    {
        /// <summary>
        /// Written as a location attribute rather than an element.
        /// </summary>
        [XmlAttribute]
        public string location;
    }

    [Serializable]
    public class SourceGraphicalSequence : SourceAbstract
    {
        [XmlAttribute]
        public string location;
    }

    [Serializable]
    public class SourcePicture : SourceAbstract
    {
        [XmlAttribute]
        public string location;
    }

    [Serializable]
    [XmlInclude(typeof(SourceMediaFile))]
    [KnownType(typeof(SourceMediaFile))]
    public abstract class SourceMediaAbstract
    {
        /// <summary>
        /// Written as a Metadata element whose concrete type is marked with xsi:type, which is
        /// resolved through the XmlInclude on MetadataSourceAbstract.
        /// </summary>
        public MetadataSourceAbstract Metadata;
    }

    [Serializable]
    public class SourceMediaFile : SourceMediaAbstract
    {
        [XmlAttribute]
        public string location;
    }

    [Serializable]
    [XmlInclude(typeof(MetadataSourceCustom))]
    [KnownType(typeof(MetadataSourceCustom))]
    public abstract class MetadataSourceAbstract
    {
    }

    /// <summary>
    /// Metadata given as key/value items.
    /// </summary>
    [Serializable]
    public class MetadataSourceCustom : MetadataSourceAbstract
    {
        /// <summary>
        /// Each pair is a repeated Item element with no wrapping element.
        /// </summary>
        [XmlElement("Item")]
        public DictionaryItem[] MetadataDictionary;
    }

    /// <summary>
    /// Base of the file formats.
    /// </summary>
    [Serializable]
    public abstract class FormatFile
    {
    }

    /// <summary>
    /// Base of the clip formats.
    /// </summary>
    [Serializable]
    public abstract class FormatClip
    {
    }
}
