/*
 * Reads code tables from the database and caches each one twice in the "BLL-Code" region: the raw
 * DataSet under "0-" plus the upper-cased table name, and the Code list built from it under "1-".
 * GetCodes and GetCodesView both draw on GetCodesDSCache, so a table is queried once until
 * ClearDictionary empties the region. GetText picks an item's name for a language.
 */
using Microsoft.Extensions.Caching.Memory;
using TelleLia.Caching;
using TelleLia.DBObject;
using MyHRDAL;
using System;
using System.Collections.Generic;
using System.Data;

namespace TelleLia.HRPublic
{
    /// <summary>
    /// 编码数据项
    /// </summary>
    public class Code
    {
        /// <summary>
        /// 编码
        /// </summary>
        public string BM0000 { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string MC0000 { get; set; }
        /// <summary>
        /// 上级编码
        /// </summary>
        public string ParentBM { get; set; }
        /// <summary>
        /// 深度
        /// </summary>
        public int Grade { get; set; }
        /// <summary>
        /// 助记符
        /// </summary>
        public string PYDM { get; set; }
        /// <summary>
        /// 结点标志
        /// </summary>
        public int EndMark { get; set; }
        /// <summary>
        /// 英文名称
        /// </summary>
        public string Enus { get; set; }
        /// <summary>
        /// 港澳台地区名称
        /// </summary>
        public string Zhtw { get; set; }
        /// <summary>
        /// 其他语言的名称
        /// </summary>
        public string OtherLanguage { get; set; }
        /// <summary>
        /// 禁用标识
        /// </summary>
        public int Disable { get; set; }

        /// <summary>
        /// Maps "en-us", "zh-tw" and "otherlanguage" to their name properties and every other
        /// value, "zh-cn" and null included, to MC0000. The result is null when InitCode found no
        /// column for the chosen language.
        /// </summary>
        public string GetText(string language)
        {
            string r = this.MC0000;
            switch (language)
            {
                case "en-us":
                    r = this.Enus;
                    break;
                case "zh-tw":
                    r = this.Zhtw;
                    break;
                case "otherlanguage":
                    r = this.OtherLanguage;
                    break;
            }
            return r;
        }

        protected static DataSet GetCodesDSCache(string tableName)
        {
            // Upper-casing makes "bm_kk" and "BM_KK" share one cache entry and lets the BM_GW and
            // BM_LEAVE comparisons below match any spelling.
            tableName = tableName.ToUpper();
            return TelleLia.Caching.CacheFactory.GetCacheManager().GetCache("BLL-Code")
                .Get("0-" + tableName, () =>
                {
                    string sSql;
                    if (HrWebColumns.Exists(tableName, "Disable"))
                    {
                        sSql = "Select * From " + tableName + " Where (Disable is null Or Disable=0) ";
                    }
                    else
                    {
                        sSql = "Select * From " + tableName + " ";
                    }
                    // BM_GW sorts by ParentBM, then GWSort with nulls read as 'z' so they fall
                    // behind most keys, then GWCode. BM_LEAVE sorts by BMOrder and every other
                    // table by Grade. BM0000 breaks ties in each case.
                    sSql += tableName == "BM_GW" ? " Order By ParentBM,isnull(GWSort,'z'),GWCode,BM0000" : " Order By " + (tableName == "BM_LEAVE" ? "BMOrder" : "Grade") + ",BM0000";
                    THRDAL thrdal = new THRDAL();
                    System.Data.DataSet ret = thrdal.ExecuteWithQuery(sSql);
                    // The DAL reports failure through LastException, which is rethrown to the
                    // caller here.
                    if (thrdal.LastException != null)
                    {
                        throw thrdal.LastException;
                    }
                    if (TelleLia.Caching.CacheFactory.GetCacheManager() is TelleLia.Caching.Memory.AbpMemoryCacheManager)
                    {
                        ret.DataSetName = "BMDataSet";
                    }
                    return ret;
                });
        }

        /// <summary>
        /// Each row of the cached table's DefaultView becomes one Code in query order, so the list
        /// keeps the sorting chosen in GetCodesDSCache.
        /// </summary>
        public static List<Code> GetCodes(string tableName)
        {
            tableName = tableName.ToUpper();
            return TelleLia.Caching.CacheFactory.GetCacheManager().GetCache("BLL-Code")
                .Get("1-" + tableName, () =>
                {
                    List<Code> list = new List<Code>();
                    foreach (DataRowView drView in GetCodesDSCache(tableName).Tables[0].DefaultView)
                    {
                        Code c = new Code();
                        InitCode(c, tableName, drView);
                        list.Add(c);
                    }
                    return list;
                });
        }

        /// <summary>
        /// BM0000, MC0000, ParentBM, Grade and EndMark are read unconditionally, so every code
        /// table needs them or the indexer throws. BM0000 is trimmed, and DBNull becomes 0 for the
        /// integers. Optional columns are read only when HrWebColumns reports them, else the
        /// property keeps null or 0.
        /// </summary>
        protected static void InitCode(Code code, string tableName, DataRowView dataRowView)
        {
            code.BM0000 = (dataRowView["BM0000"]).ToString().Trim();
            code.MC0000 = (dataRowView["MC0000"]).ToString();
            code.ParentBM = (dataRowView["ParentBM"]).ToString();
            code.Grade = dataRowView["Grade"] == DBNull.Value ? 0 : Convert.ToInt32(dataRowView["Grade"]);
            if (HrWebColumns.Exists(tableName, "PYDM"))
                code.PYDM = (dataRowView["PYDM"]).ToString();
            code.EndMark = dataRowView["EndMark"] == DBNull.Value ? 0 : Convert.ToInt32(dataRowView["EndMark"]);
            if (HrWebColumns.Exists(tableName, "Enus"))
                code.Enus = (dataRowView["Enus"]).ToString();
            if (HrWebColumns.Exists(tableName, "Zhtw"))
                code.Zhtw = (dataRowView["Zhtw"]).ToString();
            if (HrWebColumns.Exists(tableName, "OtherLanguage"))
                code.OtherLanguage = (dataRowView["OtherLanguage"]).ToString();
            if (HrWebColumns.Exists(tableName, "Disable"))
                code.Disable = dataRowView["Disable"] == DBNull.Value ? 0 : Convert.ToInt32(dataRowView["Disable"]);
        }

        /// <summary>
        /// A fresh DataView per call lets callers filter and sort without altering the cached
        /// table's DefaultView that GetCodes walks.
        /// </summary>
        public static System.Data.DataView GetCodesView(string tableName)
        {
            return new DataView(GetCodesDSCache(tableName).Tables[0]);
        }

        /// <summary>
        /// Clears the whole region, so both entries of every table are rebuilt on next use.
        /// </summary>
        public static void ClearDictionary()
        {
            TelleLia.Caching.CacheFactory.GetCacheManager().GetCache("BLL-Code").Clear();
        }
    }
}
