/*
 * Exceptions that carry a StatusWrapper describing the error; ConfigurationValidationException
 * adds no members and offers the same two ways to build it.
 */
using System;
using Advise.Jobs;
using Advise.Jobs.Wrapping;

namespace JobProcessors.Services.Common
{
    public class StatusException : Exception
    {
        public StatusWrapper ErrorStatus {
            get;
            set;
        }

        /// <summary>
        /// Without a status argument an empty StatusType is wrapped, so ErrorStatus starts out
        /// non-null.
        /// </summary>
        public StatusException() {
            ErrorStatus = new StatusWrapper(new StatusType());
        }

        public StatusException(StatusWrapper errorStatus) {
            ErrorStatus = errorStatus;
        }
    }

    public class ConfigurationValidationException : StatusException
    {
        public ConfigurationValidationException()
        {
        }

        public ConfigurationValidationException(StatusWrapper errorStatus)
            : base(errorStatus)
        {
        }
    }
}
