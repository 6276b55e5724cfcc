// Stand-in for the job XML that the job service hands to the source election (007) and the XServer
// manager (011): jobs with a media list or an edit list of clips on video servers and files, clip
// targets and source-election rules, read from a plain XML file (the tree's job model has only
// the interfaces). Also the source-election defaults service (ISourceElectionConfigurationService).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Advise.Core;
using Advise.Core.Logic.Services;
using Advise.Core.Services;
using Advise.Core.XmlInterfaces;
using Advise.Core.XmlInterfaces.Edl;
using Advise.Core.XmlInterfaces.Grab;

namespace Stubs.Servers.VideoServers
{
    /// <summary>
    /// &lt;Job id="..." [grab="true"]&gt; with an optional &lt;SourceElection&gt; (rules), a source
    /// (&lt;Medias&gt; or &lt;Edl&gt;&lt;Edit&gt;&lt;Track&gt;&lt;Group camera=".."&gt; medias, and
    /// &lt;Auxiliary&gt;&lt;Group&gt;) and &lt;Targets&gt;&lt;Clip mtpc giga1 giga2/&gt;. A media is
    /// &lt;Clip id="101A" idType="LSM" essence="..." mtpc="..." giga1="..." giga2="..."/&gt; (with
    /// neither mtpc nor giga1, a clip has no server) or
    /// &lt;File location="..."/&gt;. Rules: &lt;StorageType|Resolution|Essence [enabled="false"]&gt;
    /// with &lt;Accept&gt;value&lt;/Accept&gt; and &lt;Reject&gt;value&lt;/Reject&gt; items in rank order.
    /// </summary>
    public class JobFile : IXmlJobWithSourceAndTargets
    {
        protected JobFile(XElement job)
        {
            XmlId = (string)job.Attribute("id");
            var election = job.Element("SourceElection");
            Configurations = election == null ? null : new IXmlConfiguration[] { new SourceElection(election) };
            XmlTargets = (job.Element("Targets") ?? new XElement("Targets")).Elements("Clip").Select(t => (IXmlTarget)new TargetClip(t)).ToList();
            var edl = job.Element("Edl");
            XmlSource = edl != null ? (IXmlSource)new EdlSource(edl) : new MediaList(job.Element("Medias"));
        }

        public static JobFile Load(string path)
        {
            var job = XDocument.Load(path).Root;
            return (bool?)job.Attribute("grab") == true ? new GrabJobFile(job) : new JobFile(job);
        }

        public string XmlId { get; private set; }
        public EJobType JobType { get { return this is IXmlGrab ? EJobType.Grab : EJobType.Normal; } }
        public IXmlConfiguration[] Configurations { get; private set; }
        public IEnumerable<IXmlTarget> XmlTargets { get; private set; }
        public IXmlSource XmlSource { get; private set; }

        internal static IXmlSourceMedia ReadMedia(XElement media)
        {
            return media.Name == "Clip" ? (IXmlSourceMedia)new SourceClip(media) : new SourceFile(media);
        }
    }

    public class GrabJobFile : JobFile, IXmlGrab
    {
        internal GrabJobFile(XElement job) : base(job)
        {
        }
    }

    /// <summary>
    /// Alternative medias of a source; election keeps only the elected one.
    /// </summary>
    public class MediaList : IXmlEdlMedia
    {
        private List<IXmlSourceMedia> _medias;

        internal MediaList(XElement medias)
        {
            _medias = medias == null ? new List<IXmlSourceMedia>() : medias.Elements().Select(JobFile.ReadMedia).ToList();
        }

        public IEnumerable<IXmlSourceMedia> Medias { get { return _medias; } }

        public IEnumerable<IXmlEdlMediaItem> MediaItems { get { return _medias.OfType<IXmlEdlMediaItem>(); } }

        public void RemoveAllSourcesExceptIndex(int index)
        {
            _medias = _medias.Skip(index).Take(1).ToList();
        }

        public override string ToString()
        {
            return string.Join(" | ", _medias);
        }
    }

