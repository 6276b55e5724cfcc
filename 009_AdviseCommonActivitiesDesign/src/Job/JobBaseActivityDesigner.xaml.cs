/*
 * Code-behind for a XAML designer, whose constructor builds the declared visual tree through
 * InitializeComponent.
 */
using Advise.Common.Activities.Job;

namespace Advise.Common.Activities.Design.Job
{
    public partial class JobBaseActivityDesigner
    {
        public JobBaseActivityDesigner()
        {
            InitializeComponent();
        }
    }
}
