using System.Collections.Generic;
using System.Net;

namespace Advise.Core.EntityInterfaces.JobProcessors
{
    /// <summary>
    /// A remote job processor with its job and configuration endpoints.
    /// </summary>
    public interface IJobProcessor
    {
        int ID { get; }

        string Name { get; }

        string IApplicationId { get; }

        string ComputerName { get; }

        string JobEndpoint { get; }

        string ConfigEndpoint { get; }

        string ICurrentSessionId { get; }

        bool Configured { get; set; }

        /// <summary>
        /// False when the addresses of the processor's computer cannot be had.
        /// </summary>
        bool TryResolveOrGetCachedIpAddresses(out IEnumerable<IPAddress> ipAddresses);
    }

    /// <summary>
    /// A file-transfer agent.
    /// </summary>
    public interface IFtaJobProcessor : IJobProcessor
    {
        IFtaConfiguration IConfiguration { get; }

        int RunningTargetsAvailable { get; }
    }

    public interface IFtaConfiguration
    {
        string Nickname { get; }

        string GroupName { get; }

        int MaxRunningTargets { get; }
    }
}
