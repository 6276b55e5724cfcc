using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using ProjectBase.Tools.Logging;

namespace ProjectBase.WCF.Error
{
    /// <summary>
    /// Logs the exceptions of a service and sends them to the client as the fault that the given
    /// function makes of them. Faults the service throws itself go out unchanged.
    /// </summary>
    public class ErrorHandler : IErrorHandler
    {
        private readonly Func<Exception, FaultException> _createFault;
        private readonly Logger _logger;

        /// <param name="createFault">Makes the fault sent for an exception.</param>
        /// <param name="logger">The logger of the exceptions, or null.</param>
        public ErrorHandler(Func<Exception, FaultException> createFault, Logger logger)
        {
            _createFault = createFault;
            _logger = logger;
        }

        public bool HandleError(Exception error)
        {
            if (_logger != null)
            {
                _logger.LogError(error);
            }
            return true;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            if (error is FaultException)
            {
                return;
            }
            FaultException faultException = _createFault(error);
            fault = Message.CreateMessage(version, faultException.CreateMessageFault(), faultException.Action);
        }
    }
}
