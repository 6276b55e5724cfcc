// Stand-in for the gateway host's add-in view assembly Gateway.Reporting.AddInViews (the gateway
// and its System.AddIn pipeline are not in the tree): the view of a reporter add-in.
using Gateway.Plugin.Common.AddInViews;

namespace Gateway.Reporting.AddInViews
{
    /// <summary>
    /// A reporter add-in: forwards the progress reports of the workflow agents.
    /// </summary>
    public interface IReporterView
    {
        string Name { get; }

        string Description { get; }

        bool IsInitialized { get; }

        void Initialize(ILoggerFactoryView loggerFactory, IDictionaryView configuration);

        void Report(string agentName, IDictionaryView info);
    }
}
