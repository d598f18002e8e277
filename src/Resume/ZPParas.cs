/*
 * Loads the recruitment settings from the ZPParas row whose ParaName is 默认 and caches the result
 * in the BLL-ZP cache under key "1", passing the database load as the factory. When no such row
 * exists, the returned object keeps its defaults: both switches false and the strings null.
 */
using TelleLia.Caching;
using MyHRDAL;
using System;

namespace TelleLia.Resume
{
    /// <summary>
    /// 招聘设置
    /// </summary>
    public class ZPParas
    {
        public bool EnableMesoorCloudApi { get; set; }
        public string MesoorCloudApiUrl { get; set; }
        public string MesoorCloudApiToken { get; set; }

        public bool EnableMesoorLocalApi { get; set; }
        public string MesoorLocalApiUrl { get; set; }

        private ZPParas() { }

        public static void ClearDictionary()
        {
            // Empties the whole BLL-ZP cache, not just the settings entry.
            CacheFactory.GetCacheManager().GetCache("BLL-ZP").Clear();
        }

        public static ZPParas Get()
        {
            return CacheFactory.GetCacheManager().GetCache("BLL-ZP").Get<string, ZPParas>("1", () =>
            {
                var model = new ZPParas();
                const string str = "Select * From ZPParas Where ParaName='默认'";
                using (var thr = new THRDAL())
                {
                    var ds = thr.ExecuteWithQuery(str);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        var row = ds.Tables[0].Rows[0];
                        // A switch is true only when the column is non-null and converts to 1.
                        model.EnableMesoorCloudApi = (row["EnableMesoorCloudApi"] != DBNull.Value && Convert.ToInt32(row["EnableMesoorCloudApi"]) == 1);
                        model.MesoorCloudApiUrl = row["MesoorCloudApiUrl"].ToString();
                        model.MesoorCloudApiToken = row["MesoorCloudApiToken"].ToString();

                        model.EnableMesoorLocalApi = (row["EnableMesoorLocalApi"] != DBNull.Value && Convert.ToInt32(row["EnableMesoorLocalApi"]) == 1);
                        model.MesoorLocalApiUrl = row["MesoorLocalApiUrl"].ToString();
                    }
                }
                return model;
            });
        }
    }
}
