/*
 * Runs workflow activities of the scan-folder and referencing agents through WorkflowInvoker. Each
 * run gets one named input and the test reads named outputs. The tests also check the Context
 * helpers that decide steps, folders and final status. MediaJob builds a TransferJob with one
 * media file source whose metadata carries the update URI. The metadata test serves a temporary
 * folder through MetadataHttpServer for the activity to download from.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using Advise.Jobs;
using Advise.Jobs.Jobs;
using ProjectBase.Configuration;
using ReferencingAgent.Workflow;
using ScanFolderAgent.Workflow;
using Stubs.Servers.Metadata;
using Workflow.Common.Activities.Interfaces;
using Xunit;

namespace Security.Tests.Workflow
{
    public class WorkflowActivityTests
    {
        /// <summary>
        /// Inputs are passed by argument name. The result maps each out argument's name to its
        /// value, and the extension is registered only when given.
        /// </summary>
        private static IDictionary<string, object> Run(Activity activity, string name, object value, object extension = null)
        {
            var invoker = new WorkflowInvoker(activity);
            if (extension != null)
            {
                invoker.Extensions.Add(extension);
            }
            return invoker.Invoke(new Dictionary<string, object> { { name, value } });
        }

        private static TransferJob MediaJob(string uri, params Dest[] dests)
        {
            // The key comes from GetMetadataUriActivity's own constant, so that activity finds the
            // URI.
            var metadata = new MetadataSourceCustom { MetadataDictionary = new[] { new DictionaryItem { Key = GetMetadataUriActivity.MetadataUpdateUriKey, Value = uri } } };
            return new TransferJob
            {
                Source = new MediaSources { Media = new SourceMediaAbstract[] { new SourceMediaFile { location = "/in/clip.mxf", Metadata = metadata } } },
                Dests = new Dests { Dest = dests }
            };
        }

        private static SourceInfo SourceOf(SourceAbstract source)
        {
            // Only the Source of the job matters to this activity.
            return (SourceInfo)Run(new GetSourceInfoActivity(), "Job", new TransferJob { Source = source })["SourceInfo"];
        }

        [Fact]
        public void GetSourceInfoGivesKindAndPathOfEachSource()
        {
            Assert.IsType<SourceAudioInfo>(SourceOf(new SourceAudio { location = "/in/a.wav" }));
            Assert.IsType<SourcePictureInfo>(SourceOf(new SourcePicture { location = "/in/p.png" }));
            var sequence = SourceOf(new SourceGraphicalSequence { location = "/in/seq/f001.dpx" });
            Assert.Equal("/in/seq/f001.dpx", Assert.IsType<SourceGraphicalSequenceInfo>(sequence).FullPath);
            Assert.Equal("/in/clip.mxf", Assert.IsType<SourceMediaFileInfo>(SourceOf(MediaJob("http://x/").Source)).FullPath);
            // A job with a null source is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => SourceOf(null));
        }

        [Fact]
        public void ScanFolderDecisionsFollowSettingsAndSourceKind()
        {
            // Each "Key=Value" string becomes a DictionaryItem. "DoneFolder=" gives an empty
            // value, and the two boolean settings are given in different letter cases.
            var settings = new[] { "DoneFolder=", "ErrorFolder=/err", "CreateMetadata=TRUE", "AllowGrowing=true" }
                .Select(s => new DictionaryItem { Key = s.Split('=')[0], Value = s.Split('=')[1] }).ToArray();
            var media = new ScanFolderAgent.Workflow.Context { Configuration = new ScanFolderAgent.Workflow.Configuration(settings), SourceInfo = SourceOf(MediaJob("http://x/").Source) };
            Assert.True(media.ShouldCreateMetadata);
            Assert.False(media.ShouldUpdateMetadata);
            media.MetadataJob = new CreateMetadataJob();
            Assert.True(media.ShouldUpdateMetadata);
            // The empty DoneFolder reads back as null. The media file itself is what gets moved or
            // deleted, and this media source with metadata creation counts 4 steps.
            Assert.Equal(new object[] { null, "/err", "/in/clip.mxf", 4 }, new object[] { media.DoneFolder, media.ErrorFolder, media.FileOrDirectoryToBeMovedOrDeleted, media.GetTotalStep() });
            media.UpdateCurrentStep();
            // After one UpdateCurrentStep, the step total on error is expected to be 1.
            Assert.Equal(1, media.UpdateTotalStepOnError());

            var sequence = new ScanFolderAgent.Workflow.Context { Configuration = media.Configuration, SourceInfo = new SourceGraphicalSequenceInfo { FullPath = "/in/seq/f001.dpx" } };
            Assert.False(sequence.ShouldCreateMetadata);
            // For a graphical sequence the folder of the frames, ending in a separator, is moved
            // or deleted instead of the frame file. No metadata is created, and the total is 2
            // steps.
            Assert.Equal("/in/seq" + Path.DirectorySeparatorChar, sequence.FileOrDirectoryToBeMovedOrDeleted);
            Assert.Equal(2, sequence.GetTotalStep());
            // A boolean setting that is neither form of true or false makes the Configuration
            // constructor throw FormatException.
            Assert.Throws<FormatException>(() => new ScanFolderAgent.Workflow.Configuration(new[] { new DictionaryItem { Key = "AllowGrowing", Value = "yes" } }));
        }

        [Fact]
        public void ReferencingDownloadsMetadataAndPicksReferencingsToPerform()
        {
            var dest = new DestFile
            {
                Referencings = new[]
                {
                    new ReferencingAbstract { referencingMode = ReferencingMode.Referenced, referencingModeSpecified = true },
                    new ReferencingAbstract { referencingMode = ReferencingMode.Referenced, referencingModeSpecified = true, generation = ActivationMode.Active, generationSpecified = true },
                    new ReferencingAbstract { referencingMode = ReferencingMode.Passive, referencingModeSpecified = true }
                }
            };
            // Two destinations: the first has three referencings and the second has none.
            var job = MediaJob("http://127.0.0.1:18410/metadata/m1", dest, new DestFile());
            var uri = (Uri)Run(new GetMetadataUriActivity(), "Job", job)["MetadataUri"];

            // The extension is exported through MEF from WorkflowExtensionFactory for the
            // ReferencingAgent configuration and handed to GetMetadataActivity.
            var extension = new CompositionContainer(new TypeCatalog(typeof(WorkflowExtensionFactory)))
                .GetExportedValue<IWorkflowExtensionFactory>().GetExtension(new GenericConfiguration("ReferencingAgent", new Dictionary()));
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "wf-metadata-" + Guid.NewGuid())).FullName;
            File.WriteAllText(Path.Combine(folder, "m1.xml"), "<M type='Clip' Match='A-B'><Title>Goal</Title><Players><P>Ann</P><P>Bo</P></Players></M>");
            DestMetadata metadata;
            // The server answers only for files in the temporary folder, and it is disposed before
            // the folder is deleted.
            using (new MetadataHttpServer("http://127.0.0.1:18410/", folder))
            {
                metadata = (DestMetadata)Run(new GetMetadataActivity(), "MetadataUri", uri, extension)["Metadata"];
                // xUnit's Assert.Throws matches the exact type, so the failed download must
                // surface as a plain Exception.
                Assert.Throws<Exception>(() => Run(new GetMetadataActivity(), "MetadataUri", new Uri("http://127.0.0.1:18410/metadata/none"), extension));
            }
            Directory.Delete(folder, true);
            // The root's child elements and its attributes are kept, except "type", which is
            // absent from AnyAttr.
            Assert.Equal(new[] { "Title", "Players" }, metadata.Any.Select(e => e.Name));
            Assert.Equal(new[] { "Match" }, metadata.AnyAttr.Select(a => a.Name));

            // Of the first destination's three referencings, one is kept, and its
            // referencingModeSpecified flag is cleared.
            var dests = (Dest[])Run(new ExtractDestReferencingsActivity(), "Job", job)["Dests"];
            var kept = Assert.Single(((DestFile)dests[0]).Referencings);
            Assert.False(kept.referencingModeSpecified);
            // The activity also changed the job's own referencing objects: two of them now have
            // generation set to Active, where only one had it before.
            Assert.Equal(new[] { ActivationMode.Active, ActivationMode.Active }, dest.Referencings.Where(r => r.generationSpecified).Select(r => r.generation).ToArray());

            // "Destination0" is the transfer result of destination index 0, and index 1 has no
            // entry, so its path is null.
            var context = new ReferencingAgent.Workflow.Context { Dests = dests, TransferResults = new Dictionary { { "Destination0", "/out/clip.mxf" } } };
            context.ReferenceStatus.Status = 3;
            context.CurrentJobInfo.Status = 9;
            // FinalStatus gives the job info status, 9, while the job has not succeeded.
            Assert.Equal(new object[] { "/out/clip.mxf", null, 2, 9 }, new object[] { context.GetDestinationPath(0), context.GetDestinationPath(1), context.GetTotalStep(), context.FinalStatus });
            context.CurrentJobInfo.Succeeded = true;
            // Once the job has succeeded, FinalStatus gives the reference status, 3.
            Assert.Equal(3, context.FinalStatus);
            // Only the destination that kept a referencing can be processed.
            Assert.Equal(new[] { true, false }, dests.Select(context.CanProcessDest));
        }

        [Fact]
        public void GetMetadataUriRefusesJobsWithoutAnAbsoluteMetadataUri()
        {
            // A job whose source carries no metadata and a job with a relative metadata URI both
            // throw InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => Run(new GetMetadataUriActivity(), "Job", new TransferJob { Source = new SourceAudio() }));
            Assert.Throws<InvalidOperationException>(() => Run(new GetMetadataUriActivity(), "Job", MediaJob("metadata/m1")));
        }
    }
}
