using System;
using System.Collections.Generic;

namespace TelleLia.Caching
{
    /// <summary>
    /// Defines a cache manager to manage caches.
    /// </summary>
    public interface ICacheManager : IDisposable
    {
        /// <summary>
        /// Gets all caches.
        /// </summary>
        IReadOnlyList<ICache> GetAllCaches();

        /// <summary>
        /// Caches are reached by name. The manager extends IDisposable, so its owner must dispose
        /// it.
        /// </summary>
        ICache GetCache(string name);
    }
}
