// Stands in for System.Activities.XamlIntegration (WF4): the types that XamlBuildTask's generated
// code of a C#-expression XAML activity compiles against. Loading XAML and compiled expressions
// need the .NET Framework WF runtime, so those members refuse with NotSupportedException.
using System.Collections.Generic;
using System.Linq.Expressions;

namespace System.Activities.XamlIntegration
{
    /// <summary>
    /// Implemented by a generated activity that carries its expressions compiled.
    /// </summary>
    public interface ICompiledExpressionRoot
    {
        string GetLanguage();

        bool CanExecuteExpression(string expressionText, bool isReference, IList<LocationReference> locations, out int expressionId);

        object InvokeExpression(int expressionId, IList<LocationReference> locations, ActivityContext activityContext);

        object InvokeExpression(int expressionId, IList<Location> locations);

        IList<string> GetRequiredLocations(int expressionId);

        Expression GetExpressionTreeForExpression(int expressionId, IList<LocationReference> locationReferences);
    }

    /// <summary>
    /// Loads the XAML body of a generated activity.
    /// </summary>
    public static class ActivityXamlServices
    {
        public static void InitializeComponent(Type componentType, object componentInstance)
        {
            throw new NotSupportedException(CompiledDataContext.NeedsRuntime(componentType));
        }
    }

    /// <summary>
    /// Base of the generated data contexts through which compiled expressions read and write the
    /// workflow's variables and arguments.
    /// </summary>
    public abstract class CompiledDataContext
    {
        private readonly IList<Location> _locations;

        protected CompiledDataContext(IList<LocationReference> locationReferences, ActivityContext activityContext)
        {
        }

        protected CompiledDataContext(IList<Location> locations)
        {
            _locations = locations;
        }

        protected CompiledDataContext(IList<LocationReference> locationReferences)
        {
        }

        internal static string NeedsRuntime(Type type)
        {
            return String.Format("'{0}' is a XAML activity: it needs the .NET Framework WF runtime.", type);
        }

        protected static object GetDataContextActivities(Activity compiledRoot, bool forImplementation)
        {
            throw new NotSupportedException(NeedsRuntime(compiledRoot.GetType()));
        }

        protected static CompiledDataContext[] GetCompiledDataContextCache(object dataContextActivities, ActivityContext activityContext,
            Activity compiledRoot, bool forImplementation, int compiledDataContextCount)
        {
            throw new NotSupportedException(NeedsRuntime(compiledRoot.GetType()));
        }

        protected object GetVariableValue(int index)
        {
            return LocationAt(index).Value;
        }

        protected void SetVariableValue(int index, object value)
        {
            LocationAt(index).Value = value;
        }

        protected virtual void GetValueTypeValues()
        {
        }

        protected virtual void SetValueTypeValues()
        {
        }

        protected Expression RewriteExpressionTree(Expression expression)
        {
            throw new NotSupportedException(NeedsRuntime(GetType()));
        }

        public Location<T> GetLocation<T>(Func<T> getMethod, Action<T> setMethod, int expressionId, Activity compiledRootActivity,
            ActivityContext activityContext)
        {
            throw new NotSupportedException(NeedsRuntime(compiledRootActivity.GetType()));
        }

        public Location<T> GetLocation<T>(Func<T> getMethod, Action<T> setMethod)
        {
            throw new NotSupportedException(NeedsRuntime(GetType()));
        }

        private Location LocationAt(int index)
        {
            if (_locations == null)
            {
                throw new NotSupportedException(NeedsRuntime(GetType()));
            }
            return _locations[index];
        }
    }
}
