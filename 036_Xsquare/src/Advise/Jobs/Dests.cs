using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Advise.Jobs
{
    [Serializable]
    public class Dests
    {
        [XmlElement("Dest")]
        public Dest[] Dest;
    }

    /// <summary>
    /// A destination of a job.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(DestFile))]
    [KnownType(typeof(DestFile))]
    public abstract class Dest
    {
    }

    /// <summary>
    /// A file destination, with the referencings made once the file is written.
    /// </summary>
    [Serializable]
    public class DestFile : Dest
    {
        [XmlAttribute]
        public string location;

        [XmlElement("Referencing")]
        public ReferencingAbstract[] Referencings;
    }

    /// <summary>
    /// A referencing of a written file; each value counts only when its Specified flag is set.
    /// </summary>
    [Serializable]
    public class ReferencingAbstract
    {
        [XmlAttribute]
        public ReferencingMode referencingMode;

        [XmlIgnore]
        public bool referencingModeSpecified;

        [XmlAttribute]
        public ActivationMode generation;

        [XmlIgnore]
        public bool generationSpecified;
    }

    public enum ReferencingMode
    {
        Referenced,
        Passive
    }

    public enum ActivationMode
    {
        Inactive,
        Active
    }
}
