using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Authentication.Data.DomainObjects
{
    /// <summary>
    /// Navigation collection that keeps the other end of a relationship in step: each item added
    /// or removed is reported once. An item already in the collection is not added again.
    /// </summary>
    public class FixupCollection<T> : Collection<T>
    {
        private readonly Action<T> _added;
        private readonly Action<T> _removed;

        public FixupCollection(Action<T> added, Action<T> removed)
        {
            _added = added;
            _removed = removed;
        }

        protected override void InsertItem(int index, T item)
        {
            if (Contains(item))
            {
                return;
            }
            base.InsertItem(index, item);
            _added(item);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            _removed(item);
        }

        /// <summary>
        /// Removes the items one by one, so the other ends hear of each of them.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (var item in this.ToList())
            {
                Remove(item);
            }
        }
    }
}
