/*
 * Presents a V1 job list as IXmlJob objects, wrapping each V1 job through
 * V1JobWrapper.CreateWrapper so each one gets the subclass matching its job type.
 */
using Advise.Core.XmlInterfaces;
using Advise.Jobs.Internal.V1;
using Advise.Jobs.Wrapping;
using System.Xml.Serialization;

namespace Advise.Jobs.Internal.Wrapping.Wrappers
{
	public class V1JobList : IXmlJobList
	{
		private TORBETOR_XFile_Job_List list;

		public V1JobList(TORBETOR_XFile_Job_List jobs)
		{
			list = jobs;
		}

		/// <summary>
		/// Excluded from XML serialization because it is computed from the list.
		/// </summary>
		[XmlIgnore]
		public IXmlJob[] JobDtos
		{
			get
			{
				// Each read builds a new array of new wrappers. A JobEntity or Path set on one
				// read's wrapper is not seen by the next read.
				V1JobWrapper[] jobWrappers = new V1JobWrapper[list.TORBETOR_XFile_Job.Length];
				for (int i = 0; i < list.TORBETOR_XFile_Job.Length; i++)
				{
					jobWrappers[i] = V1JobWrapper.CreateWrapper(list.TORBETOR_XFile_Job[i]);
				}
				return jobWrappers;
			}
		}
	}
}
