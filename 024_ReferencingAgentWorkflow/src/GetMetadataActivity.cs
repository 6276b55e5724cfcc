/*
 * Downloads metadata from a URI through a client created by the workflow factory extension and
 * turns it into a DestMetadata object. The response is parsed as XML and its root's "type"
 * attribute is removed. The document is then rebuilt under a root named DestMetadata carrying the
 * original children and remaining attributes, so it deserializes whatever the root was called.
 * CacheMetadata declares the extension as required, so the workflow runtime checks that it is
 * registered before the activity runs.
 */
using System;
using System.Activities;
using System.Linq;
using System.Xml.Linq;
using Advise.Jobs;
using ProjectBase.Utils;
using ServiceStack.Common.Extensions;

namespace ReferencingAgent.Workflow
{
    public sealed class GetMetadataActivity : CodeActivity
    {
        /// <summary>
        /// Built once on first use and shared by all instances of the activity.
        /// </summary>
        private static readonly Lazy<XmlHelper<DestMetadata>> XmlHelper = new Lazy<XmlHelper<DestMetadata>>(
               () => new XmlHelper<DestMetadata>());

        [RequiredArgument]
        public InArgument<Uri> MetadataUri { get; set; }

        [RequiredArgument]
        public OutArgument<DestMetadata> Metadata { get; set; }

        protected override void Execute(CodeActivityContext context)
        {
            var uri = context.GetValue(MetadataUri);
            var workflowFactory = context.GetExtension<IReferencingAgentWorkflowFactory>();

            // The using block disposes the client, and its HTTP connection, once the metadata has
            // been read or an error is thrown.
            using (var metadataClient = workflowFactory.CreateMetadataServiceClient())
            {
                var metadata = metadataClient.GetMetadata(uri);
                // XDocument.Parse throws if the response text is not well-formed XML.
                var metadataXDocument = XDocument.Parse(metadata);

                if (metadataXDocument.Root == null)
                {
                    throw new InvalidOperationException(String.Format("Metadata at {0} not valid", uri));
                }

                // Remove the type attribute from the root
                var typeAttribute = metadataXDocument.Root.Attributes().FirstOrDefault(a => a.Name.LocalName == "type");
                if (typeAttribute != null)
                {
                    // Removed before the attributes are copied below, so it never reaches the new
                    // root.
                    typeAttribute.Remove();
                }

                // Ensure the metadata contains the root node
                var destMetadataDocument = new XDocument(new XElement("DestMetadata", metadataXDocument.Root.Elements()));
                metadataXDocument.Root.Attributes().ForEach(destMetadataDocument.Root.Add);

                var destMetadata = XmlHelper.Value.Deserialize(destMetadataDocument.ToString());
                context.SetValue(Metadata, destMetadata);
            }
        }

        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            metadata.RequireExtension<IReferencingAgentWorkflowFactory>();
            base.CacheMetadata(metadata);
        }

    }
}
