// Stands in for System.Activities (WF4) Activity, CodeActivity, CodeActivityMetadata,
// ActivityContext and CodeActivityContext: enough for WorkflowInvoker to run a CodeActivity.
using System.Collections.Generic;
using System.Linq;

namespace System.Activities
{
    /// <summary>
    /// Base of every activity. Only a CodeActivity runs on this stand-in.
    /// </summary>
    public abstract class Activity
    {
        private string _displayName;

        /// <summary>
        /// Gets or sets the name used in messages; defaults to the type name.
        /// </summary>
        public string DisplayName
        {
            get { return _displayName ?? GetType().Name; }
            set { _displayName = value; }
        }

        internal virtual void Run(CodeActivityContext context)
        {
            throw new NotSupportedException(String.Format(
                "Activity '{0}' is not a CodeActivity: it needs the .NET Framework WF runtime.", DisplayName));
        }

        internal virtual void CacheMetadataCore(CodeActivityMetadata metadata)
        {
        }
    }

    /// <summary>
    /// An activity whose work is done by <see cref="Execute"/>.
    /// </summary>
    public abstract class CodeActivity : Activity
    {
        protected abstract void Execute(CodeActivityContext context);

        /// <summary>
        /// Declares the activity's arguments (its public Argument properties) and needs.
        /// </summary>
        protected virtual void CacheMetadata(CodeActivityMetadata metadata)
        {
            metadata.BindArgumentProperties(this);
        }

        internal override void CacheMetadataCore(CodeActivityMetadata metadata)
        {
            CacheMetadata(metadata);
        }

        internal override void Run(CodeActivityContext context)
        {
            Execute(context);
        }
    }

    /// <summary>
    /// What an activity declares while its metadata is cached: arguments and required extensions.
    /// </summary>
    public struct CodeActivityMetadata
    {
        private readonly MetadataStore _store;

        internal CodeActivityMetadata(MetadataStore store)
        {
            _store = store;
        }

        internal MetadataStore Store
        {
            get { return _store; }
        }

        public void RequireExtension<T>() where T : class
        {
            _store.RequiredExtensions.Add(typeof(T));
        }

        internal void BindArgumentProperties(Activity activity)
        {
            foreach (var property in activity.GetType().GetProperties()
                .Where(p => typeof(Argument).IsAssignableFrom(p.PropertyType) && p.CanRead))
            {
                var argument = (Argument)property.GetValue(activity, null);
                if (argument == null && property.CanWrite)
                {
                    // A null argument property gets an argument of its own, as WF does.
                    argument = (Argument)Activator.CreateInstance(property.PropertyType);
                    property.SetValue(activity, argument, null);
                }
                if (argument != null)
                {
                    argument.Name = property.Name;
                    argument.IsRequired = property.IsDefined(typeof(RequiredArgumentAttribute), true);
                    _store.Arguments.Add(argument);
                }
            }
        }
    }

    internal sealed class MetadataStore
    {
        public readonly List<Argument> Arguments = new List<Argument>();
        public readonly List<Type> RequiredExtensions = new List<Type>();
    }

    /// <summary>
    /// The running activity's view of its argument values and of the workflow's extensions.
    /// </summary>
    public class ActivityContext
    {
        private readonly Activity _activity;
        private readonly IDictionary<Argument, Location> _locations;
        private readonly IList<object> _extensions;

        internal ActivityContext(Activity activity, IDictionary<Argument, Location> locations, IList<object> extensions)
        {
            _activity = activity;
            _locations = locations;
            _extensions = extensions;
        }

        public T GetValue<T>(InArgument<T> argument)
        {
            return ((Location<T>)GetLocation(argument)).Value;
        }

        public void SetValue<T>(OutArgument<T> argument, T value)
        {
            ((Location<T>)GetLocation(argument)).Value = value;
        }

        /// <summary>
        /// Returns the first extension of type <typeparamref name="T"/>, or null.
        /// </summary>
        public T GetExtension<T>() where T : class
        {
            return _extensions.OfType<T>().FirstOrDefault();
        }

        private Location GetLocation(Argument argument)
        {
            Location location;
            if (argument == null || !_locations.TryGetValue(argument, out location))
            {
                throw new InvalidOperationException(String.Format(
                    "Activity '{0}' cannot access an argument it did not declare.", _activity.DisplayName));
            }
            return location;
        }
    }

    public sealed class CodeActivityContext : ActivityContext
    {
        internal CodeActivityContext(Activity activity, IDictionary<Argument, Location> locations, IList<object> extensions)
            : base(activity, locations, extensions)
        {
        }
    }
}
