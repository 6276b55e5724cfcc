using System.Activities;

namespace Workflow.Common.Activities
{
    /// <summary>
    /// Keeps its Body in the workflow without running it.
    /// </summary>
    public sealed class NoExecutionActivity : NativeActivity
    {
        /// <summary>
        /// Gets or sets the activity that is not run.
        /// </summary>
        public Activity Body { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
        }
    }
}
