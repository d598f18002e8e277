using System;

namespace TelleLia.Caching
{
    /// <summary>
    /// Typed access to <see cref="ICache"/>.
    /// </summary>
    public static class CacheExtensions
    {
        public static TValue Get<TKey, TValue>(this ICache cache, TKey key, Func<TValue> factory)
        {
            return (TValue)cache.Get(key.ToString(), k => factory());
        }
    }
}
