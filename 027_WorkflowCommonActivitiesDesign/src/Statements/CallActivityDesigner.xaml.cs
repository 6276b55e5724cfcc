/*
 * Code-behind for the CallActivityDesigner XAML view. The constructor loads the markup, and this
 * class registers no metadata.
 */
using System.Windows;
using Workflow.Common.Activities;
using System.Activities.Presentation.Metadata;
using System.Activities.Presentation.Model;
namespace Workflow.Common.Activities.Design.Statements
{
    /// <summary>
    /// Interaction logic for CallActivityDesigner.xaml
    /// </summary>
    public partial class CallActivityDesigner
    {
        public CallActivityDesigner()
        {
            this.InitializeComponent();

        }
    }
}
