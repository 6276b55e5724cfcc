// Stands in for System.Activities (WF4) WorkflowInvoker, WorkflowInstanceExtensionManager and
// ValidationException: runs one CodeActivity with its input arguments and extensions.
using System.Activities.Hosting;
using System.Collections.Generic;
using System.Linq;

namespace System.Activities
{
    /// <summary>
    /// Runs an activity synchronously: binds the inputs to its In arguments, checks required
    /// arguments and extensions, executes it and returns the values of its Out arguments.
    /// </summary>
    public sealed class WorkflowInvoker
    {
        private readonly Activity _workflow;
        private readonly WorkflowInstanceExtensionManager _extensions = new WorkflowInstanceExtensionManager();

        public WorkflowInvoker(Activity workflow)
        {
            if (workflow == null)
            {
                throw new ArgumentNullException("workflow");
            }
            _workflow = workflow;
        }

        public WorkflowInstanceExtensionManager Extensions
        {
            get { return _extensions; }
        }

        public static IDictionary<string, object> Invoke(Activity workflow, IDictionary<string, object> inputs)
        {
            return new WorkflowInvoker(workflow).Invoke(inputs);
        }

        public IDictionary<string, object> Invoke(IDictionary<string, object> inputs)
        {
            inputs = inputs ?? new Dictionary<string, object>();
            var store = new MetadataStore();
            // Metadata is gathered again on every call to Invoke, whereas WF4 caches an activity's
            // metadata once and reuses it on later invocations.
            _workflow.CacheMetadataCore(new CodeActivityMetadata(store));

            var extensions = _extensions.Items;
            var missing = store.RequiredExtensions.Where(t => !extensions.Any(t.IsInstanceOfType)).ToList();
            if (missing.Count > 0)
            {
                throw new ValidationException(String.Format(
                    "Activity '{0}' requires an extension of type '{1}'.", _workflow.DisplayName, missing[0].FullName));
            }

            var unknown = inputs.Keys.Where(k => !store.Arguments.Any(a => a.IsInput && a.Name == k)).ToList();
            if (unknown.Count > 0)
            {
                throw new ArgumentException(String.Format(
                    "The following keys from the input dictionary do not map to arguments: {0}.", String.Join(", ", unknown)),
                    "inputs");
            }

            var locations = new Dictionary<Argument, Location>();
            foreach (var argument in store.Arguments)
            {
                var location = argument.CreateLocation();
                object value;
                if (argument.IsInput && inputs.TryGetValue(argument.Name, out value))
                {
                    if (value != null && !argument.ArgumentType.IsInstanceOfType(value))
                    {
                        throw new ArgumentException(String.Format("Value for argument '{0}' is not of type '{1}'.",
                            argument.Name, argument.ArgumentType.FullName), "inputs");
                    }
                    location.Value = value;
                }
                else if (argument.IsInput && argument.IsRequired)
                {
                    throw new ArgumentException(String.Format(
                        "'{0}': Value for a required activity argument '{1}' was not supplied.", _workflow.DisplayName, argument.Name),
                        "inputs");
                }
                locations.Add(argument, location);
            }

            // WF4's invoker runs the activity tree on its workflow runtime; this stub instead
            // hands a single CodeActivityContext straight to the activity's Run on the calling
            // thread.
            _workflow.Run(new CodeActivityContext(_workflow, locations, extensions));

            return store.Arguments.Where(a => !a.IsInput).ToDictionary(a => a.Name, a => locations[a].Value);
        }
    }

    /// <summary>
    /// Thrown when a workflow does not meet its activities' declared requirements.
    /// </summary>
    public class ValidationException : SystemException
    {
        public ValidationException(string message)
            : base(message)
        {
        }
    }
}

namespace System.Activities.Hosting
{
    /// <summary>
    /// The extensions handed to a workflow's activities.
    /// </summary>
    public class WorkflowInstanceExtensionManager
    {
        private readonly List<object> _items = new List<object>();

        internal IList<object> Items
        {
            get { return _items; }
        }

        public void Add(object singletonExtension)
        {
            if (singletonExtension == null)
            {
                throw new ArgumentNullException("singletonExtension");
            }
            _items.Add(singletonExtension);
        }
    }
}
