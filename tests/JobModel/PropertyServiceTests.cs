/*
 * Drives the property service over an in-memory store. A save with an existing key and name
 * overwrites the value, different keys stay apart, and a delete matches on key and name.
 */
using System.Linq;
using Advise.Jobs;
using Stubs.Servers.PropertyStore;
using Xunit;

namespace Security.Tests.JobModel
{
    public class PropertyServiceTests
    {
        [Fact]
        public void SavesUpdatesReadsAndDeletesProperties()
        {
            var service = new Advise.PropertyService.PropertyService(new InMemoryPropertyService());
            var type = EntityType.eEntityXmlValueType;
            service.SaveProperties(type, new[] { new Property { FK = 1L, Name = "Priority", Value = "High" }, new Property { FK = 1L, Name = "Owner", Value = "ann" } });
            service.SaveProperties(type, new[] { new Property { FK = 1L, Name = "Priority", Value = "Low" }, new Property { FK = 2L, Name = "Owner", Value = "bob" } });
            // No value is given, because only FK and Name select the property to remove.
            service.DeleteProperties(type, new[] { new Property { FK = 1L, Name = "Owner" } });

            Assert.Equal(new[] { "Priority=Low" }, service.GetProperties(type, 1L).Select(p => p.Name + "=" + p.Value));
            Assert.Equal(new[] { "Owner=bob" }, service.GetProperties(type, 2L).Select(p => p.Name + "=" + p.Value));
        }
    }
}
