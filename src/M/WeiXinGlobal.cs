/*
 * Serves one cached WeiXinBasic and one WeiXinParam from the "BLL-Wx" region under keys "1" and
 * "2". Their constructors query the database when the entry is absent, and ClearDictionary drops
 * both so the next access reloads them.
 */
using TelleLia.Caching;

namespace TelleLia.M
{
    public class WeiXinGlobal
    {
        /// <summary>
        /// 微信参数
        /// </summary>
        public static WeiXinBasic WeiXinBasic
        {
            get
            {
                return TelleLia.Caching.CacheFactory.GetCacheManager().GetCache("BLL-Wx")
                    .Get("1", () => new WeiXinBasic());
            }
        }

        /// <summary>
        /// 微信参数
        /// </summary>
        public static WeiXinParam WeiXinParam
        {
            get
            {
                return TelleLia.Caching.CacheFactory.GetCacheManager().GetCache("BLL-Wx")
                    .Get("2", () => new WeiXinParam());
            }
        }

        public static void ClearDictionary()
        {
            TelleLia.Caching.CacheFactory.GetCacheManager().GetCache("BLL-Wx").Clear();
        }
    }
}
