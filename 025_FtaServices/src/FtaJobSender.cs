/*
 * Sends jobs to the FTA job service and picks the call from the job's runtime type. A cancel
 * wrapper goes to Cancel, and a file transfer wrapper goes to TransferFile with the processor's
 * current count of free running targets. Any other job type throws InvalidOperationException.
 * Status faults from the service are rethrown as JobProcessingException. FtaJobSender hands this
 * service to the generic sender base class.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using Advise.Common.Tools.Logging;
using Advise.Core.EntityInterfaces;
using Advise.Core.EntityInterfaces.JobProcessors;
using Advise.Core.Exceptions;
using Advise.Core.Notification;
using Advise.Core.XmlInterfaces;
using Advise.Jobs.Jobs;
using Advise.Jobs.Transfer;
using Advise.Jobs.Wrapping;
using Advise.Jobs.Wrapping.Entities.V2.FileTransfer;
using Advise.Jobs.Wrapping.V2;
using Fta.Services.Interfaces;
using JobProcessors.Services.Common;
using StatusWrapper = Advise.Jobs.Wrapping.StatusWrapper;

namespace Fta.Services
{
	internal class FtaJobService : IJobProcessorJobService<IFtaJobProcessor>
	{
		private readonly IFtaJobService _service;

		public FtaJobService(IFtaJobService service)
		{
			_service = service;
		}

		public void SendJob(IRoutableJob job, IFtaJobProcessor processor)
		{
			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				// Throws InvalidCastException if the entity is not an IClientNotificationJob. Only
				// service faults are translated below, so this exception propagates unchanged.
				long jobId = ((IClientNotificationJob<IJob>)job.JobEntity).ID;

				// The dynamic cast defers the choice of overload to runtime, so the overload that
				// best matches the job's actual wrapper type is picked. Job types that match
				// neither wrapper fall through to the IRoutableJob overload.
				SendJob(jobId, (dynamic)job, processor);

				stopWatch.Stop();
				string message = String.Format("Job : {0} has been sent in {1}", jobId, stopWatch.Elapsed);
				LoggerHelper.Logger.LogInfo(message);


			}
			catch (FaultException<Advise.Jobs.StatusType> ex)
			{
				throw new JobProcessingException(new StatusWrapper(ex.Detail));
			}
		}

		private void SendJob(long jobId, CancelWrapper job, IFtaJobProcessor processor)
		{
			_service.Cancel(job.Inner, jobId);
		}

		private void SendJob(long jobId, FileTransferWrapper job, IFtaJobProcessor processor)
		{
			//Get available running targets
			int availableTargets = processor.RunningTargetsAvailable;
			var totalTargets = processor.IConfiguration.MaxRunningTargets;

			// Only the count of free targets goes to the service. The total count is read just for
			// the log line.
			_service.TransferFile(job.Inner, jobId, availableTargets);
			string message = string.Format("Job {0} has been sent to FTA. Targets available: {1}/{2}", jobId, availableTargets, totalTargets);
			LoggerHelper.Logger.LogInfo(message);

		}

		private void SendJob(long jobId, IRoutableJob job, IFtaJobProcessor processor)
		{
			string message = string.Format("Cannot send job of type : '{0}'", job.GetType());
			throw new InvalidOperationException(message);
		}
	}

	public class FtaJobSender : JobProcessorSender<IFtaJobProcessor, IFtaJobService>
	{
		protected override IJobProcessorJobService<IFtaJobProcessor> CreateService(IFtaJobService service)
		{
			return new FtaJobService(service);
		}
	}
}
