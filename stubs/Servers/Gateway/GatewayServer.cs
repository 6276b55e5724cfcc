// Stands in for the gateway host program's registration service (not rebuilt): keeps in memory the
// workflow agents registered by GatewayClient over HTTP on a loopback address, and lists them.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using Gateway.RegistrationService.Model;

namespace Stubs.Servers.Gateway
{
    /// <summary>
    /// Answers POST json/syncreply/RegisterAgentRequest with a new agent id and DELETE agents/{id}.
    /// </summary>
    public sealed class GatewayServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly ConcurrentDictionary<Guid, RegisterAgentRequest> _agents = new ConcurrentDictionary<Guid, RegisterAgentRequest>();

        /// <summary>
        /// Starts listening at the given address (it must end with "/").
        /// </summary>
        public GatewayServer(Uri address)
        {
            _listener.Prefixes.Add(address.ToString());
            _listener.Start();
            _listener.BeginGetContext(OnRequest, null);
        }

        /// <summary>
        /// The registered agents by id.
        /// </summary>
        public IDictionary<Guid, RegisterAgentRequest> Agents
        {
            get { return _agents.ToDictionary(a => a.Key, a => a.Value); }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(OnRequest, null);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (HttpListenerException)
            {
                return;
            }

            var request = context.Request;
            var path = request.Url.AbsolutePath;
            Guid id;
            if (request.HttpMethod == "POST" && path.EndsWith("/json/syncreply/RegisterAgentRequest"))
            {
                RegisterAgentRequest agent;
                try
                {
                    agent = (RegisterAgentRequest)new DataContractJsonSerializer(typeof(RegisterAgentRequest)).ReadObject(request.InputStream);
                }
                catch (SerializationException exception)
                {
                    Answer(context.Response, 400, exception.Message);
                    return;
                }
                id = Guid.NewGuid();
                _agents[id] = agent;
                new DataContractJsonSerializer(typeof(RegisterAgentResponse)).WriteObject(context.Response.OutputStream, new RegisterAgentResponse { Id = id });
            }
            else if (request.HttpMethod == "DELETE" && path.Contains("/agents/") && Guid.TryParse(path.Substring(path.LastIndexOf('/') + 1), out id))
            {
                RegisterAgentRequest agent;
                if (!_agents.TryRemove(id, out agent))
                {
                    Answer(context.Response, 404, "No agent with id " + id);
                    return;
                }
            }
            else
            {
                Answer(context.Response, 404, "No operation at " + request.HttpMethod + " " + path);
                return;
            }
            context.Response.Close();
        }

        private static void Answer(HttpListenerResponse response, int status, string message)
        {
            var body = Encoding.UTF8.GetBytes(message);
            response.StatusCode = status;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
