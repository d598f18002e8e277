/*
 * Looks up UI labels by key in the WebLangDetail table and keeps them in the "BLL-Lan" cache.
 * GetWebLang caches one WebLangStruct per upper-cased key, filled by SetWebLangInfo on a miss. The
 * language code only selects which of the struct's three strings comes back, so it stays out of
 * the cache key.
 */
using TelleLia.DBObject;
using MyHRDAL;
using System;
using System.Data;

using TelleLia.Caching;

namespace TelleLia.Pub
{
    public static class WebLangDetail
    {
        /// <summary>
        /// Clears the "BLL-Lan" cache, where GetWebLang stores the labels.
        /// </summary>
        public static void ClearDictionary()
        {
            var cacher = CacheFactory.GetCacheManager().GetCache("BLL-Lan");
            cacher.Clear();
        }

        private static void SetWebLangInfo(ref WebLangStruct dr, DataRowView drv)
        {
            dr.en_us = drv["en_us"].ToString();
            dr.zh_cn = drv["zh_cn"].ToString();
            dr.zh_tw = drv["zh_tw"].ToString();
        }        

        public static string GetWebLang(string keyName, string lang)
        {
            // Upper-casing first means "Save" and "save" share one cache entry and one query.
            keyName = keyName.ToUpper();
            var cacher = CacheFactory.GetCacheManager().GetCache("BLL-Lan");
            var wls = cacher.Get("dicWebLang-" + keyName, () =>
            {
                WebLangStruct dr = new WebLangStruct()
                {
                    en_us = string.Empty,
                    zh_tw = string.Empty,
                    zh_cn = string.Empty
                };
                THRDAL access = new THRDAL();
                THRCommand cmd = new THRCommand("SELECT KeyName,zh_cn,en_us,zh_tw FROM WebLangDetail Where KeyName=@KeyName");
                cmd.Parameters.Add("@KeyName", SqlDbType.VarChar, 100).Value = keyName;
                DataSet ds = access.ExecuteWithQuery(cmd);
                // Only the first matching row is used; when none matches, the struct with empty
                // strings is returned instead.
                foreach (DataRowView drv in ds.Tables[0].DefaultView)
                {     
                    SetWebLangInfo(ref dr, drv);
                    return dr;
                }
                return dr;
            });
            switch (lang)
            {
                case "en-us":
                    return wls.en_us;
                case "zh-tw":
                    return wls.zh_tw;
                // Any other code, including "zh-cn" or a different casing such as "EN-US", gets
                // the zh_cn text.
                default:
                    return wls.zh_cn;
            }
        }


    }
}
