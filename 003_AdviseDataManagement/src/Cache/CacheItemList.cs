/*
 * Specializes the generic cache item list for entity items and lets callers copy it as this same
 * type.
 */
using Advise.Common;
using Advise.Core;
using System.Collections.Generic;
using System.Linq;

namespace Advise.DataManagement.Cache
{
    class CacheItemList : ProjectBase.Data.CacheExtension.CacheItemList<ProjectBase.Data.EntityFramework.IEntity>
    {
        public CacheItemList()
        {

        }

        public CacheItemList(List<ProjectBase.Data.CacheExtension.ICacheItem<ProjectBase.Data.EntityFramework.IEntity>> list) : base(list)
        {

        }

        public CacheItemList ToList()
        {
            // LINQ ToList builds a new list holding the same items, so adding to or removing from
            // the copy leaves this list unchanged.
            return new CacheItemList(list.ToList());
        }
    }
}
