using System;

namespace Advise.Jobs.Interfaces
{
    /// <summary>
    /// An endpoint the job service informs of the jobs of one initiator.
    /// </summary>
    [Serializable]
    public class Observer
    {
        public string Address;

        public string JobInitiator;

        public long TimeoutOnUnuseInSec;

        public long TimeoutOnErrorInSec;
    }
}
