using Advise.Jobs.Interfaces;
using System;

namespace Advise.Jobs.InternalClient
{
    /// <summary>
    /// Compoment interface to create a Advise.Jobs client.
    /// </summary>
    public interface IAdviseJobServiceFactory
    {
        /// <summary>
        /// Create an instance of client which communicates with Advise.Jobs service.
        /// </summary>
        /// <param name="uri">Advise.Jobs url</param>
        /// <param name="token">Quest token. If null or empty new session will be created.</param>
        IDisposableAdvISEJobService CreateClient(string uri, string token = null);

        /// <summary>
        /// Create an instance of client which communicates with Advise.Jobs service
        /// and authenticates connection if needed. Checks if the quest token is still valid
        /// and authentication with username and password is needed.
        /// </summary>
        /// <param name="uri">Advise.Jobs url</param>
        /// <param name="token">Quest token. If empty new session will be created.</param>
        /// <param name="username">Username.</param>
        /// <param name="password">Password.</param>
        /// <param name="newToken">Opdated quest token if client was authenticated with username and password.</param>
        IDisposableAdvISEJobService CreateClientAndAuthenticateIfNeeded(string uri, string token, string username, string password, out string newToken);

        /// <summary>
        /// Create an instance of client which communicates with Advise.Jobs service
        /// and authenticates connection if needed. Checks if the quest token is still valid
        /// and authentication with username and password is needed.
        /// </summary>
        /// <param name="uri">Advise.Jobs url</param>
        /// <param name="token">Quest token. If empty new session will be created.</param>
        /// <param name="username">Username.</param>
        /// <param name="password">Password.</param>
        /// <param name="timeout">Connection attempt timeout value.</param>
        /// <param name="newToken">Opdated quest token if client was authenticated with username and password.</param>
        IDisposableAdvISEJobService CreateClientAndAuthenticateIfNeeded(string uri, string token, string username, string password, TimeSpan timeout, out string newToken);

        /// <summary>
        /// The binding comes from the named configuration entry, so this overload takes no timeout
        /// and uses the configured values.
        /// </summary>
        IDisposableAdvISEJobService CreateClientAndAuthenticateIfNeeded(string uri, string token, string username, string password, string endpointConfigurationName, out string newToken);
    }
}
