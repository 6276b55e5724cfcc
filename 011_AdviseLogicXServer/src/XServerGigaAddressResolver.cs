/*
 * Fills in missing giga addresses on the servers of a job's source and target clips, copying them
 * from the server the manager returns for each one and updating them in place.
 */
using Advise.Core.EntityInterfaces;
using Advise.Core.LogInterfaces;
using Advise.Core.XmlInterfaces;
using Advise.Core.XServerInterfaces;


namespace Advise.Logic.XServer
{
	internal class XServerGigaAddressResolver : IXServerGigaAddressResolver
	{
		private readonly IXServerManager _xServerManager;
	
		public XServerGigaAddressResolver(IXServerManager xServerManager)
		{
			_xServerManager = xServerManager;
		}

		/// <summary>
		/// Both addresses are copied only when GigaAddress1 is empty; a set GigaAddress1 leaves
		/// GigaAddress2 untouched even if it is empty.
		/// </summary>
		private void SetGigAddressesIfNeeded(IXmlXServer server)
		{
			var xServer = _xServerManager.GetXServerFrom(server);
			if (string.IsNullOrEmpty(server.GigaAddress1))
			{
				// A null manager result is tolerated only when GigaAddress1 is already set, so the
				// copy below never dereferences null.
				if (xServer == null)
					throw new ResolvingGigaAddressException(null);
			}

			if (string.IsNullOrEmpty(server.GigaAddress1))
			{
				server.GigaAddress1 = xServer.GigaAddress1;
				server.GigaAddress2 = xServer.GigaAddress2;
			}
		}

		/// <summary>
		/// Non-clip sources and targets are skipped; the first clip without a server throws,
		/// leaving servers handled earlier already updated.
		/// </summary>
		public void ResolveGigaAddress(IXmlJobWithSourceAndTargets job)
		{
			if (job.XmlSource is IXmlMediaSources)
			{
				var mediaSources = (IXmlMediaSources)job.XmlSource;
				foreach (var xmlSourceMedia in mediaSources.Medias)
				{
					if (xmlSourceMedia is IXmlSourceClip)
					{
						var clip = xmlSourceMedia as IXmlSourceClip;
						if (clip.Server == null)
							throw new ResolvingGigaAddressException(null);

						SetGigAddressesIfNeeded(clip.Server);
					}
				}
			}

			foreach (var target in job.XmlTargets)
			{
				if (target is IXmlTargetClip)
				{
					var clipTarget = (IXmlTargetClip)target;
					if (clipTarget.Server == null)
						throw new ResolvingGigaAddressException(null);

					SetGigAddressesIfNeeded(clipTarget.Server);
				}
			}
		}
	}
}
