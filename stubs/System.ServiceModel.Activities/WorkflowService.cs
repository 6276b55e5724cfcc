// Stands in for System.ServiceModel.Activities' WorkflowService (WF4 services), the root of a
// *.xamlx file, and for its XAML namespace, so that Mono's System.Xaml loads a xamlx into it.
using System.Activities;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/netfx/2009/xaml/servicemodel", "System.ServiceModel.Activities")]

namespace System.ServiceModel.Activities
{
    /// <summary>
    /// A workflow service definition: its body and identity.
    /// </summary>
    [ContentProperty("Body")]
    public class WorkflowService
    {
        public Activity Body { get; set; }

        public string ConfigurationName { get; set; }

        public WorkflowIdentity DefinitionIdentity { get; set; }
    }
}
