/*
 * Attaches one error handler to every channel dispatcher of a service host. If no handler is set
 * through ErrorHandler before the host applies behaviors, ApplyDispatchBehavior builds an
 * ErrorHandler from CreateFaultException and the logger. The logger is null when the parameterless
 * constructor is used. Subclasses can override CreateFaultException to change how an exception
 * becomes a fault.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using ProjectBase.Tools.Logging;
using ProjectBase.WCF.Error;

namespace ProjectBase.WCF.Behavior
{
    public class FaultBehavior : IServiceBehavior
    {
        private IErrorHandler _errorHandler;
        private Logger _logger;

        public FaultBehavior() { }

        public FaultBehavior(Logger logger)
        {
            _logger = logger;
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters) { }

        public IErrorHandler ErrorHandler
        {
            get { return _errorHandler; }
            set { _errorHandler = value; }
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            // The handler is built only once; later calls reuse the same instance, and a handler
            // set by the caller is kept.
            if (_errorHandler == null)
            {
                _errorHandler = new ErrorHandler(CreateFaultException, _logger);
            }

            foreach (ChannelDispatcherBase channelDispatcher in serviceHostBase.ChannelDispatchers)
            {
                ChannelDispatcher ch = channelDispatcher as ChannelDispatcher;
                ch.ErrorHandlers.Add(_errorHandler);
            }
        }

        /// <summary>
        /// The exception message becomes both the Fault detail and the fault reason, so clients see
        /// the same text in both.
        /// </summary>
        protected virtual FaultException CreateFaultException(Exception ex)
        {
            Fault errorReport = new Fault(ex.Message);
            return new FaultException<Fault>(errorReport, ex.Message);
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) { }
    }
}
