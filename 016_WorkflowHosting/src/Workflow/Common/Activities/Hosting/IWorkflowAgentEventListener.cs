namespace Workflow.Common.Activities.Hosting
{
    /// <summary>
    /// Told by a <see cref="WorkflowAgent"/> about the events of the workflow service it hosts.
    /// </summary>
    public interface IWorkflowAgentEventListener
    {
        /// <summary>
        /// The agent's workflow service host has faulted and no longer serves the workflow.
        /// </summary>
        void WorkflowAgentFaulted(WorkflowAgent agent);
    }
}
