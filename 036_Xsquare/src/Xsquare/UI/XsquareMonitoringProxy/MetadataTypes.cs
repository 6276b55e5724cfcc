// The types of the Metadatas schema that the metadata classes of this namespace refer to.
namespace Xsquare.UI.XsquareMonitoringProxy {
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// The XmlType namespace puts the value in the Metadatas schema namespace, and each member name
    /// is written as its text value, for example NTSC_DF.
    /// </summary>
    [XmlType(Namespace="http://www.torbetor.tv/XMLSchema/Metadatas/")]
    public enum TC_System { PAL, NTSC_DF, NTSC_NDF }

    /// <summary>
    /// When reading, a text value that matches no member makes XmlSerializer throw
    /// InvalidOperationException.
    /// </summary>
    [XmlType(Namespace="http://www.torbetor.tv/XMLSchema/Metadatas/")]
    public enum VideoCodec { IMX30, IMX40, IMX50, DVCPRO25, DVCPRO50, DVCPROHD, MPEG2HD, AVCIntra50, AVCIntra100, DNxHD, ProRes, MJPEG }

    [XmlType(Namespace="http://www.torbetor.tv/XMLSchema/Metadatas/")]
    public enum VideoStd { SD, HD }

    [XmlType(Namespace="http://www.torbetor.tv/XMLSchema/Metadatas/")]
    public enum VideoSystem { PAL, NTSC, HD720p50, HD720p5994, HD1080i50, HD1080i5994 }

    /// <summary>
    /// Stands for a yes/no flag written as the text No or Yes, not as the XML boolean.
    /// </summary>
    [XmlType(Namespace="http://www.torbetor.tv/XMLSchema/Metadatas/")]
    public enum LegacyBoolean { No, Yes }

    /// <summary>
    /// An anonymous type is declared inline in its element in the schema and has no named type of
    /// its own.
    /// </summary>
    [XmlType(AnonymousType=true, Namespace="http://www.torbetor.tv/XMLSchema/Metadatas/")]
    public enum XFile_File_InfosTypeXT_Video_Aspect_Ratio {
        /// <summary>
        /// XmlEnum maps these members to texts such as 4:3 that cannot be C# identifiers.
        /// </summary>
        [XmlEnum("4:3")] Item43,
        [XmlEnum("16:9")] Item169,
    }

    [XmlType(Namespace="http://www.torbetor.tv/XMLSchema/Metadatas/")]
    public enum EncodingDepth {
        /// <summary>
        /// The bit depth is written as the number text 8 or 10, not as the member name.
        /// </summary>
        [XmlEnum("8")] Item8,
        [XmlEnum("10")] Item10,
    }

    [XmlType(Namespace="http://www.torbetor.tv/XMLSchema/Metadatas/")]
    public enum AudioCodec { PCM16, PCM24, AES3, DolbyE, Mute }

    [XmlType(Namespace="http://www.torbetor.tv/XMLSchema/Metadatas/")]
    public enum VideoType { Normal, SlowMotion }

    /// <summary>
    /// Clip information; its elements and attributes are kept as read.
    /// </summary>
    [XmlType(Namespace="http://www.torbetor.tv/XMLSchema/Metadatas/")]
    public class XFile_Clip_InfosType {
        /// <summary>
        /// Without any other members, this collects every child element as it was read and writes
        /// it back unchanged.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        /// <summary>
        /// Likewise collects every attribute, so unknown attributes survive a read and write.
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// Other clip information; its elements and attributes are kept as read.
    /// </summary>
    [XmlType(Namespace="http://www.torbetor.tv/XMLSchema/Metadatas/")]
    public class Other_Clip_InfosType {
        /// <summary>
        /// It keeps both elements and attributes exactly as read, the same way as
        /// XFile_Clip_InfosType.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
