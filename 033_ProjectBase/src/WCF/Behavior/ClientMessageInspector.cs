/*
 * Adds itself as a client message inspector to any WCF endpoint it is attached to, so every
 * outgoing request on that endpoint is first handed to the subscribers of BeforeSendRequestEvent.
 * Handlers must be attached to this same object, since that object is what gets registered.
 * Replies, the service side and binding parameters are not touched.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using ProjectBase.Utils;

namespace ProjectBase.WCF.Behavior
{
    /// <summary>
    /// Added to a client endpoint's behaviors, raises <see cref="BeforeSendRequestEvent"/> with
    /// each request the client sends. Client-side twin of <see cref="DispatchMessageInspector"/>.
    /// </summary>
    public class ClientMessageInspector : IClientMessageInspector, IEndpointBehavior
    {
        public event EventHandler<EventArgs<Message>> BeforeSendRequestEvent;

        /// <summary>
        /// The client runtime calls this for each request before sending it, and the handlers run
        /// synchronously within that call.
        /// </summary>
        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            if (BeforeSendRequestEvent != null)
            {
                BeforeSendRequestEvent(this, new EventArgs<Message>(request));
            }
            // No correlation state is returned, because AfterReceiveReply does nothing with it.
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState) { }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // Registers this very instance, so the handlers attached to the behavior are the ones
            // raised.
            clientRuntime.MessageInspectors.Add(this);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }

        public void Validate(ServiceEndpoint endpoint) { }
    }
}
