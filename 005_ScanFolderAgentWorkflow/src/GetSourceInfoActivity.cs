/*
 * Turns a transfer job's source into a typed SourceInfo that keeps only the source's location, so
 * later workflow steps can branch on the kind of source. The activity tests for audio, graphical
 * sequence and picture sources in that order, then for the first media file inside a MediaSources
 * collection, and returns at the first match. Context reads the result to decide whether metadata
 * creation applies and whether to move a single file or a sequence's whole folder.
 */
using System;
using System.Activities;
using System.Linq;
using Advise.Jobs;
using Advise.Jobs.Jobs;

namespace ScanFolderAgent.Workflow
{
    /// <summary>
    /// The subclasses add no data; their runtime type alone tells Context which kind of source was
    /// found, and Context, itself serializable, holds one.
    /// </summary>
    [Serializable]
    public abstract class SourceInfo
    {
        public string FullPath { get; set; }

        protected SourceInfo()
        { }
    }

    [Serializable]
    public class SourceAudioInfo : SourceInfo
    {
        public SourceAudioInfo()
        { }
    }

    [Serializable]
    public class SourceGraphicalSequenceInfo : SourceInfo
    {
        public SourceGraphicalSequenceInfo()
        { }
    }

    [Serializable]
    public class SourceMediaFileInfo : SourceInfo
    {
        public SourceMediaFileInfo()
        { }
    }

    [Serializable]
    public class SourcePictureInfo : SourceInfo
    {
        public SourcePictureInfo()
        { }
    }

    public sealed class GetSourceInfoActivity : CodeActivity
    {
        [RequiredArgument]
        public InArgument<TransferJob> Job { get; set; }

        [RequiredArgument]
        public OutArgument<SourceInfo> SourceInfo { get; set; }

        protected override void Execute(CodeActivityContext context)
        {
            TransferJob job = context.GetValue(Job);

            SourceAudio sourceAudio = job.Source as SourceAudio;
            if (sourceAudio != null)
            {
                context.SetValue(SourceInfo, new SourceAudioInfo { FullPath = sourceAudio.location });
                return;
            }

            SourceGraphicalSequence sourceGraphicalSequence = job.Source as SourceGraphicalSequence;
            if (sourceGraphicalSequence != null)
            {
                context.SetValue(SourceInfo,
                                 new SourceGraphicalSequenceInfo { FullPath = sourceGraphicalSequence.location });
                return;
            }

            SourcePicture sourcePicture = job.Source as SourcePicture;
            if (sourcePicture != null)
            {
                context.SetValue(SourceInfo, new SourcePictureInfo { FullPath = sourcePicture.location });
                return;
            }

            MediaSources mediaSources = job.Source as MediaSources;
            if (mediaSources != null)
            {
                // Only the first SourceMediaFile counts; other Media entries are ignored, and a
                // collection with none falls through to the exception.
                SourceMediaFile sourceMediaFile =
                    mediaSources.Media.OfType<SourceMediaFile>().FirstOrDefault();

                if (sourceMediaFile != null)
                {
                    context.SetValue(SourceInfo,
                                     new SourceMediaFileInfo { FullPath = sourceMediaFile.location });
                    return;
                }
            }

            // A null job source also ends here, since each "as" cast yields null.
            throw new ArgumentException(
                "Job does not have a SourceAudio, SourceMediaFile, SourceGraphicalSequence or SourcePicture source");
        }
    }
}
