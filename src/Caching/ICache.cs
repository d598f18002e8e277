using System;

namespace TelleLia.Caching
{
    /// <summary>
    /// A named cache: values by key string, made by the factory on a miss.
    /// </summary>
    public interface ICache
    {
        object Get(string key, Func<string, object> factory);

        void Remove(string key);

        void Clear();
    }
}
