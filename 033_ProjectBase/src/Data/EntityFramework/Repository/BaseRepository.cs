/*
 * Wraps one Entity Framework object set for reads and for writes recorded in the shared
 * ObjectContext. Reads either load the whole set or build a query with eager-loaded navigation
 * properties. Writes go through TryToAttach, which uses the key values to decide whether an
 * untracked entity is added as new or attached as existing. Save then forces an unchanged entity
 * to Modified, and Delete attaches before marking for deletion. Nothing here calls SaveChanges, so
 * changes persist only once the context itself is saved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects;
using System.Linq;
using System.Linq.Expressions;

namespace ProjectBase.Data.EntityFramework.Repository
{
    /// <summary>
    /// Generic repository over one entity set of an object context. An entity whose key still has
    /// its default value is new and is added; any other entity is attached and updated.
    /// </summary>
    public abstract class BaseRepository<T> where T : class
    {
        protected ObjectContext context;
        private readonly ObjectSet<T> _objectSet;

        protected BaseRepository(ObjectContext context, MergeOption mergeOption)
        {
            this.context = context;
            _objectSet = context.CreateObjectSet<T>();
            // Every query built from this set, including the Include chains, uses this merge
            // option for the entities it returns.
            _objectSet.MergeOption = mergeOption;
        }

        public IEnumerable<T> GetAll()
        {
            return _objectSet.ToList();
        }

        public IEnumerable<T> GetAll(params Expression<Func<T, object>>[] includes)
        {
            return Include(includes).ToList();
        }

        public IQueryable<T> Query(Expression<Func<T, bool>> where, params Expression<Func<T, object>>[] includes)
        {
            return Include(includes).Where(where);
        }

        /// <summary>
        /// Attaches the entity, or adds it when it is new, unless the context already tracks it.
        /// </summary>
        protected void TryToAttach(T entity)
        {
            ObjectStateEntry entry;
            if (context.ObjectStateManager.TryGetObjectStateEntry(entity, out entry))
            {
                // An entity the context already tracks keeps its current state, so it is neither
                // added nor attached a second time.
                return;
            }
            if (IsNew(entity))
            {
                _objectSet.AddObject(entity);
            }
            else
            {
                _objectSet.Attach(entity);
            }
        }

        public virtual void Save(T entity)
        {
            TryToAttach(entity);
            // A freshly attached entity is Unchanged, so it is marked Modified to have its
            // properties written; an Added or already Modified entity is left as it is.
            if (context.ObjectStateManager.GetObjectStateEntry(entity).State == EntityState.Unchanged)
            {
                context.ObjectStateManager.ChangeObjectState(entity, EntityState.Modified);
            }
        }

        public virtual void Delete(T entity)
        {
            MarkAsDelete(entity);
        }

        public void MarkAsDelete(T entity)
        {
            TryToAttach(entity);
            _objectSet.DeleteObject(entity);
        }

        private ObjectQuery<T> Include(IEnumerable<Expression<Func<T, object>>> includes)
        {
            ObjectQuery<T> query = _objectSet;
            foreach (var include in includes)
            {
                // Value-type properties arrive wrapped in a Convert node, as in x => (object)x.Id,
                // so the operand is unwrapped to reach the member access; only a plain member such
                // as x => x.Orders passes the cast below.
                var body = include.Body is UnaryExpression ? ((UnaryExpression)include.Body).Operand : include.Body;
                query = query.Include(((MemberExpression)body).Member.Name);
            }
            return query;
        }

        private bool IsNew(T entity)
        {
            return _objectSet.EntitySet.ElementType.KeyMembers.All(key =>
            {
                var value = typeof(T).GetProperty(key.Name).GetValue(entity, null);
                // Example: an int key of 0 equals new int(), so the entity counts as new; a key of
                // 5 does not. A null key also counts as new, and every key member must be default.
                return value == null || value.Equals(Activator.CreateInstance(value.GetType()));
            });
        }
    }
}
