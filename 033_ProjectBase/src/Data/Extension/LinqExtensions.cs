/*
 * Extension methods for null-tolerant, case-insensitive string tests, a first-element check, a
 * run-time projection and a depth-first tree walk. ReflectionExtensions finds the string tests
 * here with GetMethod by name, and Flatten by name and generic arity, to build expression-tree
 * calls. Renaming any of them, or overloading a string test, breaks those lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace ProjectBase.Data.Extension
{
    public static class LinqExtensions
    {
        /// <summary>
        /// Returns false for an empty sequence or a null first element. Otherwise only the first
        /// element reaches the predicate, e.g. ["a", null] with s =&gt; s == "a" gives true.
        /// </summary>
        public static bool FirstMatchPredicate<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            if (source.Count() <= 0)
                return false;

            if (source.ElementAt(0) == null)
                return false;

            var item = source.ElementAt(0);

            return predicate.Invoke(item);
        }

        static bool CanCompare(string source, string value)
        {
            if (source == null)
                return false;

            if (value == null)
                return false;

            return true;
        }

        /// <summary>
        /// Nulls become empty strings first, so null matches "" here. "ABC" against "abc" is true
        /// under the invariant culture.
        /// </summary>
        public static bool EqualsInsensitive(this string source, string value)
        {
            source = source ?? String.Empty;
            value = value ?? String.Empty;

            return CanCompare(source, value) && source.Equals(value, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Under the same null-to-empty rule a null value acts as an empty prefix, which every
        /// string has. So ("abc", null) is true and (null, "a") is false.
        /// </summary>
        public static bool StartsWithInsensitive(this string source, string value)
        {
            source = source ?? String.Empty;
            value = value ?? String.Empty;

            return CanCompare(source, value) && source.StartsWith(value, StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool ContainsInsensitive(this string source, string value)
        {
            source = source ?? String.Empty;
            value = value ?? String.Empty;

            return CanCompare(source, value) && source.IndexOf(value, StringComparison.InvariantCultureIgnoreCase) >= 0;
        }

        public static bool EndsWithInsensitive(this string source, string value)
        {
            source = source ?? String.Empty;
            value = value ?? String.Empty;

            return CanCompare(source, value) && source.EndsWith(value, StringComparison.InvariantCultureIgnoreCase);
        }

        public static string ToStringOrEmpty(this object value)
        {
            if (value != null)
                return value.ToString();
            
            return String.Empty;
        }

        /// <summary>
        /// Projects each element onto the type LinqRuntimeTypeBuilder returns, binding each public
        /// field of that type to the source property with the same name. The Select is composed
        /// onto the source's own provider. Duplicate names make ToDictionary throw, and a field
        /// name missing from fieldNames throws KeyNotFoundException.
        /// </summary>
        public static IQueryable SelectDynamic(this IQueryable source, IEnumerable<string> fieldNames)
        {
            var sourceProperties = fieldNames.ToDictionary(name => name, name => source.ElementType.GetProperty(name));

            var itemType = LinqRuntimeTypeBuilder.GetDynamicType(sourceProperties.Values);

            var sourceItem = Expression.Parameter(source.ElementType, "t");

            var bindings = itemType.GetFields().Select(p => Expression.Bind(p, Expression.Property(sourceItem, sourceProperties[p.Name]))).OfType<MemberBinding>();

            var selector = Expression.Lambda(Expression.MemberInit(Expression.New(itemType.GetConstructor(Type.EmptyTypes)), bindings), sourceItem);

            return source.Provider.CreateQuery(Expression.Call(typeof(Queryable), "Select", new Type[] { source.ElementType, itemType }, Expression.Constant(source), selector));
        }

        /// <summary>
        /// Pre-order depth-first walk: each parent is yielded before its descendants, so A with
        /// children B (child C) and D gives A, B, C, D. Default-valued parents are yielded but not
        /// expanded, and a null child list counts as no children.
        /// </summary>
        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> childrenSelector)
        {
            foreach (T parent in source)
            {
                yield return parent;

                if (EqualityComparer<T>.Default.Equals(parent, default(T)))
                    continue;

                var children = childrenSelector(parent);
                
                if (children != null)
                {
                    foreach (T child in children.Flatten(childrenSelector)) 
                    {
                        yield return child;
                    }
                }
            }
        }
    }
}
