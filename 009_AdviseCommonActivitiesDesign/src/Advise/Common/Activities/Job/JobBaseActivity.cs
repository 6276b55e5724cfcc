using System.Activities;

namespace Advise.Common.Activities.Job
{
    /// <summary>
    /// Scope of the activities that process one job: runs its Body.
    /// </summary>
    public class JobBaseActivity : NativeActivity
    {
        /// <summary>
        /// Gets or sets the activity run for the job.
        /// </summary>
        public Activity Body { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
            if (Body != null)
            {
                context.ScheduleActivity(Body);
            }
        }
    }
}
