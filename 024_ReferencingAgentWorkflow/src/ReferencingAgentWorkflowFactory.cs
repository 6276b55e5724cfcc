/*
 * Builds the referencing agent's workflow extension. WorkflowExtensionFactory is exported through
 * MEF as an IWorkflowExtensionFactory. It returns a ReferencingAgentWorkflowFactory, which
 * GetMetadataActivity requires and uses to create a new MetadataServiceClient for each call.
 */
using System;
using System.ComponentModel.Composition;
using ProjectBase.Configuration;
using Workflow.Common.Activities.Interfaces;

namespace ReferencingAgent.Workflow
{
    public class ReferencingAgentWorkflowFactory : IReferencingAgentWorkflowFactory
    {
        public IMetadataServiceClient<Uri> CreateMetadataServiceClient()
        {
            // A new client is returned each time, and the caller must dispose it.
            return new MetadataServiceClient();
        }
    }

    [Export(typeof(IWorkflowExtensionFactory))]
    public class WorkflowExtensionFactory : IWorkflowExtensionFactory
    {
        public object GetExtension(GenericConfiguration configuration)
        {
            // The configuration is not read; each call returns a new factory.
            return new ReferencingAgentWorkflowFactory();
        }
    }
}
