using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Advise.Authentication
{
    /// <summary>
    /// One proxy of a token-secured service. Every call made through <see cref="ExecuteOnServer"/>
    /// carries the session token in the message header "Token" of the authentication namespace;
    /// a null token sends no header.
    /// </summary>
    /// <typeparam name="TClient">Generated proxy of the service.</typeparam>
    /// <typeparam name="TService">Service contract.</typeparam>
    public class UnitOfWork<TClient, TService> : IDisposable
        where TClient : ClientBase<TService>
        where TService : class
    {
        private const string TokenHeaderName = "Token";

        private readonly TClient _client;

        /// <summary>
        /// Binding and address come from the named endpoint configuration.
        /// </summary>
        public UnitOfWork(string token, string endpointConfigurationName)
            : this(token, new object[] { endpointConfigurationName })
        { }

        public UnitOfWork(string token, Binding binding, EndpointAddress address)
            : this(token, new object[] { binding, address })
        { }

        public UnitOfWork(string token, string endpointConfigurationName, EndpointAddress address)
            : this(token, new object[] { endpointConfigurationName, address })
        { }

        private UnitOfWork(string token, object[] clientArguments)
        {
            Token = token;
            _client = (TClient)Activator.CreateInstance(typeof(TClient), clientArguments);
        }

        /// <summary>
        /// Session token sent with each call.
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Runs the action on the proxy with the token header on its outgoing calls.
        /// </summary>
        public void ExecuteOnServer(Action<TClient> action)
        {
            using (new OperationContextScope(_client.InnerChannel))
            {
                if (Token != null)
                {
                    OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader(TokenHeaderName, global::Authentication.Common.Fault.Namespace, Token));
                }
                action(_client);
            }
        }

        /// <summary>
        /// Closes the proxy; a faulted one, or one that cannot close, is aborted.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_client.State == CommunicationState.Faulted)
                {
                    _client.Abort();
                }
                else
                {
                    _client.Close();
                }
            }
            catch (CommunicationException)
            {
                _client.Abort();
            }
            catch (TimeoutException)
            {
                _client.Abort();
            }
        }
    }
}
