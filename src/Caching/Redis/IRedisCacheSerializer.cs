using StackExchange.Redis;
using System;

namespace TelleLia.Caching.Redis
{
    /// <summary>
    /// Used to serialize values of the cache.
    /// </summary>
    public interface IRedisCacheSerializer
    {
        /// <summary>
        /// Deserializes a <see cref="RedisValue"/> to an object.
        /// </summary>
        /// <param name="objbyte"><see cref="RedisValue"/> to deserialize.</param>
        /// <returns>Deserilaized object.</returns>
        object Deserialize(RedisValue objbyte);

        /// <summary>
        /// Serializes an object to a string that can be stored in <see cref="RedisValue"/>.
        /// </summary>
        /// <param name="value">Object to serialize.</param>
        /// <param name="type">Type of the object</param>
        /// <returns>String that represents the object.</returns>
        string Serialize(object value, Type type);
    }
}
