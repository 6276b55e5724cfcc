/*
 * Filters an Entity Framework ObjectStateManager's tracked entries by entity type and state. The
 * parameterless overload covers the added, deleted, modified and unchanged states, leaving
 * detached entries out.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Objects;
using System.Linq;

namespace ProjectBase.Data.Extension
{
    public static class ObjectStateEntryExtension
    {
        public static IEnumerable<ObjectStateEntry> GetObjectStateEntries(this ObjectStateManager osm)
        {
          return osm.GetObjectStateEntries(EntityState.Added | EntityState.Deleted | EntityState.Modified | EntityState.Unchanged).Select(entry => entry);
        }

        /// <summary>
        /// Entries whose Entity is not a TEntity fail the is test, and so do relationship entries,
        /// whose Entity is null.
        /// </summary>
        public static IEnumerable<ObjectStateEntry> GetObjectStateEntries<TEntity>(this ObjectStateManager osm)
        {
          return osm.GetObjectStateEntries().Where(entry => entry.Entity is TEntity);
        }

        public static IEnumerable<ObjectStateEntry> GetObjectStateEntries<TEntity>(this ObjectStateManager osm, EntityState state)
        {
          return osm.GetObjectStateEntries(state).Where(entry => entry.Entity is TEntity);
        }       
    }
}
