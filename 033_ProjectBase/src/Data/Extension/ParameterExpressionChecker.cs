/*
 * Reports whether every parameter in an expression tree has the name of one of the given
 * parameters, aborting the visit with a private exception at the first stranger.
 * ReflectionExtensions.Call uses the answer to decide whether a lambda body can be compiled on its
 * own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace ProjectBase.Data.Extension
{
    public class ParameterExpressionChecker : ExpressionVisitor
    {
        private IEnumerable<ParameterExpression> parameters;

        public ParameterExpressionChecker(IEnumerable<ParameterExpression> parameters)
        {
            this.parameters = parameters;
        }

        private class ParameterNotDefinedException : Exception { }

        public bool CheckAllParametersDefined(Expression exp)
        {
            try
            {
                this.Visit(exp);
                return true;
            }
            catch (ParameterNotDefinedException)
            {
                return false;
            }
        }

        protected override Expression VisitParameter(ParameterExpression node)
        {
            // Matching is by name, not by reference, so a nested lambda's own parameter fails the
            // check unless it shares a name with a given one.
            if (!parameters.Any(p => p.Name == node.Name))
            {
                throw new ParameterNotDefinedException();
            }
            return base.VisitParameter(node);
        }
    }
}
