using ProjectBase.Configuration;

namespace Workflow.Common.Activities.Interfaces
{
    /// <summary>
    /// MEF contract of a workflow pack part that gives the host a workflow extension.
    /// </summary>
    public interface IWorkflowExtensionFactory
    {
        /// <summary>
        /// Returns the extension to add to the workflow, built from the pack's configuration.
        /// </summary>
        object GetExtension(GenericConfiguration configuration);
    }
}
