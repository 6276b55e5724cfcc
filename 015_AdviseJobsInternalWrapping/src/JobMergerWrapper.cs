/*
 * Adapts the core job merger to the interface types used by callers, and relays its type-mismatch
 * event. Each Merge overload casts interface arguments to their concrete wrapper classes, then to
 * core job types, before merging. When the merger meets two elements of different types, the
 * handler decides whether the merge continues. It does so only while someone subscribes to
 * UnmergeableTypesDetected.
 */
using System;
using Advise.Core.XmlInterfaces;
using Advise.Jobs.Internal;
using Advise.Jobs.Wrapping.V2;

namespace Advise.Jobs.Internal.Wrapping
{
	/// <summary>
	/// Event data given to UnmergeableTypesDetected subscribers for one mismatched pair of element
	/// types.
	/// </summary>
	public class DifferentTypesDetectedArgs : EventArgs
	{
		public Type SourceType { get; private set; }
		public Type DestinationType { get; private set; }
		/// <summary>
		/// Setting it true stops the merge of the two elements; left false, the merge goes on.
		/// </summary>
		public bool StopMerge { get; set; }

		public DifferentTypesDetectedArgs(Type sourceType, Type destinationType)
		{
			SourceType = sourceType;
			DestinationType = destinationType;
		}
	}

	public class JobMergerWrapper
	{
		private JobMerger merger;

		public event EventHandler<DifferentTypesDetectedArgs> UnmergeableTypesDetected;

		public JobMergerWrapper()
		{
			merger = new JobMerger();
			merger.DifferentTypesDetected += new EventHandler<global::Advise.Jobs.Internal.DifferentTypesDetectedArgs>(merger_DifferentTypesDetected);
		}

		private void merger_DifferentTypesDetected(object sender, global::Advise.Jobs.Internal.DifferentTypesDetectedArgs e)
		{
			// With no subscriber, e.Continue is left as the core merger set it.
			if (UnmergeableTypesDetected != null)
			{
				// Only the direct base type is compared. Two classes deriving straight from
				// FormatFile (or from FormatClip) merge without asking anyone. A class two levels
				// below FormatFile falls through to the subscribers.
				if ((e.SourceType.BaseType == typeof(global::Advise.Jobs.FormatFile)) && (e.DestinationType.BaseType == typeof(global::Advise.Jobs.FormatFile)))
				{
					e.Continue = true;
				}
				else if ((e.SourceType.BaseType == typeof(global::Advise.Jobs.FormatClip)) && (e.DestinationType.BaseType == typeof(global::Advise.Jobs.FormatClip)))
				{
					e.Continue = true;
				}
				else
				{
					DifferentTypesDetectedArgs subargs = new DifferentTypesDetectedArgs(e.SourceType, e.DestinationType);
					UnmergeableTypesDetected(sender, subargs);
					// A subscriber that leaves StopMerge false lets the merge continue.
					e.Continue = !subargs.StopMerge;
				}
			}
		}

		public void Merge(IXmlSource jobSource, IXmlSource profileSource)
		{
			try
			{
				// jobSource and profileSource must be SourceWrapper instances, or the cast throws
				// InvalidCastException. The object casts make the call bind to the merger's
				// object-typed Merge overload.
				merger.Merge((object)(global::Advise.Jobs.SourceAbstract)(SourceWrapper)jobSource, (object)(global::Advise.Jobs.SourceAbstract)(SourceWrapper)profileSource);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public void Merge(IXmlJob job, IXmlJobProfile profile)
		{
			try
			{
				// Without object casts, this binds to the merger's Job and JobProfile overload.
				merger.Merge((global::Advise.Jobs.Job)(JobWrapper)job, (global::Advise.Jobs.JobProfile)(JobProfileWrapper)profile);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public void MergeProfiles(IXmlJobProfile profile, IXmlJobProfile template)
		{
			try
			{
				// Two profiles are merged through the object-typed overload, with the template as
				// the second argument.
				merger.Merge((object)(global::Advise.Jobs.JobProfile)(JobProfileWrapper)profile, (object)(global::Advise.Jobs.JobProfile)(JobProfileWrapper)template);
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
