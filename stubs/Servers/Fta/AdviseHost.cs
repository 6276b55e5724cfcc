// Stands in for the Advise host's side of the job processors (not in the tree): the processor
// entity with its endpoints and session, its FTA configuration, the stored job entity, and the
// providers the configuration client is given.
using System;
using System.Collections.Generic;
using System.Net;
using Advise.Core.EntityInterfaces;
using Advise.Core.EntityInterfaces.JobProcessors;
using Advise.Core.Notification;
using Advise.Core.Services;

namespace Stubs.Servers.Fta
{
    public class FtaProcessor : IFtaJobProcessor
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string IApplicationId { get; set; }

        public string ComputerName { get; set; }

        public string JobEndpoint { get; set; }

        public string ConfigEndpoint { get; set; }

        public string ICurrentSessionId { get; set; }

        public bool Configured { get; set; }

        public IFtaConfiguration IConfiguration { get; set; }

        public int RunningTargetsAvailable { get; set; }

        /// <summary>
        /// Addresses known for the processor's computer; when null, its name is resolved.
        /// </summary>
        public IPAddress[] CachedIpAddresses { get; set; }

        public bool TryResolveOrGetCachedIpAddresses(out IEnumerable<IPAddress> ipAddresses)
        {
            ipAddresses = CachedIpAddresses;
            if (ipAddresses == null)
            {
                try
                {
                    ipAddresses = Dns.GetHostAddresses(ComputerName);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class FtaConfiguration : IFtaConfiguration
    {
        public string Nickname { get; set; }

        public string GroupName { get; set; }

        public int MaxRunningTargets { get; set; }
    }

    public class HostJob : IJob, IClientNotificationJob<IJob>
    {
        private readonly object _syncRoot = new object();

        public long ID { get; set; }

        public bool HasBeenSent { get; set; }

        public object GetRootSyncObject()
        {
            return _syncRoot;
        }
    }

    public class UriProvider : IUriProvider
    {
        public Uri ExternalNotificationCenterUri { get; set; }
    }

    public class StatusService : IStatusService
    {
    }
}
