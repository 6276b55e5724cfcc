using System.AddIn;
using Advise.Jobs.InternalClient;
using Gateway.Listening.AddInViews;
using Gateway.Plugin.Common.AddInViews;

namespace Advise.WFG.ListeningModule.Impl
{
    /// <summary>
    /// The listener as the gateway loads it: the add-in host needs a public class with a
    /// parameterless constructor, so the real observer server and job service client are
    /// created here.
    /// </summary>
    [AddIn("Advise.WFG.ListeningModule.Impl.Listener")]
    public class ListenerWrapper : IListenerView
    {
        private readonly IListenerView _listener;

        public ListenerWrapper()
        {
            _listener = new Listener(new JobNotificationObserverServerFactory(), new AdviseJobServiceFactory());
        }

        public string Name
        {
            get { return _listener.Name; }
        }

        public string Description
        {
            get { return _listener.Description; }
        }

        public bool IsInitialized
        {
            get { return _listener.IsInitialized; }
        }

        public void Initialize(ILoggerFactoryView loggerFactory, IDictionaryView configuration)
        {
            _listener.Initialize(loggerFactory, configuration);
        }

        public void RegisterEvent(string workflowInstanceKey, IEventView evt)
        {
            _listener.RegisterEvent(workflowInstanceKey, evt);
        }

        public void UnRegisterEvent(string workflowInstanceKey, IEventView evt)
        {
            _listener.UnRegisterEvent(workflowInstanceKey, evt);
        }

        public void Dispose()
        {
            _listener.Dispose();
        }
    }
}
