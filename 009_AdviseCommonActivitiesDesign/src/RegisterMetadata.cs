/*
 * Links JobBaseActivity to JobBaseActivityDesigner in the workflow designer's metadata store; the
 * instance Register method only calls the static RegisterAll, so either entry point adds the same
 * attribute table.
 */
using System.Activities.Presentation.Metadata;
using System.ComponentModel;
using Advise.Common.Activities.Job;
using Advise.Common.Activities.Design.Job;

namespace Advise.Common.Activities.Design
{
    public class RegisterMetadata : IRegisterMetadata
    {
        public static void RegisterAll()
        {

            AttributeTableBuilder builder = new AttributeTableBuilder();

            builder.AddCustomAttributes(
                typeof(JobBaseActivity),
                new DesignerAttribute(typeof(JobBaseActivityDesigner)));

            // The designer attribute takes effect only once the built table is added to
            // MetadataStore.
            MetadataStore.AddAttributeTable(builder.CreateTable());
        }

        #region IRegisterMetadata Members

        public void Register()
        {
            RegisterAll();
        }

        #endregion
    }
}
