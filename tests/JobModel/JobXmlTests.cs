/*
 * Exercises the job XML layer. It round-trips the flat format and the xsi:type-based format
 * through one shared helper, maps list entries to wrapper types, converts flat transfers, and
 * merges a job with a profile. Each round-trip parses XML written by the step before, so writing
 * and reading must stay symmetric.
 */
using System.Linq;
using Advise.Core;
using Advise.Core.Exceptions;
using Advise.Jobs;
using Advise.Jobs.Internal.V1;
using Advise.Jobs.Internal.Wrapping;
using Advise.Jobs.Internal.Wrapping.Convertion;
using Advise.Jobs.Internal.Wrapping.Utils;
using Advise.Jobs.Internal.Wrapping.Wrappers;
using Advise.Jobs.Jobs;
using Advise.Jobs.Wrapping.V2;
using ProjectBase.Tools.Logging;
using ProjectBase.Utils;
using Xunit;

namespace Security.Tests.JobModel
{
    public class JobXmlTests
    {
        /// <summary>
        /// Namespace declaration added to xsi:type-based elements so their xsi:type attributes
        /// resolve to concrete job and destination classes.
        /// </summary>
        private const string Xsi = "xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance'";
        private readonly XmlJobHelper _helper = new XmlJobHelper();

        /// <summary>
        /// Always produces the id 'V1-1' and inserts the raw field elements after the type. The
        /// assertions and the expected conversion message depend on that fixed id.
        /// </summary>
        private static string V1(string type, string fields)
        {
            return "<TORBETOR_XFile_Job><Job_Id>V1-1</Job_Id><Job_Type>" + type + "</Job_Type>" + fields + "</TORBETOR_XFile_Job>";
        }

        [Fact]
        public void ReadsWritesAndWrapsJobsOfBothFormats()
        {
            var update = Assert.IsType<V1UpdateWrapper>(_helper.CreateJobFromString(V1("UPDATE", "<Job_Id_To_Update>1042</Job_Id_To_Update><Job_Train_Out_TC>10:20:30:00</Job_Train_Out_TC>")));
            Assert.Equal(EJobType.Unknown, update.JobType);
            var again = (V1UpdateWrapper)_helper.CreateJobFromString(_helper.CreateXmlFromJob(update));
            Assert.Equal(new[] { "V1-1", "1042", "10:20:30:00" }, new[] { again.XmlId, again.RelatedJobId, again.JobTrainOutTC });
            var transfer = (V1TransferWrapper)_helper.CreateJobFromString(V1("TRANSFER", ""));
            // Update copies fields of the update job onto the transfer, so the timecode shows up
            // in the transfer's written XML.
            transfer.Update(update);
            Assert.Contains("<Job_Train_Out_TC>10:20:30:00</Job_Train_Out_TC>", _helper.CreateXmlFromJob(transfer));

            var cancel = Assert.IsType<CancelWrapper>(_helper.CreateJobFromString("<Job " + Xsi + " xsi:type='CancelJob' id='V2-1'><RelatedJobId>7</RelatedJobId></Job>"));
            var cancelAgain = (CancelWrapper)_helper.CreateJobFromString(_helper.CreateXmlFromJob(cancel));
            Assert.Equal(EJobType.Cancel, cancelAgain.JobType);
            Assert.Equal(7, cancelAgain.RelatedJobId);

            // List order must be kept, since the expected wrapper types are compared position by
            // position.
            var list = new XmlHelper<TORBETOR_XFile_Job_List>().Deserialize("<TORBETOR_XFile_Job_List>"
                + string.Concat(new[] { "TRANSFER", "UPDATE", "CANCEL_XSTREAM", "DELETE" }.Select(t => V1(t, ""))) + "</TORBETOR_XFile_Job_List>");
            Assert.Equal(new[] { typeof(V1TransferWrapper), typeof(V1UpdateWrapper), typeof(V1CancelWrapper), typeof(V1DeleteWrapper) },
                new V1JobList(list).JobDtos.Select(j => j.GetType()));
        }

        [Fact]
        public void ConvertsV1JobsToV2()
        {
            var converter = new V1ToV2Converter(new DebugLogger());
            var v2 = converter.CreateV2JobFromV1Job((V1JobWrapper)_helper.CreateJobFromString(V1("TRANSFER", "<Job_Dest_File>/out/a.mxf</Job_Dest_File>")));
            var transfer = Assert.IsType<TransferJob>((Job)v2);
            Assert.Equal("/out/a.mxf", ((DestFile)transfer.Dests.Dest.Single()).location);
            Assert.Equal("V1-1", v2.XmlId);

            var cancel = (V1JobWrapper)_helper.CreateJobFromString(V1("CANCEL_XSTREAM", "<Job_Id_To_Cancel>job-7</Job_Id_To_Cancel>"));
            // A cancel job is expected to have no conversion, so it throws with a message naming
            // its id.
            Assert.Contains("Cannot convert V1 job 'V1-1'", Assert.Throws<V1ToV2ConversionException>(() => converter.CreateV2JobFromV1Job(cancel)).Message);
        }

        [Fact]
        public void MergesJobWithProfileAndStopsWhenAskedTo()
        {
            var job = _helper.CreateJobFromString("<Job " + Xsi + " xsi:type='TransferJob'><Dests><Dest xsi:type='DestFile' location='/out/a.mxf' /><Dest xsi:type='DestFile'><Referencing referencingMode='Passive' /></Dest></Dests></Job>");
            var profile = new XmlHelper<JobProfile>().Deserialize("<JobProfile " + Xsi + "><Dests><Dest xsi:type='DestFile' location='/default/a.mxf'><Referencing generation='Active' /></Dest>"
                + "<Dest xsi:type='DestFile' location='/default/b.mp4'><Referencing referencingMode='Referenced' generation='Active' /></Dest></Dests></JobProfile>");
            var merger = new JobMergerWrapper();
            // Trace: the job keeps its own '/out/a.mxf' but takes the profile's Active generation.
            // The second destination takes '/default/b.mp4' and the generation, while its own
            // Passive mode wins over Referenced.
            merger.Merge(job, new JobProfileWrapper(profile));
            var dests = ((TransferJob)(Job)(JobWrapper)job).Dests.Dest.Cast<DestFile>().ToArray();
            Assert.Equal(new[] { "/out/a.mxf", "/default/b.mp4" }, dests.Select(d => d.location));
            Assert.Equal(ActivationMode.Active, dests[0].Referencings[0].generation);
            Assert.Equal(ReferencingMode.Passive, dests[1].Referencings[0].referencingMode);
            // The Specified flag must be set along with the copied generation, or XmlSerializer
            // would leave the value out.
            Assert.True(dests[1].Referencings[0].generationSpecified);

            bool stop = true;
            // The handler reads the captured flag when the event fires, so flipping it between
            // merges changes the outcome without re-subscribing.
            merger.UnmergeableTypesDetected += (s, e) => e.StopMerge = stop;
            var picture = new SourcePicture();
            // Picture and audio sources differ in type, which raises the event. With StopMerge
            // set, nothing is copied.
            merger.Merge(new SourceWrapper(picture), new SourceWrapper(new SourceAudio { location = "/in/a.wav" }));
            Assert.Null(picture.location);
            stop = false;
            merger.Merge(new SourceWrapper(picture), new SourceWrapper(new SourceAudio { location = "/in/a.wav" }));
            Assert.Equal("/in/a.wav", picture.location);
        }
    }
}
