/*
 * Reads module metadata from WebModuleInfo by module id and keeps each result in the "BLL-Mod"
 * cache under "1-" plus the id. On a cache miss, GetWebModule queries the table and maps the first
 * returned row into a WebModule, turning database nulls into empty strings. ClearDictionary
 * empties the whole cache so that later lookups reread the table.
 */
using TelleLia.DBObject;
using MyHRDAL;
using System;
using System.Data;

using TelleLia.Caching;

namespace TelleLia.Pub
{
    public class WebModuleList
    {
        public static void ClearDictionary()
        {
            var cacher = CacheFactory.GetCacheManager().GetCache("BLL-Mod");
            cacher.Clear();
        }

        public static WebModule GetWebModule(string ModuleId)
        {
            var cacher = CacheFactory.GetCacheManager().GetCache("BLL-Mod");
            return cacher.Get("1-" + ModuleId, () => {
                var access = new THRDAL();
                THRCommand cmd = new THRCommand("select * from WebModuleInfo Where ModuleId=@ModuleId");
                cmd.Parameters.Add("@ModuleId", SqlDbType.VarChar, 2).Value = ModuleId;
                DataSet ds = access.ExecuteWithQuery(cmd);
                // Returns inside the loop, so only the first row counts even if several rows share
                // the id.
                foreach (DataRowView drv in ds.Tables[0].DefaultView)
                {
                    // Two fields read differently named columns: AnnexFields comes from AnnexKeys
                    // and Moder from Morder.
                    return  new WebModule
                    {
                        ModuleId = Convert.IsDBNull(drv["ModuleId"]) ? string.Empty : drv["ModuleId"].ToString(),
                        ModuleName = Convert.IsDBNull(drv["ModuleName"]) ? string.Empty : drv["ModuleName"].ToString(),
                        MainTable = Convert.IsDBNull(drv["MainTable"]) ? string.Empty : drv["MainTable"].ToString(),
                        KeyFields = Convert.IsDBNull(drv["KeyFields"]) ? string.Empty : drv["KeyFields"].ToString(),
                        AnnexFields = Convert.IsDBNull(drv["AnnexKeys"]) ? string.Empty : drv["AnnexKeys"].ToString(),
                        Enus = Convert.IsDBNull(drv["Enus"]) ? string.Empty : drv["Enus"].ToString(),
                        Zhtw = Convert.IsDBNull(drv["Zhtw"]) ? string.Empty : drv["Zhtw"].ToString(),
                        OtherLanguage = Convert.IsDBNull(drv["OtherLanguage"]) ? string.Empty : drv["OtherLanguage"].ToString(),
                        Moder = Convert.IsDBNull(drv["Morder"]) ? string.Empty : drv["Morder"].ToString(),
                        ClassId = Convert.IsDBNull(drv["ClassId"]) ? string.Empty : drv["ClassId"].ToString()
                    };                  
                }
                // No matching row yields null, so callers must check the result before use.
                return null;
            });
        }
    }
}
