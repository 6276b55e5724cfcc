/*
 * Lets host code watch every request a WCF service receives and every reply it sends, through two
 * events. When the host applies service behaviors, ApplyDispatchBehavior registers this same
 * instance as the message inspector on every endpoint of every channel dispatcher. Handlers
 * attached to this one object therefore see traffic from all endpoints. AfterReceiveRequest
 * returns null as correlation state, so BeforeSendReply gets nothing passed on from it.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using ProjectBase.Utils;

namespace ProjectBase.WCF.Behavior
{
    public class DispatchMessageInspector : IDispatchMessageInspector, IServiceBehavior
    {
        public event EventHandler<EventArgs<Message>> AfterReceiveRequestEvent;
        public event EventHandler<EventArgs<Message>> BeforeSendReplyEvent;

        public object AfterReceiveRequest(ref Message request, System.ServiceModel.IClientChannel channel, System.ServiceModel.InstanceContext instanceContext)
        {
            if (AfterReceiveRequestEvent != null)
            {
                // Handlers get the message, but the ref parameter is never reassigned, so the
                // dispatcher goes on with the same message object.
                AfterReceiveRequestEvent(this, new EventArgs<Message>(request));
            }
            return null;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            if (BeforeSendReplyEvent != null)
            {
                BeforeSendReplyEvent(this, new EventArgs<Message>(reply));
            }
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, System.ServiceModel.ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters) { }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, System.ServiceModel.ServiceHostBase serviceHostBase)
        {
            for (int i = 0; i < serviceHostBase.ChannelDispatchers.Count; i++)
            {
                // Dispatchers that are not ChannelDispatcher instances are skipped by the "as"
                // cast and get no inspector.
                ChannelDispatcher dispatcher = serviceHostBase.ChannelDispatchers[i] as ChannelDispatcher;
                if (dispatcher != null)
                {
                    foreach (EndpointDispatcher edpoint in dispatcher.Endpoints)
                    {
                        edpoint.DispatchRuntime.MessageInspectors.Add(this);
                    }
                }
            }
        }

        public void Validate(ServiceDescription serviceDescription, System.ServiceModel.ServiceHostBase serviceHostBase) { }
    }
}
