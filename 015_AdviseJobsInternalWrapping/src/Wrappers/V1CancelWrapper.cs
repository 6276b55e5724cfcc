/*
 * Wraps a V1 cancel job, exposing the id of the job to cancel as the string related job id.
 * V1JobWrapper.CreateWrapper picks this class when the job type is CANCEL_XSTREAM.
 */
using Advise.Jobs.Internal.V1;
using Advise.Core.XmlInterfaces;
using System;

namespace Advise.Jobs.Internal.Wrapping.Wrappers
{
	public class V1CancelWrapper : V1JobWrapper, IXmlCancelJob, IXmlRelatedJob, IV1RelatedJob
	{

		public V1CancelWrapper(TORBETOR_XFile_JobType job)
			: base(job)
		{
		}

		public string RelatedJobId
		{
			// Read straight from the wrapped V1 job on each access.
			get { return inner.Job_Id_To_Cancel; }
		}

		long IXmlRelatedJob.RelatedJobId
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}
	}
}
