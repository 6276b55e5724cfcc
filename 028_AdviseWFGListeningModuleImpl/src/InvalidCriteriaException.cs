/*
 * Thrown when an event's criteria point to a job that does not exist.
 */
using System;

namespace Advise.WFG.ListeningModule.Impl
{
    public class InvalidCriteriaException : Exception
    {
        public InvalidCriteriaException(string message) : base(message)
        {
        }
    }
}
