/*
 * Adds IN and NOT IN filters, built as chains of equality tests over a property selector, and
 * ordering by a key whose type may be known only at run time. OrderBy and ThenBy read the key type
 * from the selector's body and close OrderbyBuilder over that type through reflection. The builder
 * then calls the matching Queryable method with a strongly typed lambda, so results stay
 * provider-translatable IQueryables.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace ProjectBase.Data.Extension
{
    public static class QueryableExtensions
    {
        /// <summary>
        /// For values 1 and 2 and selector x =&gt; x.Id, this builds x =&gt; (x.Id != 1) &amp;
        /// (x.Id != 2), reusing the selector's body and parameter. With no values nothing is
        /// excluded, so the lambda is a constant true over a fresh parameter.
        /// </summary>
        private static Expression<System.Func<TElement, bool>> GetWhereNotInExpression<TElement, TValue>(Expression<System.Func<TElement, TValue>> propertySelector, IEnumerable<TValue> values)
        {
            // Single throws unless the selector takes exactly one parameter.
            ParameterExpression p = propertySelector.Parameters.Single();
            if (!values.Any())
            {
                ParameterExpression e = Expression.Parameter(typeof(TElement), "e");
                return Expression.Lambda<System.Func<TElement, bool>>(Expression.Constant(true, typeof(bool)), new[] { e });
            }

            var equals = values.Select(value => (Expression)Expression.NotEqual(propertySelector.Body, Expression.Constant(value, typeof(TValue))));
            var body = equals.Aggregate((accumulate, unequal) => Expression.And(accumulate, unequal));

            return Expression.Lambda<System.Func<TElement, bool>>(body, p);
        }

        /// <summary>
        /// For values 1, 2, 3 this gives x =&gt; (x.Id == 1) | (x.Id == 2) | (x.Id == 3), joined
        /// with the non-short-circuit Or node. With no values it gives a constant false lambda, so
        /// the filter keeps no rows.
        /// </summary>
        private static Expression<System.Func<TElement, bool>> GetWhereInExpression<TElement, TValue>(Expression<System.Func<TElement, TValue>> propertySelector, IEnumerable<TValue> values)
        {
            ParameterExpression p = propertySelector.Parameters.Single();
            if (!values.Any())
            {
                ParameterExpression e = Expression.Parameter(typeof(TElement), "e");
                return Expression.Lambda<System.Func<TElement,bool>>(Expression.Constant(false, typeof(bool)), new[] { e });
            }

            var equals = values.Select(value => (Expression)Expression.Equal(propertySelector.Body, Expression.Constant(value, typeof(TValue))));
            var body = equals.Aggregate((accumulate, equal) => Expression.Or(accumulate, equal));

            return Expression.Lambda<System.Func<TElement, bool>>(body, p);
        }

        public static IQueryable<TElement> WhereIn<TElement, TValue>(this IQueryable<TElement> source, Expression<System.Func<TElement, TValue>> propertySelector, params TValue[] values)
        {
            return source.Where(GetWhereInExpression(propertySelector, values));
        }

        public static IQueryable<TElement> WhereIn<TElement, TValue>(this IQueryable<TElement> source, Expression<System.Func<TElement, TValue>> propertySelector, IEnumerable<TValue> values)
        {
            return source.Where(GetWhereInExpression(propertySelector, values));
        }

        public static IQueryable<TElement> WhereNotIn<TElement, TValue>(this IQueryable<TElement> source, Expression<System.Func<TElement, TValue>> propertySelector, params TValue[] values)
        {
            return source.Where(GetWhereNotInExpression(propertySelector, values));
        }

        public static IQueryable<TElement> WhereNotIn<TElement, TValue>(this IQueryable<TElement> source, Expression<System.Func<TElement, TValue>> propertySelector, IEnumerable<TValue> values)
        {
            return source.Where(GetWhereNotInExpression(propertySelector, values));
        }

        /// <summary>
        /// Takes an untyped LambdaExpression so sort keys can be built at run time. The lambda must
        /// be exactly a Func&lt;TElement, body type&gt;, since OrderbyBuilder casts it to that
        /// expression type and throws InvalidCastException otherwise.
        /// </summary>
        public static IQueryable<TElement> OrderBy<TElement>(this IQueryable<TElement> source,  LambdaExpression keySel, bool ascending)
        {
            var helper = CreateOrderbyBuilder<TElement>(keySel);

            return helper.AddOrderBy(source, keySel, ascending);
        }

        /// <summary>
        /// Here the builder's key type comes from the body's type, which for a compiler-built
        /// selector equals TValue, e.g. x =&gt; x.Age with an int Age gives
        /// OrderbyBuilder&lt;TElement, int&gt;.
        /// </summary>
        public static IQueryable<TElement> OrderBy<TElement, TValue>(this IQueryable<TElement> source, Expression<System.Func<TElement, TValue>> keySel, bool ascending)
        {
            var helper = CreateOrderbyBuilder(keySel);

            return helper.AddOrderBy(source, keySel, ascending);
        }

        /// <summary>
        /// Appends a secondary key to an existing ordering. The result is typed IQueryable, so a
        /// further ThenBy needs it cast back to IOrderedQueryable, which the Queryable.ThenBy
        /// result supports.
        /// </summary>
        public static IQueryable<TElement> ThenBy<TElement>(this IOrderedQueryable<TElement> source, LambdaExpression keySel, bool ascending)
        {
            var helper = CreateOrderbyBuilder<TElement>(keySel);

            return helper.AddThenOrderBy(source, keySel, ascending);
        }

        public static IQueryable<TElement> ThenBy<TElement, TValue>(this IOrderedQueryable<TElement> source, Expression<System.Func<TElement, TValue>> keySel, bool ascending)
        {
            var helper = CreateOrderbyBuilder<TElement>(keySel);

            return helper.AddThenOrderBy(source, keySel, ascending);
        }

        /// <summary>
        /// The cast to IOrderbyBuilder&lt;TElement&gt; holds because OrderbyBuilder implements it
        /// for any key type, and Activator relies on its parameterless constructor.
        /// </summary>
        private static IOrderbyBuilder<TElement> CreateOrderbyBuilder<TElement>(LambdaExpression keySel)
        {
            /* figure out sort field type */
            var valueType = keySel.Body.Type;

            /* create a helper object that we can call, since this method doesn't know the 
             * sort field type statically. */
            var builderTypes = new[] { typeof(TElement), valueType };
            var builderType = typeof(OrderbyBuilder<,>).MakeGenericType(builderTypes);
            return (IOrderbyBuilder<TElement>)System.Activator.CreateInstance(builderType);
        }

        private static IOrderbyBuilder<TElement> CreateOrderbyBuilder<TElement, TValue>(Expression<System.Func<TElement, TValue>> keySel)
        {
            /* figure out sort field type */
            var valueType = keySel.Body.Type;

            /* create a helper object that we can call, since this method doesn't know the 
             * sort field type statically. */
            var builderTypes = new[] { typeof(TElement), valueType };
            var builderType = typeof(OrderbyBuilder<,>).MakeGenericType(builderTypes);
            return (IOrderbyBuilder<TElement>)System.Activator.CreateInstance(builderType);
        }
    }

    /// <summary>
    /// Carries the key type as a generic argument, so an untyped selector can be cast to
    /// Expression&lt;Func&lt;TSource, TValue&gt;&gt; and handed to the strongly typed Queryable
    /// sort methods. The flag picks the ascending or descending method.
    /// </summary>
    public class OrderbyBuilder<TSource, TValue> : IOrderbyBuilder<TSource>
    {
        public IQueryable<TSource> AddOrderBy(IQueryable<TSource> q, LambdaExpression keySel, bool ascending)
        {
            var keySelTyped = (Expression<System.Func<TSource, TValue>>)keySel;
            if (ascending)
            {
                return Queryable.OrderBy(q, keySelTyped);
            }
            else
            {
                return Queryable.OrderByDescending(q, keySelTyped);
            }
        }

        public IQueryable<TSource> AddThenOrderBy(IOrderedQueryable<TSource> q, LambdaExpression keySel, bool ascending)
        {
            var keySelTyped = (Expression<System.Func<TSource, TValue>>)keySel;
            if (ascending)
            {
                return Queryable.ThenBy(q, keySelTyped);
            }
            else
            {
                return Queryable.ThenByDescending(q, keySelTyped);
            }
        }
    }
}
