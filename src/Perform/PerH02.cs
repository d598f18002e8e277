/*
 * Loads H02 rows into memory and serves them through the "BLL-H02" cache at four levels, each with
 * its own key prefix. They are the raw DataView (0), the PerH02 list with child codes filled in
 * (1), one node by code (2) and the root nodes (3). When KHDWEnable is on, rows and keys are
 * limited per a0188 through PerKhdwList; when it is off, one view and one list serve every caller.
 * ClearDictionary drops all four levels at once, and nothing else in this file refreshes them.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using MyHRDAL;

using Newtonsoft.Json.Linq;
using TelleLia.Caching;

namespace TelleLia.Perform
{
    public class PerH02
    {
        public string BM0000;
        public string MC0000;
        public string ParentBM;
        public int EndMark;
        public List<string> ChildNodes;
        /// <summary>
        /// 清空缓存
        /// </summary>
        public static void ClearDictionary()
        {
            CacheFactory.GetCacheManager().GetCache("BLL-H02").Clear();
        }
        
        private static DataView GetH02DV(string a0188)
        {
            WorkParas pa = WorkParas.GetWorkParas();
            var khdwEnable = pa.KHDWEnable;
            var key = khdwEnable ? "0" + "-" + a0188 : "0";
            return

               CacheExtensions.Get(CacheFactory.GetCacheManager().GetCache("BLL-H02"), key, () =>
               {
                   string strSql = "select BM0000,MC0000,parentBM,ENDMARK,KHDWID from H02";
                   if (khdwEnable)
                   {
                       strSql = strSql + " where khdwid in (" + PerKhdwList.GetKhdwIds(a0188) + ")";
                   }
                   var myDal = new THRDAL();
                   return myDal.ExecuteWithQuery(strSql).Tables[0].DefaultView;

               });

        }
        /// <summary>
        /// 缓存租户考核要素到内存,
        /// 如果参数paramId=-1读所有否则只读相关要素
        /// </summary>
        /// <param name="a0188"></param>
        /// <param name="paramId"></param>
        private static List<PerH02> GetPerH02s(string a0188, string paramId)
        {
            WorkParas pa = WorkParas.GetWorkParas();
            var khdwEnable = pa.KHDWEnable;

            // With KHDWEnable off, the key ignores both a0188 and paramId, so the first list built
            // is returned for all of them. GetPerH02 and GetH02Root still key on both.
            var key = khdwEnable ? "1" + "-" + a0188 + "-" + paramId : "1";

            return

               CacheExtensions.Get(CacheFactory.GetCacheManager().GetCache("BLL-H02"), key, () =>
               {
                   List<PerH02> result = new List<PerH02>();
                   var dv = new DataView(GetH02DV(a0188).Table);
                   if (pa.KHDWEnable && paramId != "-1")
                   {
                       // This filter is set on a local view over the cached table, so the cached
                       // DataView stays unfiltered for later callers of GetH02DV.
                       dv.RowFilter = "KHDWID=" + paramId;
                   }
                   foreach (System.Data.DataRowView dr in dv)
                   {
                       // Codes are trimmed so padded values still match ParentBM. EndMark goes
                       // through its text, so a null value, whose text is "", makes
                       // Convert.ToInt32 throw.
                       var perH02 = new PerH02
                       {
                           BM0000 = dr["BM0000"].ToString().Trim(),
                           MC0000 = dr["MC0000"].ToString().Trim(),
                           ParentBM = dr["ParentBM"].ToString().Trim(),
                           EndMark = Convert.ToInt32(dr["EndMark"].ToString()),
                           ChildNodes = new List<string>()
                       };
                       result.Add(perH02);
                   }
                   // Fills each node's ChildNodes with the codes of nodes whose ParentBM equals
                   // its code, in list order, scanning the whole list once per node.
                   foreach (var h02 in result)
                   {
                       result.FindAll(t => t.ParentBM == h02.BM0000).ForEach(t => h02.ChildNodes.Add(t.BM0000));
                   }
                   return result;
               });
        }
        /// <summary>
        /// 取一个要素，如果参数paramId=-1读所有否则只读相关要素
        /// </summary>
        /// <param name="bm0000"></param>
        /// <param name="a0188"></param>
        /// <param name="paramId"></param>
        /// <returns></returns>
        public static PerH02 GetPerH02(string bm0000, string a0188, string paramId)
        {
            return
               CacheExtensions.Get(CacheFactory.GetCacheManager().GetCache("BLL-H02"), "2-" + bm0000 + "-" + a0188 + "-" + paramId, () =>
               {
                   // Null when the code is not in that list.
                   var h02 = GetPerH02s(a0188, paramId).FirstOrDefault(t => t.BM0000 == bm0000);
                   return h02;
               });
        }
        /// <summary>
        /// 取得根节点，如果参数paramId=-1读所有，否则只读相关要素
        /// </summary>
        /// <param name="a0188"></param>
        /// <param name="paramId"></param>
        /// <returns></returns>
        public static List<PerH02> GetH02Root(string a0188, string paramId)
        {

            return
               CacheExtensions.Get(CacheFactory.GetCacheManager().GetCache("BLL-H02"), "3-" + a0188 + "-" + paramId, () =>
               {
                   // Roots are the nodes whose ParentBM is exactly "root" after trimming, not
                   // those with an empty parent.
                   return GetPerH02s(a0188, paramId).FindAll(t => t.ParentBM == "root");
               });

        }       
    }    
}
