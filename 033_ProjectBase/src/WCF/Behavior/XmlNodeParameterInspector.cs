using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace ProjectBase.WCF.Behavior
{
    /// <summary>
    /// Endpoint behavior (declared in configuration through <see cref="XmlNodeParameterElement"/>)
    /// that hands each XmlElement parameter to the service as the root of a document of its own,
    /// so that the service can query it with absolute XPath and keep it after the call.
    /// </summary>
    public class XmlNodeParameterInspector : IEndpointBehavior, IParameterInspector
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

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            foreach (DispatchOperation operation in endpointDispatcher.DispatchRuntime.Operations)
            {
                operation.ParameterInspectors.Add(this);
            }
        }

        public void Validate(ServiceEndpoint endpoint) { }
    }
}
