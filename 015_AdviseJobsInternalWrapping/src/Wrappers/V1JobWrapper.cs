/*
 * Abstract base for wrappers that present a V1 job as IXmlJob. CreateWrapper picks the subclass
 * from the V1 job type, and the conversion operators move between a wrapper and its V1 job.
 * Destination properties read and write the V1 fields only when the job targets the matching
 * destination kind. JobEntity must be assigned before HasBeenSent or SyncRoot is read, since both
 * go through it. Members for agents, configurations and processing steps return null or do
 * nothing.
 */
using System;
using Advise.Core;
using Advise.Core.EntityInterfaces;
using Advise.Core.XmlInterfaces;
using Advise.Jobs;
using Advise.Jobs.Internal.V1;
using Advise.Jobs.Internal.Wrapping.Utils;
using System.Xml.Serialization;

namespace Advise.Jobs.Internal.Wrapping.Wrappers
{
	[Serializable]
	public abstract class V1JobWrapper : IXmlJob, IRoutableJob
	{
		/// <summary>
		/// The wrapped V1 job, shared with subclasses that read their type-specific fields from it.
		/// </summary>
		protected TORBETOR_XFile_JobType inner;

		/// <summary>
		/// Kept out of serialization.
		/// </summary>
		[NonSerialized]
		private IJob jobEntity;

		/// <summary>
		/// Cancel, update and delete each get their own wrapper. Every other job type, including
		/// any not listed, becomes a V1TransferWrapper.
		/// </summary>
		public static V1JobWrapper CreateWrapper(TORBETOR_XFile_JobType job)
		{
			V1JobWrapper w;
			if (job.Job_Type == global::Advise.Jobs.JobType.CANCEL_XSTREAM)
			{
				w = new V1CancelWrapper(job);
			}
			else if (job.Job_Type == global::Advise.Jobs.JobType.UPDATE)
			{
				w = new V1UpdateWrapper(job);
			}
			else if (job.Job_Type == global::Advise.Jobs.JobType.DELETE)
			{
				w = new V1DeleteWrapper(job);
			}
			else
			{
				w = new V1TransferWrapper(job);
			}

			if (w == null)
			{
				throw new InvalidOperationException("Cannot create job");
			}
			return w;
		}

		public V1JobWrapper(TORBETOR_XFile_JobType job)
		{
			this.inner = job;
		}

        /// <summary>
        /// Goes through CreateWrapper, so the result's class follows the job type.
        /// </summary>
        public static explicit operator V1JobWrapper(TORBETOR_XFile_JobType j)
        {
            return V1JobWrapper.CreateWrapper(j);
        }

        /// <summary>
        /// Implicit, so a wrapper can be passed wherever the V1 job type is expected; the result is
        /// the wrapped job itself.
        /// </summary>
        public static implicit operator TORBETOR_XFile_JobType(V1JobWrapper j)
        {
            return j.inner;
        }

		/// <summary>
		/// Clearing the ...Specified flag makes XmlSerializer leave the clip number out on output.
		/// </summary>
		public void RemoveClipLocation()
		{
			inner.Job_Dest_Page = null;
			inner.Job_Dest_Cam = null;
			inner.Job_Dest_Clip_NbSpecified = false;
		}

		/// <summary>
		/// Gives null for jobs not going to Avid, and a write to such a job is ignored.
		/// </summary>
		public string DestAvidTM
		{
			get
			{
				if (inner.IsJobToAvid())
					return inner.Job_AvidTM_HostName;
				else
					return null;
			}
			set
			{
				if (inner.IsJobToAvid())
					inner.Job_AvidTM_HostName = value;
			}
		}

		/// <summary>
		/// Same guard for file destinations: null when not to file, and writes ignored.
		/// </summary>
		public string DestFile
		{
			get
			{
				if (inner.IsJobToFile())
					return inner.Job_Dest_File;
				else
					return null;
			}
			set
			{
				if (inner.IsJobToFile())
					inner.Job_Dest_File = value;
			}
		}

		/// <summary>
		/// This and the next three setters have no getters. They write only for XT destinations and
		/// are ignored otherwise.
		/// </summary>
		public string DestXT1
		{
			set
			{
				if (inner.IsJobToXT())
					inner.Job_Dest_XT_IP_Address1 = value;
			}
		}

		public string Login
		{
			set
			{
				if (inner.IsJobToXT())
					inner.Job_Dest_XT_FTP_Login = value;
			}
		}

		public string Password
		{
			set
			{
				if (inner.IsJobToXT())
					inner.Job_Dest_XT_FTP_Password = value;
			}
		}

		public string DestXT2
		{
			set
			{
				if (inner.IsJobToXT())
					inner.Job_Dest_XT_IP_Address2 = value;
			}
		}

		/// <summary>
		/// The V1 job id, read-only.
		/// </summary>
		public string XmlId { get { return inner.Job_Id; } }

		/// <summary>
		/// Held on the wrapper only, not written into the V1 job.
		/// </summary>
		[XmlIgnore]
		public string Path { get; set; }

		[XmlIgnore]
		public EJobType JobType
		{
			// V1 jobs always report Unknown, whatever their V1 type.
			get { return EJobType.Unknown; }
		}

		[XmlIgnore]
		public IJob JobEntity
		{
			get { return jobEntity; }
			set { jobEntity = value; }
		}

		/// <summary>
		/// Callers get null rather than an empty array here and in the other collection members
		/// below.
		/// </summary>
		public IXmlAgent[] Agents
		{
			get { return null; }
		}

		public void AddAgent(IXmlAgent agent)
		{
		}

		public void RemoveAgent(int index)
		{
		}

		/// <summary>
		/// An auto-property on the wrapper, not stored in the V1 data.
		/// </summary>
		public DateTime CreationTime { get; set; }

		public bool HasBeenSent
		{
			// Throws NullReferenceException until JobEntity has been set.
			get { return JobEntity.HasBeenSent; }
		}

		public bool HasParentJob
		{
			get { return false; }
		}

		public IRoutableJob Parent
		{
			get { return null; }
			set { }
		}

		public IXmlConfiguration[] Configurations
		{
			get { return null; }
		}

		/// <summary>
		/// Also requires jobEntity to be set.
		/// </summary>
		public object SyncRoot
		{
			get { return jobEntity.GetRootSyncObject(); }
		}


		/// <summary>
		/// Passes straight through to the V1 job.
		/// </summary>
		public bool? IsGraphicalSequenceIsToFile
		{
			get { return inner.IsGraphicalSequenceIsToFile; }
			set { inner.IsGraphicalSequenceIsToFile = value; }
		}

		public void AddConfiguration(IXmlConfiguration configuration)
		{
		}

		public void RemoveConfiguration(int index)
		{
		}

		public void ReplacePathsByUris()
		{
		}

		public IXmlProcessingStep[] PreProcessingSteps
		{
			get { return null; }
		}

		public IXmlDictionary ProcessingParameters
		{
			get { return null; }
		}

		public IXmlProcessingStep[] PostProcessingSteps
		{
			get { return null; }
		}
	}
}
