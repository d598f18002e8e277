/*
 * Maps cache names to AbpMemoryCache instances and creates one on the first request for a name, so
 * later GetCache calls with that name share it. Dispose empties every cache and then drops them
 * all.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace TelleLia.Caching.Memory
{
    /// <summary>
    /// Keeps one <see cref="AbpMemoryCache"/> per name.
    /// </summary>
    public class AbpMemoryCacheManager : ICacheManager
    {
        private readonly ConcurrentDictionary<string, ICache> _caches = new ConcurrentDictionary<string, ICache>();

        public IReadOnlyList<ICache> GetAllCaches()
        {
            return _caches.Values.ToList();
        }

        public ICache GetCache(string name)
        {
            // Under a race GetOrAdd may run the creator twice, but every caller gets the one
            // stored instance.
            return _caches.GetOrAdd(name, n => new AbpMemoryCache());
        }

        public void Dispose()
        {
            foreach (ICache cache in _caches.Values)
            {
                cache.Clear();
            }
            _caches.Clear();
        }
    }
}
