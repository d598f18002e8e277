/*
 * Startup settings on top of named dictionary values: caching configuration, a default name or
 * connection string, service replacement and a typed Get.
 */
using TelleLia.Caching.Configuration;
using System;

namespace TelleLia.Caching
{
    public interface IAbpStartupConfiguration : IDictionaryBasedConfig
    {
        ICachingConfiguration Caching { get; }

        string DefaultNameOrConnectionString { get; set; }

        void ReplaceService(Type type, Action replaceAction);
        T Get<T>();
    }
}
