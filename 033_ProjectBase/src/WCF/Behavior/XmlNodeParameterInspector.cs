using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace ProjectBase.WCF.Behavior
{
    /// <summary>
    /// Endpoint behavior (declared in configuration through <see cref="XmlNodeParameterElement"/>)
    /// that hands each XmlElement parameter to the service as the root of a document of its own,
    /// so that the service can query it with absolute XPath and keep it after the call. It runs in
    /// front of the operations' invokers, as Mono never calls parameter inspectors.
    /// </summary>
    public class XmlNodeParameterInspector : IEndpointBehavior, IOperationBehavior, IParameterInspector
    {
        public object BeforeCall(string operationName, object[] inputs)
        {
            for (int i = 0; i < inputs.Length; i++)
            {
                var element = inputs[i] as XmlElement;
                if (element != null)
                {
                    var document = new XmlDocument();
                    inputs[i] = document.AppendChild(document.ImportNode(element, true));
                }
            }
            return null;
        }

        public void AfterCall(string operationName, object[] outputs, object returnValue, object correlationState) { }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }

        /// <summary>
        /// Adds this behavior to the operations of the endpoint's contract; the operation
        /// behaviors run after the endpoint behaviors, once the invokers are set.
        /// </summary>
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            foreach (OperationDescription operation in endpoint.Contract.Operations)
            {
                if (operation.Behaviors.Find<XmlNodeParameterInspector>() == null)
                {
                    operation.Behaviors.Add(this);
                }
            }
        }

        public void Validate(ServiceEndpoint endpoint) { }

        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters) { }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation) { }

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            dispatchOperation.Invoker = new Invoker(dispatchOperation.Invoker, this, operationDescription.Name);
        }

        public void Validate(OperationDescription operationDescription) { }

        /// <summary>
        /// Passes the inputs through <see cref="BeforeCall"/> before the operation's invoker.
        /// </summary>
        private class Invoker : IOperationInvoker
        {
            private readonly IOperationInvoker _inner;
            private readonly IParameterInspector _inspector;
            private readonly string _operationName;

            public Invoker(IOperationInvoker inner, IParameterInspector inspector, string operationName)
            {
                _inner = inner;
                _inspector = inspector;
                _operationName = operationName;
            }

            public bool IsSynchronous
            {
                get { return _inner.IsSynchronous; }
            }

            public object[] AllocateInputs()
            {
                return _inner.AllocateInputs();
            }

            public object Invoke(object instance, object[] inputs, out object[] outputs)
            {
                _inspector.BeforeCall(_operationName, inputs);
                return _inner.Invoke(instance, inputs, out outputs);
            }

            public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
            {
                _inspector.BeforeCall(_operationName, inputs);
                return _inner.InvokeBegin(instance, inputs, callback, state);
            }

            public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result)
            {
                return _inner.InvokeEnd(instance, out outputs, result);
            }
        }
    }
}
