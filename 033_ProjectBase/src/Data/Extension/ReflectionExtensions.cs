/*
 * Reflection helpers for using members by name, plus builders that turn a collection expression
 * and an optional lambda or value into a call to a generic LINQ method. Call takes the element
 * type from the collection's IEnumerable<T>, derives argument types from the predicate and
 * compiles self-contained lambdas into delegate constants. It then lets the default binder choose
 * among Enumerable's overloads, falling back to LinqExtensions. The string builders wrap
 * LinqExtensions' case-insensitive tests in call nodes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;

namespace ProjectBase.Data.Extension
{
    public static class ReflectionExtensions
    {
        /// <summary>
        /// Looks up a public instance method by name alone, so an overloaded name throws
        /// AmbiguousMatchException. An unknown name leaves method null, and the Invoke then throws
        /// NullReferenceException.
        /// </summary>
        public static object PublicInvokeMethod(this object instance, string methodName, params object[] args)
        {
            var method = instance.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public);
            return method.Invoke(instance, args);
        }

        /// <summary>
        /// GetProperty by name finds only public properties, and an unknown name throws
        /// NullReferenceException on the returned null; the setter below behaves the same.
        /// </summary>
        public static object PublicGetProperty(this object instance, string propertyName)
        {
            var property = instance.GetType().GetProperty(propertyName);
            return property.GetValue(instance, null);
        }

        public static void PublicSetProperty(this object instance, string propertyName, object value)
        {
            var property = instance.GetType().GetProperty(propertyName);
            property.SetValue(instance, value, null);
        }

        /// <summary>
        /// Keeps the public methods with the given name and generic arity, closes each over
        /// typeArgs, and lets the default binder pick the one whose parameters best fit argTypes.
        /// Returns null when no method has that name and arity.
        /// </summary>
        public static MethodBase GetGenericMethod(Type type, string name, Type[] typeArgs, Type[] argTypes, BindingFlags flags)
        {
            int typeArity = typeArgs.Length;
            var methods = type.GetMethods()
                .Where(m => m.Name == name)
                .Where(m => m.GetGenericArguments().Length == typeArity)
                .Select(m => m.MakeGenericMethod(typeArgs)).Cast<MethodBase>().ToArray();

            if (methods.Length > 0)
                return Type.DefaultBinder.SelectMethod(flags, methods, argTypes, null);

            return null;
        }

        static bool IsIEnumerable(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>);
        }

        /// <summary>
        /// Returns the type itself when it is IEnumerable&lt;T&gt;, else the first
        /// IEnumerable&lt;&gt; interface FindInterfaces reports, else null. For example,
        /// List&lt;Order&gt; yields IEnumerable&lt;Order&gt;, and string yields
        /// IEnumerable&lt;char&gt;.
        /// </summary>
        static Type GetIEnumerableImpl(Type type)
        {
            if (IsIEnumerable(type))
            {
                return type;
            }

            Type[] interfaces = type.FindInterfaces((m, o) => IsIEnumerable(m), null);

            if (interfaces.Length > 0)
            {
                return interfaces[0];
            }

            return null;
        }

        public static Expression ElementAt(Expression collection, Expression index)
        {
            return Call(collection, index, "ElementAt");
        }

        public static Expression LastOrDefault(Expression collection)
        {
            return Call(collection, null, "LastOrDefault");
        }

        public static Expression LastOrDefault(Expression collection, Expression predicate)
        {
            return Call(collection, predicate, "LastOrDefault");
        }

        public static Expression Count(Expression collection, Expression predicate)
        {
            return Call(collection, predicate, "Count");
        }

        public static Expression Any(Expression collection, Expression predicate)
        {
            return Call(collection, predicate, "Any");
        }

        public static Expression All(Expression collection, Expression predicate)
        {
            return Call(collection, predicate, "All");
        }

        public static Expression FirstOrDefault(Expression collection)
        {
            return Call(collection, null, "FirstOrDefault");
        }

        public static Expression FirstOrDefault(Expression collection, Expression predicate)
        {
            return Call(collection, predicate, "FirstOrDefault");
        }

        public static Expression Flatten(Expression collection, Expression property)
        {
            return Call(collection, property, "Flatten");
        }

        public static Expression Where(Expression collection, Expression predicate)
        {
            return Call(collection, predicate, "Where");
        }

        public static Expression Call(Expression collection, string methodName)
        {
            return Call(collection, null, methodName);
        }

        /// <summary>
        /// The collection's type must implement IEnumerable&lt;T&gt;; otherwise ienum is null and
        /// reading its generic arguments throws.
        /// </summary>
        public static Expression Call(Expression collection, Expression predicate, string methodName)
        {
            var ienum = GetIEnumerableImpl(collection.Type);

            var elementType = ienum.GetGenericArguments()[0];
            var types = new List<Type>() { ienum };
            
            // A lambda returning bool adds Func<element, bool>, and one returning an IEnumerable<>
            // adds Func<element, return type>. For List<Order> with o => o.Paid the types are
            // IEnumerable<Order> and Func<Order, bool>, which selects Enumerable.Any<Order> with a
            // predicate.
            if (predicate != null)
            {
                var lambda = predicate as LambdaExpression;
                
                if (lambda != null)
                {
                    var lambdaRtType = GetIEnumerableImpl(lambda.ReturnType);
                    if (lambdaRtType != null)
                    {
                        var genericFuncType = typeof(Func<,>).MakeGenericType(elementType, lambda.ReturnType);
                        types.Add(genericFuncType);
                    }
                    
                    if (lambda.ReturnType == typeof(Boolean))
                    {
                        var genericFuncType = typeof(Func<,>).MakeGenericType(elementType, typeof(Boolean));
                        types.Add(genericFuncType);
                    }
                }
                else
                {
                    // A non-lambda argument is taken with its own type: the element type for
                    // Contains(item), int for ElementAt(index).
                    types.Add(predicate.Type);
                }
            }
            
            // A lambda that uses only its own parameters becomes a compiled delegate constant. One
            // that also uses an enclosing lambda's parameter stays an expression node, because
            // compiling it alone would throw on the unbound parameter.
            if (predicate is LambdaExpression)
            {
                var ex = (LambdaExpression)predicate;
                var parameterExpChecker = new ParameterExpressionChecker(ex.Parameters);
                if (parameterExpChecker.CheckAllParametersDefined(ex.Body))
                {
                    predicate = Expression.Constant((predicate as LambdaExpression).Compile());
                }
            }

            var method = (MethodInfo)GetGenericMethod(typeof(Enumerable), methodName, new[] { elementType }, types.ToArray(), BindingFlags.Static);

            // When Enumerable has no fitting method, as with Flatten, the same search runs over
            // LinqExtensions' generic methods.
            if (method == null)
            {
                method = (MethodInfo)GetGenericMethod(typeof(LinqExtensions), methodName, new[] { elementType }, types.ToArray(), BindingFlags.Static);
            }

            if (predicate != null)
            {
                return Expression.Call(method, collection, predicate);
            }

            return Expression.Call(method, collection);
        }

        public static Expression EqualsInsensitive(Expression left, Expression right)
        {
            var mi = typeof(LinqExtensions).GetMethod("EqualsInsensitive");
            
            return Expression.Call(mi, left, right);
        }

        public static Expression StartsWithInsensitive(Expression left, Expression right)
        {
            var mi = typeof(LinqExtensions).GetMethod("StartsWithInsensitive");

            return Expression.Call(mi, left, right);
        }

        public static Expression EndsWithInsensitive(Expression left, Expression right)
        {
            var mi = typeof(LinqExtensions).GetMethod("EndsWithInsensitive");
            
            return Expression.Call(mi, left, right);
        }

        public static Expression ContainsInsensitive(Expression left, Expression right)
        {
            var mi = typeof(LinqExtensions).GetMethod("ContainsInsensitive");

            return Expression.Call(mi, left, right);
        }

        /// <summary>
        /// Here left is the collection and right the sought item, so the argument types select
        /// Enumerable.Contains&lt;T&gt;(collection, item).
        /// </summary>
        public static Expression Contains(Expression left, Expression right)
        {
            return Call(left, right, "Contains");
        }

        /// <summary>
        /// The call passes only left. A value-typed left needs an Expression.Convert to object
        /// first, since Expression.Call does not box arguments.
        /// </summary>
        public static Expression ToStringOrEmpty(Expression left, Expression right)
        {
            var mi = typeof(LinqExtensions).GetMethod("ToStringOrEmpty");

            return Expression.Call(mi, left);
        }
    }
}
