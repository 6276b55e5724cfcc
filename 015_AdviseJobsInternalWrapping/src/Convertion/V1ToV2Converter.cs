/*
 * Turns a wrapped V1 job into a V2 job wrapper. The core converter of the same name builds the V2
 * job, and the wrapper factory wraps it with no second argument. A V1ToV2Exception comes back out
 * as V1ToV2ConversionException carrying the combined messages.
 */
using System;
using Advise.Core.Exceptions;
using Advise.Jobs.Conversion;
using Advise.Jobs.Internal.V1;
using Advise.Jobs.Internal.Wrapping.Wrappers;
using Advise.Jobs.Wrapping.Entities.V2;
using ProjectBase.Tools.Logging;

namespace Advise.Jobs.Internal.Wrapping.Convertion
{
	public class V1ToV2Converter
	{
		private global::Advise.Jobs.Conversion.V1ToV2Converter converter;
		private readonly IJobWrapperFactory _jobWrapperFactory = new JobWrapperFactory();

		public V1ToV2Converter(Logger logger)
		{
			converter = new global::Advise.Jobs.Conversion.V1ToV2Converter(logger);
		}

		public global::Advise.Jobs.Wrapping.V2.JobWrapper CreateV2JobFromV1Job(V1JobWrapper v1Job)
		{
			try
			{
				return _jobWrapperFactory.Create(converter.CreateV2JobFromV1Job(v1Job), null);
			}
			catch (V1ToV2Exception e)
			{
				string message = e.Message;
				// The inner message is appended, so outer "A" with inner "B" yields "A - B".
				if (e.InnerException != null)
					message += " - " + e.InnerException.Message;
				throw new V1ToV2ConversionException(message);
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
