using Advise.Jobs;

namespace Advise.PropertyService.Common
{
    /// <summary>
    /// Reads, saves and deletes the properties of job entities.
    /// </summary>
    public interface IPropertyService
    {
        Property[] GetProperties(EntityType entityType, object fk);

        void SaveProperties(EntityType entityType, Property[] properties);

        void DeleteProperties(EntityType entityType, Property[] properties);
    }
}
