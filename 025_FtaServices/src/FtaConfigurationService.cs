using System;
using System.ServiceModel;
using Advise.Common;
using Advise.Core.EntityInterfaces.JobProcessors;
using Advise.Core.Orchestration.Send;
using Advise.Jobs.Wrapping;
using Fta.Services.Interfaces;
using JobProcessors.Services.Common;

namespace Fta.Services
{
	/// <summary>
	/// CCR needs a static service for all instance so that all configurations can be 
	/// sent to all instances, whereas IJobProcessorConfigurationService expect a non
	/// static object.
	/// </summary>
	public class FtaConfigurationService : IJobProcessorConfigurationService
	{
		private readonly IFtaConfigService _service;
		private readonly int _reportingFrequency;

		/// <summary>
		/// Initializes a new instance of the <see cref="FtaConfigurationService"/> class.
		/// </summary>
		/// <param name="service">The service.</param>
		/// <param name="reportingFrequency">The reporting frequency.</param>
		public FtaConfigurationService(IFtaConfigService service, int reportingFrequency)
		{
			_service = service;
			_reportingFrequency = reportingFrequency;
		}

		/// <summary>
		/// Determines whether the specified processor is alive.
		/// </summary>
		/// <param name="processor">The processor.</param>
		/// <returns></returns>
		public bool IsAlive(IJobProcessor processor)
		{
			// Any failure, including an unreachable endpoint, counts as not alive, so callers
			// never see an exception from this check.
			try
			{
				return _service.IsAlive();
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Frees the specified processor that was previously reserved using <see cref="SendConfiguration" />.
		/// </summary>
		/// <param name="processor">The processor.</param>
		public void Release(IJobProcessor processor)
		{
			try
			{
				_service.Release(Settings.StaticHost);
				// Reached only after the remote release succeeds, so a fault leaves the processor
				// still marked as configured.
				processor.Configured = false;
			}
			catch (FaultException<Advise.Jobs.StatusType> ex)
			{
				throw new ConfigurationValidationException(new StatusWrapper(ex.Detail));
			}
		}

		public string GetProcessorSession(IJobProcessor processor)
		{
			return _service.GetCurrentSessionId();
		}

		/// <summary>
		/// Sends the configuration.
		/// </summary>
		/// <param name="processor"></param>
		/// <param name="notificationCenterUri">The callback URI.</param>
		public void SendConfiguration(IJobProcessor processor, Uri notificationCenterUri)
		{
			// Only FTA processors are accepted here; any other processor type makes this cast
			// throw.
			var ftaProcessor = (IFtaJobProcessor) processor;
			var request = new ConfigureRequest
				              {
					              ReportingNickname = ftaProcessor.IConfiguration.Nickname ?? string.Empty,
					              ReportingGroup = ftaProcessor.IConfiguration.GroupName ?? string.Empty,
					              AdviseHostName = Settings.StaticHost,
					              ReportingSoapUri = notificationCenterUri.AbsoluteUri,
					              ReportingFrequency = _reportingFrequency,
					              ReportingFrequencySpecified = true
				              };

			try
			{
				_service.Configure(request);
			}
			catch (EndpointNotFoundException)
			{
				throw new JobProcessorUnreachableException(processor);
			}
			catch (TimeoutException)
			{
				throw new JobProcessorUnreachableException(processor);
			}
			catch (FaultException<Advise.Jobs.StatusType> ex)
			{
				throw new ConfigurationValidationException(new StatusWrapper(ex.Detail));
			}
		}
	}
}
