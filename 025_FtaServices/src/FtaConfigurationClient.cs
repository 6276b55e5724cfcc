/*
 * Configuration client for FTA job processors: the generic base class handles the connection, and
 * the override below supplies the FTA-specific configuration service.
 */
using Advise.Core.JobProcessors;
using Advise.Core.Notification;
using Advise.Core.Services;
using Fta.Services.Interfaces;
using JobProcessors.Services.Common;

namespace Fta.Services
{
	internal class FtaConfigurationClient 
		: JobProcessorConfigurationClient<IFtaConfigService>, IFtaConfigurationClient
	{
		public FtaConfigurationClient(IUriProvider uriProvider, int reportingFrequency, IStatusService statusService)
			: base(uriProvider, reportingFrequency, statusService)
		{ }

		/// <summary>
		/// Wraps the FTA proxy with the given reporting frequency, which FtaConfigurationService
		/// puts into every configure request it sends.
		/// </summary>
		protected override IJobProcessorConfigurationService CreateService(IFtaConfigService service, int reportingFrequency)
		{
			return new FtaConfigurationService(service, reportingFrequency);
		}
	}
}
