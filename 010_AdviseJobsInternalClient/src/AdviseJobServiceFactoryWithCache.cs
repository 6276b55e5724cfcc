using Advise.Jobs.Interfaces;
using System;
using System.Runtime.Caching;

namespace Advise.Jobs.InternalClient
{
    /// <summary>
    /// Provides a quest token cache for Advise.Jobs client.
    /// </summary>
    public class AdviseJobServiceFactoryWithCache : IAdviseJobServiceFactoryWithCache
    {
        private readonly IAdviseJobServiceFactory _adviseJobServiceFactory;

        /// <summary>
        /// The expiry is absolute, counted from the moment a renewed token is stored. Reading the
        /// entry does not extend it. The default is 30 minutes.
        /// </summary>
        private readonly TimeSpan _userTokenCacheExpiration;

        private readonly MemoryCache _userTokenCache;

        /// <summary>
        /// Event to communicate that credentials are removed. New authentication is required.
        /// </summary>
        public Action<string> CredentialsRemoved { get; set; }

        /// <summary>
        /// Initializes new instance of AdviseJobServiceFactoryWithCache object.
        /// </summary>
        /// <param name="adviseJobServiceFactory">Advise.Jobs client service factory.</param>
        public AdviseJobServiceFactoryWithCache(IAdviseJobServiceFactory adviseJobServiceFactory)
            : this(adviseJobServiceFactory, TimeSpan.FromMinutes(30))
        { }

        /// <summary>
        /// Initializes new instance of AdviseJobServiceFactoryWithCache object.
        /// </summary>
        /// <param name="adviseJobServiceFactory">Advise.Jobs client service factory.</param>
        /// <param name="userTokenCacheExpiration">User token expiration.</param>
        public AdviseJobServiceFactoryWithCache(IAdviseJobServiceFactory adviseJobServiceFactory, TimeSpan userTokenCacheExpiration)
        {
            if (adviseJobServiceFactory == null)
            {
                throw new ArgumentNullException(nameof(adviseJobServiceFactory));
            }
            _adviseJobServiceFactory = adviseJobServiceFactory;
            _userTokenCacheExpiration = userTokenCacheExpiration;
            // MemoryCache.Default is shared by the whole process, so usernames are keys in the
            // same cache as any other user of the default cache, and every instance of this class
            // sees and replaces the same entries.
            _userTokenCache = MemoryCache.Default;
        }

        /// <summary>
        /// Get the token for username from the cache if there exists.
        /// Return null if the token is not in cache.
        /// </summary>
        /// <param name="username">Username.</param>
        /// <param name="password">Password.</param>
        /// <returns>Token.</returns>
        public string GetToken(string username, string password)
        {
            // The cached value is a tuple of password and token. Any other value stored under this
            // key, or a missing entry, gives null.
            var result = _userTokenCache.Get(username) as Tuple<string, string>;
            string token = null;
            if (result != null)
            {
                // A cached token is only handed back when the password matches exactly, so a
                // changed password misses the cache and forces a new sign-in through the factory.
                if (string.Equals(result.Item1, password, StringComparison.Ordinal))
                {
                    token = result.Item2;
                }
            }
            return token;
        }

        /// <summary>
        /// Returns true if the username and password combination is in the cache.
        /// </summary>
        /// <param name="username">Username.</param>
        /// <param name="password">Password.</param>
        /// <returns>True if the username and password is in cache. Otherwise false.</returns>
        public bool IsUserInCache(string username, string password)
        {
            // A cached entry whose token is null counts as not cached, because only the token is
            // tested here.
            return GetToken(username, password) != null;
        }

        /// <summary>
        /// Create a client or returns an existing client from username token cache. 
        /// This method will check that the token is still valid and authenticate with username and password if needed.
        /// </summary>
        /// <param name="uri">Advise.Jobs service url.</param>
        /// <param name="username">Username.</param>
        /// <param name="password">Password.</param>
        /// <param name="newToken">Current session instance of the token.</param>
        /// <returns>A new connected client.</returns>
        public IDisposableAdvISEJobService CreateClientAndAuthenticateIfNeeded(string uri, string username, string password, out string newToken)
        {
            // Get token from cache if it exists
            var token = GetToken(username, password);

            // Created client will check if the token is valid and will autheticate if needed
            var client = _adviseJobServiceFactory.CreateClientAndAuthenticateIfNeeded(uri, token, username, password, out newToken);
            // Save token and username if the token was renewed 
            if (token != newToken)
            {
                // Add the user with a new token to the cache.
                _userTokenCache.Set(username, new Tuple<string, string>(password, newToken), new CacheItemPolicy
                {
                    // Remove user token once the expiration time has passed.
                    AbsoluteExpiration = DateTimeOffset.UtcNow.Add(_userTokenCacheExpiration),
                    RemovedCallback = arguments =>
                    {
                        // The callback runs for any removal. A replacement by Set with a renewed
                        // token is reported as Removed and keeps the credentials, so it is not
                        // raised for that.
                        if (arguments.RemovedReason != CacheEntryRemovedReason.Removed)
                        {
                            CredentialsRemoved?.Invoke(arguments.CacheItem.Key);
                        }
                    }
                });
            }
            // The client is returned whether the token was reused or renewed. The caller owns it
            // and must dispose it.
            return client;
        }
    }
}
