/*
 * Exception that carries a StatusType value, set once in the constructor and read back through
 * Status.
 */
using System;
using Advise.Jobs;

namespace Advise.ScanXml
{
    public class ReceivedException : Exception
    {
        public StatusType Status { get; private set; }

        public ReceivedException(StatusType status)
        {
            this.Status = status;
        }
    }
}
