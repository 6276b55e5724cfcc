using System;
using System.Collections.Generic;

namespace ProjectBase.Data.CacheExtension
{
    /// <summary>
    /// Process-wide cache of loaded values by key. A missing value is loaded through the loader
    /// of its cache item and kept until <see cref="Clear"/>.
    /// </summary>
    public static class TCache
    {
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private static Action<string, Exception> _loaderErrorHandler;

        /// <summary>
        /// When true, an exception of a loader reaches the caller after the error handler ran;
        /// otherwise the value is null.
        /// </summary>
        public static bool RethrowException { get; set; }

        public static void Clear()
        {
            lock (_values)
            {
                _values.Clear();
            }
        }

        public static void SetCacheLoaderErrorHandler(Action<string, Exception> handler)
        {
            _loaderErrorHandler = handler;
        }

        internal static object Get(string key, Func<object> load)
        {
            lock (_values)
            {
                object value;
                if (_values.TryGetValue(key, out value))
                {
                    return value;
                }
                try
                {
                    value = load();
                }
                catch (Exception e)
                {
                    if (_loaderErrorHandler != null)
                    {
                        _loaderErrorHandler(key, e);
                    }
                    if (RethrowException)
                    {
                        throw;
                    }
                    return null;
                }
                _values[key] = value;
                return value;
            }
        }
    }
}
