/*
 * Sends V2 jobs to a processor's job endpoint over a WCF BasicHttpBinding channel that is created
 * for each send and torn down afterwards. Subclasses supply the contract type TService and adapt
 * the typed channel through CreateService. ValidateArguments rejects a missing processor, job or
 * endpoint and any job that is not a JobWrapper. SendJob logs the outgoing message, sends the job
 * and maps failures to the exceptions its callers handle.
 */
using System;
using System.ServiceModel;
using Advise.Common.Tools.Logging;
using Advise.Core.EntityInterfaces.JobProcessors;
using Advise.Core.Exceptions;
using Advise.Core.Orchestration.Send;
using Advise.Core.XmlInterfaces;
using Advise.Jobs;
using Advise.Jobs.Wrapping;
using Advise.Jobs.Wrapping.V2;
using Advise.Jobs.Wrapping.XmlJobLogging;
using ProjectBase.Utils;
using ProjectBase.WCF.Behavior;
using System.Xml;
using System.ServiceModel.Channels;

namespace JobProcessors.Services.Common
{
    public abstract class JobProcessorSender<T, TService> : GenericJobSender<T> 
        where T : IJobProcessor
    {
        /// <summary>
        /// Called once per send with the freshly created channel; the returned adapter performs the
        /// actual call.
        /// </summary>
        protected abstract IJobProcessorJobService<T> CreateService(TService service);

        public JobProcessorSender()
            : base(LoggerHelper.Logger)
        {

        }

        /// <summary>
        /// Only JobWrapper instances pass, so SendJob receives V2 jobs only; a non-empty
        /// JobEndpoint is required because SendJob builds the endpoint address from it.
        /// </summary>
        protected override void ValidateArguments(IRoutableJob job, T processor)
        {
            if (processor == null)
            {
                throw new ArgumentNullException("processor");
            }
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }
            if (string.IsNullOrEmpty(processor.JobEndpoint))
            {
                throw new ArgumentException(string.Format("No uri specified for JobProcessor {0} : ", processor.Name));
            }
            if (!(job is JobWrapper))
            {
                throw new ArgumentException("Job is not a V2 job");   
            }
        }

        protected override void SendJob(IRoutableJob job, T processor)
        {
            TService service = default(TService);
            
            ChannelFactory<TService> channelFactory = null;
            if (processor == null)
            {
                throw new ArgumentNullException("processor");
            }
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }
            try
            {
                ClientMessageInspector clientMessageInspector = new ClientMessageInspector();
                // Logs the serialized outgoing request with the job's entity ID and the processor
                // before it is sent.
                clientMessageInspector.BeforeSendRequestEvent += (s,e) => XmlJobLoggerHelper.Instance.LogJobBeforeSend(e.Args.ToString(), job.JobEntity.ID, processor);

                XmlDictionaryReaderQuotas quotas = new XmlDictionaryReaderQuotas();
                quotas.MaxDepth = 1000;
                quotas.MaxArrayLength = Int32.MaxValue;
                quotas.MaxStringContentLength = Int32.MaxValue;
                quotas.MaxNameTableCharCount = Int32.MaxValue;

                BasicHttpBinding binding = new BasicHttpBinding();
                // Only the send timeout is set, to 10 seconds; the receive timeout keeps the
                // binding default, while the reader quotas match those of the configuration
                // client.
                binding.SendTimeout = TimeSpan.FromSeconds(10);
                binding.ReaderQuotas = quotas;

                EndpointAddress address = new EndpointAddress(processor.JobEndpoint);
                channelFactory = new ChannelFactory<TService>(binding, address);
                channelFactory.Endpoint.Behaviors.Add(clientMessageInspector);

                service = channelFactory.CreateChannel();

                IJobProcessorJobService<T> processorService = CreateService(service);
                processorService.SendJob(job, processor);
               
            }
            catch (JobProcessingException ex)
            {
                // For this code, the brief and extra info of the original status are kept and only
                // the internal code is replaced with JobProcessorNotConfigured; any other code is
                // rethrown unchanged.
                if (ex.ErrorStatus.code == 30004)
                {
                    // means has been disabled
                    StatusType newStatusType = new StatusType
                    {
                        Brief = ex.ErrorStatus.Brief,
                        ExtraInfo = ex.ErrorStatus.ExtraInfo,
                        internalCode = StatusTypeWrapper.InternalCodes.JobProcessorNotConfigured.ToString()
                    };

                    throw new JobProcessingException(new StatusWrapper(newStatusType));
                }
                else
                {
                    throw;
                }
            }
            catch (EndpointNotFoundException)
            {
                // Endpoint-not-found and timeout both map to JobProcessorUnreachableException;
                // unlike the configuration client, there is no retry by IP address.
                throw new JobProcessorUnreachableException(processor);
            }
            catch (TimeoutException)
            {
                throw new JobProcessorUnreachableException(processor);
            }
            finally
            {
                IClientChannel channel = service as IClientChannel;
                if (channel != null)
                {
                    // A faulted channel is aborted, because Close would throw on it and replace
                    // the original exception.
                    if (channel.State == CommunicationState.Faulted)
                    {
                        channel.Abort();
                    }
                    else
                    {
                        channel.Close();
                    }
                    channel.Dispose();
                }

                // The factory is closed after its channel, so nothing from this send stays open
                // whether the call succeeded or threw.
                if (channelFactory != null)
                {
                    channelFactory.Close();
                }
            }
        }
        
    }
}
