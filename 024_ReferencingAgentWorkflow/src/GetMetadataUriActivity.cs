/*
 * Finds the metadata update URI for a transfer job and passes it on as an output argument. The job
 * source must be MediaSources, and its first media item must carry MetadataSourceCustom metadata
 * with a non-empty dictionary. An InvalidOperationException names the first requirement that is
 * not met.
 */
using System;
using System.Activities;
using System.Linq;
using Advise.Jobs;
using Advise.Jobs.Jobs;

namespace ReferencingAgent.Workflow
{
    public sealed class GetMetadataUriActivity : CodeActivity
    {
        public const string MetadataUpdateUriKey = "MetadataUpdateURI";

        [RequiredArgument]
        public InArgument<TransferJob> Job { get; set; }

        [RequiredArgument]
        public OutArgument<Uri> MetadataUri { get; set; }

        protected override void Execute(CodeActivityContext context)
        {
            Uri metadataUri;
            var job = context.GetValue(Job);
            var mediaSources = job.Source as MediaSources;
            if (mediaSources == null)
            {
                throw new InvalidOperationException("Only source type MediaSources is supported");
            }

            // ElementAt(0) throws if the media list is empty; only the first media item is ever
            // looked at.
            var sourceMedia = mediaSources.Media.ElementAt(0);
            if (sourceMedia == null)
            {
                throw new InvalidOperationException("Only source media type SourceMediaAbstract is supported");
            }

            var sourceMetadata = sourceMedia.Metadata as MetadataSourceCustom;
            if (sourceMetadata == null)
            {
                throw new InvalidOperationException("Only source metadata type MetadataSourceCustom is supported");
            }

            if (sourceMetadata.MetadataDictionary == null || !sourceMetadata.MetadataDictionary.Any())
            {
                throw new InvalidOperationException("MetadataDictionary cannot be null or empty");
            }

            // Get metadata uri from custom dictionary
            var urlItem = sourceMetadata.MetadataDictionary.FirstOrDefault(item => item.Key == MetadataUpdateUriKey);
            // The value must be an absolute URI, so a relative value such as "/metadata/1" is
            // rejected here.
            if (urlItem == null || string.IsNullOrEmpty(urlItem.Value) || !Uri.TryCreate(urlItem.Value, UriKind.Absolute, out metadataUri))
            {
                throw new InvalidOperationException(String.Format("MetadataDictionary must contain a key named '{0}' with a valid uri", MetadataUpdateUriKey));
            }

            // Set metadata uri back to context
            context.SetValue(MetadataUri, metadataUri);
        }
    }
}
