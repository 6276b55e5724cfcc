/*
 * Checks query helpers from ProjectBase.Data.Extension: ordering by properties named at run time,
 * in and not-in filters, expression builders compiled into delegates, dynamic projection, and a
 * checker for lambda parameters. Every test wraps the shared Rows array with AsQueryable, so the
 * helpers run over LINQ to Objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ProjectBase.Data.Extension;
using Xunit;

namespace Security.Tests.Base
{
    public class DataExtensionTests
    {
        public class Row
        {
            public string Name { get; set; }
            public int Age { get; set; }
        }

        /// <summary>
        /// Two rows share Age 30 and their names are out of order, so sorting by Age alone leaves a
        /// tie that only the second key settles; the single row aged 20 is the one the not-in
        /// filter must leave.
        /// </summary>
        private static readonly Row[] Rows = { new Row { Name = "b", Age = 30 }, new Row { Name = "a", Age = 30 }, new Row { Name = "c", Age = 20 } };

        [Fact]
        public void OrdersByAPropertyNamedAtRunTimeThenByAnother()
        {
            ParameterExpression p = Expression.Parameter(typeof(Row), "p");
            // Here false sorts descending, as the expected order proves: the Age 30 rows come
            // before the Age 20 row. The cast is needed because ThenBy takes an ordered query.
            var ordered = (IOrderedQueryable<Row>)Rows.AsQueryable().OrderBy(Expression.Lambda(Expression.Property(p, "Age"), p), false);
            // Here true sorts ascending, so the two rows aged 30 come out as a then b, and c, aged
            // 20, comes last.
            Assert.Equal(new[] { "a", "b", "c" }, ordered.ThenBy(Expression.Lambda(Expression.Property(p, "Name"), p), true).Select(r => r.Name));
            Assert.Equal(new[] { "c" }, Rows.AsQueryable().WhereNotIn(r => r.Age, 30).Select(r => r.Name));
            // An empty list of values matches no row rather than every row.
            Assert.Empty(Rows.AsQueryable().WhereIn(r => r.Name, new string[0]));
        }

        [Fact]
        public void ExpressionBuildersWorkOnAnyElementType()
        {
            var names = new List<string> { "x", "y", "z" };
            Assert.Equal("y", Expression.Lambda<Func<string>>(ReflectionExtensions.ElementAt(Expression.Constant(names), Expression.Constant(1))).Compile()());
            Assert.True(Expression.Lambda<Func<bool>>(ReflectionExtensions.Contains(Expression.Constant(names), Expression.Constant("z"))).Compile()());
            // A null constant yields an empty string instead of throwing.
            Assert.Equal("", Expression.Lambda<Func<string>>(ReflectionExtensions.ToStringOrEmpty(Expression.Constant(null), null)).Compile()());
            Expression<Func<Row, bool>> old = r => r.Age > 25;
            // Count applies the lambda as a predicate over the array: ages 30, 30 and 20 give two
            // rows above 25.
            Assert.Equal(2, Expression.Lambda<Func<int>>(ReflectionExtensions.Count(Expression.Constant(Rows), old)).Compile()());
        }

        [Fact]
        public void SelectDynamicProjectsTheNamedFields()
        {
            // The projected type exposes the requested properties as public fields, and only
            // those, as the next two asserts check.
            object first = Rows.AsQueryable().SelectDynamic(new[] { "Name" }).Cast<object>().First();
            Assert.Equal("b", first.GetType().GetField("Name").GetValue(first));
            Assert.Single(first.GetType().GetFields());
        }

        [Fact]
        public void ParameterCheckerTellsASelfContainedLambda()
        {
            Expression<Func<Row, int>> age = r => r.Age;
            // The result is true only when every parameter the body uses is in the given list; the
            // body uses r, so a list holding only a parameter named other gives false.
            Assert.True(new ParameterExpressionChecker(age.Parameters).CheckAllParametersDefined(age.Body));
            Assert.False(new ParameterExpressionChecker(new[] { Expression.Parameter(typeof(Row), "other") }).CheckAllParametersDefined(age.Body));
        }
    }
}
