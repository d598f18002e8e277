/*
 * Pairs a cache name with the action that initializes an ICache.
 */
using System;

namespace TelleLia.Caching.Configuration
{
    public interface ICacheConfigurator
    {
        string CacheName { get; }

        Action<ICache> InitAction { get; }
    }
}
