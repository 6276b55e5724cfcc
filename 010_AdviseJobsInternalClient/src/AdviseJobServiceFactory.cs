/*
 * Creates job-service clients and, in the authenticating overloads, checks whether a supplied
 * token still has session time left, logging in with username and password when it does not. Each
 * authenticating overload builds its client, runs the shared check, and disposes that client
 * before rethrowing if the check fails.
 */
using Advise.Jobs.Interfaces;
using System;
using System.ServiceModel;

namespace Advise.Jobs.InternalClient
{
    /// <inheritdoc/>
    public class AdviseJobServiceFactory : IAdviseJobServiceFactory
    {
        /// <inheritdoc/>
        public IDisposableAdvISEJobService CreateClient(string uri, string token = null)
        {
            return new Client(uri, token);
        }

        /// <inheritdoc/>
        public IDisposableAdvISEJobService CreateClientAndAuthenticateIfNeeded(string uri, string token, string username, string password, out string newToken)
        {
            // A zero TimeSpan makes the Client constructor keep the binding's default open and
            // send timeouts.
            return CreateClientAndAuthenticateIfNeeded(uri, token, username, password, new TimeSpan(), out newToken);
        }

        /// <inheritdoc/>
        public IDisposableAdvISEJobService CreateClientAndAuthenticateIfNeeded(string uri, string token, string username, string password, string endpointConfigurationName, out string newToken)
        {
            var client = new Client(endpointConfigurationName, new EndpointAddress(uri), token);
            try
            {
                AuthenticateIfNeeded(token, username, password, client, out newToken);
            }
            catch
            {
                // The caller never receives this client, so it is disposed here before the
                // exception propagates.
                client.Dispose();
                throw;
            }
            return client;
        }

        /// <inheritdoc/>
        public IDisposableAdvISEJobService CreateClientAndAuthenticateIfNeeded(string uri, string token, string username, string password, TimeSpan timeout, out string newToken)
        {
            var client = new Client(uri, token, timeout);
            try
            {
                AuthenticateIfNeeded(token, username, password, client, out newToken);
            }
            catch
            {
                client.Dispose();
                throw;
            }
            return client;
        }

        private void AuthenticateIfNeeded(string token, string username, string password, Client client, out string newToken)
        {
            // Stays 0 when the token is null or empty, or when fault 60002 is swallowed, which
            // forces authentication below.
            var remainingSessionTime = 0;
            // Check if the token is valid
            try
            {
                if (!string.IsNullOrEmpty(token))
                {
                    remainingSessionTime = client.GetRemainingSessionTime();
                }
            }
            // Catch session invalid faults.
            catch (FaultException<StatusType> ex)
            {
                // Only internal code 60002 is swallowed; it is handled as a session that can no
                // longer be used. Any other fault from the session check reaches the caller, which
                // disposes the client it created.
                if (ex.Detail.internalCode != "60002")
                {
                    throw;
                }
            }

            // Remaining time is in seconds: 25 triggers a new login, while 30 or more keeps the
            // token.
            if (remainingSessionTime < 30)
            {
                // Authenticate also stores the new token on the client, so later calls use the new
                // session.
                token = client.Authenticate(username, password);
            }

            // When no login happened, this equals the input token; the caching factory compares
            // the two to decide whether to update its cache.
            newToken = token;
        }
    }
}
