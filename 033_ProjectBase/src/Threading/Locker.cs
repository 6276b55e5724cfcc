using System;
using System.Collections.Concurrent;

namespace ProjectBase.Threading
{
    /// <summary>
    /// Runs actions under one lock per key: actions on the same key run one at a time, actions on
    /// different keys run in parallel.
    /// </summary>
    public class Locker
    {
        private readonly ConcurrentDictionary<object, object> _locks = new ConcurrentDictionary<object, object>();

        public void SynchronizeAction(object key, Action action)
        {
            lock (_locks.GetOrAdd(key, k => new object()))
            {
                action();
            }
        }
    }
}
