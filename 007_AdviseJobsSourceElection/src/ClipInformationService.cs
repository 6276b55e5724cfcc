/*
 * Looks up servers and clips through ILogicClipService for SourceSelector. GetClipInfo rethrows
 * every exception with its original stack. ClipServiceException is logged with both giga
 * addresses, id, code, error and method name, and other unexpected exceptions are logged as they
 * are. UnknownMtpcXServerException and CannotFindServerException pass through unlogged, and
 * SourceSelector.SelectSourceFromException logs them instead. GetServer forwards the call with no
 * handling.
 */
namespace Advise.Jobs.SourceElection {
    #region Namespaces

    using Advise.Core.Logic.Services;

    using Common.Tools.Logging;

    using ProjectBase.Tools.Logging;

    using System;

    #endregion

    internal class ClipInformationService : IClipInformationService {
        #region Fields

        private readonly ILogicClipService clipService;

        #endregion

        #region Constructors and Destructors

        public ClipInformationService(ILogicClipService clipService) {
            this.clipService = clipService;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// idType defaults to LinxId. The catch order matters: the two rethrow-only clauses must
        /// come before the general clause, or their exceptions would also be logged there.
        /// </summary>
        public IClip GetClipInfo(string id, string mtpcAddress, string gigaAddress1, string gigaAddress2, EIdType idType = EIdType.LinxId) {
            try {
                return this.clipService.GetClip(id, mtpcAddress, gigaAddress1, gigaAddress2, idType);
            }
            catch (ClipServiceException e) {
                LoggerHelper.Logger.LogError(
                    "Error while connecting server gigaAddress1: " + gigaAddress1 + " server gigaAddress2: " + gigaAddress2 + " Id: " + id + ": " + e.Code + " "
                    + e.Error + " MethodName : " + e.MethodName);
                throw;
            }
            catch (UnknownMtpcXServerException) {
                throw;
            }
            catch (CannotFindServerException) {
                throw;
            }
            catch (Exception ex) {
                LoggerHelper.Logger.LogError(ex);
                throw;
            }
        }

        public IServer GetServer(string mtpcAddress, string gigaAddress1, string gigaAddress2) {
            return this.clipService.GetServer(mtpcAddress, gigaAddress1, gigaAddress2);
        }

        #endregion
    }
}
