using System.Runtime.CompilerServices;

// The tests look at WorkflowAgentManager.WorkflowEnvironments.
[assembly: InternalsVisibleTo("Security.Tests")]
