/*
 * Code-behind for the WPF workflow designer of NoExecutionActivity. RegisterMetadata adds
 * attributes to a caller-supplied builder that map the activity to this designer, give a
 * description and toolbox item, and hide Body from the property grid. The caller publishes the
 * finished table.
 */
using System.Activities.Presentation.Metadata;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using Workflow.Common.Activities;
namespace Workflow.Common.Activities.Design
{
    /// <summary>
    /// Interaction logic for NoExecutionActivityDesigner.xaml
    /// </summary>
    public partial class NoExecutionActivityDesigner
    {
        public NoExecutionActivityDesigner()
        {
            // Builds the visual tree from the XAML before the designer is shown.
            this.InitializeComponent();

        }
        #region Public

        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            builder.AddCustomAttributes(typeof(NoExecutionActivity), new DesignerAttribute(typeof(NoExecutionActivityDesigner)), new DescriptionAttribute("Provides a color scope for console output"), new ToolboxItemAttribute(typeof(NoExecutionActivity)));
            // Body is looked up by name through reflection.
            builder.AddCustomAttributes(typeof(NoExecutionActivity), typeof(NoExecutionActivity).GetProperty("Body"), BrowsableAttribute.No);
        }
        #endregion

    }
}
