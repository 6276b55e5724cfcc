using System;
using System.Collections.Generic;
using System.Linq;

namespace ProjectBase.Collections
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The elements of <paramref name="first"/> that equal an element of
        /// <paramref name="second"/> by the given test.
        /// </summary>
        public static IEnumerable<T> Intersect<T>(this IEnumerable<T> first, IEnumerable<T> second, Func<T, T, bool> equals)
        {
            return first.Where(f => second.Any(s => equals(f, s)));
        }
    }
}
