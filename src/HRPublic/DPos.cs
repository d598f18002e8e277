/*
 * Caches the E01 position table and turns position codes into names in a chosen language. One
 * named cache holds three kinds of entry, each built on demand from the one before it. The raw
 * DataSet sits under key "0", the list of DPos objects built from it under "1", and single
 * positions under "2-{code}". ClearDictionary drops all of them together, so the next read queries
 * E01 again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MyHRDAL;
using TelleLia.Caching;

namespace TelleLia.HRPublic
{
    /// <summary>
    /// 职位缓存类 
    /// </summary>
    public class DPos
    {
        private const string CacheName = "BLL-Pos";

        /// <summary>
        /// 职位编码
        /// </summary>
        public int E0101;

        /// <summary>
        /// 中文
        /// </summary>
        public string MC0000;

        /// <summary>
        /// 英文
        /// </summary>
        public string Enus;

        /// <summary>
        /// 繁体
        /// </summary>
        public string Zhtw;

        /// <summary>
        /// 其他语言
        /// </summary>
        public string OtherLanguage;


        #region 取得内容
        /// <summary>
        /// 取得内容
        /// </summary>
        /// <param name="language">zh-cn en-us zh-tw otherlanguage</param>
        /// <returns></returns>
        public string GetMC0000(string language)
        {
            string mc0000 = MC0000;
            // The match is exact and case-sensitive: "en-us" gives Enus, but "EN-US", "zh-cn",
            // null or any other value keeps the Chinese MC0000.
            switch (language)
            {
                case "en-us":
                    mc0000 = Enus;
                    break;
                case "zh-tw":
                    mc0000 = Zhtw;
                    break;
                case "otherlanguage":
                    mc0000 = OtherLanguage;
                    break;
            }
            return mc0000;
        }

        #endregion

        #region Static Method
        /// <summary>
        /// 清除缓存
        /// </summary>
        public static void ClearDictionary()
        {
            Caching.CacheFactory.GetCacheManager().GetCache(CacheName).Clear();
        }

        private static DataSet GetPosesDSCache()
        {
            return Caching.CacheFactory.GetCacheManager().GetCache(CacheName).Get("0", () =>
            {
                THRDAL dal = new THRDAL();
                DataSet poses = dal.ExecuteWithQuery("Select E0101,MC0000,Enus,Zhtw,OtherLanguage From E01");
                // The DAL reports a failed query through LastException, so it is rethrown here and
                // the factory fails instead of returning the result of a failed query.
                if (dal.LastException != null)
                {
                    throw dal.LastException;
                }
                // The marker name is set only under the in-memory cache manager; Dept tests the
                // same kind of name to decide whether callers of a cached set get a new DataView
                // or a copy.
                if (Caching.CacheFactory.GetCacheManager() is Caching.Memory.AbpMemoryCacheManager)
                {
                    poses.DataSetName = "E01DataSet";
                }
                return poses;
            });
        }

        /// <summary>
        /// 取得职位列表
        /// </summary>
        /// <returns></returns>
        public static List<DPos> GetPoses()
        {
            return Caching.CacheFactory.GetCacheManager().GetCache(CacheName).Get("1", () =>
            {
                List<DPos> list = new List<DPos>();
                DataSet posesDS = GetPosesDSCache();
                // Rows are read through DefaultView, so the list follows any sort or RowFilter set
                // on that view of the cached table.
                foreach (DataRowView dr in posesDS.Tables[0].DefaultView)
                {
                    DPos pos = new DPos { E0101 = Convert.ToInt32(dr["E0101"]), MC0000 = dr["MC0000"].ToString(), Enus = dr["Enus"].ToString(), Zhtw = dr["Zhtw"].ToString(), OtherLanguage = dr["OtherLanguage"].ToString() };
                    list.Add(pos);
                }
                return list;
            });
        }

        /// <summary>
        /// 根据职位ID取得职位
        /// </summary>
        /// <param name="e0101">职位ID</param>
        /// <returns></returns>
        public static DPos GetPos(int e0101)
        {
            // Each code gets its own cache entry, filled by a linear search of the cached list; a
            // code missing from E01 yields null.
            return Caching.CacheFactory.GetCacheManager().GetCache(CacheName).Get(string.Format("2-{0}", e0101), () => GetPoses().FirstOrDefault(t => t.E0101 == e0101));
        }

        /// <summary>
        /// 获得内容
        /// </summary>
        /// <param name="e0101s">职位ID，以逗号相隔</param>
        /// <param name="language">zh-cn en-us zh-tw otherlanguage</param>
        /// <returns></returns>
        public static string GetMC0000s(string e0101s, string language = null)
        {
            // Empty pieces are dropped, so "3,,7" looks up 3 and 7, and "" returns an empty
            // string; a piece that int.Parse can't read throws FormatException, and a null
            // argument throws on Split.
            string[] posArray = e0101s.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            List<string> posList = new List<string>(posArray.Length);
            foreach (var item in posArray)
            {
                DPos pos = DPos.GetPos(int.Parse(item));
                // An unknown code is kept as the text given, so for "3,99" with 99 unknown the
                // result is the name of 3 followed by ",99".
                posList.Add(pos == null ? item : pos.GetMC0000(language));
            }
            return string.Join(',', posList);
        }

        #endregion
    }
}
