/*
 * Wraps every V1 job that CreateWrapper does not map to cancel, update or delete, so it can be
 * handled as a job with a source and targets. Its Update copies the train-out DTC and timecode
 * from an update job wrapper into the wrapped V1 job. A V1UpdateWrapper supplies these values from
 * its own V1 job.
 */
using System.Collections.Generic;
using Advise.Core;
using Advise.Core.XmlInterfaces;
using Advise.Jobs.Internal.V1;
using Advise.Jobs.Wrapping.Entities.V2;
using Advise.Jobs.Wrapping.V2;

namespace Advise.Jobs.Internal.Wrapping.Wrappers
{
	public class V1TransferWrapper : V1JobWrapper, IXmlJobWithSourceAndTargets
    {
		public V1TransferWrapper(TORBETOR_XFile_JobType job)
			: base(job)
		{
		}


		#region IXmlJobWithSourceAndTargets Members

		public IEnumerable<IXmlTarget> XmlTargets
		{
			get { throw new System.NotImplementedException(); }
		}

		public IXmlSource XmlSource
		{
			get { throw new System.NotImplementedException(); }
		}

		public IXmlSourceMedia GetFirstSourceMedia()
		{
			throw new System.NotImplementedException();
		}

		public bool IsFirstSourceClip
		{
			get { throw new System.NotImplementedException(); }
		}

		public bool IsFirstSourceFile
		{
			get { throw new System.NotImplementedException(); }
		}

		/// <summary>
		/// Only takes the train-out timecode and its DTC from the update, of either format; any
		/// other job throws.
		/// </summary>
		public void Update(IXmlUpdateJob job)
		{
			// Any IXmlUpdateJobWrapper is accepted, V1UpdateWrapper among them.
			var w = job as IXmlUpdateJobWrapper;
            if (w == null)
            {
                throw new System.Exception("Cannot update job with " + job.GetType());
            }
		    // Both values are overwritten unconditionally, so a null timecode in the update clears
		    // the target's.
		    inner.Job_Train_Out_DTC = w.JobTrainOutDTC;
		    inner.Job_Train_Out_TC = w.JobTrainOutTC;
		}

		public void RemoveTarget(int index)
		{
			throw new System.NotImplementedException();
		}

		#endregion
	}
}
