/*
 * Duplex WCF proxy for the notification service: it forwards subscribe and unsubscribe calls to
 * the service. When built from a binding and address, it also turns each string the service pushes
 * back into a SendNotificationToClientsReceived event. Pushed data travels from the private
 * callback class, through OnSendNotificationToClientsReceived as a one-element object array, into
 * event args that expose it as data. The callback learns its proxy only after the base constructor
 * has run, which is why the private constructor calls Initialize last.
 */
namespace Advise.Configuration.Common {
    using System;
    using System.Threading;
    using System.ServiceModel;
    using System.ComponentModel;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Duplex proxy. The server pushes notifications back over the same channel to the callback
    /// object held by the InstanceContext passed to a constructor; with the binding and address
    /// constructor, to the proxy's own callback, which raises SendNotificationToClientsReceived.
    /// </summary>
    public class NotificationServiceClient : DuplexClientBase<IXsquareNotificationService>, IXsquareNotificationService, ProjectBase.WCF.Duplex.Notification.INotificationService {
        
        /// <summary>
        /// Backing delegate for the event, read and swapped without locks by the accessors and the
        /// raise method below.
        /// </summary>
        private EventHandler<SendNotificationToClientsReceivedEventArgs> SendNotificationToClientsReceivedEvent;
        
        public NotificationServiceClient(InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }
        
        public NotificationServiceClient(InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }
        
        public NotificationServiceClient(InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public NotificationServiceClient(InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public NotificationServiceClient(InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        public NotificationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                this(new NotificationClientCallback(), binding, remoteAddress) {
        }
        
        /// <summary>
        /// Split into two steps so one callback object can be wrapped in the InstanceContext for
        /// the base and also told about this proxy. Initialize must come after the chained
        /// constructor because this cannot be passed as an argument inside the initializer.
        /// </summary>
        private NotificationServiceClient(NotificationClientCallback callbackImpl, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                this(new InstanceContext(callbackImpl), binding, remoteAddress) {
            callbackImpl.Initialize(this);
        }
        
        /// <summary>
        /// The callback is already in place by this point, since every constructor hands an
        /// InstanceContext to the base.
        /// </summary>
        public void SubscribeToNotifications() {
            base.Channel.SubscribeToNotifications();
        }
        
        #region ProjectBase.WCF.Duplex Interfaces
        
        public void UnsubscribeToNotifications() {
            base.Channel.UnsubscribeToNotifications();
        }

        #region NotificationEvents
        public event System.EventHandler<SendNotificationToClientsReceivedEventArgs> SendNotificationToClientsReceived {
            add {
                System.EventHandler<SendNotificationToClientsReceivedEventArgs> handler = this.SendNotificationToClientsReceivedEvent;
                System.EventHandler<SendNotificationToClientsReceivedEventArgs> handler2;
                // Lock-free add: if another thread changed the field after it was read,
                // CompareExchange returns that newer value. It then differs from handler2, so the
                // loop retries by combining with it, and two concurrent subscribers never lose
                // each other's handler.
                do {
                    handler2 = handler;
                    System.EventHandler<SendNotificationToClientsReceivedEventArgs> handler3 = ((System.EventHandler<SendNotificationToClientsReceivedEventArgs>)(System.Delegate.Combine(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange<System.EventHandler<SendNotificationToClientsReceivedEventArgs>>(ref this.SendNotificationToClientsReceivedEvent, handler3, handler2);
                }
                while ((handler != handler2));
            }
            remove {
                System.EventHandler<SendNotificationToClientsReceivedEventArgs> handler = this.SendNotificationToClientsReceivedEvent;
                System.EventHandler<SendNotificationToClientsReceivedEventArgs> handler2;
                do {
                    handler2 = handler;
                    // Delegate.Remove returns null once the last handler is gone, which leaves the
                    // field null again.
                    System.EventHandler<SendNotificationToClientsReceivedEventArgs> handler3 = ((System.EventHandler<SendNotificationToClientsReceivedEventArgs>)(System.Delegate.Remove(handler2, value)));
                    handler = System.Threading.Interlocked.CompareExchange<System.EventHandler<SendNotificationToClientsReceivedEventArgs>>(ref this.SendNotificationToClientsReceivedEvent, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }
        
        private void OnSendNotificationToClientsReceived(object state) {
            // Copied to a local so that an unsubscribe on another thread, between the null check
            // and the call, cannot leave a null to invoke.
            System.EventHandler<SendNotificationToClientsReceivedEventArgs> handler = this.SendNotificationToClientsReceivedEvent;
            if ((handler != null)) {
                object[] results = ((object[])(state));
				// With error null and cancelled false, RaiseExceptionIfNecessary in the data
				// getter never throws for args built here.
				handler(this, new SendNotificationToClientsReceivedEventArgs(results, null, false, null));
            }
        }

		public class SendNotificationToClientsReceivedEventArgs : AsyncCompletedEventArgs {

			private object[] results;

			public SendNotificationToClientsReceivedEventArgs(
					object[] results, 
					Exception exception, 
					bool cancelled, 
					object userState) : 
					base(exception, cancelled, userState) {
				this.results = results;
			}

			public string data {
				get {
					this.RaiseExceptionIfNecessary();
					// Reads index 0, the string that SendNotificationToClients wrapped into the
					// array.
					return ((string)(this.results[0]));
				}
			}
		}
		#endregion
        
        private class NotificationClientCallback : IXsquareNotificationServiceCallbackContract, ProjectBase.WCF.Duplex.Notification.INotificationServiceCallbackContract {
            
            private NotificationServiceClient proxy;
            
            public void Initialize(NotificationServiceClient proxy) {
                this.proxy = proxy;
            }
            
            /// <summary>
            /// Runs on the thread WCF uses to dispatch the callback, and event handlers run
            /// synchronously on that same thread.
            /// </summary>
            public void SendNotificationToClients(string data) {
                this.proxy.OnSendNotificationToClientsReceived(new object[] {
                            data});
            }
        }

		#endregion
	}
}
