using System.Activities;

namespace Workflow.Common.Activities.Fault
{
    /// <summary>
    /// Runs its Body; a fault of the Body is handled here, so the workflow goes on.
    /// </summary>
    public sealed class FaultHandledActivity : NativeActivity
    {
        /// <summary>
        /// Gets or sets the activity whose faults are handled.
        /// </summary>
        public Activity Body { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
            if (Body != null)
            {
                context.ScheduleActivity(Body, OnBodyFaulted);
            }
        }

        private static void OnBodyFaulted(NativeActivityFaultContext faultContext, System.Exception propagatedException,
            ActivityInstance propagatedFrom)
        {
            faultContext.HandleFault();
            faultContext.CancelChild(propagatedFrom);
        }
    }
}