    public class SourceClip : IXmlSourceClip, IXmlEdlMediaItem
    {
        internal SourceClip(XElement clip)
        {
            Id = new Id((string)clip.Attribute("id"), (EIdType)Enum.Parse(typeof(EIdType), (string)clip.Attribute("idType") ?? "LSM"));
            Essence = clip.Attribute("essence") == null ? (EIXmlEssence?)null : (EIXmlEssence)Enum.Parse(typeof(EIXmlEssence), (string)clip.Attribute("essence"));
            Server = clip.Attribute("mtpc") == null && clip.Attribute("giga1") == null ? null : new XmlXServer(clip);
        }

        public Id Id { get; private set; }
        public EIXmlEssence? Essence { get; set; }
        public IXmlXServer Server { get; private set; }

        string IXmlEdlMediaItem.Id { get { return Id.Value; } }

        public override string ToString()
        {
            // Iframe and LongGop are the same values as Videoonly and Audioonly: shown under the
            // names the election writes.
            var essence = Essence == EIXmlEssence.Iframe ? "Iframe" : Essence == EIXmlEssence.LongGop ? "LongGop" : Essence.ToString();
            return "clip " + Id.Value + " on " + Server + (Essence.HasValue ? ", essence " + essence : string.Empty);
        }
    }

    public class SourceFile : IXmlSourceFile, IXmlEdlMediaItem
    {
        internal SourceFile(XElement file)
        {
            Id = (string)file.Attribute("location");
        }

        public string Id { get; private set; }

        public override string ToString()
        {
            return "file " + Id;
        }
    }

    /// <summary>
    /// The addresses of a server; equal when all three addresses are.
    /// </summary>
    public class XmlXServer : IXmlXServer
    {
        public XmlXServer(XElement element)
        {
            MTPCAddress = (string)element.Attribute("mtpc");
            GigaAddress1 = (string)element.Attribute("giga1");
            GigaAddress2 = (string)element.Attribute("giga2");
        }

        public string MTPCAddress { get; private set; }
        public string GigaAddress1 { get; set; }
        public string GigaAddress2 { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as XmlXServer;
            return other != null && other.MTPCAddress == MTPCAddress && other.GigaAddress1 == GigaAddress1 && other.GigaAddress2 == GigaAddress2;
        }

        public override int GetHashCode()
        {
            return (MTPCAddress ?? string.Empty).GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("server (MTPC {0}, giga {1} / {2})", MTPCAddress, GigaAddress1, GigaAddress2);
        }
    }

    public class TargetClip : IXmlTargetClip
    {
        internal TargetClip(XElement clip)
        {
            Server = clip.Attribute("mtpc") == null && clip.Attribute("giga1") == null ? null : new XmlXServer(clip);
        }

        public IXmlXServer Server { get; private set; }

        public override string ToString()
        {
            return "target clip on " + Server;
        }
    }

    public class EdlSource : IXmlSourceEdl
    {
        internal EdlSource(XElement edl)
        {
            Edits = edl.Elements("Edit").Select(e => (IXmlEdlEdit)new Edit(e)).ToList();
        }

        public IEnumerable<IXmlEdlEdit> Edits { get; private set; }

        private class Edit : IXmlEdlEdit, IXmlEdlTrack, IXmlEdlAuxiliaryTrack
        {
            private readonly List<IXmlEdlGroupElement> _groups;

            public Edit(XElement edit)
            {
                Tracks = edit.Elements("Track").Select(t => (IXmlEdlTrack)new Edit(t)).ToList();
                _groups = edit.Elements("Group").Select(g => (IXmlEdlGroupElement)new Group(g)).ToList();
                var auxiliary = edit.Element("Auxiliary");
                AuxiliaryTrack = auxiliary == null ? null : new Edit(auxiliary);
            }

            public IEnumerable<IXmlEdlTrack> Tracks { get; private set; }
            public IXmlEdlAuxiliaryTrack AuxiliaryTrack { get; private set; }
            public IEnumerable<IXmlEdlGroupElement> GroupElements { get { return _groups; } }
            public IXmlEdlGroupElement Group { get { return _groups.FirstOrDefault(); } }
        }

