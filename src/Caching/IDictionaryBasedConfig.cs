/*
 * Stores and reads configuration values by name, with typed reads, overloads taking a default
 * value, and get-or-create through a creator delegate.
 */
using System;

namespace TelleLia.Caching
{
    public interface IDictionaryBasedConfig
    {
        void Set<T>(string name, T value);

        object Get(string name);

        T Get<T>(string name);

        object Get(string name, object defaultValue);

        T Get<T>(string name, T defaultValue);

        T GetOrCreate<T>(string name, Func<T> creator);
    }
}
