/*
 * Runs SourceElectionService on jobs built from XML and checks which source clip it keeps. Elect
 * wraps the medias and optional election rules in a Job element, elects against fresh stub
 * devices, and returns the single medium left. Every case therefore expects the list of
 * alternatives to shrink to one clip, or the election to fail. The edit-list test instead walks
 * the groups of a Job with an Edl.
 */
using System.Linq;
using Advise.Core.XmlInterfaces;
using Advise.Core.XmlInterfaces.Edl;
using Advise.Jobs.SourceElection;
using Advise.Logic.Linx;
using Stubs.Servers.VideoServers;
using Xunit;

namespace Security.Tests.VideoServers
{
    [Collection("VideoServers")]
    public class SourceElectionTests
    {
        /// <summary>
        /// The default rules accept long GOP and I-frame essences and HD resolution, and reject SD.
        /// </summary>
        private const string Rules = "<SourceElection><Essence><Accept>LongGop</Accept><Accept>Iframe</Accept></Essence>"
            + "<Resolution><Accept>Hd</Accept><Reject>Sd</Reject></Resolution></SourceElection>";

        private static IXmlSourceClip Elect(string medias, string rules = Rules)
        {
            using (var devices = new VideoServerDevices())
            {
                var job = VideoServerDevices.Job("<Job>" + rules + "<Medias>" + medias + "</Medias></Job>");
                new SourceElectionService(new LogicLinxService(devices.Manager, devices.Network), null).ElectSource(job);
                // Single throws if more than one medium remains, so the election must have removed
                // every other alternative.
                return (IXmlSourceClip)((IXmlMediaSources)job.XmlSource).Medias.Single();
            }
        }

        [Fact]
        public void FirstRankedUsableAlternativeIsElected()
        {
            // 999A does not exist, 101A is I-frame only: the long GOP of 103B ranks first.
            var elected = Elect("<Clip id='999A' mtpc='127.0.0.61'/><Clip id='101A' giga1='10.50.1.1'/><Clip id='103B' mtpc='127.0.0.61'/>");

            Assert.Equal("103B", elected.Id.Value);
            Assert.Equal(EIXmlEssence.LongGop, elected.Essence);
        }

        [Fact]
        public void AllLongGopSourcesOfSeveralClipsAreStillChecked()
        {
            // Both clips are marked LongGop, and 999A does not exist, so the election has to go on
            // and check 201A.
            var elected = Elect("<Clip id='999A' mtpc='127.0.0.61' essence='LongGop'/><Clip id='201A' mtpc='127.0.0.62' essence='LongGop'/>");

            Assert.Equal("201A", elected.Id.Value);
        }

        [Fact]
        public void OldOrDisconnectedServerTakesTheDegradedIframePath()
        {
            Assert.Equal(EIXmlEssence.Iframe, Elect("<Clip id='201A' mtpc='127.0.0.62'/>").Essence);
            Assert.Equal(EIXmlEssence.Iframe, Elect("<Clip id='401A' mtpc='127.0.0.64'/>").Essence);
        }

        [Fact]
        public void UnusableSourcesCannotBeElected()
        {
            // With Hd and Uhd rejected, the only alternative is unusable.
            var error = Assert.Throws<Advise.Core.Services.CannotElectSourceException>(() =>
                Elect("<Clip id='101A' mtpc='127.0.0.61'/>", "<SourceElection><Resolution><Reject>Hd</Reject><Reject>Uhd</Reject></Resolution></SourceElection>"));
            // The outer exception wraps the CannotElectSourceException type named through this
            // file's using directives.
            Assert.IsType<CannotElectSourceException>(error.InnerException);
        }

        [Fact]
        public void EditListGroupsAreElectedAndMulticamGroupsKept()
        {
            using (var devices = new VideoServerDevices())
            {
                var job = VideoServerDevices.Job("<Job>" + Rules + "<Edl><Edit><Track>"
                    + "<Group><Clip id='101A' mtpc='127.0.0.61'/><Clip id='103B' mtpc='127.0.0.61'/></Group>"
                    + "<Group camera='B'><Clip id='101A' mtpc='127.0.0.61'/><Clip id='103B' mtpc='127.0.0.61'/></Group>"
                    + "</Track></Edit><Edit><Track><Group><Clip id='104C' mtpc='127.0.0.61'/></Group></Track></Edit></Edl></Job>");

                new SourceElectionService(new LogicLinxService(devices.Manager, devices.Network), null).ElectSource(job);

                // Groups are flattened across edits and tracks in document order. Indexes 0 and 1
                // are the two groups of the first edit, and 2 is the group of the second edit.
                var groups = ((IXmlSourceEdl)job.XmlSource).Edits.SelectMany(e => e.Tracks.SelectMany(t => t.GroupElements)).ToList();
                var first = (IXmlSourceClip)groups[0].Media.Medias.Single();
                Assert.Equal("101A", first.Id.Value);
                Assert.Equal(EIXmlEssence.Iframe, first.Essence);
                // The group with a camera attribute keeps both of its clips instead of being
                // reduced to one.
                Assert.Equal(2, groups[1].Media.Medias.Count());
                Assert.Equal(EIXmlEssence.ProRes, ((IXmlSourceClip)groups[2].Media.Medias.Single()).Essence);
            }
        }
    }
}
