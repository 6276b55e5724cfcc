// Stands in for the gateway's client library (the gateway is a host program that is not rebuilt):
// IGatewayService, GatewayService and IGatewayClient, a JSON-over-HTTP client of the gateway's
// registration service (stubs/Servers/Gateway/GatewayServer.cs keeps the registrations).
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using ServiceStack.ServiceClient.Web;

namespace Gateway.RegistrationService.Model
{
    /// <summary>
    /// Creates clients of the gateway.
    /// </summary>
    public interface IGatewayService
    {
        IGatewayClient CreateGatewayClient(string gatewayUrl);
    }

    /// <summary>
    /// A client of the gateway's registration service.
    /// </summary>
    public interface IGatewayClient
    {
        /// <summary>
        /// Posts the request to the gateway and returns its answer. Throws WebException when the
        /// gateway cannot be reached, WebServiceException when it answers with an error.
        /// </summary>
        TResponse Post<TResponse, TRequest>(TRequest request);

        void UnregisterAgent(Guid agentId, TimeSpan timeout);
    }

    /// <summary>
    /// Creates <see cref="IGatewayClient"/>s over HTTP.
    /// </summary>
    public class GatewayService : IGatewayService
    {
        private readonly Uri _gatewayUri;

        public GatewayService(Uri gatewayUri)
        {
            _gatewayUri = gatewayUri;
        }

        public IGatewayClient CreateGatewayClient(string gatewayUrl)
        {
            return new GatewayClient(new Uri(gatewayUrl ?? _gatewayUri.ToString()));
        }
    }

    /// <summary>
    /// Sends requests as JSON to "json/syncreply/&lt;request type&gt;" and unregisters with
    /// DELETE "agents/&lt;id&gt;" under the gateway's address.
    /// </summary>
    public class GatewayClient : IGatewayClient, IDisposable
    {
        private readonly Uri _baseUri;

        public GatewayClient(Uri baseUri)
        {
            _baseUri = baseUri;
        }

        public TResponse Post<TResponse, TRequest>(TRequest request)
        {
            var web = WebRequest.Create(new Uri(_baseUri, "json/syncreply/" + typeof(TRequest).Name));
            web.Method = "POST";
            web.ContentType = "application/json";
            using (var body = web.GetRequestStream())
            {
                new DataContractJsonSerializer(typeof(TRequest)).WriteObject(body, request);
            }
            using (var response = Send(web))
            {
                return (TResponse)new DataContractJsonSerializer(typeof(TResponse)).ReadObject(response.GetResponseStream());
            }
        }

        public void UnregisterAgent(Guid agentId, TimeSpan timeout)
        {
            var web = WebRequest.Create(new Uri(_baseUri, "agents/" + agentId));
            web.Method = "DELETE";
            web.Timeout = (int)timeout.TotalMilliseconds;
            Send(web).Close();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Turns an error answer into a WebServiceException carrying the gateway's message.
        /// </summary>
        private static WebResponse Send(WebRequest web)
        {
            try
            {
                return web.GetResponse();
            }
            catch (WebException exception)
            {
                if (exception.Status != WebExceptionStatus.ProtocolError)
                {
                    throw;
                }
                using (var reader = new StreamReader(exception.Response.GetResponseStream()))
                {
                    throw new WebServiceException(reader.ReadToEnd());
                }
            }
        }
    }
}
