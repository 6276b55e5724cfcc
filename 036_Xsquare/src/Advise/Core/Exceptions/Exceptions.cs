/*
 * Exception types for job conversion, job processing and server or address handling. Each one only
 * builds a message, and JobProcessingException also keeps the status that caused it.
 */
using System;
using Advise.Jobs.Wrapping;

namespace Advise.Core.Exceptions
{
    public class V1ToV2ConversionException : Exception
    {
        public V1ToV2ConversionException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// A job processor refused a job; the status tells why.
    /// </summary>
    public class JobProcessingException : Exception
    {
        /// <summary>
        /// The message is the status's Brief text; a null status throws NullReferenceException
        /// while the base constructor argument is evaluated.
        /// </summary>
        public JobProcessingException(StatusWrapper errorStatus)
            : base(errorStatus.Brief)
        {
            ErrorStatus = errorStatus;
        }

        public StatusWrapper ErrorStatus { get; private set; }
    }

    public class CannotIdentifyXServerException : Exception
    {
        /// <summary>
        /// string.Format prints a null address as empty quotes, so a missing giga 2 shows as giga 2
        /// ''.
        /// </summary>
        public CannotIdentifyXServerException(string mtpcAddress, string gigaAddress1, string gigaAddress2)
            : base(string.Format("Cannot identify the XServer (MTPC '{0}', giga 1 '{1}', giga 2 '{2}')", mtpcAddress, gigaAddress1, gigaAddress2))
        {
        }
    }

    public class DuplicateMtpcAddressException : Exception
    {
        public DuplicateMtpcAddressException(string message)
            : base(message)
        {
        }
    }

    public class CannotUpdateMtpcAddressException : Exception
    {
        public CannotUpdateMtpcAddressException(string message)
            : base(message)
        {
        }
    }
}
