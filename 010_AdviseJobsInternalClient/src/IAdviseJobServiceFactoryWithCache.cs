using Advise.Jobs.Interfaces;
using System;

namespace Advise.Jobs.InternalClient
{
    /// <summary>
    /// Quest token cache for Advise.Jobs clients.
    /// </summary>
    public interface IAdviseJobServiceFactoryWithCache
    {
        /// <summary>
        /// Event to notify that credentials are removed. New authentication is required.
        /// </summary>
        Action<string> CredentialsRemoved { get; set; }

        /// <summary>
        /// Get the token for username from the cache if there exists. 
        /// Return null if the token is not in cache.
        /// </summary>
        /// <param name="username">Username.</param>
        /// <param name="password">Password.</param>
        /// <returns>Token.</returns>
        string GetToken(string username, string password);

        /// <summary>
        /// Returns true if the username and password combination is in the cache.
        /// </summary>
        /// <param name="username">Username.</param>
        /// <param name="password">Password.</param>
        /// <returns>True if the username and password is in cache. Otherwise false.</returns>
        bool IsUserInCache(string username, string password);

        /// <summary>
        /// Create a client or returns an existing client from username token cache. 
        /// This method will check that the token is still valid and authenticate with username and 
        /// password if needed.
        /// </summary>
        /// <param name="uri">Advise.Jobs service url.</param>
        /// <param name="username">Username.</param>
        /// <param name="password">Password.</param>
        /// <param name="newToken">Current session instance of the token.</param>
        /// <returns>A new connected client.</returns>
        IDisposableAdvISEJobService CreateClientAndAuthenticateIfNeeded(string uri, string username, string password, out string newToken);
    }
}
