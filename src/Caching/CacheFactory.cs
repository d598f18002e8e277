/*
 * Keeps one AbpMemoryCacheManager for the whole process, built on first use of the class, and
 * returns that same instance from GetCacheManager.
 */
using TelleLia.Caching.Memory;

namespace TelleLia.Caching
{
    /// <summary>
    /// The process's one cache manager.
    /// </summary>
    public static class CacheFactory
    {
        private static readonly ICacheManager _cacheManager = new AbpMemoryCacheManager();

        public static ICacheManager GetCacheManager()
        {
            return _cacheManager;
        }
    }
}
