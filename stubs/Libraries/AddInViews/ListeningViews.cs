// Stand-in for the gateway host's add-in view assembly Gateway.Listening.AddInViews (the gateway
// and its System.AddIn pipeline are not in the tree): the views of a listener add-in and of the
// events that workflows wait for.
using Gateway.Plugin.Common.AddInViews;

namespace Gateway.Listening.AddInViews
{
    /// <summary>
    /// An event a workflow waits for: the criteria that select it and the workflow's callback.
    /// </summary>
    public interface IEventView
    {
        IDictionaryView Criteria { get; }

        /// <summary>
        /// Resumes the workflow with the result; false when the workflow did not take it within
        /// the timeout (milliseconds).
        /// </summary>
        bool Invoke(IDictionaryView result, int timeout);
    }

    /// <summary>
    /// A listener add-in: calls workflows back when the events they registered occur.
    /// </summary>
    public interface IListenerView
    {
        string Name { get; }

        string Description { get; }

        bool IsInitialized { get; }

        void Initialize(ILoggerFactoryView loggerFactory, IDictionaryView configuration);

        void RegisterEvent(string workflowInstanceKey, IEventView evt);

        void UnRegisterEvent(string workflowInstanceKey, IEventView evt);

        void Dispose();
    }
}
