/*
 * Adapts the job layer's property records to the core property service, converting between the two
 * entity-type enums and property shapes. Reads copy core properties into new job records. Saves
 * and deletes first resolve each incoming record to a core property, reusing one with the same
 * name under the same FK or creating it, then pass the whole set as a single property list.
 */
using System.Collections.Generic;
using System.Linq;
using Advise.Core.DataInterfaces;
using Advise.Core.EntityInterfaces;
using Advise.Core.Services;
using Advise.PropertyService.Common;
using Advise.Jobs;

namespace Advise.PropertyService
{
    public class PropertyService: Common.IPropertyService
    {
        private Core.Services.IPropertyService propertyService;
      
       public PropertyService(Core.Services.IPropertyService propertyService)
        {
            this.propertyService = propertyService;
        }

        /// <summary>
        /// Any job entity type not matched by a case keeps the eEntityXmlValueType default from the
        /// first line.
        /// </summary>
        static EPropertyEntityType GetTypeFrom(Jobs.EntityType entityType)
        {
            var result = EPropertyEntityType.eEntityXmlValueType;
            switch (entityType)
            {
                case Jobs.EntityType.eEntityXmlValueType:
                    result = EPropertyEntityType.eEntityXmlValueType;
                    break;

            }
            return result;
        }

        private IProperty CreateOrUpdatePropertyFrom(Jobs.EntityType entityType, Jobs.Property prop)
        {
            // Finds an existing property by exact name among those for the same FK; if several
            // share that name, the first one returned is used.
            var originalProperty = propertyService.GetProperties(GetTypeFrom(entityType), prop.FK).FirstOrDefault(p => p.Name == prop.Name);
            if (null == originalProperty)
            {
                originalProperty = this.propertyService.CreateProperty(GetTypeFrom(entityType), prop.Name, prop.FK);
            }
            // The value is only set on the object here; it is stored only when the caller passes
            // the list on to save.
            originalProperty.Value = prop.Value;
            return originalProperty;
        }

        private IPropertyList CreatePropertiesFrom(Jobs.EntityType entityType, Jobs.Property[] properties)
        {
            // ToArray runs each lookup or creation once, before the list is built. A null array
            // throws ArgumentNullException from Select.
            IEnumerable<IProperty> createdProperties = properties.Select(p => CreateOrUpdatePropertyFrom(entityType, p)).ToArray();
           return  propertyService.CreatePropertyList(GetTypeFrom(entityType), createdProperties);
        }

        public Jobs.Property[] GetProperties(Jobs.EntityType entityType, object fk)
        {
            var props = propertyService.GetProperties(GetTypeFrom(entityType), fk);
            return props.Select(p => new Jobs.Property { FK = p.FK, Name = p.Name, Value = p.Value }).ToArray();
        }

        public void SaveProperties(Jobs.EntityType entityType, Jobs.Property[] properties)
        {
            propertyService.SaveProperties(CreatePropertiesFrom(entityType, properties));
        }

        public void DeleteProperties(Jobs.EntityType entityType, Jobs.Property[] properties)
        {
            // Deletion resolves items the same way as saving, so a name with no match is first
            // passed to CreateProperty.
            propertyService.DeleteProperties(CreatePropertiesFrom(entityType, properties));
        }
    }
}
