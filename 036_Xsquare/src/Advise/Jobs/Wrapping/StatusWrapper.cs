namespace Advise.Jobs.Wrapping
{
    /// <summary>
    /// A status returned by a job processor, with its code and texts.
    /// </summary>
    public class StatusWrapper
    {
        private readonly StatusType status;

        public StatusWrapper(StatusType status)
        {
            this.status = status;
        }

        public int code
        {
            get { return status.code; }
        }

        public string Brief
        {
            get { return status.Brief; }
        }

        public string ExtraInfo
        {
            get { return status.ExtraInfo; }
        }

        public string internalCode
        {
            get { return status.internalCode; }
        }
    }

    public class StatusTypeWrapper
    {
        /// <summary>
        /// Internal codes set on statuses made here rather than by a job processor.
        /// </summary>
        public enum InternalCodes
        {
            JobProcessorNotConfigured
        }
    }
}
