/*
 * Serializes and deserializes jobs as XML, choosing the V1 or V2 serializer. For output the job's
 * wrapper class decides, and for input a marker in the text decides. Deserialized V1 jobs are
 * wrapped through V1JobWrapper.CreateWrapper, and V2 jobs through the wrapper factory.
 */
using System.Xml.Serialization;
using Advise.Core.XmlInterfaces;
using Advise.Jobs.Internal.V1;
using Advise.Jobs.Internal.Wrapping.Wrappers;
using Advise.Jobs.Wrapping;
using Advise.Jobs.Wrapping.Entities.V2;
using Advise.Jobs.Wrapping.V2;
using ProjectBase.Utils;

namespace Advise.Jobs.Internal.Wrapping.Utils
{
	public class XmlJobHelper
	{
		private XmlHelper<TORBETOR_XFile_JobType> xmlHelperV1;
		private XmlHelper<Job> xmlHelperV2;
		private readonly IJobWrapperFactory _jobWrapperFactory = new JobWrapperFactory();

		public XmlJobHelper()
		{
			var nss = new XmlSerializerNamespaces();
			// Mapping an empty prefix to an empty namespace stops XmlSerializer from adding the
			// xsi and xsd namespace declarations to the root element.
			nss.Add(string.Empty, string.Empty);
			xmlHelperV1 = new XmlHelper<TORBETOR_XFile_JobType>(nss);
			// The three job subclasses are registered so the V2 serializer can handle them when
			// they appear as Job.
			xmlHelperV2 = new XmlHelper<Job>(nss, new[] {typeof (global::Advise.Jobs.Jobs.MoveFileJob), typeof (global::Advise.Jobs.Jobs.CreateMetadataJob), typeof (global::Advise.Jobs.Transfer.TransferFileJob)});

		}

		public string CreateXmlFromJob(IXmlJob job)
		{
			if (job is V1JobWrapper)
			{
				return xmlHelperV1.Serialize(job as V1JobWrapper, false);
			}
			else
			{
				// Any job that is not a V1JobWrapper goes to the V2 serializer, cast with "as".
				return xmlHelperV2.Serialize(job as JobWrapper, false);
			}
		}

		public IXmlJob CreateJobFromString(string xml)
		{
			// This is a plain substring test, so any XML containing that text anywhere is read as
			// V1.
			if (xml.Contains("TORBETOR_XFile_Job"))
			{
				TORBETOR_XFile_JobType j = xmlHelperV1.Deserialize(xml);
				return V1JobWrapper.CreateWrapper(j);
			}
			else
			{
				Job j = xmlHelperV2.Deserialize(xml);
				return _jobWrapperFactory.Create(j, null);
			}
		}
	}
}
