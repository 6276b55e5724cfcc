/*
 * Gathers both designers' attributes into one builder and publishes the resulting table to the
 * workflow designer's MetadataStore. Register is the IRegisterMetadata entry point and forwards to
 * RegisterAll.
 */
using System.Activities.Presentation;
using System.Activities.Presentation.Metadata;

namespace Workflow.Common.Activities.Design
{
    public class RegisterMetadata : IRegisterMetadata
    {
        #region Public Methods
        public static void RegisterAll()
        {
            var builder = new AttributeTableBuilder();
            Fault.FaultHandledActivityDesigner.RegisterMetadata(builder);
            NoExecutionActivityDesigner.RegisterMetadata(builder);

            // CreateTable runs after both registrations, so the published table includes every
            // attribute added above.
            MetadataStore.AddAttributeTable(builder.CreateTable());
        }

        #endregion

        #region Public IRegisterMetadata For Design Architect

        public void Register()
        {
            RegisterAll();
        }

        #endregion
    }
}