        private class Group : IXmlEdlGroupElement
        {
            public Group(XElement group)
            {
                SelectedCamera = (string)group.Attribute("camera");
                Media = new MediaList(group);
            }

            public string SelectedCamera { get; private set; }
            public IXmlEdlMedia Media { get; private set; }
        }

        public override string ToString()
        {
            return string.Join(Environment.NewLine, Edits.SelectMany((e, i) => e.Tracks.SelectMany(t => t.GroupElements)
                .Concat(e.AuxiliaryTrack == null || e.AuxiliaryTrack.Group == null ? new IXmlEdlGroupElement[0] : new[] { e.AuxiliaryTrack.Group })
                .Select(g => "edit " + (i + 1) + (string.IsNullOrEmpty(g.SelectedCamera) ? string.Empty : " camera " + g.SelectedCamera) + ": " + g.Media)));
        }
    }

    /// <summary>
    /// Source-election rules, applied in their order.
    /// </summary>
    public class SourceElection : IXmlSourceElection, IXmlSequenceOfRules
    {
        internal SourceElection(XElement rules)
        {
            Rules = rules.Elements().Select(Rule.Read).ToList();
        }

        object IXmlSourceElection.Rules { get { return this; } }

        public IEnumerable<IXmlRule> Rules { get; private set; }

        private class Rule<T> : IXmlRule where T : struct
        {
            public Rule(XElement rule)
            {
                Enabled = (bool?)rule.Attribute("enabled") ?? true;
                Items = rule.Elements().Select(i => (IXmlRuleItem<T>)new Item<T>(i)).ToList();
            }

            public bool Enabled { get; private set; }
            public IEnumerable<IXmlRuleItem<T>> Items { get; private set; }
        }

        private class Rule : Rule<EIXmlStorageTypeItem>, IXmlStorageTypeRule
        {
            private Rule(XElement rule) : base(rule)
            {
            }

            public static IXmlRule Read(XElement rule)
            {
                switch (rule.Name.LocalName)
                {
                    case "StorageType":
                        return new Rule(rule);
                    case "Resolution":
                        return new ResolutionRule(rule);
                    default:
                        return new EssenceRule(rule);
                }
            }
        }

        private class ResolutionRule : Rule<EIXmlResolutionItem>, IXmlResolutionRule
        {
            public ResolutionRule(XElement rule) : base(rule)
            {
            }
        }

        private class EssenceRule : Rule<EIXmlEssenceItem>, IXmlEssenceRule
        {
            public EssenceRule(XElement rule) : base(rule)
            {
            }
        }

        private class Item<T> : IXmlRuleItem<T> where T : struct
        {
            public Item(XElement item)
            {
                Usage = (EIXmlUsage)Enum.Parse(typeof(EIXmlUsage), item.Name.LocalName);
                Value = (T)Enum.Parse(typeof(T), item.Value);
            }

            public EIXmlUsage Usage { get; private set; }
            public T Value { get; private set; }
        }
    }

    /// <summary>
    /// The source-election defaults: &lt;SourceElectionDefaults&gt;&lt;Default&gt;rules&lt;/Default&gt;
    /// &lt;Grab&gt;rules&lt;/Grab&gt;&lt;/SourceElectionDefaults&gt;.
    /// </summary>
    public class SourceElectionDefaults : ISourceElectionConfigurationService
    {
        public SourceElectionDefaults(string path)
        {
            var root = XDocument.Load(path).Root;
            DefaultConfiguration = root.Element("Default") == null ? null : new SourceElection(root.Element("Default"));
            DefaultGrabConfiguration = root.Element("Grab") == null ? null : new SourceElection(root.Element("Grab"));
        }

        public IXmlConfiguration DefaultConfiguration { get; private set; }
        public IXmlConfiguration DefaultGrabConfiguration { get; private set; }
    }
}
