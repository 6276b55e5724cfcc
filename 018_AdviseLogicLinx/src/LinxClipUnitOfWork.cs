/*
 * Wraps one clip transaction on a server that the network finds by IP. The transaction is opened
 * in the constructor and ended in Dispose by commit or rollback, as chosen at creation. The
 * getters read essence and resolution from the server database. Every LinxException from the
 * constructor, the getters or Dispose is rethrown as a ClipServiceException built by
 * CreateException.
 */
using System;
using Advise.Core.Logic.Services;
using CSharpLinx;
using Essence = Advise.Core.Logic.Services.EEssence;
using Resolution = Advise.Core.Logic.Services.EResolution;

namespace Advise.Logic.Linx
{
    public class LinxClipUnitOfWork : IClipUnitOfWork
    {
        private readonly IXServer _server;
        private readonly ClipTransaction _transaction;
        private readonly bool _commitBeforeDispose;
        private bool _isDisposed;

        public LinxClipUnitOfWork(string serverIp, string id, IXServerNetwork xServerNetwork, bool commitBeforeDispose = false, EIdType idTye = EIdType.LSM)
        {
            try
            {
                _commitBeforeDispose = commitBeforeDispose;

                // An unknown server is reported as GetClip reports it.
                _server = xServerNetwork.GetServer(serverIp) ?? throw new Core.Logic.Services.CannotFindServerException();
                // The id text is parsed by Id according to idTye before the transaction is
                // created, so a malformed LSM id fails before any transaction exists.
                _transaction = _server.Database.CreateClipTransaction(new Id(id, idTye).LinxId);
            }
            catch (LinxException e)
            { throw this.CreateException(e); }
        }

        public Essence GetClipEssence()
        {
            try
            { return (Essence)this._server.Database.GetClipEssence(); }
            catch (LinxException e)
            { throw this.CreateException(e); }
        }

        public Resolution GetResolution()
        {
            try
            { return (Resolution)this._server.Database.GetClipResolution(); }
            catch (LinxException e)
            { throw this.CreateException(e); }
        }

        private Exception CreateException(LinxException e)
        {
            // Only codes named in EErrorCode also get the typed LinxErrorCode; other codes carry
            // just the raw Code, Error and MethodName.
            if(Enum.IsDefined(typeof(EErrorCode), e.Code))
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

        public void Dispose()
        {
            // Calls after a successful Dispose do nothing.
            if(_isDisposed)
            { return; }

            try
            {
                if(_commitBeforeDispose)
                {
                    _transaction.Commit();
                }
                else
                {
                    _transaction.Rollback();
                }
                _transaction.Dispose();
            }
            catch (LinxException e)
            { throw this.CreateException(e); }
            // This is set only after the commit or rollback and the transaction's Dispose succeed,
            // so a Dispose that threw can be called again and retries that work.
            _isDisposed = true;
        }
    }
}
