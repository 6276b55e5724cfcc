namespace ProjectBase.Utils
{
    /// <summary>
    /// Holds one value so that it can be handed out as an object (e.g. a setting injected into a
    /// constructor).
    /// </summary>
    /// <typeparam name="T">The type of the value.</typeparam>
    public class Wrapper<T>
    {
        public Wrapper(T value)
        {
            Object = value;
        }

        /// <summary>
        /// The wrapped value.
        /// </summary>
        public T Object { get; private set; }
    }
}
