using System;
using System.Collections.Generic;

namespace ProjectBase.Utils
{
    /// <summary>
    /// Compares objects by a key taken from each of them.
    /// </summary>
    public static class ProjectionEqualityComparer<T>
    {
        /// <summary>
        /// A comparer under which two objects are equal when their keys are equal.
        /// </summary>
        public static IEqualityComparer<T> Create<TKey>(Func<T, TKey> projection)
        {
            return new Comparer<TKey>(projection);
        }

        private class Comparer<TKey> : IEqualityComparer<T>
        {
            private readonly Func<T, TKey> _projection;

            public Comparer(Func<T, TKey> projection)
            {
                _projection = projection;
            }

            public bool Equals(T x, T y)
            {
                return EqualityComparer<TKey>.Default.Equals(_projection(x), _projection(y));
            }

            public int GetHashCode(T obj)
            {
                return EqualityComparer<TKey>.Default.GetHashCode(_projection(obj));
            }
        }
    }
}
