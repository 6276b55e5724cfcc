// Stands in for ServiceStack 3 (not served): ServiceStack.Common.Extensions.EnumerableExtensions.ForEach.
using System;
using System.Collections.Generic;

namespace ServiceStack.Common.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Calls <paramref name="action"/> on each value in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> values, Action<T> action)
        {
            foreach (var value in values)
            {
                action(value);
            }
        }
    }
}
