using System;

namespace Advise.Workflow.Common
{
    /// <summary>
    /// Base of the contexts that workflow activities share, for workflows processing a job of
    /// type <typeparamref name="T"/>.
    /// </summary>
    [Serializable]
    public class Context<T>
    {
        public Context()
        {
            CurrentJobInfo = new CurrentJobInfo();
        }

        /// <summary>
        /// Gets the state of the job the workflow is processing.
        /// </summary>
        public CurrentJobInfo CurrentJobInfo { get; private set; }
    }
}
