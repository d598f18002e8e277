/*
 * Stores values by key in a MemoryCache and builds a missing value through the caller's factory
 * while holding a lock, so Get calls on one cache run one at a time. Clear swaps in a fresh
 * MemoryCache under the same lock.
 */
using System;
using Microsoft.Extensions.Caching.Memory;

namespace TelleLia.Caching.Memory
{
    /// <summary>
    /// A named cache over Microsoft.Extensions.Caching.Memory.
    /// </summary>
    public class AbpMemoryCache : ICache
    {
        private readonly object _lock = new object();
        private MemoryCache _memoryCache = new MemoryCache(new MemoryCacheOptions());

        public object Get(string key, Func<string, object> factory)
        {
            lock (_lock)
            {
                if (!_memoryCache.TryGetValue(key, out object value))
                {
                    value = factory(key);
                    // A null result isn't stored, so the factory runs again on the next Get for
                    // that key.
                    if (value != null)
                    {
                        _memoryCache.Set(key, value);
                    }
                }
                return value;
            }
        }

        public void Remove(string key)
        {
            _memoryCache.Remove(key);
        }

        public void Clear()
        {
            lock (_lock)
            {
                _memoryCache.Dispose();
                _memoryCache = new MemoryCache(new MemoryCacheOptions());
            }
        }
    }
}
