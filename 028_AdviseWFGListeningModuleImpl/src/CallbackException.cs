/*
 * Exception thrown when a job notification's callbacks report failure.
 */
using System;

namespace Advise.WFG.ListeningModule.Impl
{
    internal class CallbackException : Exception
    {
    }
}
