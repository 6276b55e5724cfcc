using System;

namespace ProjectBase.Utils
{
    /// <summary>
    /// Event data carrying one value.
    /// </summary>
    /// <typeparam name="T">The type of the value.</typeparam>
    public class EventArgs<T> : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventArgs{T}"/> class.
        /// </summary>
        /// <param name="args">The value carried by the event.</param>
        public EventArgs(T args)
        {
            Args = args;
        }

        /// <summary>
        /// The value carried by the event.
        /// </summary>
        public T Args { get; private set; }
    }
}
