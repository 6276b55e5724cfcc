using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace ProjectBase.WCF.Behavior
{
    /// <summary>
    /// Serves the operation it is added to with a <see cref="MetadataInvoker"/> over a metadata
    /// folder, instead of a method of the service.
    /// </summary>
    public class MetadataBehavior : IOperationBehavior
    {
        private readonly string _metadataBaseAddress;
        private readonly string _path;

        /// <param name="metadataBaseAddress">The address of the metadata endpoint.</param>
        /// <param name="path">The folder of the WSDL and XSD files.</param>
        public MetadataBehavior(string metadataBaseAddress, string path)
        {
            _metadataBaseAddress = metadataBaseAddress;
            _path = path;
        }

        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters) { }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation) { }

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            dispatchOperation.Invoker = new MetadataInvoker(_metadataBaseAddress, _path);
        }

        public void Validate(OperationDescription operationDescription) { }
    }
}
