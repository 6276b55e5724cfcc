/*
 * Code-behind for the WPF workflow designer of FaultHandledActivity. RegisterMetadata fills a
 * shared AttributeTableBuilder with the design-time attributes that link the activity to this
 * designer. Nothing takes effect until the caller turns the builder into a table.
 */
using System.Activities.Presentation.Metadata;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using Workflow.Common.Activities.Fault;

namespace Workflow.Common.Activities.Design.Fault
{
    /// <summary>
    /// Interaction logic for FaultHandledActivityDesigner.xaml
    /// </summary>
    public partial class FaultHandledActivityDesigner
    {
        public FaultHandledActivityDesigner()
        {
            // Loads the XAML markup, so named elements exist only after this call.
            this.InitializeComponent();

        }
        #region Public

        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            // Maps the activity to this designer, sets its description text and names the toolbox
            // item type.
            builder.AddCustomAttributes(typeof(FaultHandledActivity), new DesignerAttribute(typeof(FaultHandledActivityDesigner)), new DescriptionAttribute("Provides a color scope for console output"), new ToolboxItemAttribute(typeof(FaultHandledActivity)));
            // Reflection finds Body by name, and BrowsableAttribute.No keeps it out of the
            // property grid.
            builder.AddCustomAttributes(typeof(FaultHandledActivity), typeof(FaultHandledActivity).GetProperty("Body"), BrowsableAttribute.No);
        }
        #endregion

    }
}
