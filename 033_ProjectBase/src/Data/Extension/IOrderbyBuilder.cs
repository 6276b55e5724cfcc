using System.Linq;
using System.Linq.Expressions;

namespace ProjectBase.Data.Extension
{
    /// <summary>
    /// Adds a sort on a key selector whose key type is known only at run time.
    /// </summary>
    public interface IOrderbyBuilder<TSource>
    {
        IQueryable<TSource> AddOrderBy(IQueryable<TSource> q, LambdaExpression keySel, bool ascending);

        IQueryable<TSource> AddThenOrderBy(IOrderedQueryable<TSource> q, LambdaExpression keySel, bool ascending);
    }
}
