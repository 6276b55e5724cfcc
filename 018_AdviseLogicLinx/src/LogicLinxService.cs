/*
 * Serves clip and server lookups by resolving an address to a server IP and asking the server
 * network for that server. The overloads that take mtpc and giga addresses first resolve the IP
 * through GetMtpcAddress, then hand it to the IP overloads. GetClip reads from the server's
 * synchronized database and copies the result into a Clip, GetServer copies state and version into
 * a Server, and CreateLinxUnitOfWork passes the IP to a LinxClipUnitOfWork. Linx errors are
 * rethrown as ClipServiceException or as the core CannotFindServerException.
 */
using System;
using Advise.Core.Logic.Services;
using Advise.Core.XServerInterfaces;
using CSharpLinx;
using Essence = Advise.Core.Logic.Services.EEssence;
using Resolution = Advise.Core.Logic.Services.EResolution;
using EntityIXServer = Advise.Core.EntityInterfaces.IXServer;
using EXserverState = Advise.Core.Logic.Services.EServerState;
using Version = System.Version;
using ILinxIXServer = CSharpLinx.IXServer;

namespace Advise.Logic.Linx
{
    public class LogicLinxService : ILogicClipService
    {
        private readonly IXServerManager _serverManager;
        private readonly IXServerNetwork _xServerNetwork;

        public LogicLinxService(IXServerManager serverManager, IXServerNetwork xServerNetwork)
        {
            this._serverManager = serverManager;
            this._xServerNetwork = xServerNetwork;
        }

        public IClipUnitOfWork CreateLinxUnitOfWork(string id, string mtpcAddress, string gigaAddress1, string gigaAddress2 = null, bool commitBeforeDispose = false, EIdType idTye = EIdType.LSM)
        { return CreateLinxUnitOfWork(GetMtpcAddress(mtpcAddress, gigaAddress1, gigaAddress2), id, commitBeforeDispose, idTye); }

        public IClipUnitOfWork CreateLinxUnitOfWork(string serverIp, string id, bool commitBeforeDispose = false, EIdType idTye = EIdType.LSM)
        {
            // A null IP, including one that GetMtpcAddress could not resolve, is reported as an
            // unknown MTPC server.
            if (string.IsNullOrEmpty(serverIp))
                throw new UnknownMtpcXServerException();

            return new LinxClipUnitOfWork(serverIp, id, _xServerNetwork, commitBeforeDispose, idTye);
        }

        public IClip GetClip(string id, string mtpcAddress, string gigaAddress1, string gigaAddress2 = null, EIdType idTye = EIdType.LSM)
        { return this.GetClip(this.GetMtpcAddress(mtpcAddress, gigaAddress1, gigaAddress2), id, idTye); }

        public IServer GetServer(string serverIp)
        {
            if (string.IsNullOrEmpty(serverIp))
                throw new UnknownMtpcXServerException();

            var server = _xServerNetwork.GetServer(serverIp);

            // Unlike GetClip, an unknown server gives null here instead of an exception.
            if (server == null)
                return null;

            return new Server {State =  server.State, MulticamVersion = server.MulticamVersion};
        }

        public IServer GetServer(string mtpcAddress, string gigaAddress1, string gigaAddress2 = null)
        {
            return GetServer(GetMtpcAddress(mtpcAddress, gigaAddress1, gigaAddress2));
        }

        public IClip GetClip(string serverIp, string id, EIdType idTye = EIdType.LSM)
        {
            try
            {
                if (string.IsNullOrEmpty(serverIp))
                    throw new UnknownMtpcXServerException();

                var server = _xServerNetwork.GetServer(serverIp);

                if (server == null)
                    throw new Core.Logic.Services.CannotFindServerException();

                CSharpLinx.Clip clip = null;
                // Without a synchronized database the id is never parsed and the result is null,
                // the same as for a missing clip.
                if (server.SynchronizedDatabase != null)
                {
                    clip = server.SynchronizedDatabase.GetClipById(new Id(id, idTye).LinxId);
                }

                if (clip == null)
                    return null;

                return new Clip {Essence = clip.Essence, Resolution = clip.Resolution, IsSlowMotion = clip.IsSlowMotion };
            }
            catch (LinxException e)
            { throw CreateException(e); }
            catch (CSharpLinx.CannotFindServerException)
            { throw new Core.Logic.Services.CannotFindServerException(); }
        }

        /// <summary>
        /// Same code-to-exception mapping as the one in LinxClipUnitOfWork.
        /// </summary>
        private static Exception CreateException(LinxException e)
        {
            if (Enum.IsDefined(typeof(EErrorCode), e.Code))
            {
                return new ClipServiceException
                {
                    Code = e.Code,
                    LinxErrorCode = (EErrorCode)e.Code,
                    Error = e.Error,
                    MethodName = e.MethodName
                };
            }
            return new ClipServiceException
            {
                Code = e.Code,
                Error = e.Error,
                MethodName = e.MethodName,
            };
        }

        /// <summary>
        /// An empty mtpcAddress is looked up from the giga addresses through the server manager and
        /// replaced by that server's MTPCAddress. A given mtpcAddress is returned unchanged, and no
        /// match gives null. For example, (null, "a", "b") returns the MTPCAddress of the server
        /// matched by "a" and "b".
        /// </summary>
        private string GetMtpcAddress(string mtpcAddress, string gigaAddress1, string gigaAddress2 = null)
        {
            if (string.IsNullOrEmpty(mtpcAddress))
            {
                var xServer = this._serverManager.GetXServerFrom(mtpcAddress, gigaAddress1, gigaAddress2);

                if (xServer == null)
                    return null;

                mtpcAddress = xServer.MTPCAddress;

            }
            return mtpcAddress;
        }
    }
}
