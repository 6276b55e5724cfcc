/*
 * Wraps a V1 update job. It exposes the id of the job to update and, through IXmlUpdateJobWrapper,
 * the train-out DTC and timecode. V1TransferWrapper.Update copies those two values into another
 * job.
 */
using Advise.Jobs.Internal.V1;
using Advise.Core.XmlInterfaces;
using Advise.Jobs.Wrapping.V2;
using System;
using Advise.Jobs;

namespace Advise.Jobs.Internal.Wrapping.Wrappers
{
    public class V1UpdateWrapper : V1JobWrapper, IXmlUpdateJob, IXmlRelatedJob, IV1RelatedJob, IXmlUpdateJobWrapper
    {
		public V1UpdateWrapper(TORBETOR_XFile_JobType job) : base(job) { }

		public string RelatedJobId
		{
			get { return inner.Job_Id_To_Update; }
		}

		/// <summary>
		/// Reads and writes the V1 field directly, so changes land in the wrapped job.
		/// </summary>
		public DTC JobTrainOutDTC
		{
			get { return inner.Job_Train_Out_DTC; }
			set { inner.Job_Train_Out_DTC = value; }
		}

		public string JobTrainOutTC
		{
			get { return inner.Job_Train_Out_TC; }
			set { inner.Job_Train_Out_TC = value; }
		}

		#region IXmlRelatedJob Members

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

		#endregion
	}
}
