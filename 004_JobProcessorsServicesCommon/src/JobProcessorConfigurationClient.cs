/*
 * Runs configuration calls against a job processor's configuration endpoint, opening a short-lived
 * WCF channel for each call. Each public method wraps one IJobProcessorConfigurationService call
 * in a lambda and passes it to Execute. Execute builds a BasicHttpBinding channel factory for the
 * endpoint, lets the subclass's CreateService adapt the typed channel, runs the lambda and then
 * closes the channel and factory. On a connectivity failure in the first attempt, Execute resolves
 * the processor's IPv4 address and repeats the call once against a URI using that address as host;
 * failing again surfaces as JobProcessorUnreachableException. The notification center URI and the
 * reporting frequency are fixed at construction and shared by all calls.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.ServiceModel;
using System.Xml;
using Advise.Core.EntityInterfaces.JobProcessors;
using Advise.Core.JobProcessors;
using Advise.Core.Notification;
using Advise.Core.Orchestration.Send;
using Advise.Core.Services;
using ProjectBase.WCF.Behavior;
using System.Linq;
using Advise.Common.Tools.Logging;

namespace JobProcessors.Services.Common
{
    public abstract class JobProcessorConfigurationClient<T> : IJobProcessorConfigurationClient, IDisposable
    {
        #region Fields

        /// <summary>
        /// Uri of the notification center.
        /// </summary>
        private readonly Uri _notificationCenterUri;

        /// <summary>
        /// The number of seconds between each statistic reporting from the job processor.
        /// </summary>
        private readonly int _reportingFrequency;

        #endregion

        #region Properties / indexers

        /// <summary>
        /// Subclasses turn the typed WCF channel into the service interface that the public methods
        /// call; Execute calls this once per attempt, with a fresh channel and the reporting
        /// frequency given to the constructor.
        /// </summary>
        protected abstract IJobProcessorConfigurationService CreateService(T service, int reportingFrequency);
        protected IStatusService StatusService
        {
            get;
            private set;
        }

        #endregion

        #region Constructors / Destructor

        /// <summary>
        /// The notification center URI is read once here and sent with every SendConfiguration
        /// call; a null status service is rejected, so StatusService is never null for subclasses.
        /// </summary>
        protected JobProcessorConfigurationClient(IUriProvider uriProvider, int reportingFrequency, IStatusService statusService)
        {
            _notificationCenterUri = uriProvider.ExternalNotificationCenterUri;
            _reportingFrequency = reportingFrequency;
            if (statusService == null)
            {
                throw new ArgumentNullException("statusService");
            }
            StatusService = statusService;
        }

        #endregion

        #region Public methods

        public void SendConfiguration(IJobProcessor processor)
        {
            // No uri is passed, so Execute targets processor.ConfigEndpoint and sends the
            // notification center URI stored at construction.
            Execute(a => a.SendConfiguration(processor, _notificationCenterUri), processor);
        } 

        public void Release(IJobProcessor processor)
        {
            Execute(a => a.Release(processor), processor);
        }

        /// <summary>
        /// Cheks if a job processor is alive.
        /// </summary>
        /// <param name="processor">The <see cref="IJobProcessor"/>.</param>
        /// <returns>True, if the processor is responsive, otherwise false.</returns>
        public bool IsAlive(IJobProcessor processor)
        {
            bool ret = false;
            // The lambda writes into the local so the result outlives Execute. Because Execute
            // throws when both attempts fail, an unreachable processor raises
            // JobProcessorUnreachableException rather than returning false.
            Execute(a => { ret = a.IsAlive(processor); }, processor);
            return ret;
        }

        /// <summary>
        /// Checks whether the session that corresponds to this processor instance is still active.
        /// If the session id returned by the processor is different, the processor went through a restart while.
        /// It means that the current session has been released, and so this processor instance is not still active.
        /// </summary>
        /// <param name="processor">The concerned <see cref="IJobProcessor"/>.</param>
        /// <param name="uri">The uri of the configuration client of the processor.</param>
        /// <returns>True if the session of the processor is still active, otherwise false.</returns>
        public bool IsSessionStillActive(IJobProcessor processor, string uri)
        {
            string sessionId = string.Empty;
            try
            {
                // Targets the given uri instead of ConfigEndpoint; unreachability is only
                // concluded after the IP-based retry has also failed or could not be built.
                Execute(a => sessionId = a.GetProcessorSession(processor), processor, uri);
            }
            catch (JobProcessorUnreachableException)
            {
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "The processor (ID: '{0}', ApplicationId: '{1}') is not reachable at address '{2}', so session is no longer active.", processor.ID, processor.IApplicationId, uri);
                LoggerHelper.Logger.LogInfo(message);
                return false;
            }

            // Ordinal string comparison: a processor that restarted reports a new session id, so a
            // stored id "A" against a returned "B" gives false.
            return sessionId == processor.ICurrentSessionId;
        }

        /// <summary>
        /// Checks whether the session that corresponds to this processor instance is still active.
        /// If the session id returned by the processor is different, the processor went through a restart while.
        /// It means that the current session has been released, and so this processor instance is not still active.
        /// </summary>
        /// <param name="processor">The concerned <see cref="IJobProcessor"/>.</param>
        /// <returns>True if the session of the processor is still active, otherwise false.</returns>
        public bool IsSessionStillActive(IJobProcessor processor)
        {
            // Checks against the configuration endpoint recorded on the processor.
            return IsSessionStillActive(processor, processor.ConfigEndpoint);
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty hook for subclasses that own resources; the base class holds none, since channels
        /// are created and closed inside each Execute call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion

        #region Private methods

        /// <summary>
        /// uri defaults to processor.ConfigEndpoint. retryWithIp is true only on the outer call and
        /// the recursive retry passes false, so each action gets at most two attempts.
        /// </summary>
        private void Execute(Action<IJobProcessorConfigurationService> action, IJobProcessor processor, string uri = null, bool retryWithIp = true)
        {
            T channel = default(T);
            ChannelFactory<T> channelFactory = null;
            bool retry = false;

            try
            {
                // A new inspector is created for each attempt; its event hands the serialized
                // outgoing request, with the processor, to the XML config logger.
                ClientMessageInspector clientMessageInspector = new ClientMessageInspector();
                clientMessageInspector.BeforeSendRequestEvent += (s , e)=> XmlConfigLoggerHelper.Instance.LogConfigBeforeSend(e.Args.ToString(), processor);
                if (uri == null)
                {
                    uri = processor.ConfigEndpoint;
                }
                
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, 
                    "JobProcessorConfigurationClient: Creating channel for the configuration service of processor {0} on machine {1} using uri {2}.",
                    processor.IApplicationId, processor.ComputerName, uri);
                LoggerHelper.Logger.LogDebug(message);
                // Factory and channel go into the outer locals before they are used, so the
                // finally block can release whatever was created even if a later step throws.
                channelFactory = CreateChannel(uri);
                channelFactory.Endpoint.Behaviors.Add(clientMessageInspector);
                channel = channelFactory.CreateChannel();
                // Channels from ChannelFactory<T>.CreateChannel implement IClientChannel; the cast
                // is used here only to log the local, remote and via addresses and the session id.
                IClientChannel clientChannel = channel as IClientChannel;
                message = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "JobProcessorConfigurationClient: Configuration service channel for processor {0}: local address {1}, remote address {2}, Via {3}, Session {4}.",
                    processor.ID, clientChannel.LocalAddress, clientChannel.RemoteAddress, clientChannel.Via, clientChannel.SessionId);
                LoggerHelper.Logger.LogDebug(message);

                IJobProcessorConfigurationService service = CreateService(channel, _reportingFrequency);

                try
                {
                    action(service);
                }
                catch (Exception ex) when (ex is EndpointNotFoundException || ex is TimeoutException)
                {
                    message = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "Could not execute action on configuration service channel for processor {0}: endpoint not found.",
                        processor.IApplicationId);
                    LoggerHelper.Logger.LogError(message);
                    // On the first attempt retryWithIp is true, so the error is swallowed and the
                    // IP retry runs after the finally block; during the retry itself it becomes
                    // JobProcessorUnreachableException.
                    retry = retryWithIp;
                    if (!retry)
                    {
                        // No need to retry.
                        throw new JobProcessorUnreachableException(processor);
                    }
                }
                catch (System.Net.Sockets.SocketException ex)
                {
                    message = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "Could not execute action on configuration service channel for processor {0}: socket exception ({1}).",
                        processor.IApplicationId, ex.Message);
                    LoggerHelper.Logger.LogError(message);
                    retry = retryWithIp;
                    if (!retry)
                    {
                        // No need to retry.
                        throw new JobProcessorUnreachableException(processor);
                    }
                }
                catch (CommunicationException ex)
                {
                    // Only communication errors not matched above arrive here, since
                    // EndpointNotFoundException derives from CommunicationException and is caught
                    // first; they are handled the same way.
                    message = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "Could not execute action on configuration service channel for processor {0}: communication error ({1}).",
                        processor.IApplicationId, ex.Message);
                    LoggerHelper.Logger.LogError(message);
                    retry = retryWithIp;
                    if (!retry)
                    {
                        // No need to retry.
                        throw new JobProcessorUnreachableException(processor);
                    }
                }
                catch (JobProcessorUnreachableException ex)
                {
                    message = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "Could not execute action on configuration service channel for processor {0}: processor unreachable ({1}).",
                        processor.IApplicationId,
                        ex.Message);
                    LoggerHelper.Logger.LogError(message);
                    
                    // Unreachable errors raised by the service adapter are retried in the same
                    // way, but on the second attempt the original exception is rethrown rather
                    // than wrapped again.
                    retry = retryWithIp;
                    if (!retry)
                    {
                        throw;
                    }
                }
                catch (Exception ex)
                {
                    // Any other failure is logged with its full text and rethrown without an IP
                    // retry.
                    message = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "Could not execute action on configuration service channel for processor {0}: unexpected error {1}.",
                        processor.IApplicationId,
                        ex);
                    LoggerHelper.Logger.LogError(message);
                    throw;
                }

            }
            finally
            {
                // A faulted channel is aborted, because Close would throw on it and replace the
                // original exception.
                IClientChannel openedChannel = channel as IClientChannel;
                if (openedChannel != null)
                {
                    if (openedChannel.State == CommunicationState.Faulted)
                    {
                        openedChannel.Abort();
                    }
                    else
                    {
                        openedChannel.Close();
                    }
                    openedChannel.Dispose();
                }
                // The factory is closed after the channel it produced, so nothing from this
                // attempt stays open when the retry below starts.
                if (channelFactory != null)
                {
                    channelFactory.Close();
                }
            }

            // The retry runs only after the finally block has released the first attempt's channel
            // and factory.
            if (retry)
            {
                Uri uriWithIp;
                // If no IPv4 address can be found, the action ends as unreachable instead of
                // returning quietly.
                if (!TryGenerateUriWithIpAddress(processor, uri, out uriWithIp))
                {
                    LoggerHelper.Logger.LogError("Configuration client: could not generate uri using IP Address so will not retry to execute action.");
                    throw new JobProcessorUnreachableException(processor);
                }

                // A relative result cannot serve as an endpoint address, so it is treated as
                // unreachable as well.
                if (!uriWithIp.IsAbsoluteUri)
                {
                    String errorMessage = String.Format("Generation of Aboslute Uri failed: got a relative Uri! : '{0}'", uriWithIp);
                    LoggerHelper.Logger.LogError(errorMessage);
                    throw new JobProcessorUnreachableException(processor);
                }

                LoggerHelper.Logger.LogInfo("Configuration client: retrying the action using IP Address...");
                // Retry with IP address.
                Execute(action, processor, uriWithIp.AbsoluteUri, false);
            }
        }

        private static bool TryGenerateUriWithIpAddress(IJobProcessor processor, string initialUri, out Uri uri)
        {
            uri = null;

            IEnumerable<IPAddress> ips;
            if (!processor.TryResolveOrGetCachedIpAddresses(out ips))
            {
                return false;
            }
            LoggerHelper.Logger.LogDebug("JobProcessorConfigurationClient: Trying to generate Uri based on IP...");

            // i only numbers the addresses in the debug log.
            int i = 0;
            foreach (var ip in ips)
            {
                var message = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "Ip Addresses [{0}] of processor {1}: {2}.", i++, processor.IApplicationId, ip);
                LoggerHelper.Logger.LogDebug(message);
            }

            var builder = new UriBuilder(initialUri);
            // Only InterNetwork (IPv4) addresses are used; IPv6 entries are logged above but
            // skipped.
            IPAddress ipAddress = ips.FirstOrDefault(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
                    
            if (ipAddress == null)
            {
                string msg = string.Format(System.Globalization.CultureInfo.InvariantCulture, "JobProcessorConfigurationClient: Could not retrieve ip address for processor {0}.", processor.ID);
                LoggerHelper.Logger.LogDebug(msg);
                return false;
            }
            builder.Host = ipAddress.ToString();
            uri = builder.Uri;
            string generatedUriMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "JobProcessorConfigurationClient: Generated Uri based on IP for processor {0} on machine {1}: {2}.", processor.IApplicationId, processor.ComputerName, uri);
            LoggerHelper.Logger.LogDebug(generatedUriMessage);
            return true;                  
        }

        /// <summary>
        /// timeOut is in milliseconds; the default of 10000 gives 10-second send and receive
        /// timeouts.
        /// </summary>
        private static ChannelFactory<T> CreateChannel(string endpoint, int timeOut = 10000)
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.SendTimeout = TimeSpan.FromMilliseconds(timeOut);
            binding.ReceiveTimeout = TimeSpan.FromMilliseconds(timeOut);

            // Depth is capped at 1000 and the other reader limits are raised to Int32.MaxValue, so
            // large configuration messages are not rejected by the default quotas.
            XmlDictionaryReaderQuotas quotas = new XmlDictionaryReaderQuotas();
            quotas.MaxDepth = 1000;
            quotas.MaxArrayLength = Int32.MaxValue;
            quotas.MaxStringContentLength = Int32.MaxValue;
            quotas.MaxNameTableCharCount = Int32.MaxValue;
            binding.ReaderQuotas = quotas;

            EndpointAddress address = new EndpointAddress(endpoint);

            return new ChannelFactory<T>(binding, address);
        }

        #endregion

    }
}
