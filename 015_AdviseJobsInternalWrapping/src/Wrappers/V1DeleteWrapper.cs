/*
 * Wraps a V1 job of type DELETE so it can be passed where a delete-media job is expected.
 * V1JobWrapper.CreateWrapper picks this class for that job type. The common job members, such as
 * id, destinations and entity, come from the base wrapper, which holds the V1 data in its inner
 * field.
 */
using System.Collections.Generic;
using Advise.Core;
using Advise.Core.XmlInterfaces;
using Advise.Jobs.Internal.V1;
using Advise.Jobs.Wrapping;

namespace Advise.Jobs.Internal.Wrapping.Wrappers
{
	public class V1DeleteWrapper : V1JobWrapper, IXmlDeleteMedia
    {

		/// <summary>
		/// The base constructor stores the V1 job as inner for the shared accessors.
		/// </summary>
		public V1DeleteWrapper(TORBETOR_XFile_JobType job)
			: base(job)
		{
		}

		#region IXmlDeleteMedia Members

        public IXmlSourceMedia Media
        {
            get { throw new System.NotImplementedException(); }
        }

		public IEnumerable<IXmlTarget> XmlTargets {
			get { throw new System.NotImplementedException (); }
		}

		public IXmlSource XmlSource {
			get { throw new System.NotImplementedException (); }
		}

		public IXmlSourceMedia GetFirstSourceMedia ()
		{
			throw new System.NotImplementedException ();
		}

		public bool IsFirstSourceClip {
			get { throw new System.NotImplementedException (); }
		}

		public bool IsFirstSourceFile {
			get { throw new System.NotImplementedException (); }
		}

		public void Update(IXmlUpdateJob job)
		{
			throw new System.NotImplementedException();
		}

		public void RemoveTarget(int index)
		{
			throw new System.NotImplementedException();
		}
 
		#endregion
	}
}
