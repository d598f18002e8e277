using System;
using System.Collections.Generic;

namespace TelleLia.Caching.Configuration
{
    public interface ICachingConfiguration
    {
        /// <summary>
        /// Gets the ABP configuration.
        /// </summary>
        IAbpStartupConfiguration AbpConfiguration { get; }

        /// <summary>
        /// Gets the list of the cache configurators that will be used when a cache is created.
        /// </summary>
        IReadOnlyList<ICacheConfigurator> Configurators { get; }

        void ConfigureAll(Action<ICache> initAction);

        /// <summary>
        /// Registers an init action for one cache name only. ConfigureAll's action takes no name to
        /// restrict it.
        /// </summary>
        void Configure(string cacheName, Action<ICache> initAction);
    }
}
