// Stand-in for the property store behind Advise.Core.Services.IPropertyService (a database
// service outside the tree): keeps the properties in memory for the life of the process.
using System.Collections.Generic;
using System.Linq;
using Advise.Core.DataInterfaces;
using Advise.Core.EntityInterfaces;
using Advise.Core.Services;

namespace Stubs.Servers.PropertyStore
{
    public class InMemoryPropertyService : IPropertyService
    {
        private class StoredProperty : IProperty
        {
            public EPropertyEntityType EntityType { get; set; }
            public object FK { get; set; }
            public string Name { get; set; }
            public object Value { get; set; }
        }

        private class PropertyList : IPropertyList
        {
            public List<IProperty> Items { get; set; }
        }

        private readonly List<StoredProperty> _store = new List<StoredProperty>();

        /// <summary>
        /// Returns copies: a change is stored only by SaveProperties.
        /// </summary>
        public IEnumerable<IProperty> GetProperties(EPropertyEntityType entityType, object fk)
        {
            lock (_store)
            {
                return _store.Where(p => p.EntityType == entityType && Equals(p.FK, fk))
                    .Select(p => new StoredProperty { EntityType = p.EntityType, FK = p.FK, Name = p.Name, Value = p.Value })
                    .ToList();
            }
        }

        public IProperty CreateProperty(EPropertyEntityType entityType, string name, object fk)
        {
            return new StoredProperty { EntityType = entityType, FK = fk, Name = name };
        }

        public IPropertyList CreatePropertyList(EPropertyEntityType entityType, IEnumerable<IProperty> properties)
        {
            return new PropertyList { Items = properties.ToList() };
        }

        public void SaveProperties(IPropertyList properties)
        {
            lock (_store)
            {
                foreach (StoredProperty p in ((PropertyList)properties).Items)
                {
                    _store.RemoveAll(s => Matches(s, p));
                    _store.Add(new StoredProperty { EntityType = p.EntityType, FK = p.FK, Name = p.Name, Value = p.Value });
                }
            }
        }

        public void DeleteProperties(IPropertyList properties)
        {
            lock (_store)
            {
                foreach (StoredProperty p in ((PropertyList)properties).Items)
                {
                    _store.RemoveAll(s => Matches(s, p));
                }
            }
        }

        private static bool Matches(StoredProperty a, StoredProperty b)
        {
            return a.EntityType == b.EntityType && Equals(a.FK, b.FK) && a.Name == b.Name;
        }
    }
}
