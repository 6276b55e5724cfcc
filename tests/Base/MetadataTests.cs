/*
 * Round-trips metadata XML through XmlHelper with two sets of generated types, the proxy types and
 * the monitoring types. Each test deserializes a hand-written document with one set, serializes it
 * and reads the output with the other set. A value survives only if both sets agree on element
 * names, namespace and enum text.
 */
using ProjectBase.Utils;
using Xunit;
using Monitoring = Xsquare.UI.XsquareMonitoringProxy;
using Proxy = Xsquare.UI.XsquareProxy;

namespace Security.Tests.Base
{
    public class MetadataTests
    {
        private const string Ns = "http://www.torbetor.tv/XMLSchema/Metadatas/";

        [Fact]
        public void FileInfosReadAndWriteTheirXmlInBothNamespaces()
        {
            string xml = "<XFile_File_InfosType xmlns:m='" + Ns + "'><m:XT_Material_ID>M1</m:XT_Material_ID><m:XT_Video_Codec>DNxHD</m:XT_Video_Codec>"
                + "<m:XT_Video_Aspect_Ratio>16:9</m:XT_Video_Aspect_Ratio><m:XT_Audio_Channels><m:XT_Audio_Channel>PCM24</m:XT_Audio_Channel><m:XT_Audio_Channel>Mute</m:XT_Audio_Channel></m:XT_Audio_Channels></XFile_File_InfosType>";
            Proxy.XFile_File_InfosType read = new XmlHelper<Proxy.XFile_File_InfosType>().Deserialize(xml);
            Assert.Equal("M1", read.XT_Material_ID);
            // The Specified flag is set for an element present in the input and stays false for
            // XT_TC_System, which the sample leaves out.
            Assert.True(read.XT_Video_CodecSpecified);
            Assert.False(read.XT_TC_SystemSpecified);
            // The text 16:9 maps to the enum member Item169.
            Assert.Equal(Proxy.XFile_File_InfosTypeXT_Video_Aspect_Ratio.Item169, read.XT_Video_Aspect_Ratio);

            // Serializing writes the enum's text back and omits the unset element, as the next two
            // asserts check.
            string written = new XmlHelper<Proxy.XFile_File_InfosType>().Serialize(read, false);
            Assert.Contains(">16:9<", written);
            Assert.DoesNotContain("XT_TC_System", written);
            Monitoring.XFile_File_InfosType again = new XmlHelper<Monitoring.XFile_File_InfosType>().Deserialize(written);
            // The monitoring types read the audio channels as an AudioCodec array and the video
            // codec as a VideoCodec value.
            Assert.Equal(new[] { Monitoring.AudioCodec.PCM24, Monitoring.AudioCodec.Mute }, again.XT_Audio_Channels);
            Assert.Equal(Monitoring.VideoCodec.DNxHD, again.XT_Video_Codec);
        }

        [Fact]
        public void ClipAndSessionKeepTheirContentThroughBothNamespaces()
        {
            string clip = "<ClipType UmID='U1' xmlns:m='" + Ns + "'><m:XFile_Clip_Infos><m:Clip_Name>Goal</m:Clip_Name></m:XFile_Clip_Infos></ClipType>";
            var proxy = new XmlHelper<Proxy.ClipType>();
            var monitoring = new XmlHelper<Monitoring.ClipType>();
            // The order is proxy read, proxy write, monitoring read, monitoring write; the UmID
            // attribute and the nested clip name must survive all four.
            string written = monitoring.Serialize(monitoring.Deserialize(proxy.Serialize(proxy.Deserialize(clip), false)), false);
            Assert.Contains("UmID=\"U1\"", written);
            Assert.Contains(">Goal</", written);

            string session = "<XFile_Session_InfosType xmlns:m='" + Ns + "'><m:Session_Time>90</m:Session_Time><m:Session_Team_A>Blue</m:Session_Team_A></XFile_Session_InfosType>";
            // Here Serialize gets true as its second argument, where the calls above pass false;
            // the output must still be readable by the other type set.
            Monitoring.XFile_Session_InfosType read = new XmlHelper<Monitoring.XFile_Session_InfosType>().Deserialize(new XmlHelper<Proxy.XFile_Session_InfosType>().Serialize(new XmlHelper<Proxy.XFile_Session_InfosType>().Deserialize(session), true));
            Assert.Equal("90", read.Session_Time);
            Assert.Equal("Blue", read.Session_Team_A);
        }
    }
}
