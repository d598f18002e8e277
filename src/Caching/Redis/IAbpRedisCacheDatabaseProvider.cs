/*
 * Hands out a StackExchange.Redis IDatabase for Redis cache access.
 */
using StackExchange.Redis;

namespace TelleLia.Caching.Redis
{
    public interface IAbpRedisCacheDatabaseProvider
    {
        IDatabase GetDatabase();
    }
}
