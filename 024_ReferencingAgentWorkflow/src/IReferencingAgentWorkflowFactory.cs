/*
 * Supplies workflow activities with new metadata service clients.
 */
using System;

namespace ReferencingAgent.Workflow
{
    public interface IReferencingAgentWorkflowFactory
    {
        IMetadataServiceClient<Uri> CreateMetadataServiceClient();
    }
}
