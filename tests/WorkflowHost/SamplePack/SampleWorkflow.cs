using System.Activities;
using System.ComponentModel.Composition;
using ProjectBase.Configuration;
using Workflow.Common.Activities.Interfaces;

namespace SamplePack
{
    /// <summary>
    /// The body of the sample workflow services: greets with the pack's greeting extension.
    /// </summary>
    public class Greet : CodeActivity
    {
        public OutArgument<string> Greeting { get; set; }

        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
            metadata.RequireExtension<GreetingExtension>();
        }

        protected override void Execute(CodeActivityContext context)
        {
            context.SetValue(Greeting, context.GetExtension<GreetingExtension>().Text);
        }
    }

    public class GreetingExtension
    {
        public string Text { get; set; }
    }

    /// <summary>
    /// Gives the workflow its greeting, from the pack's "Greeting" setting.
    /// </summary>
    [Export(typeof(IWorkflowExtensionFactory))]
    public class GreetingExtensionFactory : IWorkflowExtensionFactory
    {
        public object GetExtension(GenericConfiguration configuration)
        {
            string text;
            return new GreetingExtension { Text = configuration.TryGetParameter("Greeting", out text) ? text : "Hello" };
        }
    }
}
