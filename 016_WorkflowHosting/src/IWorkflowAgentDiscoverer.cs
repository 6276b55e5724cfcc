using System.Collections.Generic;
using Workflow.Common.Activities;
using Workflow.Common.Activities.Hosting;

namespace Workflow.Hosting
{
    /// <summary>
    /// Represents a contract to discover agent packages.
    /// </summary>
    /// <remarks>
    /// Imagine it as a kind of provider design pattern - except it actually can be anything.
    /// </remarks>
    public interface IWorkflowAgentDiscoverer
    {
        /// <summary>
        /// Returns a collection of <see cref="WorkflowPack"/> instances.
        /// </summary>
        /// <param name="generateMissingWorkflowIdentity">Specify whether it is allowed to generate the workflow identity.</param>
        /// <returns>The collection of new instances found.</returns>
        IEnumerable<WorkflowPack> GetWorkflowPacks(bool generateMissingWorkflowIdentity);
    }
}
