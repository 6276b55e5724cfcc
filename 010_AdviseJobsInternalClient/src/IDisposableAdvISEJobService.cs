using Advise.Jobs.Interfaces;
using System;

namespace Advise.Jobs.InternalClient
{
    /// <summary>
    /// A job service connection that is closed by disposing it.
    /// </summary>
    public interface IDisposableAdvISEJobService : IAdvISEJobService, IDisposable
    {
    }
}
